using System;
using System.Collections.Generic;
using System.Linq;

// Dictionary of possible notes.
static class Notes
{
    /// <summary>
    /// Dictionary.Add throws ArgumentException on a key already present. This method must therefore
    /// run on a dictionary holding none of these notes, and each of the 43 notes below is added
    /// exactly once.
    /// </summary>
    public static void SetNotePhrases(Dictionary<ConversionNote, Status> PhraseDictionary)
    {
        // The two Boolean-cast notes are separate keys because the result for True differs by
        // target type. The signed case is logged only as a note, while the unsigned one is raised
        // to a warning.
        PhraseDictionary.Add(ConversionNote.CastOfBooleanToSignedIntegerOrFloatingPoint, new Status("Casts of Boolean values in VB to signed integer types or floating point types yield -1 for True and 0 for False:", ConversionErrorLogger.LogType.Note, true));
        PhraseDictionary.Add(ConversionNote.CastOfBooleanToUnsignedInteger, new Status("Casts of Boolean values in VB to unsigned integer types yield the unsigned max value for True and 0 for False:", ConversionErrorLogger.LogType.Warning, true));
        PhraseDictionary.Add(ConversionNote.StringLiteralCloseNotFound, new Status("The end of a string literal in the following statement was not found:", ConversionErrorLogger.LogType.ToDo, false));
        PhraseDictionary.Add(ConversionNote.CTypeTargetIsGenericTypeParameter, new Status("Casting to a generic type parameter may result in a runtime exception:", ConversionErrorLogger.LogType.Warning, true));
        // Messages built with App.TargetLanguageName or App.ProductName take those values as they
        // are when this method runs. Changing them later does not update entries already added.
        PhraseDictionary.Add(ConversionNote.TargetLanguageDoesNotAllowImportingXMLNamespaces, new Status(App.TargetLanguageName + " does not allow importing XML namespaces:", ConversionErrorLogger.LogType.ToDo, false));
        PhraseDictionary.Add(ConversionNote.CallToVBErrFunction, new Status("Calls to the VB 'Err' function are not converted by " + App.ProductName + ":", ConversionErrorLogger.LogType.ToDo, false));
        PhraseDictionary.Add(ConversionNote.ExceptionVariablesOnlyDeclaredInCatch, new Status("Commented this declaration since exception variables are declared in the 'catch' statement in " + App.TargetLanguageName + ":", ConversionErrorLogger.LogType.Note, false));
        PhraseDictionary.Add(ConversionNote.ForEachVariablesOnlyDeclaredInHeader, new Status("Commented this declaration since looping variables in 'foreach' loops are declared in the 'foreach' header in " + App.TargetLanguageName + ":", ConversionErrorLogger.LogType.Note, false));
        // The three entries for Exit Try and for mismatched Exit or Continue statements all report
        // a replacement by 'goto', and all use Warning with a true flag.
        PhraseDictionary.Add(ConversionNote.ExitTry, new Status("'Exit Try' statements have no equivalent in " + App.TargetLanguageName + ", so it has been replaced with a 'goto' statement:", ConversionErrorLogger.LogType.Warning, true));
        PhraseDictionary.Add(ConversionNote.ExitStatementNotMatchingImmediatelyEnclosingBlock, new Status("Exit statements not matching the immediately enclosing block are converted using a 'goto' statement:", ConversionErrorLogger.LogType.Warning, true));
        PhraseDictionary.Add(ConversionNote.ContinueStatementNotMatchingImmediatelyEnclosingBlock, new Status("Continue statements not matching the immediately enclosing block are converted using a 'goto' statement:", ConversionErrorLogger.LogType.Warning, true));
        PhraseDictionary.Add(ConversionNote.VBNamespaceReplaceHasStartParameter, new Status("The Microsoft.VisualBasic.Strings.Replace method called in the following line has a 1-based 4th parameter 'Start' while the closest System.String.Replace method has no 'Start' parameter:", ConversionErrorLogger.LogType.Note, false));
        PhraseDictionary.Add(ConversionNote.FormerlyVBStaticLocalVariables, new Status("These were formerly VB static local variables:", ConversionErrorLogger.LogType.Note, false));
        // The On Error and Resume entries, here and further down, each get their own key, so every
        // unconverted statement form is reported with its own keyword.
        PhraseDictionary.Add(ConversionNote.FollowingOnErrorGotoCannotBeConverted, new Status("The following 'On Error GoTo' statement cannot be converted by " + App.ProductName + ":", ConversionErrorLogger.LogType.ToDo, false));
        PhraseDictionary.Add(ConversionNote.LocalStaticVariableMovedToClassLevel, new Status("VB local static variable moved to class level:", ConversionErrorLogger.LogType.Note, false));
        PhraseDictionary.Add(ConversionNote.StrictHandlesConversionOnlyAppliesToFieldsDeclaredInSameClass, new Status("Strict 'Handles' conversion only applies to fields declared in the same class - the event will be wired in 'SubscribeToEvents':", ConversionErrorLogger.LogType.Warning, true));
        PhraseDictionary.Add(ConversionNote.PassingConstantFunctionCallOrPropertyCallAsRefArg, new Status(App.TargetLanguageName + " does not allow passing constants, function calls, or property calls as 'ref' arguments:", ConversionErrorLogger.LogType.ToDo, false));
        PhraseDictionary.Add(ConversionNote.ReferenceToVBMyWebServices, new Status(App.ProductName + " does not convert references to the dynamically generated VB 'My.WebServices':", ConversionErrorLogger.LogType.ToDo, false));
        PhraseDictionary.Add(ConversionNote.ReferenceToVBMyForms, new Status(App.ProductName + " does not convert references to the dynamically generated VB 'My.Forms':", ConversionErrorLogger.LogType.ToDo, false));
        PhraseDictionary.Add(ConversionNote.NoEquivalentToOverloadingLikeOperator, new Status("There is no equivalent to overloading the 'Like' operator in " + App.TargetLanguageName + ":", ConversionErrorLogger.LogType.ToDo, false));
        PhraseDictionary.Add(ConversionNote.NoEquivalentToOverloadingIntegerDivision, new Status("There is no equivalent to overloading the integer division operator in " + App.TargetLanguageName + ":", ConversionErrorLogger.LogType.ToDo, false));
        PhraseDictionary.Add(ConversionNote.NoEquivalentToOverloadingExponentiationOperator, new Status("There is no equivalent to overloading the VB '^' operator in " + App.TargetLanguageName + " (there is no exponentiation operator in " + App.TargetLanguageName + "):", ConversionErrorLogger.LogType.ToDo, false));
        PhraseDictionary.Add(ConversionNote.BlockWasOnlyRequiredToSupportMySettings, new Status("This block was only required to support 'My.Settings' in VB. 'Properties.Settings' is used in " + App.TargetLanguageName + ":", ConversionErrorLogger.LogType.Note, false));
        // The three parameterized-property entries describe different rewrites (two methods, a
        // function, a set method) and share the Note type with a true flag.
        PhraseDictionary.Add(ConversionNote.ParameterizedPropertyDivideIntoTwoMethods, new Status(App.TargetLanguageName + " does not support parameterized properties - the following property has been divided into two methods:", ConversionErrorLogger.LogType.Note, true));
        PhraseDictionary.Add(ConversionNote.ParameterizedPropertyRewrittenAsFunction, new Status(App.TargetLanguageName + " does not support parameterized properties - the following property has been rewritten as a function:", ConversionErrorLogger.LogType.Note, true));
        PhraseDictionary.Add(ConversionNote.ParameterizedPropertyRewrittenAsSet, new Status(App.TargetLanguageName + " does not support parameterized properties - the following property has been rewritten as a 'set' method:", ConversionErrorLogger.LogType.Note, true));
        PhraseDictionary.Add(ConversionNote.MembersCannotBeNamedSameAsEnclosingType, new Status("This member was renamed since members cannot have the same name as their enclosing type in " + App.TargetLanguageName + ":", ConversionErrorLogger.LogType.Note, false));
        PhraseDictionary.Add(ConversionNote.AppConvertsFromVBDotNetNotVB6, new Status(App.ProductName + " converts from VB(.NET), not VB6:", ConversionErrorLogger.LogType.Warning, false));
        PhraseDictionary.Add(ConversionNote.OpExplicit, new Status("Occurrences of 'op_Explicit' must be converted manually:", ConversionErrorLogger.LogType.ToDo, false));
        // Covers a Select Case that did not become a switch. ExitSelectMustBeManuallyConverted
        // below handles Exit Select statements inside such blocks.
        PhraseDictionary.Add(ConversionNote.SelectCase, new Status("The following VB 'Select Case' included either a non-ordinal switch expression or non-ordinal, range-type, or non-constant 'Case' expressions and was converted to " + App.TargetLanguageName + " 'if-else' logic:", ConversionErrorLogger.LogType.Note, false));
        PhraseDictionary.Add(ConversionNote.StepIncrementNotConfirmedPositive, new Status("The step increment was not confirmed to be positive - confirm that the stopping condition is appropriate:", ConversionErrorLogger.LogType.ToDo, true));
        // This and the For loop ending-condition entry both describe code placed around a loop to
        // keep VB loop behaviour, and both are logged only as notes.
        PhraseDictionary.Add(ConversionNote.NoEquivalentToVBImplicitOnceOnlyVariableInitializationWithinLoops, new Status("There is no " + App.TargetLanguageName + " equivalent to VB's implicit 'once only' variable initialization within loops, so the following variable declaration has been placed prior to the loop:", ConversionErrorLogger.LogType.Note, false));
        PhraseDictionary.Add(ConversionNote.OnErrorResumeNextStatementNotConverted, new Status("The 'On Error Resume Next' statement is not converted by " + App.ProductName + ":", ConversionErrorLogger.LogType.ToDo, false));
        PhraseDictionary.Add(ConversionNote.OnErrorGotoNegativeOneNotConverted, new Status("The 'On Error GoTo -1' statement is not converted by " + App.ProductName + ":", ConversionErrorLogger.LogType.ToDo, false));
        PhraseDictionary.Add(ConversionNote.ResumeNextStatementNotConverted, new Status("The 'Resume Next' statement is not converted by " + App.ProductName + ":", ConversionErrorLogger.LogType.ToDo, false));
        PhraseDictionary.Add(ConversionNote.ResumeStatementNotConverted, new Status("The simple 'Resume' statement is not converted by " + App.ProductName + ":", ConversionErrorLogger.LogType.ToDo, false));
        PhraseDictionary.Add(ConversionNote.NoEquivalentToWhen, new Status("The C# equivalent to 'When' requires selecting the 2015 exception filter option:", ConversionErrorLogger.LogType.ToDo, false));
        PhraseDictionary.Add(ConversionNote.ReDimCouldNotBeResolved, new Status("The following 'ReDim' could not be resolved. A possible reason may be that the object of the ReDim was not declared as an array:", ConversionErrorLogger.LogType.ToDo, false));
        PhraseDictionary.Add(ConversionNote.ExitSelectMustBeManuallyConverted, new Status("The following 'Exit Select' statement must be manually converted since the original 'Select' statement was not converted to a " + App.TargetLanguageName + " 'switch' statement:", ConversionErrorLogger.LogType.ToDo, false));
        PhraseDictionary.Add(ConversionNote.InsertedReturnStatement, new Status("Inserted the following 'return' since all code paths must return a value in " + App.TargetLanguageName + ":", ConversionErrorLogger.LogType.Note, false));
        PhraseDictionary.Add(ConversionNote.ForLoopEndingConditionTempVarCreated, new Status("The ending condition of VB 'For' loops is tested only on entry to the loop. " + App.ProductName + " has created a temporary variable in order to use the initial value of ... for every iteration:", ConversionErrorLogger.LogType.Note, false));
        PhraseDictionary.Add(ConversionNote.BlockReproducesReDimPreserve, new Status("The following block reproduces what 'ReDim Preserve' does behind the scenes in VB:", ConversionErrorLogger.LogType.Note, true));
        PhraseDictionary.Add(ConversionNote.MyClassKeyword, new Status(App.TargetLanguageName + " does not have an equivalent to VB's 'MyClass' keyword:", ConversionErrorLogger.LogType.ToDo, true));
    }
}
