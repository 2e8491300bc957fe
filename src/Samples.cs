using System.Collections.Generic;

public static class Samples
{
	public static string DisplayedName(Sample sample)
	{
		switch (sample)
		{
			case Sample.Arrays:
				return "Arrays";
			case Sample.AssignmentVsEquality:
				return "Assignment vs Equality";
			case Sample.AttributesSample:
				return "Attributes";
			case Sample.DateFunctions:
				return "Date Functions";
			case Sample.EventsAndDelegates:
				return "Events and Delegates";
			case Sample.ForLoops:
				return "For Loops";
			case Sample.GarbageInput:
				return "Garbage Input";
			case Sample.GenericClasses:
				return "Generic Classes";
			case Sample.GenericMethods:
				return "Generic Methods";
			case Sample.IfElse:
				return "If/Else and If Operator";
			case Sample.Inheritance:
				return "Inheritance";
			case Sample.Interfaces:
				return "Interfaces";
			case Sample.LambdasSample:
				return "Lambdas";
			case Sample.LegacyFunctionReturnStyle:
				return "Legacy Function Return Style";
			case Sample.LineContinuations:
				return "Line Continuations";
			case Sample.Linq:
				return "LINQ";
			case Sample.LocalStaticVariables:
				return "Local Static Variables";
			case Sample.MessageBoxes:
				return "MsgBox";
			case Sample.Modules:
				return "Modules";
			case Sample.NamedArguments:
				return "Named Arguments";
			case Sample.ObjectAndCollectionInitializers:
				return "Object and Collection Initializers";
			case Sample.OnErrorGoTo:
				return "On Error GoTo";
			case Sample.OperatorOverloading:
				return "Operator Overloading";
			case Sample.OptionalParameters:
				return "Optional Parameters";
			case Sample.Preprocessor:
				return "Preprocessor";
			case Sample.Properties:
				return "Properties";
			case Sample.SelectCase:
				return "Select Case";
			case Sample.StringFunctions:
				return "String Functions";
			case Sample.StringLiterals:
				return "String Literals";
			case Sample.TryCatchFinally:
				return "Try-Catch-Finally";
			case Sample.TypeComparisonAndCasting:
				return "Type Comparison and Casting";
			case Sample.UnmanagedDLLAccess:
				return "Unmanaged DLL Access";
			case Sample.WhileLoops:
				return "While Loops";
			case Sample.WithBlocks:
				return "With Blocks";
			default:
				return "";
		}
	}
	public static void GetSourceAndTarget(Sample sample, out string source, out string target)
	{
		switch (sample)
		{
			case Sample.Arrays:
				source = ArraysSource();
				target = ArraysTarget();
				break;
			case Sample.AssignmentVsEquality:
				source = AssignmentVsEqualitySource();
				target = AssignmentVsEqualityTarget();
				break;
			case Sample.AttributesSample:
				source = AttributesSource();
				target = AttributesTarget();
				break;
			case Sample.DateFunctions:
				source = DateFunctionsSource();
				target = DateFunctionsTarget();
				break;
			case Sample.EventsAndDelegates:
				source = EventsAndDelegatesSource();
				target = EventsAndDelegatesTarget();
				break;
			case Sample.ForLoops:
				source = ForLoopsSource();
				target = ForLoopsTarget();
				break;
			case Sample.GarbageInput:
				source = GarbageInputSource();
				target = GarbageInputTarget();
				break;
			case Sample.GenericClasses:
				source = GenericClassesSource();
				target = GenericClassesTarget();
				break;
			case Sample.GenericMethods:
				source = GenericMethodsSource();
				target = GenericMethodsTarget();
				break;
			case Sample.IfElse:
				source = IfElseSource();
				target = IfElseTarget();
				break;
			case Sample.Inheritance:
				source = InheritanceKeywordsSource();
				target = InheritanceKeywordsTarget();
				break;
			case Sample.Interfaces:
				source = InterfacesSource();
				target = InterfacesTarget();
				break;
			case Sample.LambdasSample:
				source = LambdaSource();
				target = LambdaTarget();
				break;
			case Sample.LegacyFunctionReturnStyle:
				source = LegacyFunctionReturnStyleSource();
				target = LegacyFunctionReturnStyleTarget();
				break;
			case Sample.LineContinuations:
				source = LineContinuationsSource();
				target = LineContinuationsTarget();
				break;
			case Sample.Linq:
				source = LinqSource();
				target = LinqTarget();
				break;
			case Sample.LocalStaticVariables:
				source = LocalStaticVariablesSource();
				target = LocalStaticVariablesTarget();
				break;
			case Sample.MessageBoxes:
				source = MessageBoxesSource();
				target = MessageBoxesTarget();
				break;
			case Sample.Modules:
				source = ModulesSource();
				target = ModulesTarget();
				break;
			case Sample.NamedArguments:
				source = NamedArgumentsSource();
				target = NamedArgumentsTarget();
				break;
			case Sample.ObjectAndCollectionInitializers:
				source = ObjectAndCollectionInitializersSource();
				target = ObjectAndCollectionInitializersTarget();
				break;
			case Sample.OnErrorGoTo:
				source = OnErrorGoToSource();
				target = OnErrorGoToTarget();
				break;
			case Sample.OperatorOverloading:
				source = OperatorOverloadingSource();
				target = OperatorOverloadingTarget();
				break;
			case Sample.OptionalParameters:
				source = OptionalParametersSource();
				target = OptionalParametersTarget();
				break;
			case Sample.Preprocessor:
				source = PreprocessorSource();
				target = PreprocessorTarget();
				break;
			case Sample.Properties:
				source = PropertiesSource();
				target = PropertiesTarget();
				break;
			case Sample.SelectCase:
				source = SelectCaseSource();
				target = SelectCaseTarget();
				break;
			case Sample.StringFunctions:
				source = StringFunctionsSource();
				target = StringFunctionsTarget();
				break;
			case Sample.StringLiterals:
				source = StringLiteralsSource();
				target = StringLiteralsTarget();
				break;
			case Sample.TryCatchFinally:
				source = TryCatchFinallySource();
				target = TryCatchFinallyTarget();
				break;
			case Sample.TypeComparisonAndCasting:
				source = TypeComparisonAndCastingSource();
				target = TypeComparisonAndCastingTarget();
				break;
			case Sample.UnmanagedDLLAccess:
				source = UnmanagedDLLAccessSource();
				target = UnmanagedDLLAccessTarget();
				break;
			case Sample.WhileLoops:
				source = WhileLoopsSource();
				target = WhileLoopsTarget();
				break;
			case Sample.WithBlocks:
				source = WithBlocksSource();
				target = WithBlocksTarget();
				break;
			case Sample.ClassLevelDeclarations:
				source = ClassLevelDeclarationsSource();
				target = "";
				break;
			case Sample.Enums:
				source = EnumsSource();
				target = "";
				break;
			case Sample.LocalDeclarations:
				source = LocalDeclarationsSource();
				target = "";
				break;
			case Sample.LogicalExpressions:
				source = LogicalExpressionsSource();
				target = "";
				break;
			case Sample.MultiDeclarationLines:
				source = MultiDeclarationLinesSource();
				target = "";
				break;
			case Sample.MultiStatementLines:
				source = MultiStatementLinesSource();
				target = "";
				break;
			default:
				source = "";
				target = "";
				break;
		}
	}
	private static string OnErrorGoToSource()
	{
		return @"Public Sub UnstructuredErrorHandlingExampleOne()

	On Error GoTo ErrorHandler

	' ... <main logic>

	On Error Resume Next ' this won't be converted

	' ... <more main logic>

	' turn off error handling:
	On Error GoTo 0

	' ... <more main logic>

CleanUp:
	' ... <cleanup code>
	Exit Sub

ErrorHandler:
	' ... <error handling code>
	Exit Sub
End Sub

Public Sub UnstructuredErrorHandlingExampleTwo()

	' alternate error handlers case:
	If SomeCondition Then
		On Error GoTo ErrorHandlerOne
	Else
		On Error GoTo ErrorHandlerTwo
	End If

	' ... <main logic>

	Exit Sub

ErrorHandlerOne:
	If Err.Number = 10000 Then
		MsgBox (""error 10000"")
	End If
	Exit Sub

ErrorHandlerTwo:
	Resume Next ' this won't be converted

End Sub";
	}

