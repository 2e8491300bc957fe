/*
 * Holds fixed keyword and preprocessor-directive tables for C#, Visual Basic, C++ and Java, fills
 * them once in the static constructor, and answers lookups against them. Visual Basic keywords are
 * stored twice: once lower-cased for case-insensitive lookups and once as written; every other
 * table matches exact case. Several properties choose a table from App.SourceLanguage or
 * App.TargetLanguage each time they are read, while the irregular set is fixed by those settings
 * at first use. Two line rewriters use the tables to drop '@' prefixes from escaped identifiers,
 * keywords and strings, and ConvertVisualBasicVerbatimLiterals finishes by calling
 * ConvertVisualBasicVerbatimStrings.
 */
using System;
using System.Collections.Generic;

namespace Copyright_LorriVik
{
	/// <summary>
	/// Static lookup tables plus '@' rewriting helpers; all state lives in the static fields below
	/// and is written only by the static constructor and AddVisualBasicKeyword.
	/// </summary>
	internal static class C_Sharp_Keywords
	{
		/// <summary>
		/// Lower-cased Visual Basic keywords, used by every case-insensitive Visual Basic check;
		/// filled only through AddVisualBasicKeyword so it stays paired with the original-case set
		/// on the next line.
		/// </summary>
		private static HashSet<string> VisualBasicLowerCaseKeywords = new HashSet<string>();
		/// <summary>
		/// The same Visual Basic keywords spelled as added, exposed through VisualBasicKeywords for
		/// callers that need the written casing.
		/// </summary>
		private static HashSet<string> VisualBasicOriginalCaseKeywords = new HashSet<string>();
		private static List<string> VisualBasicDirectives = new List<string>();
		private static HashSet<string> VisualBasicLinqKeywords = new HashSet<string>();
		private static HashSet<string> CSharpKeywords = new HashSet<string>();
		private static List<string> CSharpDirectives = new List<string>();
		private static HashSet<string> CSharpLinqKeywords = new HashSet<string>();
		private static HashSet<string> CPlusKeywords = new HashSet<string>();
		private static List<string> CPlusDirectives = new List<string>();
		private static HashSet<string> JavaKeywords = new HashSet<string>();
		/// <summary>
		/// Language-dependent set, built only from the source and target languages at first use; it
		/// stays empty if neither language is C++, C# or Visual Basic.
		/// </summary>
		private static HashSet<string> IrregularKeywords = new HashSet<string>();

