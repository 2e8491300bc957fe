/*
 * Declares the program's internal enums and two delegates, with no logic of their own. No member
 * is given an explicit value, so each enum is int-based and numbers its members from 0 in
 * declaration order. Inserting or reordering members shifts the numbers of every later member,
 * which matters wherever these values are stored, cast or compared numerically.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.CSharp;
using Microsoft.VisualBasic;

/// <summary>
/// Because None comes first it is 0, so default(BlockKind) and any zero-initialized field read as
/// None; the last member, UsingBlock, is 9.
/// </summary>
internal enum BlockKind
{
	None,//used to initialize variable
	ClassBlock,
	DoBlock,
	ForBlock,
	InterfaceBlock,
	SelectBlock,
	StructureBlock,
	TryBlock,
	WhileBlock,
	UsingBlock,

}

internal enum ConversionCommentKind
{
	Note,
	Warning,
	ToDo,
}

/// <summary>
/// With implicit numbering, a reason added anywhere but the end renumbers all reasons after it.
/// </summary>
internal enum ConversionCommentReason
{
	CTypeTargetIsGenericTypeParameter,
	TargetLanguageDoesNotAllowImportingXMLNamespaces,
	VBIntegerCastsConvertTrueToNegativeOne,
	CallToVBErrFunction,
	ExceptionVariablesOnlyDeclaredInCatch,
	ForEachVariablesOnlyDeclaredInHeader,
	ContinueStatementNotMatchingImmediatelyEnclosingBlock,
	ExitStatementNotMatchingImmediatelyEnclosingBlock,
	ExitTry,
	FormerlyVBStaticLocalVariables,
	LocalStaticVariableMovedToClassLevel,
	FollowingOnErrorGotoCannotBeConverted,
	AppConvertsFromVBDotNetNotVB6,
	OpExplicit,
	SelectCase,
	MembersCannotBeNamedSameAsEnclosingType,
	PassingConstantFunctionCallOrPropertyCallAsRefArg,
	ReferenceToVBMyForms,
	ReferenceToVBMyWebServices,
	BlockWasOnlyRequiredToSupportMySettings,
	ParameterizedPropertyDivideIntoTwoMethods,
	ParameterizedPropertyRewrittenAsSet,
	ParameterizedPropertyRewrittenAsFunction,
	NoEquivalentToOverloadingLikeOperator,
	NoEquivalentToOverloadingIntegerDivision,
	NoEquivalentToOverloadingExponentiationOperator,
	StepIncrementNotConfirmedPositive,
	VBGlobalReplaceHasStartParameter,
	NoEquivalentToVBImplicitOnceOnlyVariableInitializationWithinLoops,
	ResumeStatementNotConverted,
	ResumeNextStatementNotConverted,
	OnErrorResumeNextStatementNotConverted,
	OnErrorGotoNegativeOneNotConverted,
	NoEquivalentToWhen,
	ReDimCouldNotBeResolved,
	ExitSelectMustBeManuallyConverted,
	InsertedReturnStatement,
	ForLoopEndingConditionTempVarCreated,
	BlockReproducesReDimPreserve,
	MyClassKeyword,
	DynamicRequiresVersionFourOrHigherFramework,
	StrictHandlesConversionOnlyAppliesToFieldsDeclaredInSameClass,
	UnnecessaryAssignmentToNothing,
	CommentedUnusedLocalVariable,
	ChangedByRefParamToValueParam,
	ConcatenationOperatorForVBAccess,
	TestForThisDefineOccursBeforeTheDefine,
	ConvertedEventHandlerWireups,
	ConvertedDesignTimeEventHandlerWireups,
	ConvertedStaticEventHandlerWireups,
	ConstructorButNoType,
	DestructorButNoType,
	BitShiftingOnSmallIntegerTypes,
	OverloadedMethodsCreated,
	CommentedLineSinceCSharpNonAliasedUsingStatementsOnlyOperateOnNamespaces,
	InstanceFieldsCannotBeInitializedViaOtherInstanceFields,
	EveryFieldInCSharpAnonymousTypeInitializerIsImmutable,
	CSharpCompilerConstantsCannotBeSetToExplicitValues,
	DelegatesWithinInterface,
	EnumsWithinInterface,
	ClassesWithinInterface,
	StructuresWithinInterface,
	InterfaceWithinInterface,
	NumericLabels,
	DifferentFormatsForEmbeddedResourceNames,
	BaseClassFinalize,
	FormerlyVBProjectLevelImports,
	FormerlyVBWebConfigImports,
	CannotAssignLambdaToVar,
}

/// <summary>
/// Only two values exist, and the default, 0, is OriginalCode.
/// </summary>
internal enum CodeSide
{
	OriginalCode,
	ConvertedCode,
}

internal enum BracketKind
{
	Round,
	Square,
	Curly,
	Angle
}

internal enum CollectionKind
{
	ListType,
	DictionaryType,
	ArrayType

}

/// <summary>
/// None is 0, so an unset MemberKind reads as None rather than Fields.
/// </summary>
internal enum MemberKind
{
	None,
	Fields,
	Methods,
	Properties
}

internal enum VariableScope
{
	Local,
	ClassLevel,
	Global
}

/// <summary>
/// The argument and the result share one type, so several instances can be chained, each taking the
/// previous one's output.
/// </summary>
internal delegate T Transform<T>(T value);

internal enum MethodTargetKind
{
	ClassMethods,
	GlobalMethods,
	OuterClassStaticMethods,
	OuterClassInstanceMethods,
	DelegateVariable
}

internal enum StartupBaseKind
{
	NoBase,
	WindowsFormBase,
	ConsoleBase,
	SomeOtherBase
}

internal enum StatementHeaderKind
{
	Other,
	AbstractMethodHeader,
	DelegateDeclaration,
	OlderStyleAPIDeclaration,
	MethodHeader,
	ShorthandProperty,
	ClassHeader,
	StructureHeader,
	ModuleHeader,
	InterfaceHeader,
	EnumHeader,
	CustomEvent,
	EventDeclaration,
	FileLevelDeclaration,
	ImportsStatement,
	NamespaceStatement
}

internal enum StaticHelperClass
{
	Array,
	String,
	DateTime,
	Math
}

/// <summary>
/// Returns nothing. The two flags travel apart from the message text, so a handler can act on them
/// without parsing the string.
/// </summary>
internal delegate void StatusCallback(string message, bool isWarning, bool isFinal);

/// <summary>
/// The blank line inside the list does not affect numbering: Collection is 1, MyComputer is 2 and
/// VBCommandLineArgs is 18.
/// </summary>
internal enum HelperClassKind
{
	None,
	Collection,

	MyComputer,
	MyApplication,
	MyApplicationPartial,
	ThreadSafeObjectProvider,
	ValClass,
	IsNumericClass,
	IsDateClass,
	DateDiffClass,
	MidStatementClass,
	RightClass,
	LeftClass,
	MidFunctionClass,
	ReplaceClass,
	StrReverseClass,
	VBPaddingClass,
	VBNumericCasts,
	VBCommandLineArgs
}

internal enum ConversionSourceKind
{
	Projects,
	Folders
}

/// <summary>
/// The phases are numbered 0 to 4 in the listed order, so any ordering comparison on them follows
/// this sequence.
/// </summary>
internal enum SymbolScanPhase
{
	TypesIndexersStaticsAndAssemblyBaseClassMembers,
	BaseClasses,
	Members,
	Fields,
	UserBaseClassMembers
}

/// <summary>
/// None is last, so it is 5, and default(TypeKind) is ClassType, not None; code that needs to mean
/// no type must assign None explicitly.
/// </summary>
internal enum TypeKind
{
	ClassType,
	StructType,
	InterfaceType,
	EnumType,
	DelegateType,
	None // Represents that no type specified, which is different from an empty string if a type has been specfied.
}

/// <summary>
/// NoBlock is 0, so an unassigned ControlBlockKind reads as NoBlock.
/// </summary>
internal enum ControlBlockKind
{
	NoBlock,
	IfBlock,
	ElseIfBlock,
	ForBlock,
	WhileBlock,
	DoWhileBlock,
	SwitchBlock,
	OtherBlock
}

/// <summary>
/// The values rise from DPIRegular at 0 to DPIExtraLarge at 2.
/// </summary>
internal enum DpiLevel
{
	DPIRegular,
	DPILarge,
	DPIExtraLarge
}