	private static string OnErrorGoToTarget()
	{
		return @"using System.Windows.Forms;

public void UnstructuredErrorHandlingExampleOne()
{
	string ActiveErrorHandler = null;

	try
	{
		ActiveErrorHandler = ""ErrorHandler"";

		// ... <main logic>

// INSTANT C# TASK: The 'On Error Resume Next' statement is not converted by Instant C#:
		On Error Resume Next // this won't be converted

		// ... <more main logic>

		// turn off error handling:
		ActiveErrorHandler = null;

		// ... <more main logic>

	CleanUp:
		// ... <cleanup code>
		return;

	}
	catch
	{
		switch (ActiveErrorHandler)
		{
			case ""ErrorHandler"":
				goto ErrorHandler;
			default:
				throw;
		}
	}
ErrorHandler:
	// ... <error handling code>
	return;
}

public void UnstructuredErrorHandlingExampleTwo()
{
	string ActiveErrorHandler = null;

	try
	{
		// alternate error handlers case:
		if (SomeCondition)
		{
			ActiveErrorHandler = ""ErrorHandlerOne"";
		}
		else
		{
			ActiveErrorHandler = ""ErrorHandlerTwo"";
		}

		// ... <main logic>

		return;

	}
	catch
	{
		switch (ActiveErrorHandler)
		{
			case ""ErrorHandlerOne"":
				goto ErrorHandlerOne;
			case ""ErrorHandlerTwo"":
				goto ErrorHandlerTwo;
			default:
				throw;
		}
	}
ErrorHandlerOne:
// INSTANT C# TASK: Calls to the VB 'Err' function are not converted by Instant C#:
	if (Microsoft.VisualBasic.Information.Err().Number == 10000)
	{
		MessageBox.Show(""error 10000"");
	}
	return;

ErrorHandlerTwo:
// INSTANT C# TASK: The 'Resume Next' statement is not converted by Instant C#:
	Resume Next // this won't be converted

}";
	}

