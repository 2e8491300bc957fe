using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// CodeLanguage
/// There is no "none" member, so default(CodeLanguage) is VBCode.
/// </summary>
enum CodeLanguage
{
	/// <summary>
    /// V b code
    /// </summary>
	VBCode, 
	/// <summary>
	/// The C plus code
	/// </summary>
	CPlusCode, 
	/// <summary>
	/// The java code
	/// </summary>
	JavaCode, 
	/// <summary>
	/// The c sharp code
	/// </summary>
	CSharpCode 
}


/// <summary>
/// Enum DimConversionTypes
/// </summary>
enum DimConversionTypes
{
	/// <summary>
	/// The local
	/// </summary>
	Local, 
	/// <summary>
	/// The class level
	/// </summary>
	ClassLevel, 
	/// <summary>
	/// The global
	/// </summary>
	Global 
}

/// <summary>
/// Enum BaseClassKind
/// </summary>
enum BaseClassKind
{
	/// <summary>
	/// The no base
	/// </summary>
	NoBase, 
	/// <summary>
	/// The windows form base
	/// </summary>
	WindowsFormBase,
	/// <summary>
	/// The console base
	/// </summary>
	ConsoleBase, 
	/// <summary>
	/// The some other base
	/// </summary>
	SomeOtherBase 
}

/// <summary>
/// Enum ReferenceLoadStage
/// </summary>
enum ReferenceLoadStage
{
	/// <summary>
    /// The types indexers statics and assembly base class members
    /// </summary>
	TypesIndexersStaticsAndAssemblyBaseClassMembers, // -form init
    /// <summary>
    /// The base classes
    /// </summary>
    BaseClasses,     // -form init
    /// <summary>
    /// The members
    /// </summary>
    Members,         // -form load
    /// <summary>
    /// The fields
    /// </summary>
    Fields,          // -form load
    /// <summary>
    /// The user base class members
    /// </summary>
    UserBaseClassMembers    // -must do at form load since otherwise CodeFile.FindMember does not properly handle Me references to members in the base class which is the one being converted
}

/// <summary>
/// Enum OperatorPrecedence
/// Members run from tightest binding to loosest, so a smaller value binds more tightly. None is
/// last and compares above every real level.
/// </summary>
enum OperatorPrecedence
{
    /// <summary>
    /// The unary ops
    /// </summary>
    UnaryOps = 0,
    /// <summary>
    /// The multiplicative or higher
    /// </summary>
    MultiplicativeOrHigher,
    /// <summary>
    /// The additive or higher
    /// </summary>
    AdditiveOrHigher,
    /// <summary>
    /// The bit shifts or higher
    /// </summary>
    BitShiftsOrHigher,
    /// <summary>
    /// The relational or higher
    /// </summary>
    RelationalOrHigher,
    /// <summary>
    /// The equality or higher
    /// </summary>
    EqualityOrHigher,
    /// <summary>
    /// The bitwise or higher
    /// </summary>
    BitwiseOrHigher,
    /// <summary>
    /// The logical or higher
    /// </summary>
    LogicalOrHigher,
    /// <summary>
    /// The none
    /// </summary>
    None
}


/// <summary>
/// SnippetColorItem
/// </summary>
enum SnippetColorItem
{
    /// <summary>
    /// The keyword items
    /// </summary>
    KeywordItems,
    /// <summary>
    /// The type items
    /// </summary>
    TypeItems,
    /// <summary>
    /// The comment items
    /// </summary>
    CommentItems,
    /// <summary>
    /// The preprocessor term items
    /// </summary>
    PreprocessorTermItems,
    /// <summary>
    /// The string literal items
    /// </summary>
    StringLiteralItems,
    /// <summary>
    /// The include file items
    /// </summary>
    IncludeFileItems
}