		/// <summary>
		/// A static constructor runs once, on first use of the class. IrregularKeywords therefore
		/// reflects the language pair set in App at that moment, and later changes to
		/// App.SourceLanguage or App.TargetLanguage do not alter it.
		/// </summary>
		static C_Sharp_Keywords()
		{
			// C++ and C# both contribute "sizeof"; when both languages are in play the second Add
			// is ignored because the collection is a HashSet.
			if (App.SourceLanguage == CodeLanguage.CPlusCode || App.TargetLanguage == CodeLanguage.CPlusCode)
				IrregularKeywords.Add("sizeof");
			if (App.SourceLanguage == CodeLanguage.CSharpCode || App.TargetLanguage == CodeLanguage.CSharpCode)
			{
				IrregularKeywords.Add("typeof");
				IrregularKeywords.Add("sizeof");
			}

			// Visual Basic contributes its conversion and cast operators, all of which are also in
			// the Visual Basic keyword tables below.
			if (App.SourceLanguage == CodeLanguage.VBCode || App.TargetLanguage == CodeLanguage.VBCode)
			{
				IrregularKeywords.Add("GetType");
				IrregularKeywords.Add("CType");
				IrregularKeywords.Add("DirectCast");
				IrregularKeywords.Add("TryCast");
				IrregularKeywords.Add("CBool");
				IrregularKeywords.Add("CByte");
				IrregularKeywords.Add("CChar");
				IrregularKeywords.Add("CDate");
				IrregularKeywords.Add("CDec");
				IrregularKeywords.Add("CDbl");
				IrregularKeywords.Add("CInt");
				IrregularKeywords.Add("CLng");
				IrregularKeywords.Add("CObj");
				IrregularKeywords.Add("CSByte");
				IrregularKeywords.Add("CShort");
				IrregularKeywords.Add("CSng");
				IrregularKeywords.Add("CStr");
				IrregularKeywords.Add("CUInt");
				IrregularKeywords.Add("CULng");
				IrregularKeywords.Add("CUShort");
			}

			// The directive lists are filled for every language, whatever App's language pair is.
			CSharpDirectives.Add("#if");
			CSharpDirectives.Add("#else");
			CSharpDirectives.Add("#elif");
			CSharpDirectives.Add("#endif");
			CSharpDirectives.Add("#define");
			CSharpDirectives.Add("#line");
			CSharpDirectives.Add("#undef");
			CSharpDirectives.Add("#error");
			CSharpDirectives.Add("#warning");
			CSharpDirectives.Add("#region");
			CSharpDirectives.Add("#endregion");

			VisualBasicDirectives.Add("#If");
			VisualBasicDirectives.Add("#Else");
			VisualBasicDirectives.Add("#ElseIf");
			VisualBasicDirectives.Add("#End If");
			VisualBasicDirectives.Add("#Const");
			VisualBasicDirectives.Add("#Region");
			VisualBasicDirectives.Add("#End Region");

			CPlusDirectives.Add("#if");
			CPlusDirectives.Add("#ifdef");
			CPlusDirectives.Add("#ifndef");
			CPlusDirectives.Add("#else");
			CPlusDirectives.Add("#elif");
			CPlusDirectives.Add("#endif");
			CPlusDirectives.Add("#include");
			CPlusDirectives.Add("#define");
			CPlusDirectives.Add("#undef");
			CPlusDirectives.Add("#pragma once");
			CPlusDirectives.Add("#pragma region");
			CPlusDirectives.Add("#pragma endregion");

			// C# query words are kept apart from CSharpKeywords, so IsCSharpKeyword returns false
			// for most of them, such as "from" or "select", while "in" is in both sets.
			CSharpLinqKeywords.Add("ascending");
			CSharpLinqKeywords.Add("by");
			CSharpLinqKeywords.Add("descending");
			CSharpLinqKeywords.Add("equals");
			CSharpLinqKeywords.Add("from");
			CSharpLinqKeywords.Add("group");
			CSharpLinqKeywords.Add("in");
			CSharpLinqKeywords.Add("into");
			CSharpLinqKeywords.Add("join");
			CSharpLinqKeywords.Add("let");
			CSharpLinqKeywords.Add("on");
			CSharpLinqKeywords.Add("orderby");
			CSharpLinqKeywords.Add("select");
			CSharpLinqKeywords.Add("where");

			// Visual Basic query words are matched with exact case, unlike the Visual Basic
			// keyword check, so "Where" matches here but "where" does not.
			VisualBasicLinqKeywords.Add("Aggregate");
			VisualBasicLinqKeywords.Add("Ascending");
			VisualBasicLinqKeywords.Add("Average");
			VisualBasicLinqKeywords.Add("By");
			VisualBasicLinqKeywords.Add("Count");
			VisualBasicLinqKeywords.Add("Descending");
			VisualBasicLinqKeywords.Add("Distinct");
			VisualBasicLinqKeywords.Add("Equals");
			VisualBasicLinqKeywords.Add("From");
			VisualBasicLinqKeywords.Add("Group");
			VisualBasicLinqKeywords.Add("In");
			VisualBasicLinqKeywords.Add("Into");
			VisualBasicLinqKeywords.Add("Join");
			VisualBasicLinqKeywords.Add("Let");
			VisualBasicLinqKeywords.Add("Max");
			VisualBasicLinqKeywords.Add("Min");
			VisualBasicLinqKeywords.Add("On");
			VisualBasicLinqKeywords.Add("Order");
			VisualBasicLinqKeywords.Add("Select");
			VisualBasicLinqKeywords.Add("Skip");
			VisualBasicLinqKeywords.Add("Sum");
			VisualBasicLinqKeywords.Add("Take");
			VisualBasicLinqKeywords.Add("Where");
			VisualBasicLinqKeywords.Add("While");

			JavaKeywords.Add("abstract");
			JavaKeywords.Add("assert");
			JavaKeywords.Add("boolean");
			JavaKeywords.Add("break");
			JavaKeywords.Add("byte");
			JavaKeywords.Add("case");
			JavaKeywords.Add("catch");
			JavaKeywords.Add("char");
			JavaKeywords.Add("class");
			JavaKeywords.Add("const");
			JavaKeywords.Add("continue");
			JavaKeywords.Add("default");
			JavaKeywords.Add("do");
			JavaKeywords.Add("double");
			JavaKeywords.Add("else");
			JavaKeywords.Add("enum");
			JavaKeywords.Add("extends");
			JavaKeywords.Add("false");
			JavaKeywords.Add("final");
			JavaKeywords.Add("finally");
			JavaKeywords.Add("float");
			JavaKeywords.Add("for");
			JavaKeywords.Add("goto");
			JavaKeywords.Add("if");
			JavaKeywords.Add("implements");
			JavaKeywords.Add("import");
			JavaKeywords.Add("instanceof");
			JavaKeywords.Add("int");
			JavaKeywords.Add("interface");
			JavaKeywords.Add("long");
			JavaKeywords.Add("native");
			JavaKeywords.Add("new");
			JavaKeywords.Add("null");
			JavaKeywords.Add("package");
			JavaKeywords.Add("private");
			JavaKeywords.Add("protected");
			JavaKeywords.Add("public");
			JavaKeywords.Add("return");
			JavaKeywords.Add("short");
			JavaKeywords.Add("static");
			JavaKeywords.Add("strictfp");
			JavaKeywords.Add("super");
			JavaKeywords.Add("switch");
			JavaKeywords.Add("synchronized");
			JavaKeywords.Add("this");
			JavaKeywords.Add("throw");
			JavaKeywords.Add("throws");
			JavaKeywords.Add("true");
			JavaKeywords.Add("transient");
			JavaKeywords.Add("try");
			JavaKeywords.Add("var");
			JavaKeywords.Add("void");
			JavaKeywords.Add("volatile");
			JavaKeywords.Add("while");

			// Exact-case C# keyword table; IsCSharpKeywordInViewersOnlyCase also relies on every
			// entry being lower case.
			CSharpKeywords.Add("abstract");
			CSharpKeywords.Add("as");
			CSharpKeywords.Add("base");
			CSharpKeywords.Add("bool");
			CSharpKeywords.Add("break");
			CSharpKeywords.Add("byte");
			CSharpKeywords.Add("case");
			CSharpKeywords.Add("catch");
			CSharpKeywords.Add("char");
			CSharpKeywords.Add("checked");
			CSharpKeywords.Add("class");
			CSharpKeywords.Add("const");
			CSharpKeywords.Add("continue");
			CSharpKeywords.Add("decimal");
			CSharpKeywords.Add("default");
			CSharpKeywords.Add("delegate");
			CSharpKeywords.Add("do");
			CSharpKeywords.Add("double");
			CSharpKeywords.Add("else");
			CSharpKeywords.Add("enum");
			CSharpKeywords.Add("event");
			CSharpKeywords.Add("explicit");
			CSharpKeywords.Add("extern");
			CSharpKeywords.Add("false");
			CSharpKeywords.Add("finally");
			CSharpKeywords.Add("fixed");
			CSharpKeywords.Add("float");
			CSharpKeywords.Add("for");
			CSharpKeywords.Add("foreach");
			CSharpKeywords.Add("goto");
			CSharpKeywords.Add("if");
			CSharpKeywords.Add("implicit");
			CSharpKeywords.Add("in");
			CSharpKeywords.Add("int");
			CSharpKeywords.Add("interface");
			CSharpKeywords.Add("internal");
			CSharpKeywords.Add("is");
			CSharpKeywords.Add("lock");
			CSharpKeywords.Add("long");
			CSharpKeywords.Add("namespace");
			CSharpKeywords.Add("new");
			CSharpKeywords.Add("null");
			CSharpKeywords.Add("object");
			CSharpKeywords.Add("operator");
			CSharpKeywords.Add("out");
			CSharpKeywords.Add("override");
			CSharpKeywords.Add("params");
			CSharpKeywords.Add("private");
			CSharpKeywords.Add("protected");
			CSharpKeywords.Add("public");
			CSharpKeywords.Add("readonly");
			CSharpKeywords.Add("ref");
			CSharpKeywords.Add("return");
			CSharpKeywords.Add("sbyte");
			CSharpKeywords.Add("sealed");
			CSharpKeywords.Add("short");
			CSharpKeywords.Add("sizeof");
			CSharpKeywords.Add("stackalloc");
			CSharpKeywords.Add("static");
			CSharpKeywords.Add("string");
			CSharpKeywords.Add("struct");
			CSharpKeywords.Add("switch");
			CSharpKeywords.Add("this");
			CSharpKeywords.Add("throw");
			CSharpKeywords.Add("true");
			CSharpKeywords.Add("try");
			CSharpKeywords.Add("typeof");
			CSharpKeywords.Add("uint");
			CSharpKeywords.Add("ulong");
			CSharpKeywords.Add("unchecked");
			CSharpKeywords.Add("unsafe");
			CSharpKeywords.Add("ushort");
			CSharpKeywords.Add("using");
			CSharpKeywords.Add("var");
			CSharpKeywords.Add("virtual");
			CSharpKeywords.Add("void");
			CSharpKeywords.Add("volatile");
			CSharpKeywords.Add("while");

			// Each Visual Basic keyword goes through the helper so that both the lower-case and
			// the original-case sets receive it.
			AddVisualBasicKeyword("AddHandler");
			AddVisualBasicKeyword("AddressOf");
			AddVisualBasicKeyword("Alias");
			AddVisualBasicKeyword("And");
			AddVisualBasicKeyword("AndAlso");
			AddVisualBasicKeyword("As");
			AddVisualBasicKeyword("Boolean");
			AddVisualBasicKeyword("ByRef");
			AddVisualBasicKeyword("Byte");
			AddVisualBasicKeyword("ByVal");
			AddVisualBasicKeyword("Call");
			AddVisualBasicKeyword("Case");
			AddVisualBasicKeyword("Catch");
			AddVisualBasicKeyword("CBool");
			AddVisualBasicKeyword("CByte");
			AddVisualBasicKeyword("CChar");
			AddVisualBasicKeyword("CDate");
			AddVisualBasicKeyword("CDec");
			AddVisualBasicKeyword("CDbl");
			AddVisualBasicKeyword("Char");
			AddVisualBasicKeyword("CInt");
			AddVisualBasicKeyword("Class");
			AddVisualBasicKeyword("CLng");
			AddVisualBasicKeyword("CObj");
			AddVisualBasicKeyword("Const");
			AddVisualBasicKeyword("Continue");
			AddVisualBasicKeyword("CSByte");
			AddVisualBasicKeyword("CShort");
			AddVisualBasicKeyword("CSng");
			AddVisualBasicKeyword("CStr");
			AddVisualBasicKeyword("CType");
			AddVisualBasicKeyword("CUInt");
			AddVisualBasicKeyword("CULng");
			AddVisualBasicKeyword("CUShort");
			AddVisualBasicKeyword("Date");
			AddVisualBasicKeyword("Decimal");
			AddVisualBasicKeyword("Declare");
			AddVisualBasicKeyword("Default");
			AddVisualBasicKeyword("Delegate");
			AddVisualBasicKeyword("Dim");
			AddVisualBasicKeyword("DirectCast");
			AddVisualBasicKeyword("Do");
			AddVisualBasicKeyword("Double");
			AddVisualBasicKeyword("Each");
			AddVisualBasicKeyword("Else");
			AddVisualBasicKeyword("ElseIf");
			AddVisualBasicKeyword("End");
			AddVisualBasicKeyword("EndIf");
			AddVisualBasicKeyword("Enum");
			AddVisualBasicKeyword("Erase");
			AddVisualBasicKeyword("Error");
			AddVisualBasicKeyword("Event");
			AddVisualBasicKeyword("Exit");
			AddVisualBasicKeyword("False");
			AddVisualBasicKeyword("Finally");
			AddVisualBasicKeyword("For");
			AddVisualBasicKeyword("Friend");
			AddVisualBasicKeyword("Function");
			AddVisualBasicKeyword("Get");
			AddVisualBasicKeyword("GetType");
			AddVisualBasicKeyword("Global");
			AddVisualBasicKeyword("GoSub");
			AddVisualBasicKeyword("GoTo");
			AddVisualBasicKeyword("Handles");
			AddVisualBasicKeyword("If");
			AddVisualBasicKeyword("Implements");
			AddVisualBasicKeyword("Imports");
			AddVisualBasicKeyword("In");
			AddVisualBasicKeyword("Inherits");
			AddVisualBasicKeyword("Integer");
			AddVisualBasicKeyword("Interface");
			AddVisualBasicKeyword("Is");
			AddVisualBasicKeyword("IsNot");
			AddVisualBasicKeyword("Let");
			AddVisualBasicKeyword("Lib");
			AddVisualBasicKeyword("Like");
			AddVisualBasicKeyword("Long");
			AddVisualBasicKeyword("Loop");
			AddVisualBasicKeyword("Me");
			AddVisualBasicKeyword("Mod");
			AddVisualBasicKeyword("Module");
			AddVisualBasicKeyword("MustInherit");
			AddVisualBasicKeyword("MustOverride");
			AddVisualBasicKeyword("MyBase");
			AddVisualBasicKeyword("MyClass");
			AddVisualBasicKeyword("Namespace");
			AddVisualBasicKeyword("Narrowing");
			AddVisualBasicKeyword("New");
			AddVisualBasicKeyword("Next");
			AddVisualBasicKeyword("Not");
			AddVisualBasicKeyword("Nothing");
			AddVisualBasicKeyword("NotInheritable");
			AddVisualBasicKeyword("NotOverridable");
			AddVisualBasicKeyword("Object");
			AddVisualBasicKeyword("Of");
			AddVisualBasicKeyword("On");
			AddVisualBasicKeyword("Operator");
			AddVisualBasicKeyword("Option");
			AddVisualBasicKeyword("Optional");
			AddVisualBasicKeyword("Or");
			AddVisualBasicKeyword("OrElse");
			AddVisualBasicKeyword("Overloads");
			AddVisualBasicKeyword("Overridable");
			AddVisualBasicKeyword("Overrides");
			AddVisualBasicKeyword("ParamArray");
			AddVisualBasicKeyword("Partial");
			AddVisualBasicKeyword("Private");
			AddVisualBasicKeyword("Property");
			AddVisualBasicKeyword("Protected");
			AddVisualBasicKeyword("Public");
			AddVisualBasicKeyword("RaiseEvent");
			AddVisualBasicKeyword("ReadOnly");
			AddVisualBasicKeyword("ReDim");
			AddVisualBasicKeyword("REM");
			AddVisualBasicKeyword("RemoveHandler");
			AddVisualBasicKeyword("Resume");
			AddVisualBasicKeyword("Return");
			AddVisualBasicKeyword("SByte");
			AddVisualBasicKeyword("Select");
			AddVisualBasicKeyword("Set");
			AddVisualBasicKeyword("Shadows");
			AddVisualBasicKeyword("Shared");
			AddVisualBasicKeyword("Short");
			AddVisualBasicKeyword("Single");
			AddVisualBasicKeyword("Static");
			AddVisualBasicKeyword("Step");
			AddVisualBasicKeyword("Stop");
			AddVisualBasicKeyword("String");
			AddVisualBasicKeyword("Structure");
			AddVisualBasicKeyword("Sub");
			AddVisualBasicKeyword("SyncLock");
			AddVisualBasicKeyword("Then");
			AddVisualBasicKeyword("Throw");
			AddVisualBasicKeyword("To");
			AddVisualBasicKeyword("True");
			AddVisualBasicKeyword("Try");
			AddVisualBasicKeyword("TryCast");
			AddVisualBasicKeyword("TypeOf");
			AddVisualBasicKeyword("UInteger");
			AddVisualBasicKeyword("ULong");
			AddVisualBasicKeyword("UShort");
			AddVisualBasicKeyword("Using");
			AddVisualBasicKeyword("Variant");
			AddVisualBasicKeyword("Wend");
			AddVisualBasicKeyword("When");
			AddVisualBasicKeyword("While");
			AddVisualBasicKeyword("Widening");
			AddVisualBasicKeyword("With");
			AddVisualBasicKeyword("WithEvents");
			AddVisualBasicKeyword("WriteOnly");
			AddVisualBasicKeyword("Xor");

			// Exact-case C++ table; it holds entries with leading underscores and mixed case such
			// as "_Bool", so callers must not lower-case a candidate before checking it here.
			CPlusKeywords.Add("abstract");
			CPlusKeywords.Add("array");
			CPlusKeywords.Add("asm");
			CPlusKeywords.Add("auto");
			CPlusKeywords.Add("bool");
			CPlusKeywords.Add("_Bool");
			CPlusKeywords.Add("break");
			CPlusKeywords.Add("case");
			CPlusKeywords.Add("catch");
			CPlusKeywords.Add("char");
			CPlusKeywords.Add("class");
			CPlusKeywords.Add("_Complex");
			CPlusKeywords.Add("const");
			CPlusKeywords.Add("const_cast");
			CPlusKeywords.Add("constexpr");
			CPlusKeywords.Add("continue");
			CPlusKeywords.Add("decltype");
			CPlusKeywords.Add("default");
			CPlusKeywords.Add("delegate");
			CPlusKeywords.Add("delete");
			CPlusKeywords.Add("do");
			CPlusKeywords.Add("double");
			CPlusKeywords.Add("dynamic_cast");
			CPlusKeywords.Add("each");
			CPlusKeywords.Add("else");
			CPlusKeywords.Add("enum");
			CPlusKeywords.Add("event");
			CPlusKeywords.Add("explicit");
			CPlusKeywords.Add("export");
			CPlusKeywords.Add("extern");
			CPlusKeywords.Add("false");
			CPlusKeywords.Add("final");
			CPlusKeywords.Add("finally");
			CPlusKeywords.Add("float");
			CPlusKeywords.Add("for");
			CPlusKeywords.Add("friend");
			CPlusKeywords.Add("gcnew");
			CPlusKeywords.Add("generic");
			CPlusKeywords.Add("goto");
			CPlusKeywords.Add("if");
			CPlusKeywords.Add("_Imaginary");
			CPlusKeywords.Add("in");
			CPlusKeywords.Add("initonly");
			CPlusKeywords.Add("inline");
			CPlusKeywords.Add("int");
			CPlusKeywords.Add("interface");
			CPlusKeywords.Add("internal");
			CPlusKeywords.Add("literal");
			CPlusKeywords.Add("long");
			CPlusKeywords.Add("mutable");
			CPlusKeywords.Add("namespace");
			CPlusKeywords.Add("new");
			CPlusKeywords.Add("nullptr");
			CPlusKeywords.Add("operator");
			CPlusKeywords.Add("override");
			CPlusKeywords.Add("partial");
			CPlusKeywords.Add("private");
			CPlusKeywords.Add("property");
			CPlusKeywords.Add("protected");
			CPlusKeywords.Add("public");
			CPlusKeywords.Add("register");
			CPlusKeywords.Add("reinterpret_cast");
			CPlusKeywords.Add("restrict");
			CPlusKeywords.Add("return");
			CPlusKeywords.Add("safe_cast");
			CPlusKeywords.Add("sealed");
			CPlusKeywords.Add("short");
			CPlusKeywords.Add("signed");
			CPlusKeywords.Add("sizeof");
			CPlusKeywords.Add("static");
			CPlusKeywords.Add("static_cast");
			CPlusKeywords.Add("struct");
			CPlusKeywords.Add("switch");
			CPlusKeywords.Add("template");
			CPlusKeywords.Add("this");
			CPlusKeywords.Add("throw");
			CPlusKeywords.Add("true");
			CPlusKeywords.Add("try");
			CPlusKeywords.Add("__try_cast");
			CPlusKeywords.Add("typedef");
			CPlusKeywords.Add("typeid");
			CPlusKeywords.Add("typename");
			CPlusKeywords.Add("__typeof");
			CPlusKeywords.Add("union");
			CPlusKeywords.Add("unsigned");
			CPlusKeywords.Add("using");
			CPlusKeywords.Add("virtual");
			CPlusKeywords.Add("void");
			CPlusKeywords.Add("volatile");
			CPlusKeywords.Add("wchar_t");
			CPlusKeywords.Add("while");
		}

