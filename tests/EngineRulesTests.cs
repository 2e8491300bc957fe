using System;
using System.Linq;
using Xunit;

// Rules of the conversion engine, each through the core with a short VB input (as a sample
// converts), checked on the converted line the rule produces.
public class EngineRulesTests
{
	static EngineRulesTests()
	{
		AppUI.EnvIsBatchConversion = true;
		ApplicationEvents.Initialize();
	}

	static string[] Convert(string vb)
	{
		LineConversion.ResetDefaultOptions();
		return CodeConverter.ConvertCode(vb, true, false, "").Replace("\r", "").Split('\n').Select(l => l.Trim()).ToArray();
	}

	// Declarations: a Sub header keeps its name and becomes void; attributes close at their '>'.
	[Fact]
	public void MethodHeadersAndAttributesConvert()
	{
		string[] cs = Convert("<Obsolete()> Public Sub Tidy(ByVal count As Integer)\nEnd Sub\nPrivate Function Twice(x As Integer) As Integer\n\tReturn x * 2\nEnd Function");
		Assert.Contains("[Obsolete()]", cs);
		Assert.Contains("public void Tidy(int count)", cs);
		Assert.Contains("private int Twice(int x)", cs);
	}

	// VB keywords inside statements: Nothing, New, Me, True and Return.
	[Fact]
	public void StatementKeywordsBecomeTheirCSharpSpelling()
	{
		string[] cs = Convert("Sub S()\n\tDim o As Object\n\to = New Object()\n\tMe.Refresh(True)\n\tIf o Is Nothing Then o = Nothing\nEnd Sub\nFunction F() As Boolean\n\tReturn False\nEnd Function");
		Assert.Contains("object o = new object();", cs);
		Assert.Contains("this.Refresh(true);", cs);
		Assert.Contains("if (o == null)", cs);
		Assert.Contains("return false;", cs);
	}

	// Function results: the name used as a variable becomes a temp variable that Exit Function and
	// the end of the function return; a path without a return gets the type's default.
	[Fact]
	public void FunctionResultsAreReturned()
	{
		string[] cs = Convert("Function F(c As Boolean) As Integer\n\tF = 2\n\tIf c Then Exit Function\n\tF = 3\n\tG()\nEnd Function\nFunction H(c As Boolean) As Integer\n\tIf c Then\n\t\tExit Function\n\tEnd If\nEnd Function");
		Assert.Contains("int tempF = 0;", cs);
		Assert.Equal(2, cs.Count(l => l == "return tempF;"));
		Assert.Contains("return 0;", cs);
	}

	// A conversion starts from no expression types of the one before: an Integer b there does not
	// make this Boolean b numeric.
	[Fact]
	public void ExpressionTypesDoNotLeakIntoTheNextConversion()
	{
		Convert("Sub F()\n\tDim a, b As Integer\n\tFor i = (a + b) To 0 Step -1\n\tNext\nEnd Sub");
		string[] cs = Convert("Sub G()\n\tDim a, b, c As Boolean\n\ta = (b = c)\nEnd Sub");
		Assert.Contains("a = (b == c);", cs);
	}

	// String literals: doubled quotes become escaped quotes and a backslash is escaped; an
	// apostrophe inside a string is no comment.
	[Fact]
	public void StringLiteralsAreEscapedAndKeepTheirApostrophes()
	{
		string[] cs = Convert("s = \"a\"\"b\"\r\ns = \"c:\\dir\"\r\ns = \"it's\" ' note");
		Assert.Contains("s = \"a\\\"b\";", cs);
		Assert.Contains("s = \"c:\\\\dir\";", cs);
		Assert.Contains("s = \"it's\"; // note", cs);
	}

	// Character literals: an apostrophe character joined to a string becomes a one-character string.
	[Fact]
	public void AnApostropheCharacterJoinedToAStringBecomesAString()
	{
		string[] cs = Convert("s = \"a\" & \"'\"c");
		Assert.Contains("s = \"a\" + \"\\'\";", cs);
	}

	// Operator methods: op_Increment and op_Decrement give the operand plus or minus one and leave
	// the operand unchanged.
	[Fact]
	public void IncrementAndDecrementMethodCallsDoNotChangeTheirOperand()
	{
		string[] cs = Convert("y = Decimal.op_Increment(x)\r\ny = Decimal.op_Decrement(x)");
		Assert.Contains("y = (x + 1);", cs);
		Assert.Contains("y = (x - 1);", cs);
	}

	// Declarations: a type without a modifier at the top level is internal, and the lines after
	// an End Enum are members of the enclosing type again.
	[Fact]
	public void TopLevelModuleIsInternalAndMembersFollowItsEnum()
	{
		string[] cs = Convert("Module M\r\nEnum E\r\nA\r\nEnd Enum\r\nPublic Sub S()\r\nEnd Sub\r\nEnd Module");
		Assert.Contains("internal static class M", cs);
		Assert.Contains("public static void S()", cs);
	}

	// Try blocks: Exit Try has no C# form and jumps to a label after the block.
	[Fact]
	public void ExitTryJumpsToALabelAfterTheTry()
	{
		string[] cs = Convert("Sub T()\r\nTry\r\nExit Try\r\nCatch\r\nEnd Try\r\nEnd Sub");
		Assert.Contains("goto ExitLabel1;", cs);
		Assert.Contains("ExitLabel1: ;", cs);
	}

	// End stops the program as a normal end, with exit code 0.
	[Fact]
	public void EndStatementExitsWithCodeZero()
	{
		string[] cs = Convert("Sub T()\n\tEnd\nEnd Sub");
		Assert.Contains("System.Environment.Exit(0);", cs);
	}