	private static string GenericMethodsSource()
	{
		return @"Public Class Comparer
  Shared Function Compare(Of T)(ByVal Arg1 As T, Arg2 As T) As Short
    If Arg1.Ordinal = Arg2.Ordinal Then
      Return 0
    ElseIf Arg1.Ordinal < Arg2.Ordinal Then
      Return -1
    Else
      Return 1
    End If
  End Function
  Shared Function Compare(Of T1, T2)(ByVal Arg1 As T1, Arg2 As T2) As Short
    If Arg1.Ordinal = Arg2.Ordinal Then
      Return 0
    ElseIf Arg1.Ordinal < Arg2.Ordinal Then
      Return -1
    Else
      Return 1
    End If
  End Function
End Class

Public Class TestCompare
  Sub Test()
    Dim X As Short
    X = Comparer.Compare(Of Integer)(10, 20)
    X = Comparer.Compare(Of Integer, Date)(10, #1/1/2005#)
  End Sub
End Class";
	}

	private static string GenericMethodsTarget()
	{
		return @"using System;

public class Comparer
{
  public static short Compare<T>(T Arg1, T Arg2)
  {
	if (Arg1.Ordinal == Arg2.Ordinal)
	{
	  return 0;
	}
	else if (Arg1.Ordinal < Arg2.Ordinal)
	{
	  return -1;
	}
	else
	{
	  return 1;
	}
  }
  public static short Compare<T1, T2>(T1 Arg1, T2 Arg2)
  {
	if (Arg1.Ordinal == Arg2.Ordinal)
	{
	  return 0;
	}
	else if (Arg1.Ordinal < Arg2.Ordinal)
	{
	  return -1;
	}
	else
	{
	  return 1;
	}
  }
}

public class TestCompare
{
  public void Test()
  {
	short X;
	X = Comparer.Compare<int>(10, 20);
	X = Comparer.Compare<int, DateTime>(10, new DateTime(2005, 1, 1));
  }
}";
	}

	private static string GenericClassesSource()
	{
		return @"Public Class GenericClass1 (Of SomeType)
End Class
Public Class GenericClass2 (Of SomeType As SomeBase)
End Class
Public Class GenericClass3 (Of SomeType As SomeBase, SomeOtherType)
End Class
Public Class GenericClass4 (Of SomeType As New)
End Class
Public Class GenericClass5 (Of SomeType As {Base1, Base2})
End Class
Public Class GenericClass6 (Of SomeType As {Base1, Base2}, SomeOtherType As New)
End Class
Public Class GenericClass7 (Of SomeType, SomeOtherType)
End Class
Public Class GenericClass8 (Of SomeType As {Base1, Base2}, SomeOtherType As {Base3, New})
End Class

Public Class GenericInstantiator
  Private Field1 As GenericClass1(Of Short) = New GenericClass1(Of Short)
  Private Field2 As New GenericClass2(Of TypeInheritingSomeBase)
  Private Field3 As GenericClass3(Of TypeInheritingSomeBase, Short)
End Class";
	}

	private static string GenericClassesTarget()
	{
		return @"public class GenericClass1<SomeType>
{
}
public class GenericClass2<SomeType> where SomeType: SomeBase
{
}
public class GenericClass3<SomeType, SomeOtherType> where SomeType: SomeBase
{
}
public class GenericClass4<SomeType> where SomeType: new()
{
}
public class GenericClass5<SomeType> where SomeType: Base1, Base2
{
}
public class GenericClass6<SomeType, SomeOtherType> where SomeType: Base1, Base2 where SomeOtherType: new()
{
}
public class GenericClass7<SomeType, SomeOtherType>
{
}
public class GenericClass8<SomeType, SomeOtherType> where SomeType: Base1, Base2 where SomeOtherType: Base3, new()
{
}

public class GenericInstantiator
{
  private GenericClass1<short> Field1 = new GenericClass1<short>();
  private GenericClass2<TypeInheritingSomeBase> Field2 = new GenericClass2<TypeInheritingSomeBase>();
  private GenericClass3<TypeInheritingSomeBase, short> Field3;
}";
	}

	private static string OperatorOverloadingSource()
	{
		return @"Public Shared Narrowing Operator CType(ByVal X As SomeType) As SomeOtherType
  ' ...
End Operator
Public Shared Widening Operator CType(ByVal X As SomeOtherType) As SomeType
  ' ...
End Operator
Public Shared Operator Not(ByVal X As SomeType) As Boolean
  Return Not X.SomeBoolean
End Operator
Public Shared Operator Mod(ByVal X As SomeType, ByVal Y As Short) As Long
  Return X.Value Mod Y
End Operator
Public Shared Operator And(ByVal X As SomeType, ByVal Y As SomeType) As Integer
  Return X.SomeInteger And Y.SomeInteger
End Operator
Public Shared Operator Or(ByVal X As SomeType, ByVal Y As SomeType) As Integer
  Return X.SomeInteger Or Y.SomeInteger
End Operator
Public Shared Operator Xor(ByVal X As SomeType, ByVal Y As SomeType) As Integer
  Return X.SomeInteger Xor Y.SomeInteger
End Operator
Public Shared Operator +(ByVal X As SomeType, ByVal Y As SomeType) As Long
  Return X.Value + Y.Value
End Operator
Public Shared Operator -(ByVal X As SomeType, ByVal Y As SomeType) As Long
  Return X.Value - Y.Value
End Operator
Public Shared Operator *(ByVal X As SomeType, ByVal Y As SomeType) As Long
  Return X.Value * Y.Value
End Operator
Public Shared Operator /(ByVal X As SomeType, ByVal Y As SomeType) As Long
  Return X.Value / Y.Value
End Operator
Public Shared Operator &(ByVal X As SomeType, ByVal Y As SomeType) As String
  Return X.ToString() & Y.ToString()
End Operator
Public Shared Operator =(ByVal X As SomeType, ByVal Y As SomeType) As Boolean
  Return X.Value = Y.Value
End Operator
Public Shared Operator <>(ByVal X As SomeType, ByVal Y As SomeType) As Boolean
  Return X.Value <> Y.Value
End Operator
Public Shared Operator <(ByVal X As SomeType, ByVal Y As SomeType) As Boolean
  Return X.Value < Y.Value
End Operator
Public Shared Operator <=(ByVal X As SomeType, ByVal Y As SomeType) As Boolean
  Return X.Value <= Y.Value
End Operator
Public Shared Operator >(ByVal X As SomeType, ByVal Y As SomeType) As Boolean
  Return X.Value > Y.Value
End Operator
Public Shared Operator >=(ByVal X As SomeType, ByVal Y As SomeType) As Boolean
  Return X.Value >= Y.Value
End Operator
Public Shared Operator <<(ByVal X As SomeType, ByVal Y As Integer) As SomeType
  ' ...
End Operator
Public Shared Operator >>(ByVal X As SomeType, ByVal Y As Integer) As SomeType
  ' ...
End Operator";
	}

	private static string OperatorOverloadingTarget()
	{
		return @"using System.Runtime.CompilerServices;

public static explicit operator SomeOtherType(SomeType X)
{
  // ...
}
public static implicit operator SomeType(SomeOtherType X)
{
  // ...
}
public static bool operator !(SomeType X)
{
  return !X.SomeBoolean;
}
public static long operator % (SomeType X, short Y)
{
  return X.Value % Y;
}
public static int operator & (SomeType X, SomeType Y)
{
  return X.SomeInteger & Y.SomeInteger;
}
public static int operator | (SomeType X, SomeType Y)
{
  return X.SomeInteger | Y.SomeInteger;
}
public static int operator ^ (SomeType X, SomeType Y)
{
  return X.SomeInteger ^ Y.SomeInteger;
}
// INSTANT C# NOTE: This method is necessary to use the concatenation operator defined below from VB code:
[SpecialName]
public static long op_Concatenate(SomeType X, SomeType Y)
{
	return X + Y;
}
public static long operator + (SomeType X, SomeType Y)
{
  return X.Value + Y.Value;
}
public static long operator - (SomeType X, SomeType Y)
{
  return X.Value - Y.Value;
}
public static long operator * (SomeType X, SomeType Y)
{
  return X.Value * Y.Value;
}
public static long operator / (SomeType X, SomeType Y)
{
  return X.Value / Y.Value;
}
// INSTANT C# NOTE: This method is necessary to use the concatenation operator defined below from VB code:
[SpecialName]
public static string op_Concatenate(SomeType X, SomeType Y)
{
	return X + Y;
}
public static string operator + (SomeType X, SomeType Y)
{
  return X.ToString() + Y.ToString();
}
public static bool operator == (SomeType X, SomeType Y)
{
  return X.Value == Y.Value;
}
public static bool operator != (SomeType X, SomeType Y)
{
  return X.Value != Y.Value;
}
public static bool operator < (SomeType X, SomeType Y)
{
  return X.Value < Y.Value;
}
public static bool operator <= (SomeType X, SomeType Y)
{
  return X.Value <= Y.Value;
}
public static bool operator > (SomeType X, SomeType Y)
{
  return X.Value > Y.Value;
}
public static bool operator >= (SomeType X, SomeType Y)
{
  return X.Value >= Y.Value;
}
public static SomeType operator << (SomeType X, int Y)
{
  // ...
}
public static SomeType operator >> (SomeType X, int Y)
{
  // ...
}";
	}

	private static string PreprocessorSource()
	{
		return @"#Const TEST1 = True
#Const TEST2 = 2 ' C# doesn't allow this

#If TEST1

#ElseIf y ' version 1 of '#ElseIf'

#Else

#EndIf

#If TEST1 Then

#ElseIf y Then ' version 2 of '#ElseIf'

#Else If Not y Then ' version 3 of '#ElseIf'

#Else

#End If";
	}

	private static string PreprocessorTarget()
	{
		return @"#define TEST1
#define TEST2 // C# doesn't allow this

// INSTANT C# WARNING: C# compiler constants cannot be set to explicit values:
// ORIGINAL LINE: #Const TEST2 = 2

#if TEST1

#elif y // version 1 of '#ElseIf'

#else

#endif

#if TEST1

#elif y // version 2 of '#ElseIf'

#elif ! y // version 3 of '#ElseIf'

#else

#endif";
	}

	private static string StringLiteralsSource()
	{
		return @"Dim sampleString As String

' assign """" to sampleString:
sampleString = """"""""""""

' assign ""f"" to sampleString:
sampleString = """"""f""""""

' assign b ""a"" to sampleString:
sampleString = ""b """"a""""""

' assign ""a"" b to sampleString:
sampleString = """"""a"""" b""

' try string literals within method calls:
msgbox(""""""a"""" """""""" "" & """""""")
msgbox(""""""a"""""" & """""""")

' C# string literals:
sampleString = ""\""
sampleString = ""\\""
sampleString = ""one\two\three""";
	}

	private static string StringLiteralsTarget()
	{
		return @"using System.Windows.Forms;

string sampleString;

// assign """" to sampleString:
sampleString = ""\""\"""";

// assign ""f"" to sampleString:
sampleString = ""\""f\"""";

// assign b ""a"" to sampleString:
sampleString = ""b \""a\"""";

// assign ""a"" b to sampleString:
sampleString = ""\""a\"" b"";

// try string literals within method calls:
MessageBox.Show(""\""a\"" \""\"" "" + ""\"""");
MessageBox.Show(""\""a\"""" + ""\"""");

// C# string literals:
sampleString = ""\\"";
sampleString = ""\\\\"";
sampleString = ""one\\two\\three"";";
	}

	private static string TypeComparisonAndCastingSource()
	{
		return @"x = CBool(y)
x = CInt ( CDbl ( z - 1 ) )
x = CUInt(z)
x = CDec(34.3)
x = CShort(34) + CShort(43)
x = CUShort(34)
x = CLng(344)
x = CULng(344)
x = CSng(34.44)
x = CChar(y)
x = CStr(y) & CStr(z)
x = CDate(y)
x = CByte(y)
x = CSByte(y)
x = CObj(y)

x = CType(y(1, 2), Integer)
x = CType(z, ULong)

' TypeOf vs GetType:
If TypeOf a Is b OrElse TypeOf (c(1)) Is d Then
	e = GetType(f)
	g = h.GetType()
End If";
	}

	private static string TypeComparisonAndCastingTarget()
	{
		return @"using System;

x = Convert.ToBoolean(y);
x = Convert.ToInt32(Convert.ToDouble(z - 1));
x = Convert.ToUInt32(z);
x = (decimal)34.3;
x = (short)34 + (short)43;
x = (ushort)34;
x = (long)344;
x = (ulong)344;
x = (float)34.44;
x = Convert.ToChar(y);
x = Convert.ToString(y) + Convert.ToString(z);
x = Convert.ToDateTime(y);
x = Convert.ToByte(y);
x = Convert.ToSByte(y);
x = (object)y;

x = Convert.ToInt32(y(1, 2));
x = Convert.ToUInt64(z);

// TypeOf vs GetType:
if (a is b || (c(1)) is d)
{
	e = typeof(f);
	g = h.GetType();
}";
	}

	private static string NamedArgumentsSource()
	{
		return @"Private Sub xx(a As Integer, b As Short, Optional c As Long = 0)
End Sub
Private Sub yy()
	xx (1, 2)
	xx (1, b := 2)
	xx (a := 1, b := 2)
	xx (b := 2, a := 1)

	xx (1, 2, 3)
	xx (1, 2, c := 3)
	xx (1, b := 2, c := 3)
	xx (a := 1, b := 2, c := 3)
	xx (a := 1, c := 3, b := 2)
	xx (b := 2, a := 1, c := 3)
	xx (b := 2, c := 3, a := 1)
	xx (c := 3, a := 1, b := 2)
	xx (c := 3, b := 2, a := 1)
End Sub";
	}

	private static string NamedArgumentsTarget()
	{
		return @"private void xx(int a, short b, long c = 0)
{
}
private void yy()
{
	xx(1, 2);
	xx(1, b: 2);
	xx(a: 1, b: 2);
	xx(b: 2, a: 1);

	xx(1, 2, 3);
	xx(1, 2, c: 3);
	xx(1, b: 2, c: 3);
	xx(a: 1, b: 2, c: 3);
	xx(a: 1, c: 3, b: 2);
	xx(b: 2, a: 1, c: 3);
	xx(b: 2, c: 3, a: 1);
	xx(c: 3, a: 1, b: 2);
	xx(c: 3, b: 2, a: 1);
}";
	}

	private static string PropertiesSource()
	{
		return "Public Class StandardProperties\r" + "	Property Prop() As Integer\r" + "		Get\r" + "			Return 2\r" + "		End Get\r" + "		Set (ByVal var As Integer)\r" + "			z = var\r" + "		End Set\r" + "	End Property\r" + "End Class\r" + "\r" + "Public Class AutoImplementedProperties\r" + "	Public Property Foo1 As Integer\r" + "	Public Property Foo2 As Integer = 1\r" + "	Public ReadOnly Property Foo3 As Integer = 1\r" + "End Class\r" + "\r" + "Public Class ParameterizedProperties\r" + "	Public Property ParameterizedProperty(ByVal i As Integer) As Integer\r" + "		Get\r" + "			Return y\r" + "		End Get\r" + "		Set\r" + "			y = value\r" + "		End Set\r" + "	End Property\r" + "\r" + "	Public Sub CallParameterizedProperty()\r" + "		x = ParameterizedProperty(1)\r" + "		ParameterizedProperty(1) = x\r" + "	End Sub\r" + "End Class\r" + "\r" + "Public Class ClassWithIndexer\r" + "	Private x() As Integer\r" + "	Public Default ReadOnly Property Item(ByVal index As Integer) As Integer\r" + "		Get\r" + "			Return x(index)\r" + "		End Get\r" + "	End Property\r" + "End Class\r" + "\r" + "Public Class UsingIndexerClass\r" + "	Public Sub UsingItem()\r" + "		Dim y As New ClassWithIndexer\r" + "		Dim z As Integer = y(3)\r" + "		Dim w As Integer = y.item(3)\r" + "	End sub\r" + "End Class";
	}

	private static string PropertiesTarget()
	{
		return "public class StandardProperties\r" + "{\r" + "	public int Prop\r" + "	{\r" + "		get\r" + "		{\r" + "			return 2;\r" + "		}\r" + "		set\r" + "		{\r" + "			z = value;\r" + "		}\r" + "	}\r" + "}\r" + "\r" + "public class AutoImplementedProperties\r" + "{\r" + "	public int Foo1 {get; set;}\r" + "	public int Foo2 {get; set;} = 1;\r" + "	public int Foo3 {get;} = 1;\r" + "}\r" + "\r" + "public class ParameterizedProperties\r" + "{\r" + "// INSTANT C# NOTE: C# does not support parameterized properties - the following property has been divided into two methods:\r" + "// ORIGINAL LINE: Public Property ParameterizedProperty(ByVal i As Integer) As Integer\r" + "	public int get_ParameterizedProperty(int i)\r" + "	{\r" + "		return y;\r" + "	}\r" + "	public void set_ParameterizedProperty(int i, int value)\r" + "	{\r" + "		y = value;\r" + "	}\r" + "\r" + "	public void CallParameterizedProperty()\r" + "	{\r" + "		x = get_ParameterizedProperty(1);\r" + "		set_ParameterizedProperty(1, x);\r" + "	}\r" + "}\r" + "\r" + "public class ClassWithIndexer\r" + "{\r" + "	private int[] x;\r" + "	public int this[int index]\r" + "	{\r" + "		get\r" + "		{\r" + "			return x[index];\r" + "		}\r" + "	}\r" + "}\r" + "\r" + "public class UsingIndexerClass\r" + "{\r" + "	public void UsingItem()\r" + "	{\r" + "		ClassWithIndexer y = new ClassWithIndexer();\r" + "		int z = y[3];\r" + "		int w = y[3];\r" + "	}\r" + "}";
	}

	private static string GarbageInputSource()
	{
		return @"function   x%  (  y)
  diM  a,b  as  oBjEcT : dim   c  as   boolean
  ' ancient VB1-era type specifiers:
  Dim d%
  Dim e$

  REM ancient VB comment format
  iF  c _
         THEN
    exit function
  END  if

end    FUNCTION";
	}

	private static string GarbageInputTarget()
	{
		return @"public int x(object y)
{
  object a = null;
  object b = null;
  bool c = false;
  // ancient VB1-era type specifiers:
  int d = 0;
  string e = null;

  // ancient VB comment format
  if (c)
  {
	return 0;
  }

// INSTANT C# NOTE: Inserted the following 'return' since all code paths must return a value in C#:
	return 0;
}";
	}

	private static string InheritanceKeywordsSource()
	{
		return @"Public MustInherit Class A
  Protected MustOverride Sub x()
  Public MustOverride ReadOnly Property Prop() As Integer
End Class

Public NotInheritable Class B : Inherits A
  Protected Overrides Sub x()
  End Sub
  Public Overrides ReadOnly Property Prop() As Integer
    Get
      Return 1
    End Get 
  End Property
End Class

Public Class C
  Inherits A

  Protected Overrides NotOverridable Sub x()
  End Sub
  Public Overrides ReadOnly Property Prop() As Integer
    Get
      Return 2
    End Get 
  End Property
End Class";
	}

	private static string InheritanceKeywordsTarget()
	{
		return @"public abstract class A
{
  protected abstract void x();
  public abstract int Prop {get;}
}

public sealed class B : A
{
  protected override void x()
  {
  }
  public override int Prop
  {
	get
	{
	  return 1;
	}
  }
}

public class C : A
{
  protected override sealed void x()
  {
  }
  public override int Prop
  {
	get
	{
	  return 2;
	}
  }
}";
	}

	private static string ArraysSource()
	{
		return @"Private Sub ArraySample(ByVal p1() As Integer, _
			ByVal p2(,) As Integer, _
			ByVal p3()() As Integer)

	Dim i1 As Integer = 0
	Dim z1() As Integer
	Dim z2(,) As Integer
	Dim z3()() As Integer
	Dim z4() As Integer = {1, 2, 3}
	Dim z5 As Integer()
	Dim z6 As Integer(,)
	Dim z7 As Integer()()
	Dim z8(1) As Integer
	Dim z9(1, 2) As Integer
	Dim z10(1)() As Integer

	z1(1) = 1
	z2(1, 2) = i1
	z3(1)(2) = i1
	i1 = z1(1)
	i1 = z2(1, 2)
	i1 = z3(1)(2)
	Dim s1() As String
	Dim s2()() As String
	s1 = New String() {""a"", ""b""}
	s2 = New String(1)() {}

	p1(1) = i1
	p2(1, 2) = i1
	p3(1)(2) = i1
	i1 = p1(1)
	i1 = p2(1, 2)
	i1 = p3(1)(2)

End Sub

Private Sub ArrayReDim()
	Dim x() As Integer
	ReDim x(3)
	ReDim Preserve x(3)
	ReDim x(UBound(x) + 1)
	Erase x

	Dim w(,) As Integer
	ReDim Preserve w(2, 3)
End Sub";
	}