/// <summary>
/// Enum PrimitiveType
/// None is the first member, so an unassigned PrimitiveType reads as None. Members are listed in no
/// width or signedness order, so comparing them numerically has no meaning.
/// </summary>
enum PrimitiveType
{
	/// <summary>
	/// The none
	/// </summary>
	None,
	/// <summary>
	/// The int
	/// </summary>
	Int,
	/// <summary>
	/// The long
	/// </summary>
	Long,
	/// <summary>
	/// The short
	/// </summary>
	Short,
	/// <summary>
	/// The byte
	/// </summary>
	Byte,
	/// <summary>
	/// The s byte
	/// </summary>
	SByte,
	/// <summary>
	/// The double
	/// </summary>
	Double,
	/// <summary>
	/// The float
	/// </summary>
	Float,
	/// <summary>
	/// The decimal
	/// </summary>
	Decimal,
	/// <summary>
	/// The char
	/// </summary>
	Char,
	/// <summary>
	/// The string
	/// </summary>
	String,
	/// <summary>
	/// The boolean
	/// </summary>
	Boolean,
	/// <summary>
	/// The date
	/// </summary>
	Date,
	/// <summary>
	/// The object
	/// </summary>
	Object,
	/// <summary>
	/// The unsigned int
	/// </summary>
	UnsignedInt,
	/// <summary>
	/// The unsigned long
	/// </summary>
	UnsignedLong,
	/// <summary>
	/// The unsigned short
	/// </summary>
	UnsignedShort,
	/// <summary>
	/// The int PTR
	/// </summary>
	IntPtr,
	/// <summary>
	/// The u int PTR
	/// </summary>
	UIntPtr
}
/// <summary>
/// Enum IndexerKind
/// </summary>
enum IndexerKind
{
	/// <summary>
    /// The non generic array type with indexer
    /// </summary>
	ArrayTypeTraits,
	/// <summary>
    /// The generic type with indexer
    /// </summary>
    GenericTypeWithIndexer,
    /// <summary>
    /// The non generic type with indexer
    /// </summary>
    NonGenericTypeWithIndexer,
    /// <summary>
    /// The none
    /// </summary>
    None
}
/// <summary>
/// Enum CodeKind
/// </summary>
enum CodeKind
{
	/// <summary>
    /// The original
    /// </summary>
    OriginalCode,
    /// <summary>
    /// The converted
    /// </summary>
    ConvertedCode
}
/// <summary>
/// The framework versions
/// Members are declared in release order, so comparing two values with &lt; or &gt; follows the
/// framework release order. None is declared last, so default(FrameworkVersion) is Version2, not
/// None. Always assign None explicitly where "no version yet" is meant.
/// </summary>
enum FrameworkVersion
{
	/// <summary>
	/// Version2
	/// </summary>
	Version2,
	/// <summary>
	/// Version3
	/// </summary>
	Version3,
	/// <summary>
	/// Version3p5
	/// </summary>
	Version3p5,
	/// <summary>
	/// Version4
	/// </summary>
	Version4,
	/// <summary>
	/// The none
	/// </summary>
	None
}

/// <summary>
/// All possibilities for a complex type
/// </summary>
enum ComplexTypeKind
{
	/// <summary>
	/// List(Of T)
	/// </summary>
	ListType,
	/// <summary>
	/// Dictionary(Of Int32, String)
	/// </summary>
	DictionaryType,
	/// <summary>
	/// Integer()
	/// </summary>
	ArrayType
}

// Used to standardize the way info on certain traits is stored
interface ITypeTraits
{
	/// <summary>
	/// The interface declares only getters, so code that works through ITypeTraits can read these
	/// traits but never set them. Each implementer decides whether a value is stored or computed
	/// when it is read.
	/// </summary>
	int TypeParams
	{
		get;
	}
	// Eg: Foo(Of A, B, C), Foo(Of A, B, C, D) must return Foo(Of A, B, C)
	string FullyQualifiedName
	{
		get;
	}
}

/// <summary>
/// Legacy concept, still used sparingly.  Eventually may want to walk the
/// Base classes of a class to get the "Base" type in the legacy context, but
/// may no longer be necesssary in the converted .NET context.
/// </summary>
enum MemberCategory
{
	/// <summary>
    /// Any field
    /// </summary>
	None,
	/// <summary>
    /// Any field - Not separated out because VB.NET Class_Initialize into New logic depends on ambiguity of Fields with Methods
    /// </summary>
	Fields,
	/// <summary>
    /// Any method, function, sub
    /// </summary>
	Methods,
	/// <summary>
    /// Any Property.  Only used to hint/validate parser logic.  Semantics are exactly the same as Methods.
    /// </summary>
	Properties	// Only used to assert that Methods conversion is working properly
}