	// On Error GoTo: a label set twice is one case of the catch's switch, and a method after a
	// parameterized property is scanned to its own end, so it gets no try for a later handler.
	[Fact]
	public void OnErrorGoToIsScannedPerMethod()
	{
		string[] cs = Convert("Sub S()\nOn Error GoTo H\nX()\nOn Error GoTo 0\nOn Error GoTo H\nY()\nExit Sub\nH:\nZ()\nEnd Sub");
		Assert.Single(cs, l => l == "case \"H\":");
		cs = Convert("Class C\nReadOnly Property P(i As Integer) As Integer\nGet\nReturn i\nEnd Get\nEnd Property\nSub A()\nX()\nEnd Sub\nSub B()\nOn Error GoTo H\nY()\nExit Sub\nH:\nZ()\nEnd Sub\nEnd Class");
		Assert.Single(cs, l => l == "try");
	}

	// Loops: a Dim without initializer in a While loop is declared before the loop (VB sets it
	// once), also after a nested Do ... Loop While, whose Loop is not the end of the While.
	[Fact]
	public void LoopDeclarationIsMovedPastANestedDoLoop()
	{
		string[] cs = Convert("Sub S()\nDim i As Integer\nWhile i < 10\nDo\ni += 1\nLoop While i < 5\nDim n As Integer\nn += i\nEnd While\nEnd Sub");
		Assert.Equal(Array.IndexOf(cs, "while (i < 10)") - 1, Array.IndexOf(cs, "int n = 0;"));
	}

	// Loops: End Try closes its Try for the scan of a loop's Dim, so a Dim that its If block ends
	// unused stays in that block and is not moved before the loop.
	[Fact]
	public void LoopDeclarationScanStopsAtTheEndOfItsBlockAfterATry()
	{
		string[] cs = Convert("Sub S()\nDim i As Integer\nWhile i < 10\nIf i = 1 Then\nDim n As Integer\nTry\nX()\nCatch\nEnd Try\nEnd If\nIf i = 2 Then\nDim n As Integer\nn = 1\nEnd If\ni += 1\nEnd While\nEnd Sub");
		Assert.True(Array.IndexOf(cs, "int n = 0;") > Array.IndexOf(cs, "while (i < 10)"));
	}

	// Method ends: a multi-line lambda whose header line ends in a comment is closed by its own
	// End Sub, so a late-bound use after it still makes the Object parameter dynamic.
	[Fact]
	public void ACommentedLambdaHeaderDoesNotEndTheMethodScan()
	{
		string[] cs = Convert("Sub S(o As Object)\nDim a = Sub() ' note\nX()\nEnd Sub\no.Foo()\nEnd Sub");
		Assert.Contains("public void S(dynamic o)", cs);
	}

	// VB string functions become string members under "Convert String Methods" (on by default);
	// GoTo is lowercased with that option on or off.
	[Fact]
	public void StringFunctionsBecomeStringMembersAndGoToIsLowercased()
	{
		string vb = "Sub S(y As String)\n\tDim n As Integer\n\ty = Mid(LCase(y), 2)\n\tn = InStr(y, \"a\")\n\tGoTo Done\nDone:\nEnd Sub";
		string[] cs = Convert(vb);
		Assert.Contains("y = y.ToLower().Substring(1);", cs);
		Assert.Contains("n = y.IndexOf(\"a\") + 1;", cs);
		Assert.Contains("goto Done;", cs);
		bool on = ConverterOptions.ConvertStringFunctions;
		ConverterOptions.ConvertStringFunctions = false;
		try { Assert.Contains("goto Done;", Convert(vb)); }
		finally { ConverterOptions.ConvertStringFunctions = on; }
	}

	// The Mid statement, StrReverse, LSet and RSet become calls of the ConversionHelper class that
	// the conversion adds.
	[Fact]
	public void MidStatementStrReverseAndLSetUseTheConversionHelper()
	{
		string[] cs = Convert("Sub S(s As String)\n\tMid(s, 2, 3) = \"xyz\"\n\ts = StrReverse(LSet(s, 3))\nEnd Sub");
		Assert.Contains("ConversionHelper.MidStatement(ref s, 2, \"xyz\", 3);", cs);
		Assert.Contains("s = ConversionHelper.StrReverse(ConversionHelper.LSet(s, 3));", cs);
		Assert.Contains("public static class ConversionHelper", cs);
	}

	// Declarations: the As clause is found whatever its case, so an auto-property keeps its type
	// and a function written without parentheses gets them before its As.
	[Fact]
	public void AsClauseIsFoundWhateverItsCase()
	{
		string[] cs = Convert("Class Person\nPublic Property Age As Integer\nFunction Count As Integer\nReturn 1\nEnd Function\nEnd Class");
		Assert.Contains("public int Age {get; set;}", cs);
		Assert.Contains("public int Count()", cs);
	}

	// Declarations: a generic return type keeps its type arguments (Integer? is Nullable(Of Integer)).
	[Fact]
	public void GenericReturnTypesKeepTheirTypeArguments()
	{
		string[] cs = Convert("Class Picker\nFunction Pick() As Integer?\nReturn Nothing\nEnd Function\nFunction All() As List(Of String)\nReturn Nothing\nEnd Function\nEnd Class");
		Assert.Contains("public int? Pick()", cs);
		Assert.Contains("public List<string> All()", cs);
	}

	// Declarations: a generic method's own type parameters become <T>, its constraints a where clause.
	[Fact]
	public void GenericMethodHeadersGetTypeParameters()
	{
		string[] cs = Convert("Class Comparers\nFunction Compare(Of T)(ByVal a As T, ByVal b As T) As Boolean\nReturn True\nEnd Function\nSub Sort(Of T As IComparable)(ByVal a As T)\nEnd Sub\nEnd Class");
		Assert.Contains("public bool Compare<T>(T a, T b)", cs);
		Assert.Contains("public void Sort<T>(T a) where T: IComparable", cs);
	}