	private static string ArraysTarget()
	{
		return @"using System;

private void ArraySample(int[] p1, int[,] p2, int[][] p3)
{

	int i1 = 0;
	int[] z1 = null;
	int[,] z2 = null;
	int[][] z3 = null;
	int[] z4 = {1, 2, 3};
	int[] z5 = null;
	int[,] z6 = null;
	int[][] z7 = null;
	int[] z8 = new int[2];
	int[,] z9 = new int[2, 3];
	int[][] z10 = new int[2][];

	z1[1] = 1;
	z2[1, 2] = i1;
	z3[1][2] = i1;
	i1 = z1[1];
	i1 = z2[1, 2];
	i1 = z3[1][2];
	string[] s1 = null;
	string[][] s2 = null;
	s1 = new string[] {""a"", ""b""};
	s2 = new string[2][];

	p1[1] = i1;
	p2[1, 2] = i1;
	p3[1][2] = i1;
	i1 = p1[1];
	i1 = p2[1, 2];
	i1 = p3[1][2];

}

private void ArrayReDim()
{
	int[] x = null;
	x = new int[4];
	Array.Resize(ref x, 4);
	x = new int[x.GetUpperBound(0) + 2];
	x = null;

	int[,] w = null;
// INSTANT C# NOTE: The following block reproduces what 'ReDim Preserve' does behind the scenes in VB:
// ORIGINAL LINE: ReDim Preserve w(2, 3)
	int[,] tempVar = new int[3, 4];
	if (w != null)
	{
		for (int dimension0 = 0; dimension0 < w.GetLength(0); dimension0++)
		{
			int CopyLength = Math.Min(w.GetLength(1), tempVar.GetLength(1));
			for (int dimension1 = 0; dimension1 < CopyLength; dimension1++)
			{
				tempVar[dimension0, dimension1] = w[dimension0, dimension1];
			}
		}
	}
	w = tempVar;
}";
	}

	private static string WhileLoopsSource()
	{
		return @"Private Sub LoopSample()
  Dim o1 As Object
  While Not (o1 Is Nothing)
    Continue While
    ' ...
    Exit While
  End While

  Dim x, y As Integer
  Do While x < y
    ' ...
    Exit Do
  Loop

  Do
    ' ...
  Loop While x < y

  Do
    ' ...
    Exit Do
  Loop Until x > y

  Do Until x = y
    ' ...
  Loop
End Sub";
	}

