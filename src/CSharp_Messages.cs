/*
 * Registers the C#-specific conversion messages. The one method fills a dictionary supplied by the
 * caller, mapping each ConversionNote key to a Status that holds the message text, a log type and
 * a flag. Notes.SetNotePhrases runs on the same dictionary first, then 29 fixed entries are added,
 * each under its own key.
 */
using System.Collections.Generic;

internal static class CSharp_Messages
{
	/// <summary>
	/// Dictionary.Add throws ArgumentException for a key already present, so this can run only once
	/// per dictionary. Entries added before a throw stay in the caller's dictionary.
	/// </summary>
	internal static void Add_CSharp_Messages(Dictionary<ConversionNote, Status> Conversion_List)
	{
		// Runs before the Add calls, so any of these keys it has already placed makes that key's
		// Add below throw.
		Notes.SetNotePhrases(Conversion_List);

		Conversion_List.Add(ConversionNote.DynamicRequiresVersionFourOrHigherFramework, new Status("The 'dynamic' keyword requires version 4 or higher of the .NET Framework:", ConversionErrorLogger.LogType.ToDo, false));
		// Note entries like this one report a change that was made. The third argument is true
		// here but false for the similar unused-variable note below, so it is chosen per entry,
		// not per log type.
		Conversion_List.Add(ConversionNote.UnnecessaryAssignmentToNothing, new Status("This unnecessary assignment of 'Nothing' to a local variable was commented (as specified in your enhancement options):", ConversionErrorLogger.LogType.Note, true));
		Conversion_List.Add(ConversionNote.CommentedUnusedLocalVariable, new Status("This unused local variable was commented (as specified in your enhancement options):", ConversionErrorLogger.LogType.Note, false));
		Conversion_List.Add(ConversionNote.ChangedByRefParamToValueParam, new Status("A 'ref' parameter was changed to a 'value' parameter since its identity does not change within the method (as specified in your enhancement options):", ConversionErrorLogger.LogType.Note, true));
		Conversion_List.Add(ConversionNote.CannotAssignLambdaToVar, new Status("Lambda expressions cannot be assigned to 'var':", ConversionErrorLogger.LogType.ToDo, false));
		Conversion_List.Add(ConversionNote.ConcatenationOperatorForVBAccess, new Status("This method is necessary to use the concatenation operator defined below from VB code:", ConversionErrorLogger.LogType.Note, false));
		Conversion_List.Add(ConversionNote.TestForThisDefineOccursBeforeTheDefine, new Status("A test for this #define occurs before this statement, so this statement cannot be moved to the top of the file:", ConversionErrorLogger.LogType.ToDo, false));
		Conversion_List.Add(ConversionNote.CSharpCompilerConstantsCannotBeSetToExplicitValues, new Status("C# compiler constants cannot be set to explicit values:", ConversionErrorLogger.LogType.ToDo, false));
		// One of two Warning entries. The other, for anonymous type fields, is the only Warning
		// whose third argument is true.
		Conversion_List.Add(ConversionNote.DifferentFormatsForEmbeddedResourceNames, new Status("VB & C# use different formats for embedded resource names. You may need to adjust references to these names:", ConversionErrorLogger.LogType.Warning, false));
		Conversion_List.Add(ConversionNote.ClassesWithinInterface, new Status("Classes within interfaces are not allowed in C#. Move this class elsewhere:", ConversionErrorLogger.LogType.ToDo, false));
		// Three separate keys cover event handler wireups: plain, design-time and static. Each is
		// a Note with the flag false.
		Conversion_List.Add(ConversionNote.ConvertedEventHandlerWireups, new Status("Converted event handler wireups:", ConversionErrorLogger.LogType.Note, false));
		Conversion_List.Add(ConversionNote.ConvertedDesignTimeEventHandlerWireups, new Status("Converted design-time event handler wireups:", ConversionErrorLogger.LogType.Note, false));
		Conversion_List.Add(ConversionNote.ConvertedStaticEventHandlerWireups, new Status("Converted static event handler wireups:", ConversionErrorLogger.LogType.Note, false));
		Conversion_List.Add(ConversionNote.DelegatesWithinInterface, new Status("Delegates within interfaces are not allowed in C#. Move this delegate elsewhere:", ConversionErrorLogger.LogType.ToDo, false));
		Conversion_List.Add(ConversionNote.CantAssignToReadOnlyPropertyOutsideOfConstructors, new Status("C# does not allow assigning to readonly properties outside of constructors:", ConversionErrorLogger.LogType.ToDo, true));
		Conversion_List.Add(ConversionNote.EnumsWithinInterface, new Status("Enums within interfaces are not allowed in C#. Move this enum elsewhere:", ConversionErrorLogger.LogType.ToDo, false));
		Conversion_List.Add(ConversionNote.EveryFieldInCSharpAnonymousTypeInitializerIsImmutable, new Status("Every field in a C# anonymous type initializer is immutable:", ConversionErrorLogger.LogType.Warning, true));
		Conversion_List.Add(ConversionNote.CommentedLineSinceCSharpNonAliasedUsingStatementsOnlyOperateOnNamespaces, new Status("The following line has been commented since C# non-aliased 'using' statements only operate on namespaces:", ConversionErrorLogger.LogType.Note, false));
		Conversion_List.Add(ConversionNote.InstanceFieldsCannotBeInitializedViaOtherInstanceFields, new Status("Instance fields cannot be initialized using other instance fields in C#:", ConversionErrorLogger.LogType.ToDo, true));
		Conversion_List.Add(ConversionNote.InterfaceWithinInterface, new Status("Interfaces within interfaces are not allowed in C#. Move this interface elsewhere:", ConversionErrorLogger.LogType.ToDo, false));
		Conversion_List.Add(ConversionNote.NumericLabels, new Status("Numeric labels are not allowed in C#:", ConversionErrorLogger.LogType.ToDo, false));
		Conversion_List.Add(ConversionNote.OverloadedMethodsCreated, new Status("Overloaded method(s) are created above to convert the following method having optional parameters:", ConversionErrorLogger.LogType.Note, true));
		Conversion_List.Add(ConversionNote.StructuresWithinInterface, new Status("Structures within interfaces are not allowed in C#. Move this structure elsewhere:", ConversionErrorLogger.LogType.ToDo, false));
		Conversion_List.Add(ConversionNote.BaseClassFinalize, new Status("The base class Finalize method is automatically called from the destructor:", ConversionErrorLogger.LogType.Note, false));
		Conversion_List.Add(ConversionNote.ConstructorButNoType, new Status("This method is a constructor, but no class name was found:", ConversionErrorLogger.LogType.ToDo, false));
		Conversion_List.Add(ConversionNote.DestructorButNoType, new Status("This method is a destructor, but no class name was found:", ConversionErrorLogger.LogType.ToDo, false));
		// C# promotes byte, sbyte, ushort and short shift operands to int, so for byte b = 200, b
		// << 1 is the int 400. This message accompanies a statement rewritten for that reason.
		Conversion_List.Add(ConversionNote.BitShiftingOnSmallIntegerTypes, new Status("C# does not define bit shift operators for byte, sbyte, ushort, or short, so Instant C# has modified this statement to simulate the VB behavior:", ConversionErrorLogger.LogType.Note, true));
		// The two import messages differ only in the VB source they name: project-level settings
		// or web.config.
		Conversion_List.Add(ConversionNote.FormerlyVBProjectLevelImports, new Status("Formerly VB project-level imports:", ConversionErrorLogger.LogType.Note, false));
		Conversion_List.Add(ConversionNote.FormerlyVBWebConfigImports, new Status("Formerly VB web.config imports:", ConversionErrorLogger.LogType.Note, false));
	}
}