	// Declarations: Delegate is the C# keyword, in a delegate and in an event's delegate.
	[Fact]
	public void DelegateKeywordIsLowercased()
	{
		string[] cs = Convert("Class Notifier\nPublic Delegate Function Calc(ByVal x As Integer) As Integer\nPublic Event Done(ByVal n As Integer)\nEnd Class");
		Assert.Contains("public delegate int Calc(int x);", cs);
		Assert.Contains("public delegate void DoneEventHandler(int n);", cs);
	}

	// Declarations: an imported (DllImport) function has no body, so its End Function writes no
	// brace, and the function after it is not imported.
	[Fact]
	public void ImportedFunctionEndsWithoutABody()
	{
		string[] cs = Convert("Class NativeCalls\n<DllImport(\"k.dll\")>\nShared Function A() As Integer\nEnd Function\nFunction B() As Integer\nReturn 1\nEnd Function\nEnd Class");
		Assert.Contains("public extern static int A();", cs);
		Assert.Contains("public int B()", cs);
		Assert.Equal(2, cs.Count(l => l == "}"));
	}

	// Properties: the setter's parameter is C#'s value.
	[Fact]
	public void SetterParameterBecomesValue()
	{
		string[] cs = Convert("Class Holder\nDim z As Integer\nProperty Z2() As Integer\nGet\nReturn z\nEnd Get\nSet(ByVal var As Integer)\nz = var\nEnd Set\nEnd Property\nEnd Class");
		Assert.Contains("z = value;", cs);
	}

	// Directives: #Const with True is a bare #define.
	[Fact]
	public void ConstTrueBecomesDefine()
	{
		Assert.Contains("#define TEST1", Convert("#Const TEST1 = True"));
	}

	// Directives: Not in a condition becomes ! with its operand after a blank.
	[Fact]
	public void NotInADirectiveConditionKeepsItsBlank()
	{
		Assert.Contains("#elif ! y", Convert("#If x Then\n#ElseIf Not y Then\n#End If"));
	}

	// Directives: a wire-up inside a nested #If takes the outer condition in parentheses.
	[Fact]
	public void NestedDirectiveConditionsKeepTheirMeaning()
	{
		string[] cs = Convert("Public Class G\n\tInherits System.Windows.Forms.Form\n#If A Or B Then\n#If C Then\n\tPrivate Sub G_Load(sender As Object, e As EventArgs) Handles Me.Load\n\tEnd Sub\n#End If\n#End If\nEnd Class");
		Assert.Contains("#if (A || B) && C", cs);
	}

	// Integer division: a \ b becomes a / b, and a floating operand is made integral first.
	[Fact]
	public void IntegerDivisionBecomesCSharpDivision()
	{
		string[] cs = Convert("Sub T(a As Integer, b As Integer)\n\tDim x As Integer = a \\ b\n\tDim d As Double = 7.5\n\tx = d \\ 2\nEnd Sub");
		Assert.Contains("int x = a / b;", cs);
		Assert.Contains("x = Convert.ToInt32(d) / 2;", cs);
	}

	// Integer division: an operand whose text is also in the division marker (b, D) is still
	// found beside the operator, so the line is not garbled.
	[Fact]
	public void IntegerDivisionOperandsAreFoundBesideTheOperator()
	{
		string[] cs = Convert("Sub T(b As Integer)\n\tDim D As Double = 7.5\n\tDim x As Integer = 0\n\tx = D \\ b\nEnd Sub");
		Assert.Contains("x = Convert.ToInt32(D) / b;", cs);
	}

	// Compound \= and ^= take the whole right side as the one operand: x ^= b + 1 is x ^ (b + 1).
	[Fact]
	public void CompoundIntegerDivisionAndPowerKeepTheRightSideTogether()
	{
		string[] cs = Convert("Sub T(b As Integer)\n\tDim x As Integer = 7\n\tDim y As Double = 2\n\tx \\= b + 1\n\ty ^= b + 1\n\tx \\= 2\nEnd Sub");
		Assert.Contains("x = x / (b + 1);", cs);
		Assert.Contains("y = Math.Pow(y, b + 1);", cs);
		Assert.Contains("x = x / 2;", cs);
	}

	// Self-assignments fold into a compound operator only where the order of operations stays:
	// x And a Or b is (x & a) | b, not x & (a | b).
	[Fact]
	public void AndFollowedByOrIsNotFoldedIntoACompoundAssignment()
	{
		string[] cs = Convert("Sub T(a As Integer, b As Integer)\n\tDim x As Integer\n\tx = x And a Or b\n\tx = x Or a And b\nEnd Sub");
		Assert.Contains("x = x & a | b;", cs);
		Assert.Contains("x |= a & b;", cs);
	}

	// Handles clauses: Me and MyBase in the handled event are this and base in the wire-up.
	[Fact]
	public void HandlesMeAndMyBaseBecomeThisAndBase()
	{
		string[] cs = Convert("Public Class F\n\tInherits System.Windows.Forms.Form\n\tPrivate Sub F_Load(sender As Object, e As EventArgs) Handles Me.Load, MyBase.Shown\n\tEnd Sub\nEnd Class");
		Assert.Contains("this.Load += F_Load;", cs);
		Assert.Contains("base.Shown += F_Load;", cs);
	}