	private static string WhileLoopsTarget()
	{
		return @"private void LoopSample()
{
  object o1 = null;
  while (o1 != null)
  {
	continue;
	// ...
	break;
  }

  int x = 0;
  int y = 0;
  while (x < y)
  {
	// ...
	break;
  }

  do
  {
	// ...
  } while (x < y);

  do
  {
	// ...
	break;
  } while (!(x > y));

  while (!(x == y))
  {
	// ...
  }
}";
	}

	private static string ForLoopsSource()
	{
		return @"Friend Sub LoopSample()
  Dim i As Integer
  For i = 1 To 9
  Next i

  For j As Short = 1 To 9
  Next j

  Dim a, b As Integer
  For i = (a + b) To 0 Step -1
    ' ...
    Exit For
  Next

  For Each aa As String In bb
    ' ...
    Continue For
  Next aa

End Sub";
	}

	private static string ForLoopsTarget()
	{
		return @"internal void LoopSample()
{
  int i = 0;
  for (i = 1; i <= 9; i++)
  {
  }

  for (short j = 1; j <= 9; j++)
  {
  }

  int a = 0;
  int b = 0;
  for (i = (a + b); i >= 0; i--)
  {
	// ...
	break;
  }

  foreach (string aa in bb)
  {
	// ...
	continue;
  }

}";
	}

	private static string LocalStaticVariablesSource()
	{
		return @"Public Class X
	Private Sub A()
		Static x As Integer
		Static y As Integer
	End Sub

	' Static local variables in Shared methods should convert to C# static variables:
	Private Shared Sub B()
		Static z As Integer
	End Sub

	Sub LongWindedVersions()
		Dim Static x As Short
		Static Dim y As Short
		x = 1
		y = 2
	End Sub
End Class";
	}

	private static string LocalStaticVariablesTarget()
	{
		return @"public class X
{
// INSTANT C# NOTE: These were formerly VB static local variables:
	private int A_x;
	private int A_y;
	private static int B_z;
	private short LongWindedVersions_x;
	private short LongWindedVersions_y;

	private void A()
	{
// INSTANT C# NOTE: VB local static variable moved to class level:
//		Static x As Integer
// INSTANT C# NOTE: VB local static variable moved to class level:
//		Static y As Integer
	}

	// Static local variables in Shared methods should convert to C# static variables:
	private static void B()
	{
// INSTANT C# NOTE: VB local static variable moved to class level:
//		Static z As Integer
	}

	public void LongWindedVersions()
	{
// INSTANT C# NOTE: VB local static variable moved to class level:
//		Static x As Short
// INSTANT C# NOTE: VB local static variable moved to class level:
//		Static y As Short
		LongWindedVersions_x = 1;
		LongWindedVersions_y = 2;
	}
}";
	}

	private static string AssignmentVsEqualitySource()
	{
		return @"Private Sub MethodOne(ByVal x As Boolean, ByVal i As Integer)
End Sub

Private Sub MethodTwo()
	Dim a, b, c As Boolean
	Dim i As Integer

	a = (b = c)

	If a = b Then
		For i = 1 To 10
			MethodOne(b = c, i)
		Next
	End If
End Sub";
	}

	private static string AssignmentVsEqualityTarget()
	{
		return @"private void MethodOne(bool x, int i)
{
}

private void MethodTwo()
{
	bool a = false;
	bool b = false;
	bool c = false;
	int i = 0;

	a = (b == c);

	if (a == b)
	{
		for (i = 1; i <= 10; i++)
		{
			MethodOne(b == c, i);
		}
	}
}";
	}

	private static string WithBlocksSource()
	{
		return @"With x
	.y = 1
	With .z
		.w = 2
		With .r
			.q = 3
		End With
	End With
	.y = 4
End With";
	}

	private static string WithBlocksTarget()
	{
		return @"var tempVar = x;
tempVar.y = 1;
var tempVar2 = tempVar.z;
tempVar2.w = 2;
tempVar2.r.q = 3;
tempVar.y = 4;";
	}

	private static string TryCatchFinallySource()
	{
		return @"Private Sub aa()
	Try
		' ...
		Exit Try
	Catch x As someexception
		' ...
	Catch y As someexception When z = 1
		' ...
	Finally
		' ...
	End Try
End Sub";
	}

	private static string TryCatchFinallyTarget()
	{
		return @"private void aa()
{
	try
	{
		// ...
// INSTANT C# WARNING: 'Exit Try' statements have no equivalent in C#, so it has been replaced with a 'goto' statement:
// ORIGINAL LINE: Exit Try
		goto ExitLabel1;
	}
	catch (someexception x)
	{
		// ...
	}
	catch (someexception y) when (z == 1)
	{
		// ...
	}
	finally
	{
		// ...
	}
	ExitLabel1: ;
}";
	}

	private static string LegacyFunctionReturnStyleSource()
	{
		return @"' Common VB6-style case (assigning to method name at end of method code):
Function Typical() As Short
	Typical = 2
End Function

' Another common VB6-style case (assigning to method name before end of method code):
Function Typical() As Short
	Typical = 2
	Foo()
End Function

ReadOnly Property PropertyReturningString() As String
	Get
		Dim expression As String

		' Case A - using method name as a temp variable:
		PropertyReturningString = expression

		' Case B - using method name as a temp variable but exiting immediately:
		PropertyReturningString = expression
		Exit Property

		' Case C - good programming practice:
		Return expression

		' Case D - using method name as a temp variable but ending immediately:
		PropertyReturningString = expression

	End Get
End Property

Function FunctionReturningString() As String

	Dim expression As String

	' bad practice - returning without specifying the return value:
	Exit Function

	' Case A - good programming practice:
	Return expression

	' Case B - using method name as a temp variable:
	FunctionReturningString = expression

	' Case C - using method name as a temp variable but exiting immediately:
	FunctionReturningString=expression
	Exit Function

End Function";
	}

	private static string LegacyFunctionReturnStyleTarget()
	{
		return @"// Common VB6-style case (assigning to method name at end of method code):
public short Typical()
{
	return 2;
}

// Another common VB6-style case (assigning to method name before end of method code):
public short Typical()
{
	short tempTypical = 0;
	tempTypical = 2;
	Foo();
	return tempTypical;
}

public string PropertyReturningString
{
	get
	{
		string tempPropertyReturningString = null;
		string expression = null;

		// Case A - using method name as a temp variable:
		tempPropertyReturningString = expression;

		// Case B - using method name as a temp variable but exiting immediately:
		return expression;

		// Case C - good programming practice:
		return expression;

		// Case D - using method name as a temp variable but ending immediately:
		return expression;

	}
}

public string FunctionReturningString()
{
	string tempFunctionReturningString = null;

	string expression = null;

	// bad practice - returning without specifying the return value:
	return tempFunctionReturningString;

	// Case A - good programming practice:
	return expression;

	// Case B - using method name as a temp variable:
	tempFunctionReturningString = expression;

	// Case C - using method name as a temp variable but exiting immediately:
	return expression;

}";
	}

	private static string LineContinuationsSource()
	{
		return @"Private x _
	As Integer

Friend Sub w()

	Dim t, c _
		As Boolean

	If t AndAlso _
		c _
		Then
		MsgBox(""t and c"")
	End _
		If

End Sub";
	}

	private static string LineContinuationsTarget()
	{
		return @"using System.Windows.Forms;

private int x;

internal void w()
{

	bool t = false;
	bool c = false;

	if (t && c)
	{
		MessageBox.Show(""t and c"");
	}

}";
	}

	private static string StringFunctionsSource()
	{
		return @"Friend Sub StringFunctions()
	Dim x As Integer
	Dim y, z1, z2, z3, z4 As String
	y = LCase(y)
	y = Left(y, 2)
	y = LTrim(y)
	y = Mid(y, 3, 2)
	y = Mid(y, 3)
	y = Replace(y, z1, z2)
	y = Replace(y, Replace(z1, z2, z3), z4)
	y = Right(y, 2)
	y = RTrim(y)
	y = Trim(y)
	y = Trim(Left(Right(LCase(y), 3), 2))
	y = UCase(y)
	x = InStr(y, z1)
End Sub";
	}

	private static string StringFunctionsTarget()
	{
		return @"internal void StringFunctions()
{
	int x = 0;
	string y = null;
	string z1 = null;
	string z2 = null;
	string z3 = null;
	string z4 = null;
	y = y.ToLower();
	y = y.Substring(0, 2);
	y = y.TrimStart(' ');
	y = y.Substring(2, 2);
	y = y.Substring(2);
	y = y.Replace(z1, z2);
	y = y.Replace(z1.Replace(z2, z3), z4);
	y = y.Substring(y.Length - 2);
	y = y.TrimEnd(' ');
	y = y.Trim(' ');
	y = y.ToLower().Substring(y.ToLower().Length - 3).Substring(0, 2).Trim(' ');
	y = y.ToUpper();
	x = y.IndexOf(z1) + 1;
}";
	}