		/// <summary>
		/// Adds one keyword to both Visual Basic sets, so "AddHandler" becomes "addhandler" in the
		/// lower-case set and stays "AddHandler" in the original-case set.
		/// </summary>
		private static void AddVisualBasicKeyword(string keyword)
		{
			VisualBasicLowerCaseKeywords.Add(keyword.ToLower());
			VisualBasicOriginalCaseKeywords.Add(keyword);
		}

		/// <summary>
		/// Exact-case membership test; "Class" is not a Java keyword here, "class" is.
		/// </summary>
		internal static bool IsJavaKeyword(string candidate)
		{
			return JavaKeywords.Contains(candidate);
		}

		/// <summary>
		/// Case-insensitive: "ENDIF", "EndIf" and "endif" all lower-case to "endif" and match.
		/// </summary>
		internal static bool IsVisualBasicKeyword(string candidate)
		{
			return VisualBasicLowerCaseKeywords.Contains(candidate.ToLower());
		}

		/// <summary>
		/// Exact-case lookup in the Visual Basic query-word set, unlike IsVisualBasicKeyword.
		/// </summary>
		internal static bool IsVisualBasicLinqKeyword(string candidate)
		{
			return VisualBasicLinqKeywords.Contains(candidate);
		}

		internal static bool IsCSharpKeyword(string candidate)
		{
			return CSharpKeywords.Contains(candidate);
		}