	// IIf becomes ?: under the Convert IIf option (on by default), its branches balanced to the
	// assignment's type; with the option off it stays a call.
	[Fact]
	public void IIfBecomesAConditionalUnderItsOption()
	{
		const string vb = "Sub S()\n\tDim n As Integer\n\tDim o As Object\n\tn = IIf(b, o, 2)\nEnd Sub";
		Assert.Contains("n = b ? Convert.ToInt32(o) : 2;", Convert(vb));
		ConverterOptions.ConvertIIf = false;
		try { Assert.Contains("n = Microsoft.VisualBasic.Interaction.IIf(b, o, 2);", Convert(vb)); }
		finally { ConverterOptions.ConvertIIf = true; }
	}

	// A compound condition of the If() operator and a compound Not operand are parenthesised.
	[Fact]
	public void CompoundIfOperatorConditionsAndNotOperandsAreParenthesised()
	{
		string[] cs = Convert("Sub S()\n\ts = If(b1 OrElse b2, s2, s3)\n\tIf Not a = b Then c = 1\nEnd Sub");
		Assert.Contains("s = (b1 || b2) ? s2 : s3;", cs);
		Assert.Contains("if (!(a == b))", cs);
	}

	// With blocks: a member access that starts with '.' gets the With target.
	[Fact]
	public void WithBlockMembersGetTheWithTarget()
	{
		string[] cs = Convert("Sub S()\n\tWith box\n\t\t.Text = .Tag\n\tEnd With\nEnd Sub");
		Assert.Contains("box.Text = box.Tag;", cs);
	}

	// Select Case: a statement whose name starts with "Case" is no Case line, so the block stays a
	// switch.
	[Fact]
	public void StatementsStartingWithCaseAreNoCaseLines()
	{
		string[] cs = Convert("Sub S(z As Integer)\n\tSelect Case z\n\t\tCase 1\n\t\t\tCaseOneLogic()\n\tEnd Select\nEnd Sub");
		Assert.Contains("switch (z)", cs);
		Assert.Contains("CaseOneLogic();", cs);
	}

	// Implicit line joins: only a LINQ keyword continues a query line, so the line after a
	// collection initializer's From stays its own.
	[Fact]
	public void CollectionInitializerLinesAreNotJoinedToTheNextStatement()
	{
		string[] cs = Convert("Sub T()\n\tDim digits As New List(Of Integer) From {0, 1}\nEnd Sub");
		Assert.Contains("List<int> digits = new List<int>() {0, 1};", cs);
		Assert.Equal("}", cs.Last(l => l.Length > 0));
	}

	// LINQ: "From c In ..." is a query and becomes C# query syntax.
	[Fact]
	public void FromQueriesBecomeQuerySyntax()
	{
		string[] cs = Convert("Sub S()\n\tDim q = From c In cs Where c.A > 0 Select c.B\nEnd Sub");
		Assert.Contains("var q = from c in cs", cs);
		Assert.Contains("select c.B;", cs);
	}

	// Property getters in the legacy return style: the name used as a variable is a temp variable,
	// declared first in the getter and returned by Exit Property and at End Get.
	[Fact]
	public void GetterResultsAreReturned()
	{
		string[] cs = Convert("ReadOnly Property P() As Integer\n\tGet\n\t\tP = 2\n\t\tIf c Then Exit Property\n\t\tG()\n\tEnd Get\nEnd Property");
		Assert.Contains("int tempP = 0;", cs);
		Assert.Contains("tempP = 2;", cs);
		Assert.Equal(2, cs.Count(l => l == "return tempP;"));
	}

	// Declarations: a local's name is read before its initializer, so a later For Each does not
	// comment it out and a VB function in the initializer is no local of that name.
	[Fact]
	public void InferredLocalsAreNamedBeforeTheirInitializer()
	{
		string[] cs = Convert("Sub S(s As String)\n\tDim t = \"a\"\n\tDim x = Left(s, 1)\n\tx = Left(s, 2)\n\tFor Each c In s\n\tNext\nEnd Sub");
		Assert.Contains("var t = \"a\";", cs);
		Assert.Contains("x = s.Substring(0, 2);", cs);
	}

	// Declarations: a declaration without As whose array initializer is split off as trailing text
	// gets the array creation of the initializer's rank.
	[Fact]
	public void ASplitOffArrayInitializerGetsItsArrayCreation()
	{
		string[] cs = Convert("Sub S()\n\tDim qzGrid(,) = {{1, 2}, {3, 4}}.Clone()\nEnd Sub");
		Assert.Contains("var qzGrid = new[,]", cs);
	}

	// LINQ: a Group By without an element groups the range variable of its key.
	[Fact]
	public void GroupByWithoutElementGroupsTheRangeVariable()
	{
		Assert.Contains("group p by p.City into g", Convert("Sub S()\n\tDim q = From p In people Group By p.City Into Count()\nEnd Sub"));
	}

	// LINQ: an Into aggregate written without parentheses is read, and so are the items after it.
	[Fact]
	public void IntoAggregatesWithoutParenthesesAreRead()
	{
		string[] cs = Convert("Sub S()\n\tDim q = From p In people Group By p.City Into Count, Total = Sum(p.Age)\nEnd Sub");
		Assert.Contains("Count = g.Count(),", cs);
		Assert.Contains("Total = g.Sum(p => p.Age)", cs);
	}

	// Conditions and With targets: only an expression in one pair of parentheses counts as
	// parenthesised; a call such as SetupForm() is wrapped (or made the With temporary) whole.
	[Fact]
	public void OnlyParenthesisedExpressionsAreTakenAsParenthesised()
	{
		string[] cs = Convert("Sub S(a As Integer)\n\tIf SettingsOk() Then F()\n\tWith SetupForm()\n\t\t.Text = \"a\"\n\t\t.Show()\n\tEnd With\n\tSelect Case (a)\n\t\tCase 1\n\tEnd Select\nEnd Sub");
		Assert.Contains("if (SettingsOk())", cs);
		Assert.Contains("var tempVar = SetupForm();", cs);
		Assert.Contains("switch (a)", cs);
	}