	private static string SelectCaseSource()
	{
		return @"Select Case z
Case 1
	CaseOneLogic()
Case 2
	CaseTwoLogic()
Case 3, 4
	CaseThreeAndFourLogic()
Case Is = 5
	CaseFiveLogic()
Case Else
	DefaultLogic()
End Select

Select Case x
Case 1 To 2
	' ...
Case Is > 3,Is < 5, Is = 6, Is <> 7
	' ...
Case 8, 9, 10
	' ...
Case 11
	' ...
Case 12, 13 To 14, Is >= 15, 16
	' ...
Case Else
	' ...
End Select

Select Case x
Case 1
	caseonelogic()
Case 2
	Select Case y
	Case y1
		y1logic()
	Case y2
		y2logic()
	Case Else
		defaultlogic()
	End Select
Case 3
	casethreelogic()
End Select";
	}

	private static string SelectCaseTarget()
	{
		return @"switch (z)
{
case 1:
	CaseOneLogic();
	break;
case 2:
	CaseTwoLogic();
	break;
case 3:
case 4:
	CaseThreeAndFourLogic();
	break;
case 5:
	CaseFiveLogic();
	break;
default:
	DefaultLogic();
	break;
}

// INSTANT C# NOTE: The following VB 'Select Case' included either a non-ordinal switch expression or non-ordinal, range-type, or non-constant 'Case' expressions and was converted to C# 'if-else' logic:
//Select Case x
// ORIGINAL LINE: Case 1 To 2
if (x >= 1 && x <= 2)
{
	// ...
}
// ORIGINAL LINE: Case Is > 3,Is < 5, Is = 6, Is <> 7
else if ((x > 3) || (x < 5) || (x == 6) || (x != 7))
{
	// ...
}
// ORIGINAL LINE: Case 8, 9, 10
else if ((x == 8) || (x == 9) || (x == 10))
{
	// ...
}
// ORIGINAL LINE: Case 11
else if (x == 11)
{
	// ...
}
// ORIGINAL LINE: Case 12, 13 To 14, Is >= 15, 16
else if ((x == 12) || (x >= 13 && x <= 14) || (x >= 15) || (x == 16))
{
	// ...
}
// ORIGINAL LINE: Case Else
else
{
	// ...
}

switch (x)
{
case 1:
	caseonelogic();
	break;
case 2:
	switch (y)
	{
	case y1:
		y1logic();
		break;
	case y2:
		y2logic();
		break;
	default:
		defaultlogic();
		break;
	}
	break;
case 3:
	casethreelogic();
	break;
}";
	}

	private static string AttributesSource()
	{
		return @"<Serializable()> _
Public Class SampleClass

	<NonSerialized()>Private SampleInt As Integer

	<DebuggerHidden()> Public Sub DebuggerHiddenSample()
	End Sub

	<Obsolete()> _
	Public Sub ObsoleteSample()
	End Sub

	Public Function ReturnValueAttributeSample() As <ReturnAttribute> Integer
		Return 0
	End Function

	Public Sub ParameterAttributeSample(<ParamAttribute> ByVal param As Integer)
	End Sub

End Class";
	}

	private static string AttributesTarget()
	{
		return @"[Serializable()]
public class SampleClass
{

	[NonSerialized()]
	private int SampleInt;

	[DebuggerHidden()]
	public void DebuggerHiddenSample()
	{
	}

	[Obsolete()]
	public void ObsoleteSample()
	{
	}

	[return: ReturnAttribute]
	public int ReturnValueAttributeSample()
	{
		return 0;
	}

	public void ParameterAttributeSample([ParamAttribute] int param)
	{
	}

}";
	}

	private static string EventsAndDelegatesSource()
	{
		return @"Public Class DelegateServer
	Public Event DoubleClick(ByVal member As MemberNode)
	Public Event PageRefresh(sender As Object, e As System.EventArgs)
End Class

Public Class DelegateClient
	Private WithEvents x As DelegateServer
	
	Private Sub z1(ByVal member As MemberNode) Handles x.DoubleClick
	End Sub
	
	Private Sub z2(sender As Object, e As System.EventArgs) Handles x.PageRefresh
	End Sub
End Class

''''''''''''''''''''''''''''''''''''

Public Class Sample

	Public Delegate Function TestDelegate(ByVal y As Integer) As String

	Private Sub abc(td As TestDelegate)
		' ...
	End Sub

	Private Sub xyz()

		Dim zz As TestDelegate
		zz = AddressOf SomeMethod
		abc(zz)
		abc(AddressOf SomeMethod)

		AddHandler ControlA.Click, New ControlA.SomeEventHandler(AddressOf ControlA_Click)
		' have the option of not specifying the event delegate:
		AddHandler ControlB.Click, AddressOf ControlB_Click

	End Sub

	Private Sub ControlA_Click(sender As Object, e As ControlA.SomeEventArgs)
	End Sub
	Private Sub ControlB_Click(sender As Object, e As ControlB.SomeEventArgs)
	End Sub

End Class";
	}

	private static string EventsAndDelegatesTarget()
	{
		return @"using System.Diagnostics;
using System.Runtime.CompilerServices;

public class DelegateServer
{
	public delegate void DoubleClickEventHandler(MemberNode member);
	public event DoubleClickEventHandler DoubleClick;
	public delegate void PageRefreshEventHandler(object sender, System.EventArgs e);
	public event PageRefreshEventHandler PageRefresh;
}

public class DelegateClient
{
	[AccessedThroughProperty(nameof(x))]
	private DelegateServer _x;
	private DelegateServer x
	{
		[DebuggerNonUserCode]
		get
		{
			return _x;
		}
		[MethodImpl(MethodImplOptions.Synchronized), DebuggerNonUserCode]
		set
		{
			if (_x != null)
			{
				_x.DoubleClick -= z1;
				_x.PageRefresh -= z2;
			}

			_x = value;

			if (value != null)
			{
				_x.DoubleClick += z1;
				_x.PageRefresh += z2;
			}
		}
	}

	private void z1(MemberNode member)
	{
	}

	private void z2(object sender, System.EventArgs e)
	{
	}
}

//'''''''''''''''''''''''''''''''''''

public class Sample
{

	public delegate string TestDelegate(int y);

	private void abc(TestDelegate td)
	{
		// ...
	}

	private void xyz()
	{

		TestDelegate zz;
		zz = SomeMethod;
		abc(zz);
		abc(SomeMethod);

		ControlA.Click += new ControlA.SomeEventHandler(ControlA_Click);
		// have the option of not specifying the event delegate:
		ControlB.Click += ControlB_Click;

	}

	private void ControlA_Click(object sender, ControlA.SomeEventArgs e)
	{
	}
	private void ControlB_Click(object sender, ControlB.SomeEventArgs e)
	{
	}

}";
	}

	private static string UnmanagedDLLAccessSource()
	{
		return @"' Older VB style:
Private Declare Function A Lib ""kernel32"" Alias ""AA""(ByRef x As String, ByRef y As String, ByRef z As String) As Integer
Private Declare Auto Function B Lib ""kernel32"" Alias ""BB""(ByVal lpApplicationName As String, ByVal lpKeyName As String, ByVal lpString As String, ByVal lpFileName As String) As Integer
Private Declare Sub C Lib ""kernel32"" Alias ""CC""(ByVal lpApplicationName As String, ByVal lpKeyName As String, ByVal lpString As String, ByVal lpFileName As String)
Private Declare Unicode Sub D Lib ""kernel32"" Alias ""DD""(ByVal lpApplicationName As String, ByVal lpKeyName As String, ByVal lpString As String, ByVal lpFileName As String)
Private Declare Function E Lib ""kernel32""(ByVal lpApplicationName As String, ByVal lpKeyName As String, ByVal lpString As String, ByVal lpFileName As String) As Integer
Public  Declare  Function  F  Lib ""kernel32""( ByVal lpApplicationName As String, ByVal lpKeyName As String, ByVal lpString As String, ByVal lpFileName As String) As Integer()

' Newer VB style:
<System.Runtime.InteropServices.DllImport(""kernel32"", EntryPoint:=""Alias"", ExactSpelling:=False, CharSet:=System.Runtime.InteropServices.CharSet.Ansi, SetLastError:=True)> _
Function Test() As Integer
End Function";
	}