		/// <summary>
		/// True only when the candidate differs from a C# keyword by case alone: "Int" lower-cases
		/// to "int", which is in the set, while "Int" itself is not, so it returns true; "int"
		/// returns false, and so does "foo".
		/// </summary>
		internal static bool IsCSharpKeywordInViewersOnlyCase(string candidate)
		{
			return CSharpKeywords.Contains(candidate.ToLower()) && !CSharpKeywords.Contains(candidate);
		}

		internal static bool IsCSharpLinqKeyword(string candidate)
		{
			return CSharpLinqKeywords.Contains(candidate);
		}

		internal static bool IsCPlusKeyword(string candidate)
		{
			return CPlusKeywords.Contains(candidate);
		}

		/// <summary>
		/// Answer depends on the language pair captured when the class was first used, not on the
		/// current App settings.
		/// </summary>
		internal static bool IsIrregularKeyword(string candidate)
		{
			return IrregularKeywords.Contains(candidate);
		}

		/// <summary>
		/// Keyword test for an explicit language; Visual Basic goes through the lower-case set, the
		/// other three through their exact-case tables.
		/// </summary>
		private static bool IsKeyword(string candidate, CodeLanguage language)
		{
			// The candidate is lower-cased only for Visual Basic, matching how that table is
			// stored.
			if (language == CodeLanguage.VBCode)
				return VisualBasicLowerCaseKeywords.Contains(candidate.ToLower());
			else
				return GetKeywords(language).Contains(candidate);
		}