	// Parameterized properties: the property becomes a get_ method and, from its stored setter
	// lines, a set_ method; a call and an assignment use them.
	[Fact]
	public void ParameterizedPropertiesBecomeGetAndSetMethods()
	{
		string[] cs = Convert("Class Table\nProperty Item(ByVal i As Integer) As String\nGet\nReturn s\nEnd Get\nSet(ByVal v As String)\ns = v\nEnd Set\nEnd Property\nSub T()\nItem(1) = Item(2)\nEnd Sub\nEnd Class");
		Assert.Contains("public string get_Item(int i)", cs);
		Assert.Contains("public void set_Item(int i, string v)", cs);
		Assert.Contains("s = v;", cs);
		Assert.Contains("set_Item(1, get_Item(2));", cs);
		Assert.DoesNotContain("get", cs);
	}

	// A ReadOnly parameterized property keeps its getter's lines.
	[Fact]
	public void ReadOnlyParameterizedPropertiesKeepTheirGetter()
	{
		string[] cs = Convert("Class Grid\nReadOnly Property R(ByVal i As Integer) As Integer\nGet\nReturn i\nEnd Get\nEnd Property\nEnd Class");
		Assert.Contains("public int get_R(int i)", cs);
		Assert.Contains("return i;", cs);
	}

	// The setter's parameter is value only from Set to End Set: a getter after it keeps its own
	// local of that name.
	[Fact]
	public void SetterParameterIsValueOnlyInTheSetter()
	{
		string[] cs = Convert("Class Holder\nDim z As Integer\nProperty Z2() As Integer\nSet(ByVal v As Integer)\nz = v\nEnd Set\nGet\nDim v As Integer = z\nReturn v\nEnd Get\nEnd Property\nEnd Class");
		Assert.Contains("z = value;", cs);
		Assert.Contains("int v = z;", cs);
	}

	// Type names: a qualified reference written in other case takes the declared type's casing.
	[Fact]
	public void QualifiedTypeNamesTakeTheDeclaredCasing()
	{
		string[] cs = Convert("Namespace N\nPublic Class Widget\nEnd Class\nEnd Namespace\nModule M\nSub S()\nDim w As N.widget = Nothing\nEnd Sub\nEnd Module");
		Assert.Contains("N.Widget w = null;", cs);
	}

	// An instance field initialized from another field: the prepass's initializer goes once, as a
	// converted statement, into InitializeInstanceFields, which the constructor calls.
	[Fact]
	public void FieldInitializersReadingFieldsMoveOnceToInitializeInstanceFields()
	{
		string[] cs = Convert("Class K\nPrivate a As Integer = 1\nPrivate b As Integer = a + 1\nEnd Class");
		Assert.Contains("private int b;", cs);
		Assert.Equal("b = a + 1;", cs.Single(l => l.StartsWith("b = a + 1")));
		Assert.Contains("InitializeInstanceFields();", cs);
	}

	// A class's own Dim fields are looked up as fields: one named like a VB constant or enum is not
	// taken for it, and one named like its class gets the renaming note.
	[Fact]
	public void FieldsNamedLikeVBNamesOrTheirClassStayFields()
	{
		string[] cs = Convert("Class Tabs\nPrivate vbTab As String\nPrivate TriState As Integer\nDim Tabs As Integer\nSub S()\nvbTab = \"x\"\nTriState = 1\nEnd Sub\nEnd Class");
		Assert.Contains("vbTab = \"x\";", cs);
		Assert.Contains("TriState = 1;", cs);
		Assert.Contains(cs, l => l.StartsWith("//CONVERTER NOTE: This member was renamed"));
	}

	// A partial class whose base comes from its XAML page records that base type as its base: a
	// member renamed in the base is renamed when reached through the XAML class too.
	[Fact]
	public void AXamlClassReachesTheMembersOfItsBase()
	{
		var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
		typeof(ProjectConvertor).GetMethod("CollectXamlClassInfo", flags).Invoke(null, new object[] { "<QzPage x:Class=\"QzXamlPage\"></QzPage>" });
		try
		{
			string[] cs = Convert("Class QzPage\nPublic QzPage As Integer\nSub QzSet(qzP As QzXamlPage)\nqzP.QzPage = 1\nEnd Sub\nEnd Class\nPartial Class QzXamlPage\nEnd Class");
			Assert.Contains("qzP.QzPage_Renamed = 1;", cs);
		}
		finally
		{
			((System.Collections.IList)typeof(ProjectConvertor).GetField("XamlClasses", flags).GetValue(null)).Clear();
		}
	}

	// Imports become using directives: the prepass's record of handled namespaces is cleared before
	// the main pass, which writes them.
	[Fact]
	public void ImportsBecomeUsingDirectives()
	{
		string[] cs = Convert("Imports System.Text\nClass Texts\nDim sb As New StringBuilder()\nEnd Class");
		Assert.Contains("using System.Text;", cs);
	}

	// Page text (the preprocess run a page's code goes through): the inline expressions of a line
	// all convert, whichever marker comes first; an expression closed on a later line leaves its
	// lines as markup and the next lines' expressions still convert.
	[Fact]
	public void PageInlineExpressionsConvertInLineOrder()
	{
		LineConversion.ResetDefaultOptions();
		string page = CodeConverter.ConvertCode("<p><%: Bar(Nothing) %> and <%= Foo(Nothing) %></p>", true, true, "");
		Assert.Equal("<p><%:Bar(null)%> and <%=Foo(null)%></p>", page.Trim());
		page = CodeConverter.ConvertCode("<div class=\"wide\"><%= Foo(\"a\")\n%></div>\n<p><%= Bar(Nothing) %></p>", true, true, "");
		Assert.Equal("<div class=\"wide\"><%= Foo(\"a\")\n%></div>\n<p><%=Bar(null)%></p>", page.Replace("\r", "").Trim());
	}