/// <summary>
/// Members take the default values Round = 0, Square = 1, Curly = 2 and Angle = 3. Inserting or
/// reordering members shifts these numbers, which matters wherever a BracketType is stored or
/// compared as an integer.
/// </summary>
enum BracketType
{
	/// <summary>
	/// The round
	/// </summary>
	Round,
	//IMPORTANT: Expression code depends on open/close bracket always being next to each other
	/// <summary>
	/// The square
	/// </summary>
	Square,
	/// <summary>
	/// The curly
	/// </summary>
	Curly,
	/// <summary>
	/// The angle
	/// </summary>
	Angle
}

/// <summary>
/// Set when an otherwise normal Code object turns out to require special
/// handling, such as an If that isn't multi-line.
/// </summary>
enum BlockType
{
	/// <summary>
	/// The none
	/// </summary>
	None,
	/// <summary>
	/// The class block
	/// </summary>
	ClassBlock,
	/// <summary>
	/// The do block
	/// </summary>
	DoBlock,
	/// <summary>
	/// The for block
	/// </summary>
	ForBlock,
	/// <summary>
	/// The interface block
	/// </summary>
	InterfaceBlock,
	/// <summary>
	/// The select block
	/// </summary>
	SelectBlock,
	/// <summary>
	/// The structure block
	/// </summary>
	StructureBlock,
	/// <summary>
	/// The try block
	/// </summary>
	TryBlock,
	/// <summary>
	/// The while block
	/// </summary>
	WhileBlock,
	/// <summary>
	/// The using block
	/// </summary>
	UsingBlock
}


