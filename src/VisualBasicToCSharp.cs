/*
 * Converts Visual Basic declaration headers into C# text. It covers method and property headers,
 * class, module and structure headers, constructor base calls, and lines that list base types.
 * Each routine rewrites the current line in place and appends any extra output to the shared
 * StringBuilder. It also updates the LogicalLineState that later lines read, such as the type and
 * block stacks, the current method, pending header text, pending comments and pending regions.
 * Routines set Line to "ignore" or raise a skip flag when they have already written everything for
 * that line.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static partial class VisualBasicToCSharp
{
	/// <summary>
	/// Converts a method, property or shorthand-property declaration line. It first splits a
	/// shorthand property's initializer off into extraLine and converts it separately. It then runs
	/// the declaration through the method converters: implements, parameters, lambdas, finalizer or
	/// declaration, constructor, overloads and by-ref defaults. Finally it applies the extern,
	/// partial and property-accessor renames. The skip output is set when all output for the line
	/// has already been appended to sb. MethodState is reset first so nothing carries over from the
	/// previous method.
	/// </summary>
	private static void ConvertTypeHeader(ref string Line, LogicalLineState State, TypeCategory Category, System.Text.StringBuilder sb, List<string> ProcessedLines, int CurrentIndex, ref int LineIndex, bool ConvertBaseClass, bool GeneratedFromEventOrCode, string OriginalLine, string MethodComment, bool ClassDeclaresVirtual, ref bool ClassDeclaresOverrides, ref bool BeforeFoundVirtualClassMethod, ConversionSettings ProjectSettings, out bool skip, out bool MethodIsOperatorOrDelegate)
	{
		skip = false;
		MethodIsOperatorOrDelegate = false;
		MethodState.ResetForEachMethod();
		bool IsShorthandProperty = Category == TypeCategory.ShorthandProperty;
		string extraLine = "";
		int EqualsIndex;
		int ImplementsIndex;
		string restOfShortProperty, extraLineTemp;
		int ArrayMarkingIndex, ArrayMarkingStart, ArrayMarkingEnd, AfterTypeIndex;
		string TheObjectCreationRemainder;
		string TopLevelTypeTemp;
		int OpenParenTemp, CloseParenTemp;
		string ArgumentsTemp;
		string ObjectCreationHandledString, TempLine, ConvertedLine;
		int HandledStringIndex;
		if (IsShorthandProperty)
		{
			EqualsIndex = StringSearch.IndexOfChar(Line, '=');
			// Only an '=' outside curly braces is taken as an initializer, so an '=' inside a
			// braced collection initializer does not split the line.
			if (EqualsIndex > -1 && ! BracketMatcher.IsWithin(Line, EqualsIndex, OpenSymbol.Curly))
			{ //Shorthand property. . .
				restOfShortProperty = Line.Substring(EqualsIndex);
				ImplementsIndex = StringFunctions.IndexOfWord(restOfShortProperty, Keywords.Implements, 0);
				// Example: "Property P As Integer = 5 Implements I.P" gives extraLine " = 5" and
				// Line "Property P As Integer Implements I.P". The Implements clause stays on the
				// declaration, and only the value moves to extraLine.
				if (ImplementsIndex > -1)
				{
					extraLineTemp = " " + restOfShortProperty.Substring(ImplementsIndex).Trim();
					extraLine = " " + restOfShortProperty.Substring(0, ImplementsIndex).Trim();
					Line = Line.Substring(0, EqualsIndex).TrimEnd(new char[] {}) + extraLineTemp;
				}
				else
				{
					extraLine = " " + Line.Substring(EqualsIndex);
					Line = Line.Substring(0, EqualsIndex).TrimEnd(new char[] {});
				}
			}
			else
			{
				// Without an '=', an "As New" shorthand is turned into a declared type plus a " =
				// New ..." initializer. The Implements clause is cut off first, so it cannot end
				// up inside the initializer.
				ArrayMarkingIndex = StringFunctions.IndexOfIgnoreCase(Line, " as new ", 0);
				if (ArrayMarkingIndex > -1)
				{
					ArrayMarkingStart = StringFunctions.IndexOfWord(Line, Keywords.Implements, ArrayMarkingIndex);
					if (ArrayMarkingStart > -1)
					{
						Line = Line.Substring(0, ArrayMarkingStart).TrimEnd(new char[] {});
					}
					TheObjectCreationRemainder = Line.Substring(ArrayMarkingIndex + " as new ".Length).Trim();
					// extraLine keeps the "New ..." text from just after " as ", so it becomes " =
					// New ..." with its constructor arguments.
					extraLine = " = " + Line.Substring(ArrayMarkingIndex + " as ".Length);
					TopLevelTypeTemp = TypeParser.GetTopLevelType(TheObjectCreationRemainder);
					
					ArrayMarkingEnd = StringSearch.IndexOfString(TheObjectCreationRemainder, TopLevelTypeTemp);
					AfterTypeIndex = ArrayMarkingEnd + TopLevelTypeTemp.Length;
					ArgumentsTemp = "";
					// When the type is followed by a VB generic argument list, that list is copied
					// into the declared type as well. Example: "As New List(Of Integer)" with
					// top-level type List declares "As List(Of Integer)". If the initializer ends
					// with the generic list, "()" is appended so the creation has an argument
					// list.
					if (AfterTypeIndex < Line.Length && StringSearch.StartsWith(TheObjectCreationRemainder.Substring(AfterTypeIndex).TrimStart(new char[] {}), "(Of "))
					{
						OpenParenTemp = StringSearch.IndexOfChar(TheObjectCreationRemainder, '(', AfterTypeIndex);
						CloseParenTemp = BracketMatcher.FindMatchingClose(TheObjectCreationRemainder, OpenParenTemp, OpenSymbol.Round);
						if (CloseParenTemp > -1)
						{
							ArgumentsTemp = TheObjectCreationRemainder.Substring(OpenParenTemp, 1 + CloseParenTemp - OpenParenTemp);
							if (StringSearch.EndsWith(extraLine, ArgumentsTemp))
							{
								extraLine += "()";
							}
						}
					}
				
					Line = Line.Substring(0, ArrayMarkingIndex) + " As " + TopLevelTypeTemp + ArgumentsTemp;
				}
			}
			
			if (extraLine.Length > 0)
			{
				ObjectCreationHandledString = "foo";
				TempLine = ObjectCreationHandledString + extraLine;
				ConvertedLine = UncommentedCodeLineToCS(TempLine, true, false, null, false, State.InMethod).Trim();
				HandledStringIndex = StringSearch.IndexOfString(ConvertedLine, ObjectCreationHandledString);
				extraLine = ConvertedLine.Substring(HandledStringIndex + ObjectCreationHandledString.Length);
			}
		}
		else
		{
			// Real method headers open a method body. Shorthand properties have no body, so they
			// do not set InMethod.
			State.InMethod = true;
			VbSpecifics.BeginMethod(State);
		}
		
		State.CurrentMethod = new MethodDeclaration();
		
		bool AddPartialToMethod = false;
		if (! IsShorthandProperty)
		{
			// The Partial keyword counts only as a word and not as "Partial(", so a call named
			// Partial is not taken as the modifier. Otherwise a method inside a type registered as
			// partial gets Partial prepended, and AddPartialToMethod records that the modifier was
			// added here.
			if (StringFunctions.IndexOfWord(Line, Keywords.Partial, 0) > -1 && StringFunctions.IndexOfWord(Line, Keywords.Partial + "(", 0) == -1)
			{
				State.IsPartialMethod = true;
			}
			else
			{
				State.IsPartialMethod = false;
				if (TypeRegistry.IsPartialType(CodeAnalysis.GetDeclaredName(Conversion.CurrentDeclaration)))
				{
					Line = StringFunctions.GetIndent(Line) + Keywords.Partial + " " + Line.TrimStart(new char[] {});
					AddPartialToMethod = true;
				}
			}
		}
		
		// ClassDeclaresOverrides is written on every call, true only for Declare or partial
		// methods, so the caller sees the value for the current header only.
		if (State.IsDeclare || State.IsPartialMethod)
		{
			ClassDeclaresOverrides = true;
		}
		else
		{
			ClassDeclaresOverrides = false;
		}
		
		State.CurrentMethod.ExtractImplements(ref Line, ConvertBaseClass);
		
		bool WasMethodDeclarationModified;
		string[] TheListOfParameters;
		State.CurrentMethod.ParseParameters(ref Line, out WasMethodDeclarationModified, out TheListOfParameters);
		
		bool LambdaWithinLambda;
		string LambdaMethodCallString;
		VbSpecifics.DetectLambdaMethodCall(ref Line, out LambdaWithinLambda, out LambdaMethodCallString);
		
		// The finalizer is matched case-insensitively as the whole phrase "protected overrides sub
		// finalize". That path skips the ordinary declaration conversion and the return-variable
		// check.
		string finalize = Keywords.Protected + " overrides sub finalize";
		int FinalizeIndex = StringFunctions.IndexOfIgnoreCase(Line, finalize, 0);
		int ReturnIndex;
		if (FinalizeIndex > -1)
		{
			State.CurrentMethod.ConvertFinalizer(ref Line, finalize, ConversionState.CurrentClassName());
		}
		else
		{
			if (! ConversionOptions.KeepOptionalParameters)
			{
				VbSpecifics.PreprocessDeclaration(ref Line, false);
			}
			
			State.CurrentMethod.ConvertDeclaration(OriginalLine, ref Line, false, State.InModule, State.InStructure, true, GeneratedFromEventOrCode,
				ClassDeclaresVirtual, ConversionState.CurrentClassName(), false, IsShorthandProperty, sb);
			State.CurrentMethod.IndentLength = StringFunctions.GetIndent(Line).Length;
			
			if (State.CurrentMethod.IsFunction || State.CurrentMethod.HasGet)
			{
				if (State.CurrentMethod.ReturnAttributes.Length > 0)
				{
					sb.Append(StringFunctions.NewLine + StringFunctions.GetIndent(Line) + "[return: " + State.CurrentMethod.ReturnAttributes.Substring(1));
				}
			}
			
			// A Function whose local block contains no Return statement needs a return variable.
			// ReturnTracker is started here so later body lines can assign to it.
			if (State.CurrentMethod.IsFunction && ! CodeSearch.FindInBlock(ProcessedLines, Keywords.ReturnStatement, SearchScope.Local, CurrentIndex, false, true, out ReturnIndex, ""))
			{
				State.NeedsReturnVariable = true;
				ReturnTracker.Begin();
			}
		}

		bool AdjustMethodNaming = false;
		if (State.CurrentMethod.IsConstructor)
		{
			State.CurrentMethod.ConvertConstructor(ref Line, ConversionState.CurrentClassName(), out AdjustMethodNaming);
		}
		else
		{
			// Outside constructors, Shadows is rewritten to the C# new modifier. The method name
			// comes from the current declaration, not from the rewritten line.
			StringFunctions.ReplaceFirst(ref Line, Keywords.Shadows + " ", Keywords.New + " ", false);
			State.CurrentMethod.Name = CodeAnalysis.GetDeclaredName(Conversion.CurrentDeclaration);
			
			if (! State.IsDeclare && ! State.IsPartialMethod && ! IsShorthandProperty)
			{
				BeforeFoundVirtualClassMethod = true;
			}
			
			VbSpecifics.RegisterMethodName(ref Line, State.CurrentMethod.Name);
		}

		// A non-declaration method named "main" (case-insensitive) in the module set as the
		// startup object, and not inside a structure, records that the program's entry point was
		// produced.
		if (! State.CurrentMethod.IsDeclarationOnly && ProjectInfo.StartupObject.Length > 0 &&
		    State.CurrentType != null && ProjectInfo.StartupObject == State.CurrentType.TopLevelModuleName &&
		    StringFunctions.EqualsIgnoreCase(State.CurrentMethod.Name, "main") && ! State.InStructure)
		{
			ProjectInfo.MainWasCreated = true;
		}
		
		// Only functions and property getters, and not shorthand properties, get their bodies
		// scanned. Everything else clears ReturnVariableName so a name from a previous method is
		// not reused.
		if ((State.CurrentMethod.IsFunction || State.CurrentMethod.HasGet) && ! IsShorthandProperty)
		{
			State.CurrentMethod.ConvertFunctionBody(ProcessedLines, CurrentIndex, ref LineIndex, StringFunctions.CodeLineIndent(ProcessedLines, CurrentIndex + 1), State);
		}
		else
		{
			State.ReturnVariableName = "";
		}
		
		// && binds tighter than ||, so this runs for any method with a body, or for a
		// declaration-only property that has a getter.
		if (! State.CurrentMethod.IsDeclarationOnly || State.CurrentMethod.IsProperty && State.CurrentMethod.HasGet)
		{
			ParameterConverter.ConvertOutToRef(ProcessedLines, CurrentIndex, ref LineIndex, StringFunctions.CodeLineIndent(ProcessedLines, CurrentIndex + 1), State.CurrentMethod.IsDeclarationOnly);
		}
		
		if (LambdaWithinLambda)
		{
			LambdaConverter.FixLambdaMethodCall(Line, State.CurrentMethod.Name, State.CurrentMethod.IsShared, LambdaMethodCallString, ProcessedLines, ref LineIndex, ConversionState.RootNamespace, ConversionState.CurrentClassName(), State.CurrentType == null ? "" : State.CurrentType.ClassName, ProjectSettings);
		}

		// Overloads for optional parameters are written when the option asks for them, or always
		// when an optional parameter is ByRef. They are skipped when the constructor conversion
		// reported AdjustMethodNaming.
		if (State.CurrentMethod.HasOptionalParameters && ! AdjustMethodNaming)
		{
			if (ConversionOptions.CreateOverloadsForOptionalParameters || State.CurrentMethod.HasByRefOptional)
			{
				State.CurrentMethod.WriteOverloads(Line, Conversion.CurrentDeclaration, sb, StringFunctions.GetIndent(Line), WasMethodDeclarationModified, TheListOfParameters, MethodComment);
			}
		}
		
		bool WasPropertyAccessor = State.CurrentMethod.IsProperty;
		if (! State.CurrentMethod.IsConstructor && ! State.CurrentMethod.IsOperator)
		{
			// By-ref default handling needs registry data for the exact name and parameter
			// signature. Without a match, or when parameter parsing left the declaration
			// unchanged, nothing is rewritten.
			MethodSignature MethodInfoForBetterParamHandling = TypeRegistry.FindMethod(State.CurrentMethod.Name, State.CurrentMethod.ParameterSignature);
			if (MethodInfoForBetterParamHandling != null)
			{
				if (WasMethodDeclarationModified)
				{
					State.CurrentMethod.ConvertByRefDefaults(ref Line, TheListOfParameters, sb, MethodInfoForBetterParamHandling.ParameterModes, MethodInfoForBetterParamHandling.DefaultValues);
				}
			}
		}
		
		if (State.IsDeclare)
		{
			string AccessModifier = TypeHelper.AccessModifierFor(OriginalLine, false);
			StringFunctions.ReplaceFirst(ref Line, AccessModifier, AccessModifier + " extern", false);
		}
		
		// Partial methods in C# take no access modifier, so Private is removed and the capitalised
		// Partial keyword is written in its lower-case form.
		if (State.IsPartialMethod || AddPartialToMethod)
		{
			StringFunctions.ReplaceWord(ref Line, Keywords.Private + " ", "", false);
			StringFunctions.ReplaceWord(ref Line, StringFunctions.Capitalize(Keywords.Partial), Keywords.Partial, false, false, true);
		}
		
		if (State.CurrentMethod.IsProperty)
		{
			if (WasPropertyAccessor)
			{
				State.CurrentMethod.RenamePropertyMethod(ref Line);
			}
  
			// Getters are renamed get_Name. When the name appears twice in a row, as in "Name
			// Name" where the return type shares the name, only the second occurrence is renamed
			// so the type stays intact.
			if (State.CurrentMethod.HasGet)
			{
				if (StringFunctions.IndexOfWord(Line, State.CurrentMethod.Name + " " + State.CurrentMethod.Name, 0, false, true) > -1)
				{
					StringFunctions.ReplaceWord(ref Line, State.CurrentMethod.Name + " " + State.CurrentMethod.Name, State.CurrentMethod.Name + " get_" + State.CurrentMethod.Name, false, false, true);
				}
				else
				{
					StringFunctions.ReplaceWord(ref Line, State.CurrentMethod.Name, "get_" + State.CurrentMethod.Name, false, false, true);
				}
			}
			else if (State.CurrentMethod.HasSet)
			{
				Line = "ignore";
				Conversion.FlushPending(sb);
				skip = true;
				return;
			}
		}

		// A shorthand property with an initializer either keeps it as an auto-property initializer
		// or, when that option is off, is expanded into a private backing field. If the value is
		// the type's default, neither path applies: Line is left without the initializer and skip
		// stays false.
		if (IsShorthandProperty && extraLine.Length > 0)
		{
			if (ConversionOptions.UseAutoPropertyInitializers)
			{
				Line += extraLine;
			}
			else
			{
				if (! TypeHelper.IsDefaultValue(extraLine.TrimEnd(new char[] {';',' '}), State.CurrentMethod.ReturnType, State.CurrentMethod.TypeSuffix))
				{ //pull out initial curcly braces
					// The first curly-brace group on the line is removed, and the full get/set
					// body is written below in its place.
					int InitialOpenCurlyBraceIndex = StringSearch.IndexOfChar(Line, '{');
					int InitialOpenCurlyBrace = BracketMatcher.FindMatchingClose(Line, InitialOpenCurlyBraceIndex, OpenSymbol.Curly);
					if (InitialOpenCurlyBrace > -1)
					{
						Line = Line.Remove(InitialOpenCurlyBraceIndex, 1 + InitialOpenCurlyBrace - InitialOpenCurlyBraceIndex);
						StringFunctions.CollapseSpaces(ref Line);
					}
					string MainIndent = StringFunctions.GetIndent(Line);

					// The backing field is the property name with a leading underscore. For a
					// property Count of type int with " = 5;", the field line is "private int
					// _Count = 5;", with static added for shared properties.
					string HandlesVariableName = "_" + State.CurrentMethod.Name;
					sb.Append(StringFunctions.NewLine + MainIndent + Keywords.Private + " " + (State.CurrentMethod.IsShared ? Keywords.Static + " " : "") + State.CurrentMethod.ReturnType + State.CurrentMethod.TypeSuffix + " " + HandlesVariableName + extraLine);
					if (MethodComment.Length > 0)//method comment
					{
						sb.Append(StringFunctions.NewLine + MainIndent + MethodComment.TrimStart(new char[] {}));
					}
					sb.Append(StringFunctions.NewLine + Line);
					sb.Append(StringFunctions.NewLine + MainIndent + "{");
					if (State.CurrentMethod.HasGet)
					{
						sb.Append(StringFunctions.NewLine + MainIndent + FormatConstants.Indent + Keywords.Get);
						sb.Append(StringFunctions.NewLine + MainIndent + FormatConstants.Indent + "{");
						sb.Append(StringFunctions.NewLine + MainIndent + FormatConstants.Indent +
							FormatConstants.Indent + Keywords.Return + " " + HandlesVariableName + ";");
						sb.Append(StringFunctions.NewLine + MainIndent + FormatConstants.Indent + "}");
					}
					if (State.CurrentMethod.HasSet)
					{
						sb.Append(StringFunctions.NewLine + MainIndent + FormatConstants.Indent + Keywords.Set);
						sb.Append(StringFunctions.NewLine + MainIndent + FormatConstants.Indent + "{");
						sb.Append(StringFunctions.NewLine + MainIndent + FormatConstants.Indent +
							FormatConstants.Indent + HandlesVariableName + " = " + Keywords.Value + ";");
						sb.Append(StringFunctions.NewLine + MainIndent + FormatConstants.Indent + "}");
					}
					sb.Append(StringFunctions.NewLine + MainIndent + "}");
					
					skip = true;
				}
			}
		}
	}

	/// <summary>
	/// Converts a class or module header. It first reports an error when the header sits inside an
	/// interface, or otherwise converts an unhandled Implements clause. It registers the type's
	/// inheritance, builds the header text into PendingTypeHeader, and pushes the type and a class
	/// block. For forms and for types with instance field initializers, it may also prepare a
	/// constructor in State.ConstructorCode. ProcessWhileLoop is set true for the caller on every
	/// path.
	/// </summary>
	private static void ConvertModuleHeader(ref string Line, TypeCategory Category, LogicalLineState State, System.Text.StringBuilder sb, List<string> ProcessedLines, int CurrentIndex, string MainIndent, string OriginalLine, ref bool GeneratedFromEventOrCode, ref string PendingComment, ref bool ProcessWhileLoop)
	{
		if (State.InInterface)
		{
			Conversion.ReportError(ConversionError.ClassesWithinInterface);
		}
		else
		{
			if (! State.ImplementsHandled) 
			{
				ConvertImplements(ref Line, State, sb, MainIndent, true);
			}
		}
		
		ProcessWhileLoop = true;
		
		string nameString;
		if (Category == TypeCategory.ClassHeader)
		{
			nameString = CodeAnalysis.GetClassName(Line);
		}
		else
		{
			nameString = CodeAnalysis.GetModuleName(Line);
		}
		
		bool PartOfDesignerFile = StringFunctions.ContainsText(ProjectInfo.FileName, "Settings.Designer.");
		
		// The type named MySettingsProperty is not registered with inheritance data.
		if (nameString != "MySettingsProperty")
		{
			List<string> ClassLinesOfList;
			Dictionary<string, List<string>> ClassInheritsAndImplements;
			InheritanceParser.Parse(Line, out ClassLinesOfList, out ClassInheritsAndImplements);
			
			ConversionState.RegisterType(nameString, ClassLinesOfList, ClassInheritsAndImplements);
		}
		
		TypeHeaderConverter.ConvertClassHeader(nameString, Category, OriginalLine, ref Line, ConversionState.IndentFor(State.TypeStack.Count), out State.PendingTypeHeader);
		
		if (Category == TypeCategory.ClassHeader)
		{
			// Classes register a private "this" member typed as the class itself. Modules do not.
			TypeRegistry.AddMember("this", nameString, true, "private", nameString, "", "", false, false, false, false, false, false, false, false, false, false);
		}
		
		// When the MySettingsProperty conversion reports success, the method returns before the
		// type and block are pushed and before any constructor code is prepared.
		if (nameString == "MySettingsProperty" && VbSpecifics.ConvertMySettingsProperty(ref Line, ProcessedLines, CurrentIndex, State.DesignerContext, ref GeneratedFromEventOrCode, ref ProcessWhileLoop, ref PendingComment))
		{
			return;
		}
		
		// The third TypeEntry argument marks modules.
		State.TypeStack.Push(new TypeEntry(nameString, false, Category == TypeCategory.ModuleHeader, false, StringFunctions.GetIndent(Line)));

		if (PartOfDesignerFile && ! ConversionState.IsSnippet)
		{
			VbSpecifics.ConvertSettingsClass(ref Line, nameString, ConversionState.RootNamespace, ProjectInfo.ProjectName, sb, State.DesignerContext, ProcessedLines, CurrentIndex);
		}

		State.IsMyApplication = nameString == "MyApplication";
		
		if (! ConversionState.IsSnippet && FormDesigner.HasDesignerFile && FormDesigner.IsForm) //need to do here because need name of class
		{
			ProjectInfo.FormClassName = nameString;
		}

		State.ConstructorCode = "";
		// Constructor code is never generated for files named ".Designer.cs". ConstructorCode is
		// cleared first, so an earlier type's constructor is never carried over.
		if (! StringFunctions.EndsWithIgnoreCase(ProjectInfo.FileName, ".Designer.cs"))
		{
			int InitializeComponentIndex;
			string MainIndentCS;
			// A form with no constructor and no InitializeComponent() call at class level gets a
			// public parameterless constructor that calls InitializeComponent. The instance-field
			// guard is placed before that call when field initializers exist.
			if (! FormDesigner.HasConstructor && FormDesigner.IsForm &&
			    ! CodeSearch.FindInBlock(ProcessedLines, "InitializeComponent()", SearchScope.ClassLevel, CurrentIndex, false, true, out InitializeComponentIndex, ""))
			{
				MainIndentCS = StringFunctions.GetIndent(Line);
				State.ConstructorCode = MainIndentCS + FormatConstants.Indent + Keywords.Public + " " + nameString + "()" +
					StringFunctions.NewLine + MainIndentCS + FormatConstants.Indent + "{";

				if (TypeRegistry.HasInstanceFieldInitializers)
				{
					CodeAfterMethodName(ref State.ConstructorCode, MainIndentCS);
					State.ConstructorCode += StringFunctions.NewLine;
				}
				// The closing brace carries a flag comment built from
				// LambdaConverter.MethodTempFlag and ConversionState.FlagSuffix.
				State.ConstructorCode += StringFunctions.NewLine + MainIndentCS + FormatConstants.Indent + FormatConstants.Indent +
					"InitializeComponent();" +
					StringFunctions.NewLine + MainIndentCS + FormatConstants.Indent + "} //DorbevoTempFlag_" + LambdaConverter.MethodTempFlag + ConversionState.FlagSuffix +
					StringFunctions.NewLine;
				
				FormDesigner.MarkConstructorAdded();
			}
			else if (TypeRegistry.HasInstanceFieldInitializers && FormDesigner.ConstructorCount == 0)
			{
				MainIndentCS = StringFunctions.GetIndent(Line);
				State.ConstructorCode = MainIndentCS + FormatConstants.Indent + Keywords.Public + " " + nameString + "()" +
					StringFunctions.NewLine + MainIndentCS + FormatConstants.Indent + "{";

				CodeAfterMethodName(ref State.ConstructorCode, MainIndentCS);
				
				State.ConstructorCode += StringFunctions.NewLine + MainIndentCS + FormatConstants.Indent + "} //DorbevoTempFlag_" + LambdaConverter.MethodTempFlag + ConversionState.FlagSuffix +
					StringFunctions.NewLine;
				FormDesigner.MarkConstructorAdded();
			}
		}
		
		GeneratedFromEventOrCode = false;
		State.BlockStack.Add(new Block(BlockModifiers.ClassBlock));
	}
	
	/// <summary>
	/// Converts a Structure header. It follows the class path: report an error inside an interface
	/// or convert an unhandled Implements clause, register inheritance, build PendingTypeHeader,
	/// register "this", and push the type and a structure block. ConvertBaseClass is set true and
	/// BeforeFoundVirtualClassMethod is set false for the caller.
	/// </summary>
	private static void ConvertStructureHeader(ref string Line, LogicalLineState State, System.Text.StringBuilder sb, string MainIndent, string OriginalLine, ref bool ConvertBaseClass, ref bool BeforeFoundVirtualClassMethod)
	{
		if (State.InInterface)
		{
			Conversion.ReportError(ConversionError.StructuresWithinInterface);
		}
		else
		{
			if (! State.ImplementsHandled) 
			{
				ConvertImplements(ref Line, State, sb, MainIndent, true);
			}
		}
		
		ConvertBaseClass = true;
		
		string nameString = CodeAnalysis.GetStructureName(Line);
		List<string> ClassLinesOfList;
		Dictionary<string, List<string>> ClassInheritsAndImplements;
		InheritanceParser.Parse(Line, out ClassLinesOfList, out ClassInheritsAndImplements);
		ConversionState.RegisterType(nameString, ClassLinesOfList, ClassInheritsAndImplements);
		TypeHeaderConverter.ConvertStructureHeader(nameString, OriginalLine, ref Line, ConversionState.IndentFor(State.TypeStack.Count), out State.PendingTypeHeader);

		BeforeFoundVirtualClassMethod = false;

		TypeRegistry.AddMember("this", nameString, true, "private", nameString, "", "", false, false, false, false, false, false, false, false, false, false);
		// The second TypeEntry argument marks the entry as a structure.
		State.TypeStack.Push(new TypeEntry(nameString, true, false, false, StringFunctions.GetIndent(Line)));
		State.BlockStack.Add(new Block(BlockModifiers.StructureBlock));
	}
	
	/// <summary>
	/// Ends a constructor header by writing its C# initializer and opening brace. An explicit base
	/// or this constructor call on the line becomes " : base(...)" or " : this(...)", and the line
	/// is consumed. Without such a call, only structures get " : this()". Handled reports whether
	/// the line was consumed.
	/// </summary>
	private static void ConvertInherits(ref string Line, LogicalLineState State, List<string> ProcessedLines, int CurrentIndex, System.Text.StringBuilder sb, ref string PendingComment, out bool Handled)
	{
		Handled = false;	

		// IsConstructor is cleared first and set again below only when the opening brace has to
		// wait for a preprocessor line.
		State.CurrentMethod.IsConstructor = false;	

		int BaseCallIndex = -1;
		int ThisCallIndex = -1;
		int MyClassCallIndex = -1;
		if (CodeAnalysis.FindConstructorCall(Line, out BaseCallIndex, out ThisCallIndex, out MyClassCallIndex))
		{
			string InheritReplacement = "";
			if (BaseCallIndex > -1)
			{
				// The base constructor call becomes base, and both the this call and a MyClass
				// call become this. The arguments are kept.
				InheritReplacement = StringFunctions.ReplaceText(Line.Trim(), Keywords.Base + "." + Keywords.New, Keywords.Base, false, false, false);
			}
			else if (ThisCallIndex > -1)
			{
				InheritReplacement = StringFunctions.ReplaceText(Line.Trim(), Keywords.This + "." + Keywords.New, Keywords.This, false, false, false);
			}
			else if (MyClassCallIndex > -1)
			{
				InheritReplacement = StringFunctions.ReplaceText(Line.Trim(), "MyClass." + Keywords.New, Keywords.This, false, false, false);
			}
			
			// A call without parentheses gets "()". Calls that have arguments are run through the
			// line converter and lose the trailing semicolon.
			if (! StringSearch.EndsWithChar(InheritReplacement, ')'))
			{
				InheritReplacement = InheritReplacement + "()";
			}
			
			if (! StringSearch.EndsWith(InheritReplacement, "()"))
			{
				InheritReplacement = UncommentedCodeLineToCS(InheritReplacement, true, false, State, false, false);
				InheritReplacement = InheritReplacement.Trim().TrimEnd(new char[] {';'});
			}
			
			// When argument conversion turned "this(" into an indexer-style "this[", the '[' at
			// position 4 and its matching ']' are turned back into round parentheses.
			if (StringSearch.IndexOfChar(InheritReplacement, '[') > -1 && StringSearch.StartsWith(InheritReplacement.TrimStart(new char[] {}), Keywords.This + "["))
			{
				StringFunctions.ReplaceAt(ref InheritReplacement, 4, 1, "(");
				StringFunctions.ReplaceAt(ref InheritReplacement, BracketMatcher.FindMatchingClose(InheritReplacement, 4, OpenSymbol.Square), 1, ")");
			}

			// After a preprocessor line the initializer starts on its own indented line, so it
			// does not run into the directive.
			if (CurrentIndex > 0 && StringSearch.StartsWithChar(ProcessedLines[CurrentIndex - 1].TrimStart(new char[] {}), '#'))
			{
				sb.Append(StringFunctions.NewLine + StringFunctions.GetIndent(Line) + " : " + InheritReplacement);
			}
			else
			{
				sb.Append(" : " + InheritReplacement);
			}
			
			if (State.TrailingComment.Length > 0)
			{
				sb.Append(" //" + State.TrailingComment);
				State.TrailingComment = "";
			}
			
			if (PendingComment.Length > 0)
			{
				sb.Append(" //" + PendingComment);
				PendingComment = "";
			}
			// When the next code line is a preprocessor directive, the opening brace is left out
			// and IsConstructor is set true, so the brace is written later. Otherwise the brace is
			// indented like the previous line.
			int NextLineIndex = LineNavigator.NextCodeLine(ProcessedLines, CurrentIndex + 1);
			if (NextLineIndex > -1 && StringSearch.StartsWithChar(ProcessedLines[NextLineIndex].TrimStart(new char[] {}), '#'))
			{
				State.CurrentMethod.IsConstructor = true;
			}
			else
			{
				sb.Append(StringFunctions.NewLine + StringFunctions.LineIndent(ProcessedLines, CurrentIndex - 1) + "{");
			}
			
			sb.Append(State.PendingRegion);
			State.PendingRegion = "";	
			
			Line = "ignore";
			
			Handled = true;
		}
		else
		{	
			if (State.InStructure)
			{
				sb.Append(" : this()");
			}
			
			if (State.TrailingComment.Length > 0)
			{
				sb.Append(" //" + State.TrailingComment);
				State.TrailingComment = "";
			}
			
			if (PendingComment.Length > 0)
			{
				sb.Append(" //" + PendingComment);
				PendingComment = "";
			}
			
			sb.Append(StringFunctions.NewLine + StringFunctions.LineIndent(ProcessedLines, CurrentIndex - 1) + "{");
			sb.Append(State.PendingRegion);
			State.PendingRegion = "";
		}
		
		// Instance constructors of types with field initializers run the initializer method once
		// through the InstanceFieldsInitialized guard.
		if (! State.CurrentMethod.IsShared && TypeRegistry.HasInstanceFieldInitializers)
		{
			WriteToCreateInstanceFields(sb, State.CurrentMethod.MethodIndent);
		}
	}
	
	/// <summary>
	/// Appends the guarded call to the instance-field initializer method to sb, one indent level
	/// inside MethodIndent, and then sets InstanceFieldsInitialized to true.
	/// </summary>
	private static void WriteToCreateInstanceFields(System.Text.StringBuilder sb, string MethodIndent)
	{
		sb.Append(StringFunctions.NewLine + MethodIndent + FormatConstants.Indent + "if ( ! InstanceFieldsInitialized)");
		sb.Append(StringFunctions.NewLine + MethodIndent + FormatConstants.Indent + "{");
		sb.Append(StringFunctions.NewLine + MethodIndent + FormatConstants.Indent + FormatConstants.Indent + FormatConstants.InitializeInstanceFieldsMethod + "();");
		sb.Append(StringFunctions.NewLine + MethodIndent + FormatConstants.Indent + FormatConstants.Indent + "InstanceFieldsInitialized = true;");
		sb.Append(StringFunctions.NewLine + MethodIndent + FormatConstants.Indent + "}");
	}
	
	/// <summary>
	/// Builds the same guard as WriteToCreateInstanceFields into a string, two indent levels in,
	/// for constructors placed inside a type's body in State.ConstructorCode.
	/// </summary>
	private static void CodeAfterMethodName(ref string Code, string Indent)
	{
		Code += StringFunctions.NewLine + Indent + FormatConstants.Indent + FormatConstants.Indent + "if ( ! InstanceFieldsInitialized)" +
			StringFunctions.NewLine + Indent + FormatConstants.Indent + FormatConstants.Indent + "{" +
			StringFunctions.NewLine + Indent + FormatConstants.Indent + FormatConstants.Indent + FormatConstants.Indent + FormatConstants.InitializeInstanceFieldsMethod + "();" +
			StringFunctions.NewLine + Indent + FormatConstants.Indent + FormatConstants.Indent + FormatConstants.Indent + "InstanceFieldsInitialized = true;" + 
			StringFunctions.NewLine + Indent + FormatConstants.Indent + FormatConstants.Indent + "}";
	}
	
	/// <summary>
	/// Handles lines that follow a type header. An Inherits line adds to the header's base list and
	/// is consumed. Any other line writes the pending header, the comments and the opening brace.
	/// State.AfterFirstInherits joins consecutive Inherits lines. Example: "Inherits A" then
	/// "Inherits B" produce " : A" and then ", B".
	/// </summary>
	private static void ConvertEnumHeader(ref string Line, LogicalLineState State, System.Text.StringBuilder sb, List<string> ProcessedLines, int CurrentIndex, ref string PendingComment, out bool ConvertBaseClass)
	{
		ConvertBaseClass = false;
		
		if (StringFunctions.ContainsText(Line.TrimStart(new char[] {}), Keywords.Inherits, false, false))
		{
			// A blank line right after an Inherits line is marked "ignore", so no empty line
			// separates the base list from the brace.
			if (CurrentIndex + 1 < ProcessedLines.Count && ProcessedLines[CurrentIndex + 1].Trim().Length == 0)
			{
				ProcessedLines[CurrentIndex + 1] = "ignore";
			}
			
			string EnumMemberValue;
			if (State.AfterFirstInherits)
			{
				EnumMemberValue = ", " + StringFunctions.ReplaceText(Line.Trim(), Keywords.Inherits + " ", "", false, false, false);
			}
			else
			{
				EnumMemberValue = " " + StringFunctions.ReplaceText(Line.Trim(), Keywords.Inherits + " ", ": ", false, false, false); 
			}
			
			TypeNameConverter.ConvertTypes(ref EnumMemberValue);
			
			if (State.TrailingComment.Length > 0)
			{
				EnumMemberValue += " //" + State.TrailingComment;
				State.TrailingComment = "";
			}
			
			if (PendingComment.Length > 0)
			{
				EnumMemberValue += " //" + PendingComment;
				PendingComment = "";
			}
			
			if (CurrentIndex > 0 && StringSearch.StartsWithChar(ProcessedLines[CurrentIndex - 1].TrimStart(new char[] {}), '#'))
			{
				sb.Append(StringFunctions.NewLine + StringFunctions.GetIndent(Line) + EnumMemberValue);
			}
			else
			{
				sb.Append(EnumMemberValue);
			}
			
			State.AfterFirstInherits = true; //This is true if it is after the first one
			
			// ConvertBaseClass is true only when an Inherits line was consumed here.
			Line = "ignore";
			
			ConvertBaseClass = true;
		}
		else
		{
			// A non-Inherits line ends the base list. Resetting AfterFirstInherits lets the next
			// type's first Inherits start with ":" again.
			State.AfterFirstInherits = false;

			if (State.PendingTypeHeader.Length > 0)
			{
				sb.Append(State.PendingTypeHeader);
				State.PendingTypeHeader = "";
			}

				if (State.TrailingComment.Length > 0)
				{
					sb.Append(" //" + State.TrailingComment);
					State.TrailingComment = "";
				}
				
				if (PendingComment.Length > 0)
				{
					sb.Append(" //" + PendingComment);
					PendingComment = "";
				}
				
				sb.Append(StringFunctions.NewLine + StringFunctions.LineIndent(ProcessedLines, CurrentIndex - 1) + "{");
				State.ExpectingBaseTypes = false;
				sb.Append(State.PendingRegion);
				State.PendingRegion = "";
		}
	}
}