	// TypeInference's first-commit ids (A numbering, the internal members of the B file in order):
	// _g1021 is IsIntegralExpression, so an enum beside an integral operand of a bitwise or
	// comparison operator is cast to int.
	[Fact]
	public void EnumsBesideIntegralOperandsAreCastToInt()
	{
		string[] cs = Convert("Enum Flags\nA = 1\nEnd Enum\nModule M\nSub S(ByVal mode As Flags, ByVal bits As Integer)\nbits = mode And bits\nIf bits = mode Then bits = 0\nEnd Sub\nEnd Module");
		Assert.Contains("bits = (int)mode & bits;", cs);
		Assert.Contains("if (bits == (int)mode)", cs);
	}

	// _g1019 is IsStringExpression: CInt of a String argument becomes its Parse method.
	[Fact]
	public void ConversionOfAStringArgumentUsesParse()
	{
		Assert.Contains("int k = int.Parse(s);", Convert("Sub S(ByVal s As String)\nDim k As Integer = CInt(s)\nEnd Sub"));
	}

	// Arguments: a one-character string passed for a Char() parameter becomes a char array.
	[Fact]
	public void AOneCharacterStringForACharArrayIsAnArray()
	{
		Assert.Contains("P(new char[] {'a'});", Convert("Sub P(ByVal c() As Char)\nEnd Sub\nSub Q()\n\tP(\"a\")\nEnd Sub"));
	}

	// TypeInference's first-commit _g1026 is IsNullableTypeName: a Boolean? condition is compared
	// with true or false.
	[Fact]
	public void NullableBooleanConditionsAreCompared()
	{
		string[] cs = Convert("Sub S(ByVal maybe As Boolean?, ByRef count As Integer)\nIf maybe Then count = 1\nIf Not maybe Then count = 2\nEnd Sub");
		Assert.Contains("if (maybe == true)", cs);
		Assert.Contains("if (maybe == false)", cs);
	}

	// GlobalVars' first-commit _g2431 is MatchesLocal: under the option, only a local's assignment
	// of Nothing with no later use before the method's end is dropped; a field's and a ByRef
	// parameter's stay.
	[Fact]
	public void OnlyLocalsLoseUnusedAssignmentsOfNothing()
	{
		ConverterOptions.RemoveAssignmentsToNothing = true;
		string[] cs;
		try { cs = Convert("Class QzKeeper\nPrivate qzHeld As Object\nSub Drop(ByRef qzArg As Object)\nDim qzLoc As New Object()\nqzLoc.ToString()\nqzHeld = Nothing\nqzArg = Nothing\nqzLoc = Nothing\nEnd Sub\nEnd Class"); }
		finally { ConverterOptions.RemoveAssignmentsToNothing = false; }
		Assert.Contains("qzHeld = null;", cs);
		Assert.Contains("qzArg = null;", cs);
		Assert.DoesNotContain("qzLoc = null;", cs);
	}

	// C_Sharp_Keywords' first-commit _g551 is IsVisualBasicKeyword: a line ending in a VB keyword
	// keeps its space before a continued '.' line.
	[Fact]
	public void AContinuedLineAfterAVisualBasicKeywordKeepsItsSpace()
	{
		string[] cs = Convert("Class QzWithHolder\nFunction QzHash() As Integer\nWith Me\nReturn _\n.GetHashCode()\nEnd With\nEnd Function\nEnd Class");
		Assert.Contains("return this.GetHashCode();", cs);
	}

	// _g553 is IsVisualBasicLinqKeyword: a function named as a query keyword is not read (nor
	// replaced) in the lines holding a query.
	[Fact]
	public void AFunctionNamedAsAQueryKeywordLeavesTheQueryAlone()
	{
		string[] cs = Convert("Class QzTakerHolder\nPrivate qzNums As Integer() = {1, 2}\nFunction Take() As Integer\nDim qzQ = From qzV In qzNums Take 1\nConsole.WriteLine(qzQ.Count())\nTake = qzQ.First()\nEnd Function\nEnd Class");
		Assert.DoesNotContain(cs, l => l.Contains("tempTake"));
	}

	// FrameworkTypeInfo.ProjectTypes holds the framework catalogs (_g297, chosen by _g142): a
	// variable typed by a full System. name is asked of it, so a framework enum compares as int.
	[Fact]
	public void AFullyQualifiedFrameworkEnumComparesAsInt()
	{
		string[] cs = Convert("Class QzKeyHolder\nSub QzPress()\nDim qzKey As System.Windows.Forms.Keys = System.Windows.Forms.Keys.A\nIf qzKey = 65 Then QzPress()\nEnd Sub\nEnd Class");
		Assert.Contains("if ((int)qzKey == 65)", cs);
	}

	// TypeInference's first-commit _g1888._g81 is the enum test (the B twin's line that
	// LineRewriter.ConditionsLoopsAndCases.cs writes as CommonConverter.IsEnumType): a code enum's
	// member named Visible is no Boolean.
	[Fact]
	public void AnEnumMemberNamedAsABooleanPropertyIsNoBoolean()
	{
		string[] cs = Convert("Enum QzShowState\nVisible\nHidden\nEnd Enum\nClass QzShowHolder\nSub QzFlip()\nDim qzBits As Integer = Not QzShowState.Visible\nEnd Sub\nEnd Class");
		Assert.Contains("int qzBits = ~QzShowState.Visible;", cs);
	}