/// <summary>
/// Used to identify the declaration-like Code objects that we support.  Others
/// are an empty string.
/// </summary>
enum DeclarationType
{
	/// <summary>
	/// The other
	/// </summary>
	Other,
	/// <summary>
	/// The abstract method header
	/// </summary>
	AbstractMethodHeader,
	/// <summary>
	/// The delegate declaration
	/// </summary>
	DelegateDeclaration,
	/// <summary>
	/// The older style API declaration
	/// </summary>
	OlderStyleAPIDeclaration,
	/// <summary>
	/// The method header
	/// </summary>
	MethodHeader,
	/// <summary>
	/// The shorthand property
	/// </summary>
	ShorthandProperty,
	/// <summary>
	/// The class header
	/// </summary>
	ClassHeader,
	/// <summary>
	/// The structure header
	/// </summary>
	StructureHeader,
	/// <summary>
	/// The module header
	/// </summary>
	ModuleHeader,
	/// <summary>
	/// The interface header
	/// </summary>
	InterfaceHeader,
	/// <summary>
	/// The enum header
	/// </summary>
	EnumHeader,
	/// <summary>
	/// The custom event
	/// </summary>
	CustomEvent,
	/// <summary>
	/// The event declaration
	/// </summary>
	EventDeclaration,
	/// <summary>
	/// The field declaration
	/// </summary>
	FieldDeclaration,
	/// <summary>
	/// The imports statement
	/// </summary>
	ImportsStatement,
	/// <summary>
	/// The namespace statement
	/// </summary>
	NamespaceStatement,
	/// <summary>
	/// Visual Basic source: LineRewriter.ExpandConvertAsync lowers Await only for it
	/// </summary>
	VB,
	/// <summary>
	/// The preserved multiline string field initializer
	/// </summary>
	PreservedMultilineStringFieldInitializer
}
/// <summary>
/// Enum NamingConflict
/// </summary>
enum NamingConflict
{
	/// <summary>
    /// The none
    /// </summary>
    None,
	/// <summary>
    /// The member same name as enclosing type
    /// </summary>
    MemberSameNameAsEnclosingType
}
/// <summary>
/// The source locations
/// </summary>
enum SourceLocation
{
	/// <summary>
	/// The sample location
	/// </summary>
	SampleLocation,
	/// <summary>
	/// The file location
	/// </summary>
	FileLocation
}
/// <summary>
/// Enum HelperType
/// </summary>
enum HelperType
{
	/// <summary>
	/// The none
	/// </summary>
	None,
	/// <summary>
	/// The collection
	/// </summary>
	Collection,
	/// <summary>
	/// My Computer
	/// </summary>
	MyComputer,
	/// <summary>
	/// My ApplicationBase
	/// </summary>
	MyApplication,
	/// <summary>
	/// The application base partial
	/// </summary>
	MyApplicationPartial,
	/// <summary>
	/// My PortableObject Provider
	/// </summary>
	ThreadSafeObjectProvider,
	/// <summary>
	/// The vb conversion helper provider
	/// </summary>
	ConversionHelper,
	/// <summary>
	/// The Numeric helper
	/// </summary>
	NumericHelper,
	/// <summary>
	/// The date helper
	/// </summary>
	DateHelper,
	/// <summary>
	/// The vb strings
	/// </summary>
	VBStrings,
	/// <summary>
	/// The vb casting
	/// </summary>
	VBCasting
}
/// <summary>
/// Enum CodeOrigin
/// </summary>
enum CodeOrigin
{
	/// <summary>
    /// The user code
    /// </summary>
	UserCode, 
	/// <summary>
    /// The custom assembly code
    /// </summary>
    CustomAssemblyCode, 
    /// <summary>
    /// The system assembly code
    /// </summary>
    SystemAssemblyCode,
    /// <summary>
    /// The kind of a passed argument: a method's value or a ref target
    /// </summary>
    Method,
    Ref
}
/// <summary>
/// Enum CommentSeverity
/// </summary>
enum CommentSeverity
{
	/// <summary>
    /// The note
    /// </summary>
	Note,
	/// <summary>
    /// The warning
    /// </summary>
    Warning,
	/// <summary>
    /// To do
    /// </summary>
    ToDo 
}
/// <summary>
/// Enum ConversionNote
/// </summary>
enum ConversionNote
{
	/// <summary>
    /// The invalid syntax
    /// </summary>
	InvalidSyntax, 
	/// <summary>
    /// The cast of boolean to signed integer type or floating point
    /// </summary>
    CastOfBooleanToSignedIntegerOrFloatingPoint,
	/// <summary>
    /// The cast of boolean to unsigned integer
    /// </summary>
    CastOfBooleanToUnsignedInteger,
	/// <summary>
    /// The string literal close not found
    /// </summary>
    StringLiteralCloseNotFound,
	/// <summary>
    /// The c type target is generic type parameter
    /// </summary>
    CTypeTargetIsGenericTypeParameter,
	/// <summary>
    /// The target language does not allow importing XML namespaces
    /// </summary>
    TargetLanguageDoesNotAllowImportingXMLNamespaces,
	/// <summary>
    /// The call to vb error function
    /// </summary>
    CallToVBErrFunction,
	/// <summary>
    /// The exception variables only declared in catch
    /// </summary>
    ExceptionVariablesOnlyDeclaredInCatch,
	/// <summary>
    /// The for each variables only declared in header
    /// </summary>
    ForEachVariablesOnlyDeclaredInHeader,
	/// <summary>
    /// The continue statement not matching immediately enclosing block
    /// </summary>
    ContinueStatementNotMatchingImmediatelyEnclosingBlock,
	/// <summary>
    /// The exit statement not matching immediately enclosing block
    /// </summary>
    ExitStatementNotMatchingImmediatelyEnclosingBlock,
	/// <summary>
    /// The exit try
    /// </summary>
    ExitTry,
	/// <summary>
    /// Forerly vb static local variables
    /// </summary>
    FormerlyVBStaticLocalVariables,
    /// <summary>
    /// Local static variable moved to class level
    /// </summary>
    LocalStaticVariableMovedToClassLevel,  // Can use truly static if necessary, but should only change where violation of scoping rules would cause a difference
	/// <summary>
    /// The following on error goto cannot be converted
    /// </summary>
    FollowingOnErrorGotoCannotBeConverted,
	/// <summary>
    /// The app converts from vb dot net not vb6
    /// </summary>
    AppConvertsFromVBDotNetNotVB6,
	/// <summary>
    /// The op explicit
    /// </summary>
    OpExplicit,
	/// <summary>
    /// The select case
    /// </summary>
    SelectCase,
	/// <summary>
    /// The strict handles conversion only applies to fields declared in same class
    /// </summary>
    StrictHandlesConversionOnlyAppliesToFieldsDeclaredInSameClass,
	/// <summary>
    /// The members cannot be named same as enclosing type
    /// </summary>
    MembersCannotBeNamedSameAsEnclosingType,
	/// <summary>
    /// The passing constant function call or property call as reference argument
    /// </summary>
    PassingConstantFunctionCallOrPropertyCallAsRefArg,
	/// <summary>
    /// The reference to vb my forms
    /// </summary>
    ReferenceToVBMyForms,
	/// <summary>
    /// The reference to vb my web services
    /// </summary>
    ReferenceToVBMyWebServices,
	/// <summary>
    /// The block was only required to support my settings
    /// </summary>
    BlockWasOnlyRequiredToSupportMySettings,
	/// <summary>
    /// The parameterized property divide into two methods
    /// </summary>
    ParameterizedPropertyDivideIntoTwoMethods,
	/// <summary>
    /// The parameterized property rewritten as set
    /// </summary>
    ParameterizedPropertyRewrittenAsSet,
	/// <summary>
    /// The parameterized property rewritten as function
    /// </summary>
    ParameterizedPropertyRewrittenAsFunction,
	/// <summary>
    /// The no equivalent to overloading like operator
    /// </summary>
    NoEquivalentToOverloadingLikeOperator,
	/// <summary>
    /// The no equivalent to overloading integer division
    /// </summary>
    NoEquivalentToOverloadingIntegerDivision,
	/// <summary>
    /// The no equivalent to overloading exponentiation operator
    /// </summary>
    NoEquivalentToOverloadingExponentiationOperator,
	/// <summary>
    /// The step increment not confirmed positive
    /// </summary>
    StepIncrementNotConfirmedPositive,
	/// <summary>
    /// The vb namespace replace has start parameter
    /// </summary>
    VBNamespaceReplaceHasStartParameter,
	/// <summary>
    /// The no equivalent to vb implicit once only variable initialization within loops
    /// </summary>
    NoEquivalentToVBImplicitOnceOnlyVariableInitializationWithinLoops,
	/// <summary>
    /// The resume statement not converted
    /// </summary>
    ResumeStatementNotConverted,
	/// <summary>
    /// The resume next statement not converted
    /// </summary>
    ResumeNextStatementNotConverted,
	/// <summary>
    /// The on error resume next statement not converted
    /// </summary>
    OnErrorResumeNextStatementNotConverted,
	/// <summary>
    /// The on error goto negative one not converted
    /// </summary>
    OnErrorGotoNegativeOneNotConverted,
	/// <summary>
    /// The no equivalent to when
    /// </summary>
    NoEquivalentToWhen,
	/// <summary>
    /// The re dim could not be resolved
    /// </summary>
    ReDimCouldNotBeResolved,
	/// <summary>
    /// The exit select must be manually converted
    /// </summary>
    ExitSelectMustBeManuallyConverted,
	/// <summary>
    /// The inserted return statement
    /// </summary>
    InsertedReturnStatement,
	/// <summary>
    /// The for loop ending condition temporary variable created
    /// </summary>
    ForLoopEndingConditionTempVarCreated,
	/// <summary>
    /// The block reproduces re dim preserve
    /// </summary>
    BlockReproducesReDimPreserve,
	/// <summary>
    /// The my class keyword
    /// </summary>
    MyClassKeyword,
	/// <summary>
    /// The cant assign to read only property outside of constructors
    /// </summary>
    CantAssignToReadOnlyPropertyOutsideOfConstructors,
	/// <summary>
    /// The dynamic requires version four or higher framework
    /// </summary>
    DynamicRequiresVersionFourOrHigherFramework,
	/// <summary>
    /// The unnecessary assignment to nothing
    /// </summary>
    UnnecessaryAssignmentToNothing,
	/// <summary>
    /// The commented unused local variable
    /// </summary>
    CommentedUnusedLocalVariable,
	/// <summary>
    /// The changed by reference parameter to value parameter
    /// </summary>
    ChangedByRefParamToValueParam,
	/// <summary>
    /// The concatenation operator for vb access
    /// </summary>
    ConcatenationOperatorForVBAccess,
	/// <summary>
    /// The test for this define occurs before the define
    /// </summary>
    TestForThisDefineOccursBeforeTheDefine,
	/// <summary>
    /// The converted event handler wireups
    /// </summary>
    ConvertedEventHandlerWireups,
	/// <summary>
    /// The converted design time event handler wireups
    /// </summary>
    ConvertedDesignTimeEventHandlerWireups,
	/// <summary>
    /// The converted static event handler wireups
    /// </summary>
    ConvertedStaticEventHandlerWireups,
	/// <summary>
    /// The constructor but no type
    /// </summary>
    ConstructorButNoType,
	/// <summary>
    /// The destructor but no type
    /// </summary>
    DestructorButNoType,
	/// <summary>
    /// The overloaded methods created
    /// </summary>
    OverloadedMethodsCreated,
	/// <summary>
    /// The commented line since c sharp non aliased using statements only operate on namespaces
    /// </summary>
    CommentedLineSinceCSharpNonAliasedUsingStatementsOnlyOperateOnNamespaces,
	/// <summary>
    /// The instance fields cannot be initialized via other instance fields
    /// </summary>
    InstanceFieldsCannotBeInitializedViaOtherInstanceFields,
	/// <summary>
    /// The C sharp anonymous type initializer every field cannot be initialized
    /// </summary>
    EveryFieldInCSharpAnonymousTypeInitializerIsImmutable,
	/// <summary>
    /// The C sharp compiler constants cannot be set to explicit values
    /// </summary>
    CSharpCompilerConstantsCannotBeSetToExplicitValues,
	/// <summary>
    /// The delegates within interface
    /// </summary>
    DelegatesWithinInterface,
	/// <summary>
    /// The enums within interface
    /// </summary>
    EnumsWithinInterface,
	/// <summary>
    /// The classes within interface
    /// </summary>
    ClassesWithinInterface,
	/// <summary>
    /// The structs within interface
    /// </summary>
    StructuresWithinInterface,
	/// <summary>
    /// The interface within interface
    /// </summary>
    InterfaceWithinInterface,
	/// <summary>
    /// The numeric labels
    /// </summary>
    NumericLabels,
	/// <summary>
    /// The different formats for embedded resource names
    /// </summary>
    DifferentFormatsForEmbeddedResourceNames,
	/// <summary>
    /// The base class finalize
    /// </summary>
    BaseClassFinalize,
	/// <summary>
    /// The forerly vb project level imports
    /// </summary>
    FormerlyVBProjectLevelImports,
	/// <summary>
    /// The forerly vb web config imports
    /// </summary>
    FormerlyVBWebConfigImports,
	/// <summary>
    /// The bit shift on a byte, sbyte, short or ushort operand, which C# widens to int
    /// </summary>
    BitShiftingOnSmallIntegerTypes,
	/// <summary>
    /// The variable defaulting to object type bypassed by lambda wrapping
    /// </summary>
    CannotAssignLambdaToVar
}

