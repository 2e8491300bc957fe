internal static class ConverterMessages
{
    /// <summary>
    /// Dictionary.Add throws ArgumentException for a key already present, so the dictionary must
    /// not already hold any of these kinds, and the method can be run only once per dictionary.
    /// </summary>
    internal static void AddMessages (System.Collections.Generic.Dictionary<ConversionMessageKind, ConversionMessage> messages)
	{
		messages.Add(ConversionMessageKind.CTypeTargetIsGenericTypeParameter, new ConversionMessage("Casting to a generic type parameter may result in a runtime exception:", MessageCategory.Warning, true));
		messages.Add(ConversionMessageKind.TargetLanguageDoesNotAllowImportingXMLNamespaces, new ConversionMessage(LanguageInfo.TargetLanguageName + " does not allow importing XML namespaces:", MessageCategory.ToDo, false));
		// For example, in VB CInt(True) gives -1 while System.Convert.ToInt32(true) gives 1, so a
		// converted cast of a Boolean can change a numeric result.
		messages.Add(ConversionMessageKind.VBIntegerCastsConvertTrueToNegativeOne, new ConversionMessage("VB integer casts convert 'True' to -1, but System.Convert methods convert 'True' to 1:", MessageCategory.ToDo, true));
		messages.Add(ConversionMessageKind.CallToVBErrFunction, new ConversionMessage("Calls to the VB 'Err' function are not converted by " + App.ProductName + ":", MessageCategory.ToDo, false));
		// The declaration is commented out rather than dropped, because the variable is declared
		// in the catch clause instead.
		messages.Add(ConversionMessageKind.ExceptionVariablesOnlyDeclaredInCatch, new ConversionMessage("Commented this declaration since exception variables are declared in the 'catch' statement in " + LanguageInfo.TargetLanguageName + ":", MessageCategory.Note, false));
		messages.Add(ConversionMessageKind.ForEachVariablesOnlyDeclaredInHeader, new ConversionMessage("Commented this declaration since looping variables in 'foreach' loops are declared in the 'foreach' header in " + LanguageInfo.TargetLanguageName + ":", MessageCategory.Note, false));
		messages.Add(ConversionMessageKind.ExitTry, new ConversionMessage("'Exit Try' statements have no equivalent in " + LanguageInfo.TargetLanguageName + ", so it has been replaced with a 'goto' statement:", MessageCategory.Warning, true));
		// An Exit or Continue aimed at an outer block, such as Exit For inside a nested Do loop,
		// has no direct break or continue form, so like Exit Try it becomes a goto and is reported
		// as a Warning.
		messages.Add(ConversionMessageKind.ExitStatementNotMatchingImmediatelyEnclosingBlock, new ConversionMessage("Exit statements not matching the immediately enclosing block are converted using a 'goto' statement:", MessageCategory.Warning, true));
		messages.Add(ConversionMessageKind.ContinueStatementNotMatchingImmediatelyEnclosingBlock, new ConversionMessage("Continue statements not matching the immediately enclosing block are converted using a 'goto' statement:", MessageCategory.Warning, true));
		// VB's Start is 1-based, so Start = 1 matches string index 0; VB's Replace with a Start
		// also returns only the part of the string from Start on, so string.Replace alone does not
		// reproduce the call.
		messages.Add(ConversionMessageKind.VBGlobalReplaceHasStartParameter, new ConversionMessage("The VB global method 'Replace' called in the following line has a 1-based 4th parameter 'Start' while the closest .NET equivalent string method 'Replace' has no 'Start' parameter:", MessageCategory.Note, false));
		messages.Add(ConversionMessageKind.FormerlyVBStaticLocalVariables, new ConversionMessage("These were formerly VB static local variables:", MessageCategory.Note, false));
		messages.Add(ConversionMessageKind.FollowingOnErrorGotoCannotBeConverted, new ConversionMessage("The following 'On Error GoTo' statement cannot be converted by " + App.ProductName + ":", MessageCategory.ToDo, false));
		messages.Add(ConversionMessageKind.LocalStaticVariableMovedToClassLevel, new ConversionMessage("VB local static variable moved to class level:", MessageCategory.Note, false));
		messages.Add(ConversionMessageKind.PassingConstantFunctionCallOrPropertyCallAsRefArg, new ConversionMessage(LanguageInfo.TargetLanguageName + " does not allow passing constants, function calls, or property calls as 'ref' arguments:", MessageCategory.ToDo, false));
		messages.Add(ConversionMessageKind.ReferenceToVBMyWebServices, new ConversionMessage(App.ProductName + " does not convert references to the dynamically generated VB 'My.WebServices':", MessageCategory.ToDo, false));
		messages.Add(ConversionMessageKind.ReferenceToVBMyForms, new ConversionMessage(App.ProductName + " does not convert references to the dynamically generated VB 'My.Forms':", MessageCategory.ToDo, false));
		messages.Add(ConversionMessageKind.NoEquivalentToOverloadingLikeOperator, new ConversionMessage("There is no equivalent to overloading the 'Like' operator in " + LanguageInfo.TargetLanguageName + ":", MessageCategory.ToDo, false));
		// VB's '\' integer division has no separate operator to overload, because the target's '/'
		// already truncates when both operands are integers; likewise '^' has no operator form and
		// is computed with Math.Pow.
		messages.Add(ConversionMessageKind.NoEquivalentToOverloadingIntegerDivision, new ConversionMessage("There is no equivalent to overloading the integer division operator in " + LanguageInfo.TargetLanguageName + ":", MessageCategory.ToDo, false));
		messages.Add(ConversionMessageKind.NoEquivalentToOverloadingExponentiationOperator, new ConversionMessage("There is no equivalent to overloading the VB '^' operator in " + LanguageInfo.TargetLanguageName + " (there is no exponentiation operator in " + LanguageInfo.TargetLanguageName + "):", MessageCategory.ToDo, false));
		messages.Add(ConversionMessageKind.BlockWasOnlyRequiredToSupportMySettings, new ConversionMessage("This block was only required to support 'My.Settings' in VB. 'Properties.Settings' is used in " + LanguageInfo.TargetLanguageName + ":", MessageCategory.Note, false));
		// These three texts cover the ways a parameterized property can be rewritten: a pair of
		// methods, a single function, or a set method alone.
		messages.Add(ConversionMessageKind.ParameterizedPropertyDivideIntoTwoMethods, new ConversionMessage(LanguageInfo.TargetLanguageName + " does not support parameterized properties - the following property has been divided into two methods:", MessageCategory.Note, true));
		messages.Add(ConversionMessageKind.ParameterizedPropertyRewrittenAsFunction, new ConversionMessage(LanguageInfo.TargetLanguageName + " does not support parameterized properties - the following property has been rewritten as a function:", MessageCategory.Note, true));
		messages.Add(ConversionMessageKind.ParameterizedPropertyRewrittenAsSet, new ConversionMessage(LanguageInfo.TargetLanguageName + " does not support parameterized properties - the following property has been rewritten as a 'set' method:", MessageCategory.Note, true));
		messages.Add(ConversionMessageKind.MembersCannotBeNamedSameAsEnclosingType, new ConversionMessage("This member was renamed since members cannot have the same name as their enclosing type in " + LanguageInfo.TargetLanguageName + ":", MessageCategory.Note, false));
		messages.Add(ConversionMessageKind.AppConvertsFromVBDotNetNotVB6, new ConversionMessage(App.ProductName + " converts from VB(.NET), not VB6:", MessageCategory.Warning, false));
		messages.Add(ConversionMessageKind.OpExplicit, new ConversionMessage("Occurrences of 'op_Explicit' must be converted manually:", MessageCategory.ToDo, false));
		// A Select Case becomes a switch only when the selector and every Case are ordinal
		// constants; a range such as Case 1 To 5 leads to this if-else form.
		messages.Add(ConversionMessageKind.SelectCase, new ConversionMessage("The following VB 'Select Case' included either a non-ordinal switch expression or non-ordinal, range-type, or non-constant 'Case' expressions and was converted to " + LanguageInfo.TargetLanguageName + " 'if-else' logic:", MessageCategory.Note, false));
		// With a positive step the loop must stop once the variable exceeds the end bound, but
		// with a negative step it must stop once the variable falls below it, so an unknown sign
		// leaves the chosen test in doubt.
		messages.Add(ConversionMessageKind.StepIncrementNotConfirmedPositive, new ConversionMessage("The step increment was not confirmed to be positive - confirm that the stopping condition is appropriate:", MessageCategory.ToDo, true));
		// In VB, Dim count As Integer inside a loop keeps its value from one pass to the next, so
		// moving the declaration before the loop keeps that behavior.
		messages.Add(ConversionMessageKind.NoEquivalentToVBImplicitOnceOnlyVariableInitializationWithinLoops, new ConversionMessage("There is no " + LanguageInfo.TargetLanguageName + " equivalent to VB's implicit 'once only' variable initialization within loops, so the following variable declaration has been placed prior to the loop:", MessageCategory.Note, false));
		messages.Add(ConversionMessageKind.OnErrorResumeNextStatementNotConverted, new ConversionMessage("The 'On Error Resume Next' statement is not converted by " + App.ProductName + ":", MessageCategory.ToDo, false));
		messages.Add(ConversionMessageKind.OnErrorGotoNegativeOneNotConverted, new ConversionMessage("The 'On Error GoTo -1' statement is not converted by " + App.ProductName + ":", MessageCategory.ToDo, false));
		messages.Add(ConversionMessageKind.ResumeNextStatementNotConverted, new ConversionMessage("The 'Resume Next' statement is not converted by " + App.ProductName + ":", MessageCategory.ToDo, false));
		messages.Add(ConversionMessageKind.ResumeStatementNotConverted, new ConversionMessage("The simple 'Resume' statement is not converted by " + App.ProductName + ":", MessageCategory.ToDo, false));
		messages.Add(ConversionMessageKind.NoEquivalentToWhen, new ConversionMessage("The C# equivalent to 'When' requires selecting the 2015 exception filter option:", MessageCategory.ToDo, false));
		messages.Add(ConversionMessageKind.ReDimCouldNotBeResolved, new ConversionMessage("The following 'ReDim' could not be resolved. A possible reason may be that the object of the ReDim was not declared as an array:", MessageCategory.ToDo, false));
		messages.Add(ConversionMessageKind.ExitSelectMustBeManuallyConverted, new ConversionMessage("The following 'Exit Select' statement must be manually converted since the original 'Select' statement was not converted to a " + LanguageInfo.TargetLanguageName + " 'switch' statement:", MessageCategory.ToDo, false));
		messages.Add(ConversionMessageKind.InsertedReturnStatement, new ConversionMessage("Inserted the following 'return' since all code paths must return a value in " + LanguageInfo.TargetLanguageName + ":", MessageCategory.Note, false));
		// VB evaluates the end bound once: For i = 1 To list.Count uses the count taken at loop
		// entry even if the body adds items, while a C-style condition is re-read on each pass;
		// the temporary variable holds the entry value.
		messages.Add(ConversionMessageKind.ForLoopEndingConditionTempVarCreated, new ConversionMessage("The ending condition of VB 'For' loops is tested only on entry to the loop. " + App.ProductName + " has created a temporary variable in order to use the initial value of ... for every iteration:", MessageCategory.Note, false));
		// ReDim Preserve allocates a new array of the new size and copies the old elements into
		// it; the inserted block does this in explicit code.
		messages.Add(ConversionMessageKind.BlockReproducesReDimPreserve, new ConversionMessage("The following block reproduces what 'ReDim Preserve' does behind the scenes in VB:", MessageCategory.Note, true));
		// MyClass calls the member of the class where the code is written even when a derived
		// class overrides it, whereas a call through 'this' would go to the override.
		messages.Add(ConversionMessageKind.MyClassKeyword, new ConversionMessage(LanguageInfo.TargetLanguageName + " does not have an equivalent to VB's 'MyClass' keyword:", MessageCategory.ToDo, true));
	}

}