	// An event's delegate type is read as the first-commit GetFirstTerm (IdentifierHelper.
	// GetLeadingQualifiedIdentifier), so it stops at "(Of" and its type arguments follow it.
	[Fact]
	public void AnEventOfAGenericDelegateTypeKeepsItsTypeArguments()
	{
		string[] cs = Convert("Class QzSource\nPublic Event QzChanged As EventHandler(Of QzChangedEventArgs)\nEnd Class");
		Assert.Contains("public event EventHandler<QzChangedEventArgs> QzChanged;", cs);
	}

	// Declarations: a generic delegate's own type parameters become <T>, as a method header's do.
	[Fact]
	public void GenericDelegatesGetTypeParameters()
	{
		string[] cs = Convert("Class QzHolder\nPublic Delegate Function QzTransform(Of T)(ByVal item As T) As T\nPublic Delegate Sub QzNotify(Of T)(ByVal item As T)\nEnd Class");
		Assert.Contains("public delegate T QzTransform<T>(T item);", cs);
		Assert.Contains("public delegate void QzNotify<T>(T item);", cs);
	}

	// The query keyword table maps Equals (the slot the B twin _g1908 fills with _g2057._g2065):
	// a Join's Equals becomes C#'s equals.
	[Fact]
	public void AJoinsEqualsBecomesLowerCase()
	{
		string[] cs = Convert("Module QzJoinHolder\nSub QzJoin(qzLefts As List(Of Integer), qzRights As List(Of Integer))\nDim qzQ = From qzL In qzLefts Join qzR In qzRights On qzL Equals qzR Select qzL\nEnd Sub\nEnd Module");
		Assert.Contains("join qzR in qzRights on qzL equals qzR", cs);
	}

	// GetFieldOrVariableNameOnly finds a trailing chain of bound groups (first commit
	// Brackets.OpenOfTrailingGroup, the twin's _g123._g130): a jagged local keeps its name.
	[Fact]
	public void AJaggedLocalIsIndexedWithBrackets()
	{
		string[] cs = Convert("Class QzJagHolder\nSub QzFill()\nDim qzJag()() As Integer\nqzJag(1)(2) = 5\nEnd Sub\nEnd Class");
		Assert.Contains("qzJag[1][2] = 5;", cs);
	}

	// cGeneral2's name searches skip a member of another object (first commit cUtil.Pos, the
	// twin's _g1238._g1275 FindUnqualified): a getter reading a namesake gets no temp variable, and
	// a local assigned from a namesake next is initialized in its declaration.
	[Fact]
	public void QualifiedNamesakesAreNoUseOfTheName()
	{
		string[] cs = Convert("Class QzPartsHolder\nPrivate qzParts As New List(Of String)\nPublic ReadOnly Property Count() As Integer\nGet\nReturn qzParts.Count\nEnd Get\nEnd Property\nSub QzCopy(qzT As QzPoint)\nDim qzX As Integer\nqzX = qzT.qzX\nEnd Sub\nEnd Class");
		Assert.Contains("return qzParts.Count;", cs);
		Assert.DoesNotContain(cs, l => l.Contains("tempCount"));
		Assert.Contains("int qzX = qzT.qzX;", cs);
	}

	// A member of another object reached through a call or index ("a(0).b.c") is found by name
	// with the type of the text before its dot.
	[Fact]
	public void AMemberBehindAnIndexedQualifierIsFound()
	{
		string[] cs = Convert("Class QzCell\nPublic qzValues() As Integer\nEnd Class\nClass QzRow\nPublic qzCell As QzCell\nEnd Class\nClass QzTable\nPrivate qzRows() As QzRow\nSub QzLast()\nDim qzX As Integer = UBound(qzRows(0).qzCell.qzValues)\nEnd Sub\nEnd Class");
		Assert.Contains("int qzX = qzRows[0].qzCell.qzValues.GetUpperBound(0);", cs);
	}

	// mscorlib and System are read as the other framework assemblies are (ObjectManager queues
	// them once): a framework method's ByRef parameter gives its argument an out.
	[Fact]
	public void AFrameworkMethodsOutParameterGetsOut()
	{
		string[] cs = Convert("Class QzLookupHolder\nPrivate qzMap As New System.Collections.Generic.Dictionary(Of String, Integer)\nSub QzFind()\nDim qzV As Integer\nIf qzMap.TryGetValue(\"a\", qzV) Then QzFind()\nEnd Sub\nEnd Class");
		Assert.Contains("if (qzMap.TryGetValue(\"a\", out qzV))", cs);
	}

	// GlobalVars' first-commit _g2359 is VariableTypeInfo.IsIndexable (as TypeCatalogBase reads it): a List or
	// Dictionary field or local indexed with parentheses is indexed with brackets.
	[Fact]
	public void AFrameworkCollectionIsIndexedWithBrackets()
	{
		string[] cs = Convert("Class QzStockHolder\nPrivate qzStock As New System.Collections.Generic.Dictionary(Of String, Integer)\nSub QzAdd(qzSku As String)\nDim qzL As New System.Collections.Generic.List(Of Integer)\nqzStock(qzSku) += qzL(0)\nEnd Sub\nEnd Class");
		Assert.Contains("qzStock[qzSku] += qzL[0];", cs);
	}

	// Formatting: with padded parentheses an empty pair is left as it is and the pairs after it
	// are padded.
	[Fact]
	public void PaddedParenthesesSkipAnEmptyPair()
	{
		FormatOptions.PadParentheses = true;
		string[] cs = Convert("Dim s As String = Foo().Trim(\"x\"c)");
		FormatOptions.PadParentheses = false;
		Assert.Contains("string s = Foo().Trim( 'x' );", cs);
	}

