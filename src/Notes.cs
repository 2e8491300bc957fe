using System;
using System.Collections.Generic;
using System.Linq;

// Dictionary of possible notes.
static class Notes
{
    /// <summary>
    /// Fills the caller's dictionary with one note per notification; Dictionary.Add throws if a key
    /// is already present, so this must run only once per dictionary and each notification may
    /// appear only once below.
    /// </summary>
    public static void SetNotePhrases(Dictionary<Notification, Note> PhraseDictionary)
    {
        // Each note takes the message text, its category, and a flag; texts end with a colon
        // because the affected statement follows the note.
        PhraseDictionary.Add(Notification.CastOfBooleanToSignedIntegerOrFloatingPoint, new Note("Casts of Boolean values in VB to signed integer types or floating point types yield -1 for True and 0 for False:", NoteType.Note, true));
        // Marked as a warning rather than a note because converted code may see the unsigned max
        // value where the source expected -1.
        PhraseDictionary.Add(Notification.CastOfBooleanToUnsignedInteger, new Note("Casts of Boolean values in VB to unsigned integer types yield the unsigned max value for True and 0 for False:", NoteType.Warning, true));
        // A missing string end cannot be converted automatically, so this is a to-do item with the
        // flag off.
        PhraseDictionary.Add(Notification.StringLiteralCloseNotFound, new Note("The end of a string literal in the following statement was not found:", NoteType.ToDo, false));
        PhraseDictionary.Add(Notification.CTypeTargetIsGenericTypeParameter, new Note("Casting to a generic type parameter may result in a runtime exception:", NoteType.Warning, true));
        // Texts built from App.TargetLanguageName or App.ProductName read those values when this
        // method runs, so a later change to them does not reach notes already added.
        PhraseDictionary.Add(Notification.TargetLanguageDoesNotAllowImportingXMLNamespaces, new Note(App.TargetLanguageName + " does not allow importing XML namespaces:", NoteType.ToDo, false));
        PhraseDictionary.Add(Notification.CallToVBErrFunction, new Note("Calls to the VB 'Err' function are not converted by " + App.ProductName + ":", NoteType.ToDo, false));
        PhraseDictionary.Add(Notification.ExceptionVariablesOnlyDeclaredInCatch, new Note("Commented this declaration since exception variables are declared in the 'catch' statement in " + App.TargetLanguageName + ":", NoteType.Note, false));
        PhraseDictionary.Add(Notification.ForEachVariablesOnlyDeclaredInHeader, new Note("Commented this declaration since looping variables in 'foreach' loops are declared in the 'foreach' header in " + App.TargetLanguageName + ":", NoteType.Note, false));
        // Both 'Exit Try' and mismatched Exit or Continue statements become 'goto' jumps, so they
        // share the warning category.
        PhraseDictionary.Add(Notification.ExitTry, new Note("'Exit Try' statements have no equivalent in " + App.TargetLanguageName + ", so it has been replaced with a 'goto' statement:", NoteType.Warning, true));
        PhraseDictionary.Add(Notification.ExitStatementNotMatchingImmediatelyEnclosingBlock, new Note("Exit statements not matching the immediately enclosing block are converted using a 'goto' statement:", NoteType.Warning, true));
        PhraseDictionary.Add(Notification.ContinueStatementNotMatchingImmediatelyEnclosingBlock, new Note("Continue statements not matching the immediately enclosing block are converted using a 'goto' statement:", NoteType.Warning, true));
        // The VB Start argument is 1-based, so any index carried across to the target needs
        // shifting by one.
        PhraseDictionary.Add(Notification.VBNamespaceReplaceHasStartParameter, new Note("The Microsoft.VisualBasic.Strings.Replace method called in the following line has a 1-based 4th parameter 'Start' while the closest System.String.Replace method has no 'Start' parameter:", NoteType.Note, false));
        PhraseDictionary.Add(Notification.FormerlyVBStaticLocalVariables, new Note("These were formerly VB static local variables:", NoteType.Note, false));
        PhraseDictionary.Add(Notification.FollowingOnErrorGotoCannotBeConverted, new Note("The following 'On Error GoTo' statement cannot be converted by " + App.ProductName + ":", NoteType.ToDo, false));
        PhraseDictionary.Add(Notification.LocalStaticVariableMovedToClassLevel, new Note("VB local static variable moved to class level:", NoteType.Note, false));
        // Events on fields from other classes are wired in 'SubscribeToEvents' instead of through
        // the strict conversion.
        PhraseDictionary.Add(Notification.StrictHandlesConversionOnlyAppliesToFieldsDeclaredInSameClass, new Note("Strict 'Handles' conversion only applies to fields declared in the same class - the event will be wired in 'SubscribeToEvents':", NoteType.Warning, true));
        PhraseDictionary.Add(Notification.PassingConstantFunctionCallOrPropertyCallAsRefArg, new Note(App.TargetLanguageName + " does not allow passing constants, function calls, or property calls as 'ref' arguments:", NoteType.ToDo, false));
        PhraseDictionary.Add(Notification.ReferenceToVBMyWebServices, new Note(App.ProductName + " does not convert references to the dynamically generated VB 'My.WebServices':", NoteType.ToDo, false));
        PhraseDictionary.Add(Notification.ReferenceToVBMyForms, new Note(App.ProductName + " does not convert references to the dynamically generated VB 'My.Forms':", NoteType.ToDo, false));
        PhraseDictionary.Add(Notification.NoEquivalentToOverloadingLikeOperator, new Note("There is no equivalent to overloading the 'Like' operator in " + App.TargetLanguageName + ":", NoteType.ToDo, false));
        PhraseDictionary.Add(Notification.NoEquivalentToOverloadingIntegerDivision, new Note("There is no equivalent to overloading the integer division operator in " + App.TargetLanguageName + ":", NoteType.ToDo, false));
        PhraseDictionary.Add(Notification.NoEquivalentToOverloadingExponentiationOperator, new Note("There is no equivalent to overloading the VB '^' operator in " + App.TargetLanguageName + " (there is no exponentiation operator in " + App.TargetLanguageName + "):", NoteType.ToDo, false));
        PhraseDictionary.Add(Notification.BlockWasOnlyRequiredToSupportMySettings, new Note("This block was only required to support 'My.Settings' in VB. 'Properties.Settings' is used in " + App.TargetLanguageName + ":", NoteType.Note, false));
        // The three parameterized property notes differ only by what the property became: two
        // methods, a function, or a 'set' method.
        PhraseDictionary.Add(Notification.ParameterizedPropertyDivideIntoTwoMethods, new Note(App.TargetLanguageName + " does not support parameterized properties - the following property has been divided into two methods:", NoteType.Note, true));
        PhraseDictionary.Add(Notification.ParameterizedPropertyRewrittenAsFunction, new Note(App.TargetLanguageName + " does not support parameterized properties - the following property has been rewritten as a function:", NoteType.Note, true));
        PhraseDictionary.Add(Notification.ParameterizedPropertyRewrittenAsSet, new Note(App.TargetLanguageName + " does not support parameterized properties - the following property has been rewritten as a 'set' method:", NoteType.Note, true));
        PhraseDictionary.Add(Notification.MembersCannotBeNamedSameAsEnclosingType, new Note("This member was renamed since members cannot have the same name as their enclosing type in " + App.TargetLanguageName + ":", NoteType.Note, false));
        PhraseDictionary.Add(Notification.AppConvertsFromVBDotNetNotVB6, new Note(App.ProductName + " converts from VB(.NET), not VB6:", NoteType.Warning, false));
        PhraseDictionary.Add(Notification.OpExplicit, new Note("Occurrences of 'op_Explicit' must be converted manually:", NoteType.ToDo, false));
        // Any non-ordinal switch expression or a range, non-ordinal or non-constant Case sends the
        // whole Select Case to if-else logic.
        PhraseDictionary.Add(Notification.SelectCase, new Note("The following VB 'Select Case' included either a non-ordinal switch expression or non-ordinal, range-type, or non-constant 'Case' expressions and was converted to " + App.TargetLanguageName + " 'if-else' logic:", NoteType.Note, false));
        // The flag is set here because the loop's stopping condition depends on the sign of the
        // step.
        PhraseDictionary.Add(Notification.StepIncrementNotConfirmedPositive, new Note("The step increment was not confirmed to be positive - confirm that the stopping condition is appropriate:", NoteType.ToDo, true));
        PhraseDictionary.Add(Notification.NoEquivalentToVBImplicitOnceOnlyVariableInitializationWithinLoops, new Note("There is no " + App.TargetLanguageName + " equivalent to VB's implicit 'once only' variable initialization within loops, so the following variable declaration has been placed prior to the loop:", NoteType.Note, false));
        PhraseDictionary.Add(Notification.OnErrorResumeNextStatementNotConverted, new Note("The 'On Error Resume Next' statement is not converted by " + App.ProductName + ":", NoteType.ToDo, false));
        PhraseDictionary.Add(Notification.OnErrorGotoNegativeOneNotConverted, new Note("The 'On Error GoTo -1' statement is not converted by " + App.ProductName + ":", NoteType.ToDo, false));
        PhraseDictionary.Add(Notification.ResumeNextStatementNotConverted, new Note("The 'Resume Next' statement is not converted by " + App.ProductName + ":", NoteType.ToDo, false));
        PhraseDictionary.Add(Notification.ResumeStatementNotConverted, new Note("The simple 'Resume' statement is not converted by " + App.ProductName + ":", NoteType.ToDo, false));
        // This text names C# directly instead of App.TargetLanguageName.
        PhraseDictionary.Add(Notification.NoEquivalentToWhen, new Note("The C# equivalent to 'When' requires selecting the 2015 exception filter option:", NoteType.ToDo, false));
        PhraseDictionary.Add(Notification.ReDimCouldNotBeResolved, new Note("The following 'ReDim' could not be resolved. A possible reason may be that the object of the ReDim was not declared as an array:", NoteType.ToDo, false));
        // Pairs with the SelectCase note: once a Select becomes if-else, its 'Exit Select' has no
        // 'break' target.
        PhraseDictionary.Add(Notification.ExitSelectMustBeManuallyConverted, new Note("The following 'Exit Select' statement must be manually converted since the original 'Select' statement was not converted to a " + App.TargetLanguageName + " 'switch' statement:", NoteType.ToDo, false));
        PhraseDictionary.Add(Notification.InsertedReturnStatement, new Note("Inserted the following 'return' since all code paths must return a value in " + App.TargetLanguageName + ":", NoteType.Note, false));
        // VB evaluates the For loop's end value only once, on entry, so a temporary keeps that
        // first value for every test.
        PhraseDictionary.Add(Notification.ForLoopEndingConditionTempVarCreated, new Note("The ending condition of VB 'For' loops is tested only on entry to the loop. " + App.ProductName + " has created a temporary variable in order to use the initial value of ... for every iteration:", NoteType.Note, false));
        PhraseDictionary.Add(Notification.BlockReproducesReDimPreserve, new Note("The following block reproduces what 'ReDim Preserve' does behind the scenes in VB:", NoteType.Note, true));
        PhraseDictionary.Add(Notification.MyClassKeyword, new Note(App.TargetLanguageName + " does not have an equivalent to VB's 'MyClass' keyword:", NoteType.ToDo, true));
    }
}