		/// <summary>
		/// Maps a language to its keyword set; the Visual Basic set returned is the lower-cased
		/// one, and any language other than the four named gives null, so callers that use the
		/// result directly need one of those four.
		/// </summary>
		private static HashSet<string> GetKeywords(CodeLanguage language)
		{
			if (language == CodeLanguage.CPlusCode)
				return CPlusKeywords;
			else if (language == CodeLanguage.CSharpCode)
				return CSharpKeywords;
			else if (language == CodeLanguage.JavaCode)
				return JavaKeywords;
			else if (language == CodeLanguage.VBCode)
				return VisualBasicLowerCaseKeywords;
			else
				return null;
		}

		/// <summary>
		/// Maps a language to its directive list; Java has no list and gets null, as does any
		/// language not named.
		/// </summary>
		private static List<string> GetDirectives(CodeLanguage language)
		{
			if (language == CodeLanguage.CPlusCode)
				return CPlusDirectives;
			else if (language == CodeLanguage.CSharpCode)
				return CSharpDirectives;
			else if (language == CodeLanguage.VBCode)
				return VisualBasicDirectives;
			else if (language == CodeLanguage.JavaCode)
				return null;
			else
				return null;
		}

		/// <summary>
		/// Same case rule as IsKeyword, but applied to whichever language App.TargetLanguage names
		/// at the time of the call.
		/// </summary>
		internal static bool IsConvertedCodeKeyword(string candidate)
		{
			if (App.TargetLanguage == CodeLanguage.VBCode)
				return VisualBasicLowerCaseKeywords.Contains(candidate.ToLower());
			else
				return ConvertedCodeKeywords.Contains(candidate);
		}

