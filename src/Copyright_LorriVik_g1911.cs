/*
 * Registers the text, severity and flag of every note kind this part of the converter adds, after
 * the common and VB sets. It also defines two ITypeInfo implementations: one for types declared in
 * the converted source, which carries parent, modifiers, members and base names, and one for
 * external types, which carries only name and arity. MemberSignature records a member's declared
 * shape and builds its TypeReference only on first access. That reference is cached for later
 * reads.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

static class ConversionNoteRegistry
{

	/// <summary>
	/// Fills the caller's dictionary in place. Dictionary.Add throws ArgumentException when a key
	/// already exists, so each NoteKind may be added only once across CommonNotes, VbNotes and this
	/// method. Calling this twice on the same dictionary throws on the first repeated kind.
	/// </summary>
	internal static void AddNotes(Dictionary<NoteKind, NoteInfo> notes)
	{

		// Shared and VB-specific kinds are added first. If either of them also registered one of
		// the kinds below, the matching Add here would throw.
		CommonNotes.AddNotes(notes);
		VbNotes.AddNotes(notes);
		notes.Add(NoteKind.ClassesWithinInterface, new NoteInfo("Classes within interfaces are not allowed in C#. Move this class elsewhere:", NoteSeverity.ToDo, false));
		notes.Add(NoteKind.EnumsWithinInterface, new NoteInfo("Enums within interfaces are not allowed in C#. Move this enum elsewhere:", NoteSeverity.ToDo, false));
		notes.Add(NoteKind.InterfaceWithinInterface, new NoteInfo("Interfaces within interfaces are not allowed in C#. Move this interface elsewhere:", NoteSeverity.ToDo, false));
		notes.Add(NoteKind.StructuresWithinInterface, new NoteInfo("Structures within interfaces are not allowed in C#. Move this structure elsewhere:", NoteSeverity.ToDo, false));
		notes.Add(NoteKind.DelegatesWithinInterface, new NoteInfo("Delegates within interfaces are not allowed in C#. Move this delegate elsewhere:", NoteSeverity.ToDo, false));
		// Each message ends with a colon, and the third argument is true for only some kinds, such
		// as this one.
		notes.Add(NoteKind.CantAssignToReadOnlyPropertyOutsideOfConstructors, new NoteInfo("C# does not allow assigning to readonly properties outside of constructors:", NoteSeverity.ToDo, true));
		notes.Add(NoteKind.DynamicRequiresVersionFourOrHigherFramework, new NoteInfo("The 'dynamic' keyword requires version 4 or higher of the .NET Framework:", NoteSeverity.ToDo, false));
		notes.Add(NoteKind.UnnecessaryAssignmentToNothing, new NoteInfo("This unnecessary assignment of 'Nothing' to a local variable was commented (as specified in your enhancement options):", NoteSeverity.Note, true));
		notes.Add(NoteKind.CommentedUnusedLocalVariable, new NoteInfo("This unused local variable was commented (as specified in your enhancement options):", NoteSeverity.Note, false));
		notes.Add(NoteKind.ChangedByRefParamToValueParam, new NoteInfo("A 'ref' parameter was changed to a 'value' parameter since its identity does not change within the method (as specified in your enhancement options):", NoteSeverity.Note, true));
		notes.Add(NoteKind.CannotAssignLambdaToVar, new NoteInfo("Lambda expressions cannot be assigned to 'var':", NoteSeverity.ToDo, false));
		notes.Add(NoteKind.ConcatenationOperatorForVBAccess, new NoteInfo("This method is necessary to use the concatenation operator defined below from VB code:", NoteSeverity.Note, false));
		notes.Add(NoteKind.TestForThisDefineOccursBeforeTheDefine, new NoteInfo("A test for this #define occurs before this statement, so this statement cannot be moved to the top of the file:", NoteSeverity.ToDo, false));
		notes.Add(NoteKind.CSharpCompilerConstantsCannotBeSetToExplicitValues, new NoteInfo("C# compiler constants cannot be set to explicit values:", NoteSeverity.ToDo, false));
		notes.Add(NoteKind.DifferentFormatsForEmbeddedResourceNames, new NoteInfo("VB & C# use different formats for embedded resource names. You may need to adjust references to these names:", NoteSeverity.Warning, false));
		notes.Add(NoteKind.ConvertedEventHandlerWireups, new NoteInfo("Converted event handler wireups:", NoteSeverity.Note, false));
		notes.Add(NoteKind.ConvertedDesignTimeEventHandlerWireups, new NoteInfo("Converted design-time event handler wireups:", NoteSeverity.Note, false));
		notes.Add(NoteKind.ConvertedStaticEventHandlerWireups, new NoteInfo("Converted static event handler wireups:", NoteSeverity.Note, false));
		notes.Add(NoteKind.EveryFieldInCSharpAnonymousTypeInitializerIsImmutable, new NoteInfo("Every field in a C# anonymous type initializer is immutable:", NoteSeverity.Warning, true));
		notes.Add(NoteKind.CommentedLineSinceCSharpNonAliasedUsingStatementsOnlyOperateOnNamespaces, new NoteInfo("The following line has been commented since C# non-aliased 'using' statements only operate on namespaces:", NoteSeverity.Note, false));
		notes.Add(NoteKind.InstanceFieldsCannotBeInitializedViaOtherInstanceFields, new NoteInfo("Instance fields cannot be initialized using other instance fields in C#:", NoteSeverity.ToDo, true));
		notes.Add(NoteKind.NumericLabels, new NoteInfo("Numeric labels are not allowed in C#:", NoteSeverity.ToDo, false));
		notes.Add(NoteKind.OverloadedMethodsCreated, new NoteInfo("Overloaded method(s) are created above to convert the following method having optional parameters:", NoteSeverity.Note, true));
		notes.Add(NoteKind.BaseClassFinalize, new NoteInfo("The base class Finalize method is automatically called from the destructor:", NoteSeverity.Note, false));
		notes.Add(NoteKind.ConstructorButNoType, new NoteInfo("This method is a constructor, but no class name was found:", NoteSeverity.ToDo, false));
		notes.Add(NoteKind.DestructorButNoType, new NoteInfo("This method is a destructor, but no class name was found:", NoteSeverity.ToDo, false));
		notes.Add(NoteKind.FormerlyVBProjectLevelImports, new NoteInfo("Formerly VB project-level imports:", NoteSeverity.Note, false));
		notes.Add(NoteKind.FormerlyVBWebConfigImports, new NoteInfo("Formerly VB web.config imports:", NoteSeverity.Note, false));

	}

}

/// <summary>
/// The two properties are implemented explicitly, so callers reach TypeParams and
/// FullyQualifiedName only through an ITypeInfo reference. Code in the same assembly reads the
/// internal fields directly.
/// </summary>
class SourceTypeInfo : ITypeInfo
{
	internal string fullName;
	internal int typeParamCount;
	internal SourceTypeInfo parentType;
	/// <summary>
	/// The modifier set is stored by reference, not copied, so later changes to the caller's set
	/// show through here.
	/// </summary>
	internal HashSet<TypeModifier> modifiers;
	/// <summary>
	/// Starts as an empty list for every instance, so code can append to it without a null check.
	/// </summary>
	internal List<TypeMember> members = new List<TypeMember>();
	internal List<string> baseTypeNames = new List<string>();
	internal SourceTypeInfo(string name, int typeParams, SourceTypeInfo parent, HashSet<TypeModifier> typeModifiers)
	{
		fullName = name;
		typeParamCount = typeParams;
		parentType = parent;
		modifiers = typeModifiers;
	}
	int ITypeInfo.TypeParams
	{
		get
		{
			return typeParamCount;
		}
	}
	string ITypeInfo.FullyQualifiedName
	{
		get
		{
			return fullName;
		}
	}
}

/// <summary>
/// Holds only name and arity. It has no parent, members or modifiers, unlike SourceTypeInfo.
/// </summary>
class ExternalTypeInfo : ITypeInfo
{
	internal string fullName;
	internal int typeParamCount;
	internal ExternalTypeInfo(string name, int typeParams)
	{
		fullName = name;
		typeParamCount = typeParams;
	}
	int ITypeInfo.TypeParams
	{
		get
		{
			return typeParamCount;
		}
	}
	string ITypeInfo.FullyQualifiedName
	{
		get
		{
			return fullName;
		}
	}
}

/// <summary>
/// Most fields are plain copies of constructor arguments. The TypeReference is built lazily from
/// typeName, typeSuffix, typeArguments, language and isArrayType.
/// </summary>
class MemberSignature
{
	internal MemberCategory category;
	internal string name;
	internal bool isShared;
	internal bool isReadOnly;
	internal string declaringTypeName;
	internal bool isExtension;
	internal int typeParameterCount;
	internal bool hasParamArray;
	internal int parameterCount;
	internal int requiredParameterCount;
	internal List<MemberParameter> parameters;
	internal string typeParameterList;
	internal bool involvesGenerics;
	internal SourceLanguage language;
	internal ParameterSignature parameterSignature;
	bool typeResolved;
	bool isArrayType;
	internal string typeName;
	string typeSuffix;
	internal string typeArguments;
	internal bool hasType;
	internal bool needsTypeResolution;
	TypeReference resolvedType;
	internal MemberSignature(MemberCategory memberCategory, string memberName, string memberTypeName, bool shared, bool readOnly, string declaringType, bool extension, int typeParams, bool paramArray, string suffix, string memberTypeArguments, string memberTypeParameterList, List<MemberParameter> memberParameters, int requiredParameters, SourceLanguage sourceLanguage, bool typed, bool arrayType)
	{
		category = memberCategory;
		name = memberName;
		isShared = shared;
		isReadOnly = readOnly;
		declaringTypeName = declaringType;
		isExtension = extension;
		typeParameterCount = typeParams;
		hasParamArray = paramArray;
		parameters = memberParameters;
		// A null parameter list leaves parameterCount and requiredParameterCount at their default
		// of 0.
		if (parameters != null)
		{
			parameterCount = parameters.Count;
			requiredParameterCount = requiredParameters;
		}
		typeParameterList = memberTypeParameterList;
		language = sourceLanguage;
		// Only methods get a ParameterSignature; for every other category it stays null. Its
		// fourth argument is true when there is at least one parameter, e.g. 0 parameters gives
		// false.
		if (category == MemberCategory.Methods)
		{
			parameterSignature = new ParameterSignature(typed, false, false, parameterCount > 0, parameterCount, requiredParameters, false);
		}
		typeName = memberTypeName;
		isArrayType = arrayType;
		typeSuffix = suffix;
		typeArguments = memberTypeArguments;
		hasType = typed;
		// Fields and properties always need resolution, even when typed is false. Other categories
		// need it only when they are typed.
		needsTypeResolution = typed || category == MemberCategory.Fields || category == MemberCategory.Properties;
		// typeArguments and typeParameterList must be non-null, because Length is read on both.
		// For example, with "" for both and a non-generic type name, involvesGenerics is false.
		involvesGenerics = typeArguments.Length > 0 || typeParameterList.Length > 0 || TypeNameHelper.IsGenericName(memberTypeName);
	}
	/// <summary>
	/// Builds the TypeReference once and caches it, with typeResolved marking that the cache is
	/// filled. When needsTypeResolution is false, this returns null.
	/// </summary>
	internal TypeReference ResolvedType
	{
		get
		{
			if (needsTypeResolution && !typeResolved)
			{
				resolvedType = new TypeReference(typeName, typeSuffix, typeArguments, false, language, isArrayType);
				typeResolved = true;
			}
			return resolvedType;
		}
	}

}
