/// <summary>
/// The built-in samples: one member per sample that Samples holds. The Samples menu
/// (SampleLoader) names some of them otherwise; those names stand for the same sample. The samples
/// from ClassLevelDeclarations on hold a source and no target.
/// </summary>
public enum Sample
{
	Arrays,
	AssignmentVsEquality,
	AttributesSample,
	DateFunctions,
	EventsAndDelegates,
	ForLoops,
	GarbageInput,
	GenericClasses,
	GenericMethods,
	IfElse,
	Inheritance,
	Interfaces,
	LambdasSample,
	LegacyFunctionReturnStyle,
	LineContinuations,
	Linq,
	LocalStaticVariables,
	MessageBoxes,
	Modules,
	NamedArguments,
	ObjectAndCollectionInitializers,
	OnErrorGoTo,
	OperatorOverloading,
	OptionalParameters,
	Preprocessor,
	Properties,
	SelectCase,
	StringFunctions,
	StringLiterals,
	TryCatchFinally,
	TypeComparisonAndCasting,
	UnmanagedDLLAccess,
	WhileLoops,
	WithBlocks,

	// The menu's names for the samples above.
	ArrayBasic = Arrays,
	ArrayBoundQueries = Arrays,
	ArrayReDim = Arrays,
	APIFunctions = UnmanagedDLLAccess,
	Attributes = AttributesSample,
	ConditionalCompilation = Preprocessor,
	FunctionReturnStatements = LegacyFunctionReturnStyle,
	IIf = IfElse,
	InheritanceKeywords = Inheritance,
	LambdasTest = LambdasSample,
	LinqSample = Linq,
	ModulePrefixing = Modules,
	ParameterizedPropertiesSample = Properties,
	StaticVariables = LocalStaticVariables,

	// Samples with no target in Samples.
	ClassLevelDeclarations = 100,
	Enums,
	LocalDeclarations,
	LogicalExpressions,
	MultiDeclarationLines,
	MultiStatementLines
}