/// <summary>
/// The projects or folders
/// </summary>
enum ProjectsOrFolders
{
	/// <summary>
	/// The projects
	/// </summary>
	Projects,
	/// <summary>
	/// The folders
	/// </summary>
	Folders,
}

/// <summary>
/// Enum TypeCategory
/// </summary>
enum TypeCategory
{
	/// <summary>
    /// The class type
    /// </summary>
	ClassType, 
	/// <summary>
    /// The structure type
    /// </summary>
    StructType, 
    /// <summary>
    /// The interface type
    /// </summary>
    InterfaceType, 
    /// <summary>
    /// The enum type
    /// </summary>
    EnumType, 
    /// <summary>
    /// The original delegate type
    /// </summary>
    DelegateType, 
    /// <summary>
    /// The none
    /// </summary>
    None 
}

/// <summary>
/// Enum ControlBlock
/// </summary>
enum ControlBlock
{
	/// <summary>
    /// The no block
    /// </summary>
    NoBlock,
    /// <summary>
    /// The if block
    /// </summary>
    IfBlock,
    /// <summary>
    /// The else block
    /// </summary>
    ElseIfBlock,
    /// <summary>
    /// The for block
    /// </summary>
    ForBlock,
    /// <summary>
    /// The while block
    /// </summary>
    WhileBlock,
    /// <summary>
    /// The do block
    /// </summary>
    DoWhileBlock,
    /// <summary>
    /// The switch block
    /// </summary>
    SwitchBlock,
    /// <summary>
    /// The other block
    /// </summary>
    OtherBlock
}