		/// <summary>
		/// Same case rule as IsKeyword, applied to whichever language App.SourceLanguage names at
		/// the time of the call.
		/// </summary>
		internal static bool IsOriginalCodeKeyword(string candidate)
		{
			if (App.SourceLanguage == CodeLanguage.VBCode)
				return VisualBasicLowerCaseKeywords.Contains(candidate.ToLower());
			else
				return OriginalCodeKeywords.Contains(candidate);
		}

		/// <summary>
		/// Read on every access, so it follows the current App.TargetLanguage. It holds lower-case
		/// entries when that language is Visual Basic.
		/// </summary>
		internal static HashSet<string> ConvertedCodeKeywords
		{
			get
			{
				return GetKeywords(App.TargetLanguage);
			}
		}

		/// <summary>
		/// Original-case Visual Basic keywords, independent of App's languages; unlike the
		/// lower-case set, its entries keep their written casing.
		/// </summary>
		internal static HashSet<string> VisualBasicKeywords
		{
			get
			{
				return VisualBasicOriginalCaseKeywords;
			}
		}

		/// <summary>
		/// Read on every access, so it follows the current App.SourceLanguage; for Visual Basic it
		/// yields the lower-case set.
		/// </summary>
		internal static HashSet<string> OriginalCodeKeywords
		{
			get
			{
				return GetKeywords(App.SourceLanguage);
			}
		}