	// LINQ: an Order By after Distinct becomes OrderBy/ThenBy calls whose lambda parameter is the
	// key's leading name (the range variable), not the member path.
	[Fact]
	public void AnOrderByAfterDistinctTakesTheRangeVariable()
	{
		Assert.Contains("select qzD).Distinct().OrderByDescending(qzD => qzD.Name).ThenBy(qzD => qzD.Age);", Convert("Sub S()\n\tDim q = From qzD In qzPeople Distinct Order By qzD.Name Descending, qzD.Age\nEnd Sub"));
	}

	// Interpolated strings: only the holes inside the literal are read; braces after it (an
	// array initializer, another literal) stay as they are.
	[Fact]
	public void BracesAfterAnInterpolatedStringAreNotHoles()
	{
		string[] cs = Convert("Sub QzShow(qzX As Integer)\nDim qzO As Object = Tuple.Create($\"v{qzX}\", New Integer() {5, 6})\nDim qzS As String = $\"v{qzX}\" & \"{w}\"\nEnd Sub");
		Assert.Contains("object qzO = Tuple.Create($\"v{qzX}\", new int[] {5, 6});", cs);
		Assert.Contains("string qzS = $\"v{qzX}\" + \"{w}\";", cs);
	}

	// Calls: a generic function declared without a parameter list (its As type has its own
	// "(Of ...)") takes no arguments, so a call to it gets empty parentheses.
	[Fact]
	public void AGenericFunctionWithoutParametersIsCalledWithParentheses()
	{
		string[] cs = Convert("Class QzMaker\nFunction QzMake(Of T) As System.Collections.Generic.List(Of T)\nReturn Nothing\nEnd Function\nSub QzUse()\nDim qzL = QzMake(Of Integer)\nEnd Sub\nEnd Class");
		Assert.Contains("var qzL = QzMake<int>();", cs);
	}

	// A qualified member is looked up in the qualifier's class: a string property of another
	// object is not taken for a namesake Shared Integer field of an unrelated class.
	[Fact]
	public void AQualifiedMemberIsNoNamesakeSharedMemberOfAnotherClass()
	{
		string[] cs = Convert("Class QzSharedA\nPublic Shared QzName As Integer\nEnd Class\nClass QzNamed\nPublic Property QzName As String\nEnd Class\nClass QzNameUser\nPrivate qzS As String\nSub QzRead(qzK As QzNamed)\nqzS = qzK.QzName\nqzS = QzSharedA.QzName\nEnd Sub\nEnd Class");
		Assert.Contains("qzS = qzK.QzName;", cs);
		Assert.Contains("qzS = QzSharedA.QzName.ToString();", cs);
	}

	// An interface inheriting a generic interface takes over its members.
	[Fact]
	public void AnInterfaceTakesTheMembersOfAGenericBaseInterface()
	{
		Convert("Interface QzGenBase(Of T)\nProperty QzValue As Integer\nEnd Interface\nInterface QzGenChild\nInherits QzGenBase(Of String)\nSub QzMore()\nEnd Interface");
		var fields = (System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<VariableDefinition>>)typeof(GlobalVars).GetField("fieldsByClass", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
		Assert.Contains(fields["QzGenChild"], v => v.Name == "QzValue");
	}

	// A class's name table copied into itself (a class that names itself as its base) gains no
	// entries and throws nothing.
	[Fact]
	public void AClassTableCopiedIntoItselfIsUnchanged()
	{
		Convert("Class QzSelfBase\nInherits QzSelfBase\nPublic Shared QzCount As Integer\nPublic Shared Sub QzGo()\nEnd Sub\nEnd Class");
		System.Collections.Generic.List<_g851> entries;
		Assert.True(NamespaceTree.TryGetNamespaces("QzSelfBase", out entries));
		Assert.Equal(new[] { "QzCount", "QzGo" }, entries.Select(e => e._g267).OrderBy(n => n).ToArray());
	}

	// Hex literals: one wider than the target type is cast to it, also with digit separators or a
	// type character.
	[Fact]
	public void WideHexLiteralsAreCastToTheirTarget()
	{
		Assert.Contains("int qzMask = unchecked((int)0xFFFF_FFFF);", Convert("Sub S()\nDim qzMask As Integer = &HFFFF_FFFF\nEnd Sub"));
		Assert.Contains("QzLowByte = (int)0xFFL,", Convert("Enum QzHexMask\nQzLowByte = &HFFL\nQzNextByte = &HFF00\nEnd Enum"));
	}

	// Expression types: arithmetic on a char gives a number; only '+' or '&' starting from a char
	// gives a string.
	[Fact]
	public void CharArithmeticIsNumeric()
	{
		string typeName, genericPart, arrayPart;
		Assert.True(TypeInference.TryGetExpressionType("'q' - 'a'", true, out typeName, out genericPart, out arrayPart));
		Assert.Equal("int", typeName);
		Assert.True(TypeInference.TryGetExpressionType("2 + 'q'", true, out typeName, out genericPart, out arrayPart));
		Assert.Equal("int", typeName);
		Assert.True(TypeInference.TryGetExpressionType("'q' + \"x\"", true, out typeName, out genericPart, out arrayPart));
		Assert.Equal("string", typeName);
	}

	// Integer division: each division in a statement is converted, also after one whose left
	// operand stayed as it was.
	[Fact]
	public void EveryIntegerDivisionInAStatementIsConverted()
	{
		string[] cs = Convert("Sub T(b As Integer)\n\tDim d As Double = 7.5\n\tDim x As Integer = 0\n\tx = b \\ d + b \\ d\nEnd Sub");
		Assert.Contains("x = b / Convert.ToInt32(d) + b / Convert.ToInt32(d);", cs);
	}
}