	private static string UnmanagedDLLAccessTarget()
	{
		return @"using System.Runtime.InteropServices;

// Older VB style:
[DllImport(""kernel32"", EntryPoint=""AA"", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true)]
private static extern int A(ref string x, ref string y, ref string z);
[DllImport(""kernel32"", EntryPoint=""BB"", ExactSpelling=false, CharSet=CharSet.Auto, SetLastError=true)]
private static extern int B(string lpApplicationName, string lpKeyName, string lpString, string lpFileName);
[DllImport(""kernel32"", EntryPoint=""CC"", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true)]
private static extern void C(string lpApplicationName, string lpKeyName, string lpString, string lpFileName);
[DllImport(""kernel32"", EntryPoint=""DD"", ExactSpelling=true, CharSet=CharSet.Unicode, SetLastError=true)]
private static extern void D(string lpApplicationName, string lpKeyName, string lpString, string lpFileName);
[DllImport(""kernel32"", EntryPoint=""E"", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true)]
private static extern int E(string lpApplicationName, string lpKeyName, string lpString, string lpFileName);
[DllImport(""kernel32"", EntryPoint=""F"", ExactSpelling=true, CharSet=CharSet.Ansi, SetLastError=true)]
public static extern int[] F(string lpApplicationName, string lpKeyName, string lpString, string lpFileName);

// Newer VB style:
[DllImport(""kernel32"", EntryPoint=""Alias"", ExactSpelling=false, CharSet=CharSet.Ansi, SetLastError=true)]
public extern int Test();";
	}

	private static string IfElseSource()
	{
		return @"Public Sub IfElse()
	If a Then
		' ...
	ElseIf b Then
		' ...
	Else
		If c Then
			' ...
		End If

		If d Then x = 2

		If e Then Exit Function

		' VB allows omission of 'Then':
		If f
			' ...
		End If

		' bad style:
		Dim x As Integer
		If True Then x = 1 Else If False Then x = 2 Else x = 3
	End If
End Sub

Public Sub IfOperator()
	Dim s1, s2, s3, s4 As String
	Dim b1, b2 As Boolean
	s1 = If(b1, s2, s3)
	s1 = If(b1, IIf(b2, s2, s3), s4)
	s1 = If( b1 OrElse b2, s2, s3 )
End Sub

Public Sub IIfFunction()
	Dim s1, s2, s3, s4 As String
	Dim b1, b2 As Boolean
	s1 = IIf(b1, s2, s3)
	s1 = IIf(b1, IIf(b2, s2, s3), s4)
	s1 = IIf( b1 OrElse b2, s2, s3 )
End Sub";
	}

	private static string IfElseTarget()
	{
		return @"public void IfElse()
{
	if (a)
	{
		// ...
	}
	else if (b)
	{
		// ...
	}
	else
	{
		if (c)
		{
			// ...
		}

		if (d)
		{
			x = 2;
		}

		if (e)
		{
			return;
		}

		// VB allows omission of 'Then':
		if (f)
		{
			// ...
		}

		// bad style:
		int x = 0;
		if (true)
		{
			x = 1;
		}
		else if (false)
		{
			x = 2;
		}
		else
		{
			x = 3;
		}
	}
}

public void IfOperator()
{
	string s1 = null;
	string s2 = null;
	string s3 = null;
	string s4 = null;
	bool b1 = false;
	bool b2 = false;
	s1 = b1 ? s2 : s3;
	s1 = b1 ? (b2 ? s2 : s3) : s4;
	s1 = (b1 || b2) ? s2 : s3;
}

public void IIfFunction()
{
	string s1 = null;
	string s2 = null;
	string s3 = null;
	string s4 = null;
	bool b1 = false;
	bool b2 = false;
	s1 = b1 ? s2 : s3;
	s1 = b1 ? (b2 ? s2 : s3) : s4;
	s1 = (b1 || b2) ? s2 : s3;
}";
	}

	private static string MessageBoxesSource()
	{
		return @"MsgBox(text, MsgBoxStyle.Information Or MsgBoxStyle.YesNo Or MsgBoxStyle.DefaultButton1)
MsgBox(text, MsgBoxStyle.Information Or MsgBoxStyle.YesNo Or MsgBoxStyle.DefaultButton1, title)
If MsgBox(text, MsgBoxStyle.Exclamation Or MsgBoxStyle.YesNoCancel, title) = MsgBoxResult.Cancel Then
End If
MsgBox(text)
MsgBox(text,,title)";
	}