		/// <summary>
		/// Follows the current App.TargetLanguage; null for Java.
		/// </summary>
		internal static List<string> ConvertedCodeDirectives
		{
			get
			{
				return GetDirectives(App.TargetLanguage);
			}
		}

		/// <summary>
		/// Follows the current App.SourceLanguage; null for Java.
		/// </summary>
		internal static List<string> OriginalCodeDirectives
		{
			get
			{
				return GetDirectives(App.SourceLanguage);
			}
		}

		internal static void ConvertVisualBasicCrossReferencePointers(ref string line)
		{
			int pointer = -1;
			// After a removal the upper-case letter moves into the '@' position, so resuming the
			// search at pointer + 1 skips only that letter and never misses a later '@'.
			while ((pointer = StringFunctions.IndexOfInCode(line, '@', pointer + 1, false)) > -1)
			{
				// The bounds check covers an '@' that ends the line; a lower-case or non-letter
				// follower leaves the '@' in place.
				if (pointer + 1 < line.Length && char.IsUpper(line[pointer + 1]))
				{
					string identifier = IdentifierHelper.GetLeadingIdentifier(line.Substring(pointer + 1));
					// Uses the target language's rule, so the test is case-insensitive when the
					// target is Visual Basic.
					if (!IsKeyword(identifier, App.TargetLanguage))
					{
						line = line.Remove(pointer, 1);
					}
				}
			}
		}

