using System.Collections.Generic;

internal static class CSharp_Messages
{
	internal static void Add_CSharp_Messages(Dictionary<CSharpCodeType, CommentPattern> Conversion_List)
	{
		// Shared entries go in first, so any key already present there makes a later Add for that
		// key throw ArgumentException; each key may be registered only once across both lists.
		Shared_Messages.Add_Shared_Messages(Conversion_List);

		// Each pattern holds the comment text, its severity level and a flag; the text ends with a
		// colon because it is placed before the converted code it describes.
		Conversion_List.Add(CSharpCodeType.DynamicRequiresVersionFourOrHigherFramework, new CommentPattern("The 'dynamic' keyword requires version 4 or higher of the .NET Framework:", PatternLevel.ToDo, false));
		Conversion_List.Add(CSharpCodeType.StrictHandlesConversionOnlyAppliesToFieldsDeclaredInSameClass, new CommentPattern("The strict 'Handles' conversion option only applies to fields declared in the same class - the event will be wired in 'SubscribeToEvents':", PatternLevel.Warning, true));
		Conversion_List.Add(CSharpCodeType.UnnecessaryAssignmentToNothing, new CommentPattern("This unnecessary assignment of 'Nothing' to a local variable was commented (as specified in your enhancement options):", PatternLevel.Note, true));
		Conversion_List.Add(CSharpCodeType.CommentedUnusedLocalVariable, new CommentPattern("This unused local variable was commented (as specified in your enhancement options):", PatternLevel.Note, false));
		Conversion_List.Add(CSharpCodeType.ChangedByRefParamToValueParam, new CommentPattern("A 'ref' parameter was changed to a 'value' parameter since its identity does not change within the method (as specified in your enhancement options):", PatternLevel.Note, true));
		Conversion_List.Add(CSharpCodeType.CannotAssignLambdaToVar, new CommentPattern("Lambda expressions cannot be assigned to 'var':", PatternLevel.ToDo, false));
		Conversion_List.Add(CSharpCodeType.ConcatenationOperatorForVBAccess, new CommentPattern("This method is necessary to use the concatenation operator defined below from VB code:", PatternLevel.Note, false));
		Conversion_List.Add(CSharpCodeType.TestForThisDefineOccursBeforeTheDefine, new CommentPattern("A test for this #define occurs before this statement, so this statement cannot be moved to the top of the file:", PatternLevel.ToDo, false));
		Conversion_List.Add(CSharpCodeType.CSharpCompilerConstantsCannotBeSetToExplicitValues, new CommentPattern("C# compiler constants cannot be set to explicit values:", PatternLevel.ToDo, false));
		Conversion_List.Add(CSharpCodeType.DifferentFormatsForEmbeddedResourceNames, new CommentPattern("VB & C# use different formats for embedded resource names. You may need to adjust references to these names:", PatternLevel.Warning, false));
		Conversion_List.Add(CSharpCodeType.ClassesWithinInterface, new CommentPattern("Classes within interfaces are not allowed in C#. Move this class elsewhere:", PatternLevel.ToDo, false));
		Conversion_List.Add(CSharpCodeType.ConvertedEventHandlerWireups, new CommentPattern("Converted event handler wireups:", PatternLevel.Note, false));
		Conversion_List.Add(CSharpCodeType.ConvertedDesignTimeEventHandlerWireups, new CommentPattern("Converted design-time event handler wireups:", PatternLevel.Note, false));
		Conversion_List.Add(CSharpCodeType.ConvertedStaticEventHandlerWireups, new CommentPattern("Converted static event handler wireups:", PatternLevel.Note, false));
		Conversion_List.Add(CSharpCodeType.DelegatesWithinInterface, new CommentPattern("Delegates within interfaces are not allowed in C#. Move this delegate elsewhere:", PatternLevel.ToDo, false));
		Conversion_List.Add(CSharpCodeType.EnumsWithinInterface, new CommentPattern("Enums within interfaces are not allowed in C#. Move this enum elsewhere:", PatternLevel.ToDo, false));
		// The anonymous type warning carries the flag set to true, like the other entries whose
		// text refers to a specific converted statement.
		Conversion_List.Add(CSharpCodeType.EveryFieldInCSharpAnonymousTypeInitializerIsImmutable, new CommentPattern("Every field in a C# anonymous type initializer is immutable:", PatternLevel.Warning, true));
		// Only namespaces can appear in a non-aliased C# using directive, so an import of a type
		// is commented out instead of being emitted.
		Conversion_List.Add(CSharpCodeType.CommentedLineSinceCSharpNonAliasedUsingStatementsOnlyOperateOnNamespaces, new CommentPattern("The following line has been commented since C# non-aliased 'using' statements only operate on namespaces:", PatternLevel.Note, false));
		Conversion_List.Add(CSharpCodeType.InstanceFieldsCannotBeInitializedViaOtherInstanceFields, new CommentPattern("Instance fields cannot be initialized using other instance fields in C#:", PatternLevel.ToDo, true));
		Conversion_List.Add(CSharpCodeType.InterfaceWithinInterface, new CommentPattern("Interfaces within interfaces are not allowed in C#. Move this interface elsewhere:", PatternLevel.ToDo, false));
		Conversion_List.Add(CSharpCodeType.NumericLabels, new CommentPattern("Numeric labels are not allowed in C#:", PatternLevel.ToDo, false));
		// The optional parameters are converted into extra overloads placed above the method, so
		// this note goes on the remaining full-signature method.
		Conversion_List.Add(CSharpCodeType.OverloadedMethodsCreated, new CommentPattern("Overloaded method(s) are created above to convert the following method having optional parameters:", PatternLevel.Note, true));
		Conversion_List.Add(CSharpCodeType.StructuresWithinInterface, new CommentPattern("Structures within interfaces are not allowed in C#. Move this structure elsewhere:", PatternLevel.ToDo, false));
		Conversion_List.Add(CSharpCodeType.BaseClassFinalize, new CommentPattern("The base class Finalize method is automatically called from the destructor:", PatternLevel.Note, false));
		Conversion_List.Add(CSharpCodeType.ConstructorButNoType, new CommentPattern("This method is a constructor, but no class name was found:", PatternLevel.ToDo, false));
		Conversion_List.Add(CSharpCodeType.DestructorButNoType, new CommentPattern("This method is a destructor, but no class name was found:", PatternLevel.ToDo, false));
		// Shift operators on these small types promote to int in C#, so the rewritten statement
		// reproduces the VB result.
		Conversion_List.Add(CSharpCodeType.BitShiftingOnSmallIntegerTypes, new CommentPattern("C# does not define bit shift operators for byte, sbyte, ushort, or short, so Instant C# has modified this statement to simulate the VB behavior:", PatternLevel.Note, true));
		Conversion_List.Add(CSharpCodeType.FormerlyVBProjectLevelImports, new CommentPattern("Formerly VB project-level imports:", PatternLevel.Note, false));
		Conversion_List.Add(CSharpCodeType.FormerlyVBWebConfigImports, new CommentPattern("Formerly VB web.config imports:", PatternLevel.Note, false));
	}
}