	private static string MessageBoxesTarget()
	{
		return @"using System.Windows.Forms;

MessageBox.Show(text, string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
MessageBox.Show(text, title, MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
if (MessageBox.Show(text, title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
{
}
MessageBox.Show(text);
MessageBox.Show(text, title);";
	}

	private static string InterfacesSource()
	{
		return @"Public Interface SampleInterface
	Event InterfaceEvent As EventHandler
	Sub InterfaceSub()
	Function InterfaceFunction() As Short
	ReadOnly Property InterfaceProperty() As Integer
End Interface

Public Class UseInterface
	Implements SampleInterface

	Public Event InterfaceEvent As EventHandler Implements SampleInterface.InterfaceEvent

	Public Sub InterfaceSub() Implements SampleInterface.InterfaceSub
	End Sub

	Public Function InterfaceFunction() As Short Implements SampleInterface.InterfaceFunction
		Return 1
	End Function

	Public ReadOnly Property InterfaceProperty() As Integer Implements SampleInterface.InterfaceProperty
		Get
			Return 2
		End Get
	End Property
End Class";
	}

	private static string InterfacesTarget()
	{
		return @"public interface SampleInterface
{
	event EventHandler InterfaceEvent;
	void InterfaceSub();
	short InterfaceFunction();
	int InterfaceProperty {get;}
}

public class UseInterface : SampleInterface
{
	public event EventHandler InterfaceEvent;

	public void InterfaceSub()
	{
	}

	public short InterfaceFunction()
	{
		return 1;
	}

	public int InterfaceProperty
	{
		get
		{
			return 2;
		}
	}
}";
	}

	private static string DateFunctionsSource()
	{
		return @"Public Sub ConvertDatePart()
	Dim t As Date = Now
	Dim x As Integer
	x = DatePart(DateInterval.Day, t)
	x = DatePart(DateInterval.Day, t, FirstDayOfWeek.Sunday)
	x = DatePart(DateInterval.Day, t, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1)
End Sub

Public Sub ConvertDateDiff()
	Dim d1 As Date = Now
	Dim d2 As Date = Now.AddDays(10)

	Dim diff As Long = DateDiff(""d"", d1, d2)
	diff = DateDiff(DateInterval.Day, d1, d2)
End Sub";
	}

	private static string DateFunctionsTarget()
	{
		return @"using System;

public void ConvertDatePart()
{
	DateTime t = DateTime.Now;
	int x;
	x = t.Day;
	x = t.Day;
	x = t.Day;
}

public void ConvertDateDiff()
{
	DateTime d1 = DateTime.Now;
	DateTime d2 = DateTime.Now.AddDays(10);

	long diff = DateHelper.DateDiff(DateHelper.DateInterval.Day, d1, d2);
	diff = DateHelper.DateDiff(DateHelper.DateInterval.Day, d1, d2);
}

// Helper class added by Instant C#:

// ----------------------------------------------------------------------------------------
// Copyright © 2003 - 2026 Bluefern Labs Ltd.
// This class can be used by anyone provided that the copyright notice remains intact.
//
// The methods in this class replicate the behavior of IsDate and DateDiff.
// ----------------------------------------------------------------------------------------
using System;
using System.Globalization;

public static class DateHelper
{
	public static bool IsDate(object expression)
	{
		if (expression == null)
			return false;

		return DateTime.TryParse(expression.ToString(), out DateTime testDate);
	}

	public enum DateInterval
	{
		Day,
		DayOfYear,
		Hour,
		Minute,
		Month,
		Quarter,
		Second,
		Weekday,
		WeekOfYear,
		Year
	}

	public static long DateDiff(DateInterval intervalType, DateTime dateOne, DateTime dateTwo)
	{
		switch (intervalType)
		{
			case DateInterval.Day:
			case DateInterval.DayOfYear:
				TimeSpan spanForDays = dateTwo - dateOne;
				return (long)spanForDays.TotalDays;
			case DateInterval.Hour:
				TimeSpan spanForHours = dateTwo - dateOne;
				return (long)spanForHours.TotalHours;
			case DateInterval.Minute:
				TimeSpan spanForMinutes = dateTwo - dateOne;
				return (long)spanForMinutes.TotalMinutes;
			case DateInterval.Month:
				return ((dateTwo.Year - dateOne.Year) * 12) + (dateTwo.Month - dateOne.Month);
			case DateInterval.Quarter:
				long dateOneQuarter = (long)Math.Ceiling(dateOne.Month / 3.0);
				long dateTwoQuarter = (long)Math.Ceiling(dateTwo.Month / 3.0);
				return (4 * (dateTwo.Year - dateOne.Year)) + dateTwoQuarter - dateOneQuarter;
			case DateInterval.Second:
				TimeSpan spanForSeconds = dateTwo - dateOne;
				return (long)spanForSeconds.TotalSeconds;
			case DateInterval.Weekday:
				TimeSpan spanForWeekdays = dateTwo - dateOne;
				return (long)(spanForWeekdays.TotalDays / 7.0);
			case DateInterval.WeekOfYear:
				DateTime dateOneModified = dateOne;
				DateTime dateTwoModified = dateTwo;
				while (dateTwoModified.DayOfWeek != DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek)
				{
					dateTwoModified = dateTwoModified.AddDays(-1);
				}
				while (dateOneModified.DayOfWeek != DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek)
				{
					dateOneModified = dateOneModified.AddDays(-1);
				}
				TimeSpan spanForWeekOfYear = dateTwoModified - dateOneModified;
				return (long)(spanForWeekOfYear.TotalDays / 7.0);
			case DateInterval.Year:
				return dateTwo.Year - dateOne.Year;
			default:
				return 0;
		}
	}
}";
	}

	private static string LambdaSource()
	{
		return @"Public Sub LambdaSamples()
	PrintMatchingNumbers(1, 10, Function(i) (i Mod d) = 0)

	Dim v1 As Func(Of topic, Boolean) = Function(tp)
		If tp.client_id.HasValue AndAlso tp.topic_name IsNot Nothing Then
			If tp.topic_name.Length > 0 AndAlso tp.client_id.Equals(selectedclient) Then
				Return True
			End If
		End If
		Return False
	End Function

	foo1 = Function(text As String) text.Length

	foo2 = Foo(Function(e)
		e.Bar1()
		Return e.Bar2()
	End Function)

	Foo(Sub(i) i += 1)
End Sub";
	}

	private static string LambdaTarget()
	{
		return @"public void LambdaSamples()
{
	PrintMatchingNumbers(1, 10, (i) => (i % d) == 0);

	Func<topic, bool> v1 = (tp) =>
	{
		if (tp.client_id.HasValue && tp.topic_name != null)
		{
			if (tp.topic_name.Length > 0 && tp.client_id.Equals(selectedclient))
			{
				return true;
			}
		}
		return false;
	};

	foo1 = (string text) => text.Length;

	foo2 = Foo((e) =>
	{
		e.Bar1();
		return e.Bar2();
	});

	Foo((i) => i += 1);
}";
	}

	private static string LinqSource()
	{
		return @"Public Sub Linqsamples()
	Dim payingCustomers = From c In db.Customers
	                      Where c.Orders.Count > 0
	                      Select c.Email, c.Name

	Dim q = From c In categories , p In products
	        Where c.CategoryID = p.CategoryID
	        Group p By c.CategoryName Into g = Group
	        Select New With {Key .cgname = CategoryName, Key .prdcts = g}

	Dim numbers() As Integer = { 5, 4, 1, 3, 9, 8, 6, 7, 2, 0 }
	Dim numberGroups = From n In numbers
	                   Group n By GroupKey = n Mod 5 Into g = Group
	                   Select New With {Key .Remainder = GroupKey, Key .Numbers = g}
End Sub";
	}

	private static string LinqTarget()
	{
		return @"public void Linqsamples()
{
	var payingCustomers = from c in db.Customers
		where c.Orders.Count > 0
		select new {c.Email, c.Name};

	var q = from c in categories
		from p in products
		where c.CategoryID == p.CategoryID
		group p by c.CategoryName into g
		let CategoryName = g.Key
		select new
		{
			cgname = CategoryName,
			prdcts = g
		};

	int[] numbers = {5, 4, 1, 3, 9, 8, 6, 7, 2, 0};
	var numberGroups = from n in numbers
		group n by n % 5 into g
		let GroupKey = g.Key
		select new
		{
			Remainder = GroupKey,
			Numbers = g
		};
}";
	}

	private static string ObjectAndCollectionInitializersSource()
	{
		return @"Public Sub ObjectAndCollectionInitializers()
	Dim foo1 = New Person() With {.Name = s1, .Surname = s2}

	Dim foo2 = New With {Key .Name = s, Key .Area = 458}

	Dim foo3 = New Rectangle With {.P1 = New Point With {.X = 0, .Y = 1}, .P2 = New Point With {.X = 2, .Y = 3}}

	Dim fooArray = { a,b,c }
	Dim matrix = { { 1, 2, 3 }, { 4, 5, 6 } }

	Dim digits As New List(Of Integer)() From {0, 1, 2, 3, 4, 5, 6, 7, 8, 9}
End Sub";
	}

	private static string ObjectAndCollectionInitializersTarget()
	{
		return @"public void ObjectAndCollectionInitializers()
{
	var foo1 = new Person()
	{
		Name = s1,
		Surname = s2
	};

	var foo2 = new
	{
		Name = s,
		Area = 458
	};

	var foo3 = new Rectangle
	{
		P1 = new Point
		{
			X = 0,
			Y = 1
		},
		P2 = new Point
		{
			X = 2,
			Y = 3
		}
	};

	var fooArray = new[] {a, b, c};
	var matrix = new[,]
	{
		{1, 2, 3},
		{4, 5, 6}
	};

	List<int> digits = new List<int>() {0, 1, 2, 3, 4, 5, 6, 7, 8, 9};
}";
	}

	private static string ModulesSource()
	{
		return @"Module ModuleSample
	Public Enum ModuleEnum
		ValueOne
		ValueTwo
	End Enum

	Public Structure ModuleStructure
		Public x As Integer
	End Structure

	Public Const ModuleConstant As Long = 100
	Public ModuleVariable As Short
	
	Public Sub ModuleMethod()
	End Sub
End Module";
	}

	private static string ModulesTarget()
	{
		return @"internal static class ModuleSample
{
	public enum ModuleEnum
	{
		ValueOne,
		ValueTwo
	}

	public struct ModuleStructure
	{
		public int x;
	}

	public const long ModuleConstant = 100;
	public static short ModuleVariable;

	public static void ModuleMethod()
	{
	}
}";
	}

	private static string OptionalParametersSource()
	{
		return @"Public Sub SubOne(ByVal x As Single, _
	Optional ByVal y As Integer = 1, _
	Optional ByVal z As Long = 2)
End Sub

Public Sub SubTwo(Optional ByVal x As Single = 3.5, _
	Optional ByVal y As Integer = 4)
End Sub";
	}

	private static string OptionalParametersTarget()
	{
		return @"public void SubOne(float x, int y = 1, long z = 2)
{
}

public void SubTwo(float x = 3.5F, int y = 4)
{
}";
	}

	private static string ClassLevelDeclarationsSource()
	{
		return @"Public Class ClassLevelDeclarations
	Private x As Integer
	Public y As String = ""abc""
	Protected z As Double
	Private Shared count As Long
	Public Const Limit As Integer = 10
End Class";
	}

	private static string EnumsSource()
	{
		return @"Public Enum Colors
	Red = 1
	Green = 2
	Blue = 4
End Enum

Public Enum Sizes As Byte
	Small
	Medium
	Large
End Enum";
	}

	private static string LocalDeclarationsSource()
	{
		return @"Private Sub LocalDeclarations()
	Dim x As Integer
	Dim y As String = ""abc""
	Dim z As New Object
	Const Limit As Integer = 10
End Sub";
	}

	private static string LogicalExpressionsSource()
	{
		return @"Private Sub LogicalExpressions(ByVal a As Boolean, ByVal b As Boolean, ByVal c As Boolean)
	Dim d As Boolean
	d = a AndAlso b
	d = a OrElse c
	d = Not a
	If Not a AndAlso (b OrElse c) Then
		d = True
	End If
End Sub";
	}

	private static string MultiDeclarationLinesSource()
	{
		return @"Private Sub MultiDeclarationLines()
	Dim a, b As Integer, c As String
	Dim x As Integer = 1, y As Integer = 2
End Sub";
	}

	private static string MultiStatementLinesSource()
	{
		return @"Private Sub MultiStatementLines()
	Dim a, b As Integer
	a = 1 : b = 2
	a = a + b : b = a * 2
End Sub";
	}
}