		/// <summary>
		/// Strips the '@' escape from keywords in two stages, first against the source language's
		/// keywords (skipped for a C# source) and then against the target's if any '@' remains,
		/// before handling verbatim strings.
		/// </summary>
		internal static void ConvertVisualBasicVerbatimLiterals(ref string line)
		{
			// Lines with no '@' skip both keyword stages but still reach the string step at the
			// end.
			if (line.IndexOf('@') > -1)
			{
				if (App.SourceLanguage != CodeLanguage.CSharpCode)
				{
					// With a Visual Basic source the keyword table is lower case, so each match is
					// rewritten with the characters taken from the line after the '@', keeping the
					// line's own casing rather than the lower-case table entry.
					if (App.SourceLanguage == CodeLanguage.VBCode)
					{
						foreach (string keyword in OriginalCodeKeywords)
						{
							int pointer = -1;
							// Each replacement shortens the line by one character, so continuing
							// from pointer + 1 starts just past the start of the rewritten
							// keyword.
							while ((pointer = StringFunctions.IndexOfInCode(line, "@" + keyword, pointer + 1, true, false, false)) > -1)
							{
								// For example "@Class" becomes "Class", not "class", because the
								// replacement text comes from the line itself.
								string replacement = line.Substring(pointer + 1, keyword.Length);
								StringFunctions.ReplaceAt(ref line, pointer, 1 + keyword.Length, replacement);
							}
						}
					}
					else
					{
						// For C++ or Java sources the tables are exact case, so a whole-word
						// replace of "@keyword" with "keyword" is enough.
						foreach (string keyword in OriginalCodeKeywords)
							StringFunctions.ReplaceWord(ref line, "@" + keyword, keyword, true, true, true);
					}
				}

				// Re-checked because the first stage may have removed every '@' on the line.
				if (line.IndexOf('@') > -1)
				{
					// Still chosen by the source language: a Visual Basic source is the case in
					// which an escape may use source casing, so the same casing-preserving rewrite
					// is applied to the target's keywords.
					if (App.SourceLanguage == CodeLanguage.VBCode)
					{
						foreach (string keyword in ConvertedCodeKeywords)
						{
							int pointer = -1;
							while ((pointer = StringFunctions.IndexOfInCode(line, "@" + keyword, pointer + 1, true, false, false)) > -1)
							{
								string replacement = line.Substring(pointer + 1, keyword.Length);
								StringFunctions.ReplaceAt(ref line, pointer, 1 + keyword.Length, replacement);
							}
						}
					}
					else
					{
						foreach (string keyword in ConvertedCodeKeywords)
							StringFunctions.ReplaceWord(ref line, "@" + keyword, keyword, true, true, true);
					}

					// For a Java source a remaining "@@" is collapsed to a single "@".
					if (App.SourceLanguage == CodeLanguage.JavaCode)
						StringFunctions.ReplaceWord(ref line, "@@", "@", true, true, true);
				}
			}

			// Runs on every line, whether or not an '@' was found above; the method itself returns
			// early when it has nothing to do.
			ConvertVisualBasicVerbatimStrings(ref line);
		}

		/// <summary>
		/// A Visual Basic string is already verbatim (backslashes are plain, "" is a quote), so for
		/// Visual Basic output the '@' before a string's opening quote is dropped.
		/// </summary>
		private static void ConvertVisualBasicVerbatimStrings(ref string line)
		{
			// Does nothing unless the target is Visual Basic and the line contains '@' directly
			// before a double quote.
			if (App.TargetLanguage != CodeLanguage.VBCode || line.IndexOf("@\"", StringComparison.Ordinal) < 0)
				return;

			// Tracks whether the scan is inside a string by flipping on each quote; a doubled
			// quote inside a string flips twice, so the state is unchanged after it.
			bool inString = false;
			for (int pointer = 0; pointer < line.Length; pointer++)
			{
				// Only an '@' seen outside a string and followed by a quote is removed, so an '@"'
				// inside string text is left alone.
				if (line[pointer] == '"')
					inString = !inString;
				else if (!inString && line[pointer] == '@' && pointer + 1 < line.Length && line[pointer + 1] == '"')
					line = line.Remove(pointer--, 1);
			}
		}
	}

	/// <summary>
	/// Carries one flag, set only through the constructor, that reports whether all keywords were
	/// converted in a first pass.
	/// </summary>
	internal class FirstPassKeywordsConverted
	{
		/// <summary>
		/// Public and writable, so the value given to the constructor can be changed later by any
		/// holder of the object.
		/// </summary>
		public bool AllConverted;

		public FirstPassKeywordsConverted(bool allConverted)
		{
			AllConverted = allConverted;
		}
	}
}
