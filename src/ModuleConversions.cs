/*
 * Rewrites single lines of VB source toward C#, C++ or Java text, one concern per method. Most
 * methods take the current line by ref and hand back the edited text. Several also read ahead in,
 * insert into or rewrite the shared lines list, replacing lines they have consumed with the marker
 * text "ignore", and some append finished text straight to an output StringBuilder. The only
 * mutable static state is the four Option Strict and Option Infer fields: ProcessOptionStatement
 * fills the file-level values, which win over the defaults set from outside, and each Reset method
 * clears one level. Target-specific spelling is chosen from ConversionSettings.TargetLanguage
 * inside each method.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal static class ModuleConversions
{
	/// <summary>
	/// RenameLoopVariables appends this text to a loop variable's name. PushLoopVariable writes the
	/// same text as a literal in its copy-back assignment, so the two must stay equal.
	/// </summary>
	internal const string LoopCopySuffix = "WithinLoop";

	/// <summary>
	/// Both name sets are HashSets built with the default string comparer, so lookups are
	/// case-sensitive and ordinal: "tostring" is not a member of this set.
	/// </summary>
	internal static readonly System.Collections.Generic.HashSet<string> PlusCompoundAndGetterMethods = new System.Collections.Generic.HashSet<string>() {"GetEnumerator", "GetHashCode", "MemberwiseClone", "GetType", "GetTypeCode", "MoveNext", "ToCharArray", "ToList", "ToLongDateString", "ToLongTimeString", "ToLower", "ToShortDateString", "ToShortTimeString", "ToString", "ToUpper", "Trim", "TrimEnd", "TrimStart"};
	/// <summary>
	/// Also case-sensitive, and holds exactly two names.
	/// </summary>
	internal static readonly System.Collections.Generic.HashSet<string> PlusCompoundAndSetterMethods = new System.Collections.Generic.HashSet<string>() {"Clear", "Finalize"};

	/// <summary>
	/// AddAccessModifier checks these modifiers in list order against the start of the trimmed
	/// line, ignoring case. The first one that matches is the one that gets an access modifier put
	/// in front of it.
	/// </summary>
	private static readonly System.Collections.Generic.List<string> modifierKeywords = new System.Collections.Generic.List<string>() {"Const", "WithEvents", "ReadOnly", "Shared", "Shadows"};

	/// <summary>
	/// Pairs of source spelling and target spelling. ConvertKeywords rewrites each key to its value
	/// and RestoreKeywords rewrites each value back to its key, so every entry has to work in both
	/// directions. The keys for Nothing, New, True, False and Return are the Keywords constants
	/// passed through ToProperCase.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<string, string> keywordReplacements = new System.Collections.Generic.Dictionary<string, string>() { { StringFunctions.ToProperCase(Keywords.Nothing), Keywords.Null }, { "Me", "this" }, { "MyBase", "base" }, { StringFunctions.ToProperCase(Keywords.New), Keywords.New }, { StringFunctions.ToProperCase(Keywords.True), Keywords.True }, { StringFunctions.ToProperCase(Keywords.False), Keywords.False }, { StringFunctions.ToProperCase(Keywords.Return), Keywords.Return } };

	/// <summary>
	/// Defaults set through SetDefaultOptionStrict and SetDefaultOptionInfer; null means no default
	/// was given.
	/// </summary>
	private static bool? defaultOptionStrict;
	private static bool? defaultOptionInfer;
	/// <summary>
	/// File-level values read from Option lines by ProcessOptionStatement. When set they win over
	/// the defaults; null means the current file had no such line.
	/// </summary>
	private static bool? optionStrict;
	private static bool? optionInfer;

	/// <summary>
	/// Resolves the effective Option Strict: the file's own setting, else the default, else false.
	/// </summary>
	internal static bool OptionStrict
	{
		get
		{
			if (optionStrict.HasValue)
				return optionStrict.Value;
			return defaultOptionStrict.HasValue && defaultOptionStrict.Value;
		}
	}

	/// <summary>
	/// Uses the same precedence as OptionStrict. When neither level is set, the result follows
	/// ProjectInfo.IsProjectConversion instead of false.
	/// </summary>
	internal static bool OptionInfer
	{
		get
		{
			if (optionInfer.HasValue)
				return optionInfer.Value;
			if (defaultOptionInfer.HasValue)
				return defaultOptionInfer.Value;
			return ProjectInfo.IsProjectConversion;
		}
	}

	internal static void SetDefaultOptionStrict(bool value)
	{
		defaultOptionStrict = value;
	}

	internal static void SetDefaultOptionInfer(bool value)
	{
		defaultOptionInfer = value;
	}

	/// <summary>
	/// Clears only the defaults; file-level settings are left as they are.
	/// </summary>
	internal static void ResetDefaultOptions()
	{
		defaultOptionStrict = null;
		defaultOptionInfer = null;
	}

	/// <summary>
	/// Clears only the file-level settings, so the next file falls back to the defaults until it
	/// has its own Option lines.
	/// </summary>
	internal static void ResetFileOptions()
	{
		optionStrict = null;
		optionInfer = null;
	}

	/// <summary>
	/// Returns the parenthesised group written right before the first Keywords.As that has a space
	/// on each side, including both parentheses. A line whose text before that keyword is "Dim a(5,
	/// 3)" yields "(5, 3)". The result is an empty string when the keyword is missing or when the
	/// character before it, spaces skipped, is not ')'.
	/// </summary>
	internal static string GetBoundsBeforeAs(string line)
	{
		int asIndex = StringFunctions.Find(line, " " + Keywords.As + " ", 0);
		if (asIndex > -1 && StringFunctions.PreviousNonSpaceChar(line, asIndex) == ')')
		{
			int close = TextFunctions.LastIndexOfChar(line, ')', asIndex);
			int open = BracketFunctions.FindOuterOpening(line, close, BracketType.Round);
			return line.Substring(open, 1 + close - open);
		}
		return "";
	}

	/// <summary>
	/// Builds an array-creation initializer only when the line contains Keywords.As with spaces
	/// around it and bounds is non-empty. The type name is everything after the keyword and its
	/// trailing space, trimmed; asIndex points at the leading space, hence the + 2. Example: type
	/// text "Integer", no generic arguments and bounds "[6]" give initializer " = new
	/// Integer[6]{}". On the other path every out value is reset to empty or false, so callers can
	/// read them unconditionally.
	/// </summary>
	internal static void GetArrayCreation(string line, string genericArguments, string dimensions, string bounds, out string arrayRank, out string initializer, out bool isArray, out bool hasInitializer)
	{
		int asIndex = StringFunctions.Find(line, " " + Keywords.As + " ", 0);
		if (asIndex > -1 && bounds.Length > 0)
		{
			isArray = true;
			string typeName = line.Substring(asIndex + 2 + Keywords.As.Length).Trim();
			initializer = " = new " + typeName + genericArguments + bounds + "{}";
			arrayRank = GetArrayRank(dimensions);
			hasInitializer = true;
			return;
		}
		isArray = false;
		initializer = "";
		arrayRank = "";
		hasInitializer = false;
	}

	/// <summary>
	/// Gives a declaration line an explicit access modifier and reports it through modifier; lines
	/// containing "Shared Sub New" are left alone. A Keywords.Dim modifier is replaced outright by
	/// the proper-cased Public or Private, chosen by isPublic. Otherwise the first modifierKeywords
	/// entry that begins the trimmed line gets the access modifier inserted before it. Public is
	/// forced for ReadOnly properties and for Shared or Shadows methods and operators, so "Shared
	/// Function F()" becomes "Public Shared Function F()". Lines matching neither case keep line
	/// and modifier unchanged.
	/// </summary>
	internal static void AddAccessModifier(ref string line, ref string modifier, bool isPublic)
	{
		if (StringFunctions.FindWord(line, "Shared Sub New", 0) > -1)
			return;

		if (StringFunctions.EqualsIgnoreCase(modifier, Keywords.Dim))
		{
			string accessModifier;
			if (isPublic)
				accessModifier = StringFunctions.ToProperCase(Keywords.Public);
			else
				accessModifier = StringFunctions.ToProperCase(Keywords.Private);
			StringFunctions.ReplaceIgnoreCase(ref line, Keywords.Dim + " ", accessModifier + " ", false);
			modifier = accessModifier;
			return;
		}

		foreach (string keyword in modifierKeywords)
		{
			if (StringFunctions.StartsWithIgnoreCase(line.TrimStart(), keyword))
			{
				string accessModifier;
				if (isPublic || (keyword == "ReadOnly" && StatementFunctions.IsPropertyStatement(line)) || (keyword == "Shared" && (StatementFunctions.IsMethodStatement(line) || StatementFunctions.IsOperatorStatement(line))) || (keyword == "Shadows" && (StatementFunctions.IsMethodStatement(line) || StatementFunctions.IsOperatorStatement(line))))
					accessModifier = StringFunctions.ToProperCase(Keywords.Public);
				else
					accessModifier = StringFunctions.ToProperCase(Keywords.Private);
				// The replacement targets the keyword text itself, so the access modifier lands
				// directly in front of it and the keyword stays.
				StringFunctions.ReplaceIgnoreCase(ref line, keyword, accessModifier + " " + keyword, false);
				modifier = accessModifier;
				return;
			}
		}
	}

	/// <summary>
	/// True when the first non-blank character is '&lt;', except for lines opening with "&lt;%".
	/// The IndexOfChar test is a quick exit before any trimming.
	/// </summary>
	internal static bool StartsWithAttribute(string line)
	{
		return TextFunctions.IndexOfChar(line, '<') > -1 && TextFunctions.StartsWithChar(line.TrimStart(), '<') && !TextFunctions.StartsWithOrdinal(line.TrimStart(), "<%");
	}

	/// <summary>
	/// Splits an "As New" declaration into an explicit type plus a New expression. asIndex must
	/// point at the first letter of Keywords.As, and rest, the text after that keyword and one
	/// space, must begin with Keywords.New. The type is the first identifier after Keywords.New,
	/// extended to its "(Of ...)" list when one follows. Example: rest = Keywords.New + " List(Of
	/// Integer)()" gives fullTypeName "List(Of Integer)". The line becomes everything through
	/// Keywords.As, then " List(Of Integer) = ", then rest unchanged.
	/// </summary>
	internal static void ExpandAsNew(ref string line, int asIndex)
	{
		string rest = line.Substring(asIndex + Keywords.As.Length + 1);
		string typeName = IdentifierFunctions.FirstIdentifier(rest.Substring(Keywords.New.Length));
		int typeIndex = TextFunctions.IndexOfString(rest, typeName);
		string fullTypeName;
		// The generic list is taken only when "(Of " follows the type name directly; a constructor
		// argument list such as "(5)" leaves the bare name.
		if (TextFunctions.IndexOfChar(rest, '(') > -1 && StringFunctions.StartsWithIgnoreCase(rest.Substring(typeIndex + typeName.Length).TrimStart(), "(Of "))
		{
			int ofIndex = StringFunctions.Find(rest, "(Of ", typeIndex);
			int close = BracketFunctions.FindClosing(rest, ofIndex, BracketType.Round);
			fullTypeName = rest.Substring(typeIndex, 1 + close - typeIndex);
		}
		else
		{
			fullTypeName = typeName;
		}
		line = line.Substring(0, asIndex + Keywords.As.Length) + " " + fullTypeName + " = " + rest;
	}

	/// <summary>
	/// Rewrites each overridable Object method name that appears before '(' in any casing to the
	/// exact spelling held in TypeCatalog.OverridableMethods. With memberAccessOnly, only ".Name("
	/// forms are touched; otherwise whole-word "Name(" forms anywhere in the line are.
	/// </summary>
	internal static void NormalizeObjectMethodCase(ref string line, bool memberAccessOnly)
	{
		foreach (string method in TypeCatalog.OverridableMethods)
		{
			if (memberAccessOnly)
				StringFunctions.ReplaceIgnoreCase(ref line, "." + method + "(", "." + method + "(", false);
			else
				StringFunctions.ReplaceWholeWord(ref line, method + "(", method + "(", false);
		}
	}

	/// <summary>
	/// Adds Keywords.New to a method named like an overridable Object method, unless the line
	/// already has "override" or Keywords.New as a word. Equals qualifies only with one or two
	/// parameters, split at top-level commas; every other name qualifies only with an empty
	/// parameter list. C# puts the keyword after the leading whitespace, in front of the trimmed
	/// line; C++ appends it after the line. Other targets leave the line unchanged.
	/// </summary>
	internal static void AddNewModifier(ref string line, string methodName)
	{
		bool isObjectMethod = false;
		foreach (string method in TypeCatalog.OverridableMethods)
		{
			if (StringFunctions.EqualsIgnoreCase(methodName, method))
			{
				isObjectMethod = true;
				break;
			}
		}

		if (isObjectMethod && StringFunctions.FindWord(line, "override", 0) == -1 && StringFunctions.FindWord(line, Keywords.New, 0) == -1)
		{
			int open = TextFunctions.IndexOfChar(line, '(');
			if (open > -1)
			{
				string parameters = BracketFunctions.Between(line, open, BracketType.Round).Trim();
				if (StringFunctions.EqualsIgnoreCase(methodName, "Equals"))
				{
					if (parameters.Length > 0)
					{
						string[] parameterList = StringFunctions.SplitTopLevel(parameters, ',', false);
						if (parameterList.Length == 1 || parameterList.Length == 2)
						{
							if (ConversionSettings.TargetLanguage == Language.CSharpCode)
							{
								line = StringFunctions.LeadingWhitespace(line) + Keywords.New + " " + line.Trim();
								return;
							}
							if (ConversionSettings.TargetLanguage == Language.CPlusCode)
							{
								line = line.TrimEnd() + " " + Keywords.New;
								return;
							}
						}
					}
				}
				else if (parameters.Length == 0)
				{
					if (ConversionSettings.TargetLanguage == Language.CSharpCode)
					{
						line = StringFunctions.LeadingWhitespace(line) + Keywords.New + " " + line.Trim();
						return;
					}
					if (ConversionSettings.TargetLanguage == Language.CPlusCode)
					{
						line = line.TrimEnd() + " " + Keywords.New;
					}
				}
			}
		}
	}

	/// <summary>
	/// Acts only on a class named exactly "Settings" at file level or in the root namespace. It
	/// opens "namespace Properties" in output and inserts an "End Namespace" line into lines just
	/// after the class's Keywords.EndClass line. With indent, the opener is written one Indent
	/// deeper, and line plus lines index through endIndex get one extra Indent. The inserted line
	/// sits after endIndex, so the indent loop's range still covers exactly the class.
	/// </summary>
	internal static void WrapSettingsInNamespace(ref string line, string className, string currentNamespace, string rootNamespace, StringBuilder output, bool indent, List<string> lines, int index)
	{
		if (className == "Settings")
		{
			if (currentNamespace.Length == 0 || currentNamespace == rootNamespace)
			{
				if (indent)
					output.Append(StringFunctions.NewLine + CodeHelpers.Indent + "namespace Properties" + StringFunctions.NewLine + CodeHelpers.Indent + "{");
				else
					output.Append(StringFunctions.NewLine + "namespace Properties" + StringFunctions.NewLine + "{");

				int endIndex;
				if (BlockFunctions.FindLine(lines, Keywords.EndClass, SearchScope.Global, index + 1, true, false, out endIndex, ""))
				{
					lines.Insert(endIndex + 1, "End Namespace");
					if (indent)
					{
						line = CodeHelpers.Indent + line;
						for (int i = index; i <= endIndex; i++)
						{
							lines[i] = CodeHelpers.Indent + lines[i];
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Records a catch variable declared on its own line. When CatchParser cannot split variable
	/// into type, generic arguments and rank, the method returns with nothing changed: no note and
	/// no entry. Otherwise the declaration line is commented out, a ConversionNotes entry is added
	/// and the variable joins catchVariables.
	/// </summary>
	internal static void AddCatchVariable(ref string line, string variable, List<CatchVariable> catchVariables)
	{
		CatchVariable catchVariable = new CatchVariable();
		catchVariable.Name = variable;
		string typeName, genericArguments, arrayRank;
		if (CatchParser.TryParse(variable, out typeName, out genericArguments, out arrayRank))
		{
			catchVariable.TypeName = typeName;
			catchVariable.GenericArguments = genericArguments;
			catchVariable.ArrayRank = arrayRank;
		}
		else
		{
			return;
		}
		line = LineFunctions.CommentOut(line);
		ConversionNotes.Add(NoteType.ExceptionVariablesOnlyDeclaredInCatch);
		catchVariables.Add(catchVariable);
	}

	/// <summary>
	/// Handles a loop variable declared on its own line. TypeName is the first identifier of the
	/// trimmed line, and a '&lt;...&gt;' group right after it becomes GenericArguments. If
	/// IsReferencedLater finds the name used after this line, the declaration stays and the entry
	/// is flagged IsUsedAfterLoop. Otherwise the first earlier entry with the same name, ignoring
	/// case, is dropped and the line is commented out with a note. commentedOut then reports that.
	/// </summary>
	internal static void AddForEachVariable(ref string line, string name, List<string> lines, int index, string arrayRank, List<ForEachVariable> forEachVariables, out bool commentedOut)
	{
		commentedOut = false;
		ForEachVariable variable = new ForEachVariable();
		variable.Name = name;
		variable.TypeName = IdentifierFunctions.FirstIdentifier(line.Trim());
		variable.ArrayRank = arrayRank;
		// The offset is measured on the trimmed line, because TypeName's length counts from its
		// first character.
		if (StringFunctions.NextNonSpaceChar(line.TrimStart(), variable.TypeName.Length) == '<')
		{
			int open = TextFunctions.IndexOfChar(line, '<');
			int close = BracketFunctions.FindClosingAngle(line, open);
			if (close > -1)
				variable.GenericArguments = line.Substring(open, 1 + close - open);
		}
		else
		{
			variable.GenericArguments = "";
		}

		if (IsReferencedLater(lines, name, index))
		{
			variable.IsUsedAfterLoop = true;
			forEachVariables.Add(variable);
			return;
		}

		for (int i = 0; i < forEachVariables.Count; i++)
		{
			if (StringFunctions.EqualsIgnoreCase(name, forEachVariables[i].Name))
			{
				forEachVariables.RemoveAt(i);
				break;
			}
		}
		variable.IsUsedAfterLoop = false;
		line = LineFunctions.CommentOut(line);
		ConversionNotes.Add(NoteType.ForEachVariablesOnlyDeclaredInHeader);
		forEachVariables.Add(variable);
		commentedOut = true;
	}

	/// <summary>
	/// Scans forward from the line after index, looking for a line whose text contains name. It
	/// returns false at the end of the method, at the start of another method, or at a line
	/// beginning with Keywords.Dim, a space, name and a space. Blank lines and comment lines are
	/// skipped, and trailing comments are stripped before the tests.
	/// </summary>
	private static bool IsReferencedLater(List<string> lines, string name, int index)
	{
		bool visible = true;
		int forDepth = 0;
		int shadowingDepth = 0;
		Stack<string> blocks = null;
		for (int i = index + 1; i < lines.Count; i++)
		{
			string current = lines[i].Trim();
			if (current.Length != 0 && !TextFunctions.StartsWithOrdinal(current, ConversionSettings.CommentPrefix))
			{
				string comment;
				LineFunctions.StripComment(ref current, out comment);
				if (BlockFunctions.IsEndOfMethod(current, blocks != null))
					return false;
				bool blockChanged;
				BlockFunctions.TrackBlocks(current, ref blocks, out blockChanged);
				if (BlockFunctions.IsMethodStart(current))
					return false;

				// For Each must be tested before the plain For prefix, which it also starts with.
				// Entering a For Each records its depth in shadowingDepth. If its own loop
				// variable is name, occurrences stay hidden (visible false) until the Next at that
				// depth.
				if (StringFunctions.StartsWithIgnoreCase(current, Keywords.For + " " + Keywords.Each))
				{
					forDepth++;
					shadowingDepth = forDepth;
					if (StringFunctions.EqualsIgnoreCase(StatementFunctions.GetForEachVariable(current), name))
						visible = false;
				}
				else if (StringFunctions.StartsWithIgnoreCase(current, Keywords.For))
				{
					forDepth++;
				}
				else if (forDepth > 0 && StringFunctions.StartsWithIgnoreCase(current, Keywords.Next))
				{
					// Example for name x: "For Each x In xs" sets forDepth 1, shadowingDepth 1 and
					// visible false. "Print(x)" inside the loop is not counted, the following
					// "Next" restores visible, and a later "y = x" returns true. The For and Next
					// lines themselves are never searched for name.
					if (forDepth == shadowingDepth)
					{
						visible = true;
						shadowingDepth = 0;
					}
					forDepth--;
				}
				else
				{
					if (StringFunctions.StartsWithIgnoreCase(current, Keywords.Dim + " " + name + " "))
						return false;
					if (visible && StringFunctions.Find(current, name, 0) > -1)
						return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// When IsLoopLimitModified says the For limit may change inside the loop, moves the limit into
	/// a new temp variable. A note goes to output, and the limit text in line is replaced by the
	/// temp name. limitStatements are then written to output at line's indentation. typeName
	/// defaults to Keywords.Integer and is passed back to the caller.
	/// </summary>
	internal static void CreateLoopLimitVariable(ref string line, string limit, string limitStatements, ref string typeName, List<string> lines, int index, StringBuilder output)
	{
		if (IsLoopLimitModified(lines, limit, index))
		{
			ConversionNotes.AppendTo(output, NoteType.ForLoopEndingConditionTempVarCreated, limit);
			string tempName = CodeHelpers.NewTempName;
			if (typeName.Length == 0)
				typeName = Keywords.Integer;
			StringFunctions.ReplaceIgnoreCase(ref line, limit, tempName, true);
			string[] statements = StringFunctions.SplitLines(limitStatements.Trim());
			for (int i = 0; i < statements.Length; i++)
			{
				string statement = statements[i].Trim();
				string declaration;
				// The temp is declared on the second statement, or on the only one when there is
				// just one; other statements are copied as they are. With limitStatements
				// "items.Count - 1" and typeName "int", output gains "int t = items.Count - 1",
				// where t is the new temp name.
				if (i == 1 || i == 0 && statements.Length == 1)
					declaration = StringFunctions.LeadingWhitespace(line) + typeName + " " + tempName + " = " + statement;
				else
					declaration = StringFunctions.LeadingWhitespace(line) + statement;
				output.Append(StringFunctions.NewLine + declaration);
			}
		}
	}

	/// <summary>
	/// Rewrites VB My-namespace references for the current target, using "::" and "-&gt;" for C++
	/// where other targets use '.'. Method headers only get MySettings renamed to Settings inside
	/// the Settings class; only lines of kind None or FileLevelDeclaration go further. Settings
	/// references are rewritten first, then My.Application, My.Resources, My.Computer and My.User
	/// members, then My.Request and My.Response. References to My.Forms and My.WebServices only add
	/// conversion notes.
	/// </summary>
	internal static void ConvertMyReferences(ref string line, LineKind kind, string className, bool fixShutdownStyle, bool hasMyApplication, string rootNamespace)
	{
		bool isCPlusPlus = ConversionSettings.TargetLanguage == Language.CPlusCode;
		if (kind == LineKind.MethodHeader)
		{
			if (className == "Settings")
				StringFunctions.ReplaceWholeWord(ref line, "MySettings", "Settings", true);
			return;
		}

		if (kind == LineKind.None || kind == LineKind.FileLevelDeclaration)
		{
			if (fixShutdownStyle)
				StringFunctions.ReplaceIgnoreCase(ref line, "ShutDownStyle", "ShutdownStyle", true);

			// Every later rewrite needs a dotted reference, so a line without '.' is finished
			// here.
			if (TextFunctions.IndexOfChar(line, '.') == -1)
				return;

			// Inside the Settings class itself, references go to its defaultInstance member;
			// anywhere else they go to Properties.Settings.Default.
			if (TextFunctions.IndexOfString(line, "Settings") > -1 || TextFunctions.IndexOfString(line, "settings") > -1)
			{
				if (className == "Settings")
				{
					// Longer prefixes are replaced before shorter ones. "My.MySettings." is gone
					// before the whole-word "MySettings." rule runs, which would otherwise leave
					// "My.defaultInstance.".
					StringFunctions.ReplaceIgnoreCase(ref line, "My.MySettingsProperty.Settings.", isCPlusPlus ? "defaultInstance::" : "defaultInstance.", true);
					StringFunctions.ReplaceIgnoreCase(ref line, "My.Settings.", isCPlusPlus ? "defaultInstance::" : "defaultInstance.", true);
					StringFunctions.ReplaceIgnoreCase(ref line, "My.MySettings.", isCPlusPlus ? "defaultInstance::" : "defaultInstance.", true);
					StringFunctions.ReplaceWholeWord(ref line, "MySettings.", isCPlusPlus ? "defaultInstance::" : "defaultInstance.", true);
					StringFunctions.ReplaceWholeWord(ref line, "MySettings", "Settings", true);
				}
				else
				{
					StringFunctions.ReplaceIgnoreCase(ref line, "My.MySettingsProperty.Settings.", isCPlusPlus ? "Properties::Settings::Default::" : "Properties.Settings.Default.", true);
					StringFunctions.ReplaceIgnoreCase(ref line, "My.Settings.", isCPlusPlus ? "Properties::Settings::Default::" : "Properties.Settings.Default.", true);
					StringFunctions.ReplaceIgnoreCase(ref line, "My.MySettings.@Default", isCPlusPlus ? "Properties::Settings::Default" : "Properties.Settings.Default", true);
					if (isCPlusPlus)
					{
						if (TextFunctions.IndexOfString(line, "Properties::Settings::Default::@Default") > -1)
							StringFunctions.ReplaceIgnoreCase(ref line, "Properties::Settings::Default::@Default", "Properties::Settings::Default", true);
					}
					else if (TextFunctions.IndexOfString(line, "Properties.Settings.Default.@Default.") > -1)
					{
						StringFunctions.ReplaceIgnoreCase(ref line, "Properties.Settings.Default.@Default.", "Properties.Settings.Default.", true);
					}

					// Bare "Settings.@Default", and the same text qualified with rootNamespace
					// when one is given, also become the Properties form.
					if (isCPlusPlus)
					{
						StringFunctions.ReplaceWholeWord(ref line, "Settings::@Default", "Properties::Settings::Default", true);
						if (rootNamespace.Length > 0)
							StringFunctions.ReplaceWholeWord(ref line, rootNamespace + ".Settings::@Default", rootNamespace + "::Properties::Settings::Default", true);
					}
					else
					{
						StringFunctions.ReplaceWholeWord(ref line, "Settings.@Default", "Properties.Settings.Default", true);
						if (rootNamespace.Length > 0)
							StringFunctions.ReplaceWholeWord(ref line, rootNamespace + ".Settings.@Default", rootNamespace + ".Properties.Settings.Default", true);
					}
				}
			}

			if (StringFunctions.Find(line, "My.", 0) > -1)
			{
				// CommandLineArgs goes to the simulated helper class, which is marked as required.
				// The members listed next map straight to framework calls or properties.
				if (StringFunctions.Find(line, "My.Application.", 0) > -1)
				{
					if (StringFunctions.FindWord(line, "My.Application.CommandLineArgs", 0) > -1)
					{
						HelperClassTracker.Require(HelperClass.VBCommandLineArgs);
						StringFunctions.ReplaceIgnoreCase(ref line, "My.Application.CommandLineArgs", HelperClasses.SimulateClassName + ".CommandLineArgs", true);
					}
					StringFunctions.ReplaceIgnoreCase(ref line, "My.Application.ChangeCulture", isCPlusPlus ? "System::Threading::Thread::CurrentThread->CurrentCulture = new System::Globalization::CultureInfo" : "System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo", true);
					StringFunctions.ReplaceIgnoreCase(ref line, "My.Application.ChangeUICulture", isCPlusPlus ? "System::Threading::Thread::CurrentThread->CurrentUICulture = new System::Globalization::CultureInfo" : "System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo", true);
					StringFunctions.ReplaceIgnoreCase(ref line, "My.Application.Culture", isCPlusPlus ? "System::Threading::Thread::CurrentThread->CurrentCulture" : "System.Threading.Thread.CurrentThread.CurrentCulture", true);
					StringFunctions.ReplaceIgnoreCase(ref line, "My.Application.Deployment", isCPlusPlus ? "System::Deployment::Application::ApplicationDeployment->CurrentDeployment" : "System.Deployment.Application.ApplicationDeployment.CurrentDeployment", true);
					StringFunctions.ReplaceIgnoreCase(ref line, "My.Application.DoEvents", isCPlusPlus ? "System::Windows::Forms::Application::DoEvents" : "System.Windows.Forms.Application.DoEvents", true);
					StringFunctions.ReplaceIgnoreCase(ref line, "My.Application.Info.StackTrace", isCPlusPlus ? "System::Environment::StackTrace" : "System.Environment.StackTrace", true);
					StringFunctions.ReplaceIgnoreCase(ref line, "My.Application.Info.WorkingSet", isCPlusPlus ? "System::Environment::WorkingSet" : "System.Environment.WorkingSet", true);
					StringFunctions.ReplaceIgnoreCase(ref line, "My.Application.IsNetworkDeployed", isCPlusPlus ? "System::Deployment::Application::ApplicationDeployment::IsNetworkDeployed" : "System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed", true);
					StringFunctions.ReplaceIgnoreCase(ref line, "My.Application.OpenForms", isCPlusPlus ? "System::Windows::Forms::Application::OpenForms" : "System.Windows.Forms.Application.OpenForms", true);
					StringFunctions.ReplaceIgnoreCase(ref line, "My.Application.UICulture", isCPlusPlus ? "System::Threading::Thread::CurrentThread->CurrentUICulture" : "System.Threading.Thread.CurrentThread.CurrentUICulture", true);
					// Anything under My.Application not matched above needs a generated helper
					// class: the partial variant when the symbol table already has a
					// My.MyApplication type. This applies to project conversions, or when
					// hasMyApplication is false.
					if (StringFunctions.Find(line, "My.Application.", 0) > -1)
					{
						if (ProjectInfo.IsProjectConversion || !hasMyApplication)
						{
							if (SymbolTable.ContainsType("My.MyApplication"))
								HelperClassTracker.Require(HelperClass.MyApplicationPartial);
							else
								HelperClassTracker.Require(HelperClass.MyApplication);
						}
					}
					// The remaining "My.Application." prefix is retargeted to
					// My.MyApplication.Application. A CommandLineArgs reference under that name
					// then has its indexer converted through MemberConversions.ConvertIndexer.
					StringFunctions.ReplaceIgnoreCase(ref line, "My.Application.", isCPlusPlus ? "My::MyApplication::Application::" : "My.MyApplication.Application.", true);
					int argsStart = StringFunctions.FindWord(line, "My.MyApplication.Application.CommandLineArgs", 0);
					if (argsStart > -1)
					{
						int argsEnd = argsStart + "My.MyApplication.Application.CommandLineArgs".Length;
						MemberConversions.ConvertIndexer(ref line, "My.MyApplication.Application.CommandLineArgs", ref argsStart, ref argsEnd, 1, 1, "Item", false, false, false, false);
					}
				}

				if (StringFunctions.Find(line, "My.Resources.", 0) > -1)
				{
					// Order matters here. The doubled "My.Resources.Resources." prefix goes first,
					// then each known resource name, and only what is left falls to the generic
					// "Properties." prefix. So "My.Resources.Logo", with Logo among
					// ResourceInfo.ResourceNames, becomes "Properties.Resources.Logo", while an
					// unlisted "My.Resources.X" becomes "Properties.X".
					StringFunctions.ReplaceIgnoreCase(ref line, "My.Resources.Resources.", isCPlusPlus ? "Properties::Resources::" : "Properties.Resources.", true);
					foreach (string resourceName in ResourceInfo.ResourceNames)
					{
						StringFunctions.ReplaceIgnoreCase(ref line, "My.Resources." + resourceName, isCPlusPlus ? "Properties::Resources::" + resourceName : "Properties.Resources." + resourceName, true);
					}
					StringFunctions.ReplaceIgnoreCase(ref line, "My.Resources.", isCPlusPlus ? "Properties::" : "Properties.", true);
				}

				if (StringFunctions.Find(line, "My.Computer.", 0) > -1)
				{
					// The clipboard class depends on whether TypeCatalog marks the project as WPF.
					if (TypeCatalog.IsWpfProject)
						StringFunctions.ReplaceIgnoreCase(ref line, "My.Computer.Clipboard.", isCPlusPlus ? "System::Windows::Clipboard::" : "System.Windows.Clipboard.", true);
					else
						StringFunctions.ReplaceIgnoreCase(ref line, "My.Computer.Clipboard.", isCPlusPlus ? "System::Windows::Forms::Clipboard::" : "System.Windows.Forms.Clipboard.", true);
					StringFunctions.ReplaceIgnoreCase(ref line, "My.Computer.Clock.LocalTime", QualifiedNames.Get(KnownType.DateTime) + ".Now", true);
					StringFunctions.ReplaceIgnoreCase(ref line, "My.Computer.Clock.GmtTime", QualifiedNames.Get(KnownType.DateTime) + ".UtcNow", true);
					StringFunctions.ReplaceIgnoreCase(ref line, "My.Computer.Clock.TickCount", isCPlusPlus ? "System::Environment::TickCount" : "System.Environment.TickCount", true);
					StringFunctions.ReplaceIgnoreCase(ref line, "My.Computer.Info.OSPlatform", isCPlusPlus ? "System::Environment::OSVersion::Platform->ToString()" : "System.Environment.OSVersion.Platform.ToString()", true);
					StringFunctions.ReplaceIgnoreCase(ref line, "My.Computer.Info.OSVersion", isCPlusPlus ? "System::Environment::OSVersion::Version->ToString()" : "System.Environment.OSVersion.Version.ToString()", true);
					StringFunctions.ReplaceIgnoreCase(ref line, "My.Computer.Name", isCPlusPlus ? "System::Environment::MachineName" : "System.Environment.MachineName", true);
					StringFunctions.ReplaceIgnoreCase(ref line, "My.Computer.Ports.OpenSerialPort", isCPlusPlus ? "new System::IO::Ports::SerialPort" : "new System.IO.Ports.SerialPort", true);
					StringFunctions.ReplaceIgnoreCase(ref line, "My.Computer.Registry.", isCPlusPlus ? "Microsoft::Win32::Registry::" : "Microsoft.Win32.Registry.", true);
					StringFunctions.ReplaceIgnoreCase(ref line, "My.Computer.Screen", isCPlusPlus ? "System::Windows::Forms::Screen::PrimaryScreen" : "System.Windows.Forms.Screen.PrimaryScreen", true);
					StringFunctions.ReplaceIgnoreCase(ref line, "My.Computer.FileSystem.SpecialDirectories", "Microsoft.VisualBasic.FileIO.SpecialDirectories", true);
					StringFunctions.ReplaceIgnoreCase(ref line, "My.Computer.FileSystem.", "Microsoft.VisualBasic.FileIO.FileSystem.", true);
					// A line that begins with a PlaySystemSound call taking exactly one argument
					// becomes a Play call on System.Media.SystemSounds. The sound is named by the
					// argument's last identifier, and any text after the ')' is kept. With "Beep"
					// as the last identifier of "SystemSounds.Beep", the call becomes
					// "System.Media.SystemSounds.Beep.Play()".
					if (TextFunctions.StartsWithOrdinal(line.TrimStart(), "My.Computer.Audio.PlaySystemSound("))
					{
						int open = TextFunctions.IndexOfChar(line, '(');
						int close = BracketFunctions.FindClosing(line, open, BracketType.Round);
						if (close > -1)
						{
							string argument = BracketFunctions.Between(line, open, close).Trim();
							if (argument.Length > 0 && StringFunctions.SplitTopLevel(argument, ',', false).Length == 1)
							{
								string remainder;
								if (close == line.Length - 1)
									remainder = "";
								else
									remainder = line.Substring(close + 1);
								string soundName = IdentifierFunctions.LastIdentifier(argument);
								line = StringFunctions.LeadingWhitespace(line) + "System.Media.SystemSounds." + soundName + ".Play()" + remainder;
							}
						}
					}
					// Any My.Computer reference that survived the specific rewrites needs the
					// MyComputer helper class.
					if (StringFunctions.Find(line, "My.Computer.", 0) > -1)
						HelperClassTracker.Require(HelperClass.MyComputer);
				}

				if (StringFunctions.Find(line, "My.User.", 0) > -1)
				{
					StringFunctions.ReplaceIgnoreCase(ref line, "My.User.CurrentPrincipal", isCPlusPlus ? "System::Threading::Thread::CurrentPrincipal" : "System.Threading.Thread.CurrentPrincipal", true);
					StringFunctions.ReplaceIgnoreCase(ref line, "My.User.IsAuthenticated", isCPlusPlus ? "System::Threading::Thread::CurrentPrincipal->Identity->IsAuthenticated" : "System.Threading.Thread.CurrentPrincipal.Identity.IsAuthenticated", true);
					StringFunctions.ReplaceIgnoreCase(ref line, "My.User.IsInRole", isCPlusPlus ? "System::Threading::Thread::CurrentPrincipal->IsInRole" : "System.Threading.Thread.CurrentPrincipal.IsInRole", true);
					StringFunctions.ReplaceIgnoreCase(ref line, "My.User.Name", isCPlusPlus ? "System::Threading::Thread::CurrentPrincipal->Identity->Name" : "System.Threading.Thread.CurrentPrincipal.Identity.Name", true);
				}
				// These two rewrites run on any line containing "My.", not just on My.User lines.
				StringFunctions.ReplaceIgnoreCase(ref line, "My.Request", isCPlusPlus ? "System::Web::HttpContext::Current.Request" : "System.Web.HttpContext.Current.Request", true);
				StringFunctions.ReplaceIgnoreCase(ref line, "My.Response", isCPlusPlus ? "System::Web::HttpContext::Current.Response" : "System.Web.HttpContext.Current.Response", true);
				if (StringFunctions.FindWord(line, "My.Forms", 0) > -1)
					ConversionNotes.Add(NoteType.ReferenceToVBMyForms);
				if (StringFunctions.FindWord(line, "My.WebServices", 0) > -1)
					ConversionNotes.Add(NoteType.ReferenceToVBMyWebServices);
			}
		}
	}

	/// <summary>
	/// Handles a namespace statement for the My namespace, where the next code line decides. If
	/// that line declares Class Settings, "My" is renamed to Properties in both namespaceName and
	/// line. If it mentions MySettingsProperty and an "End Namespace" is found, the whole block
	/// goes to output as commented-out lines with ".@" turned into ".". Each source line becomes
	/// "ignore", index jumps to the "End Namespace" line and handled is set to true.
	/// </summary>
	internal static void ConvertMyNamespaceStatement(ref string line, ref string namespaceName, List<string> lines, ref int index, StringBuilder output, out bool handled)
	{
		handled = false;
		if (namespaceName == "My")
		{
			int next = LineFunctions.NextCodeLine(lines, index + 1);
			if (StringFunctions.Find(lines[next], "Class Settings", 0) > -1)
			{
				StringFunctions.ReplaceIgnoreCase(ref namespaceName, "My", "Properties", false);
				StringFunctions.ReplaceIgnoreCase(ref line, "My", "Properties", false);
				return;
			}
			int endIndex;
			if (StringFunctions.Find(lines[next], "MySettingsProperty", 0) > -1 && BlockFunctions.FindLine(lines, "End Namespace", SearchScope.Global, index, true, false, out endIndex, ""))
			{
				ConversionNotes.AppendTo(output, NoteType.BlockWasOnlyRequiredToSupportMySettings);
				for (int i = index; i <= endIndex; i++)
				{
					string current = lines[i].Replace(".@", ".");
					lines[i] = "ignore";
					output.Append(StringFunctions.NewLine + LineFunctions.CommentOut(current));
				}
				handled = true;
				index = endIndex;
				return;
			}
		}
		else if (StringFunctions.Find(namespaceName, "My.Resources", 0) > -1)
		{
			// A namespace name containing My.Resources has that part renamed to Properties, in the
			// name and in the line.
			StringFunctions.ReplaceIgnoreCase(ref namespaceName, "My.Resources", "Properties", false);
			StringFunctions.ReplaceIgnoreCase(ref line, "My.Resources", "Properties", false);
		}
	}

	/// <summary>
	/// When an "End Module" is found from index on, turns the module into comments. line becomes
	/// the text of the note just added, with one Indent removed when indent is set, and is then
	/// commented out. Every list line from index through endIndex is commented out with ".@" turned
	/// into ".", and the module tracking flags and name are cleared. Returns false and changes
	/// nothing when no "End Module" is found.
	/// </summary>
	internal static bool CommentOutMySettingsModule(ref string line, List<string> lines, int index, bool indent, ref bool inModule, ref bool isStaticClass, ref string moduleName)
	{
		int endIndex;
		if (BlockFunctions.FindLine(lines, "End Module", SearchScope.Global, index, true, false, out endIndex, ""))
		{
			ConversionNotes.Add(NoteType.BlockWasOnlyRequiredToSupportMySettings);
			line = ConversionNotes.LastNoteText;
			if (indent)
				StringFunctions.ReplaceIgnoreCase(ref line, CodeHelpers.Indent, "", false);
			line = LineFunctions.CommentOut(line);
			for (int i = index; i <= endIndex; i++)
			{
				string current = lines[i];
				current = current.Replace(".@", ".");
				current = LineFunctions.CommentOut(current);
				lines[i] = current;
			}
			inModule = false;
			isStaticClass = false;
			if (moduleName.Length > 0)
				moduleName = "";
			return true;
		}
		return false;
	}

	/// <summary>
	/// Empties the per-method collections and restarts label numbering at 0.
	/// </summary>
	internal static void ClearMethodState(ConversionState state)
	{
		state.CatchVariables.Clear();
		state.Labels.Clear();
		state.LabelCounter = 0;
		state.ForEachVariables.Clear();
		state.LoopVariables.Clear();
	}

	/// <summary>
	/// Tightens spacing around parentheses. Spaces next to commas at a parenthesis edge or between
	/// two commas are removed, then every " (" becomes "(". That rule also turns "x = (a)" into "x
	/// =(a)", so the "=(" rule afterwards puts the space back, giving "x = (a)". "Foo (1, )" ends
	/// as "Foo(1,)". Zero lower bounds are then stripped, even on lines without '('.
	/// </summary>
	internal static void NormalizeParenthesesSpacing(ref string line)
	{
		if (TextFunctions.IndexOfChar(line, '(') > -1)
		{
			if (TextFunctions.IndexOfChar(line, ',') > -1)
			{
				StringFunctions.ReplaceIgnoreCase(ref line, "(, ", "(,", true, true, true);
				StringFunctions.ReplaceIgnoreCase(ref line, "( ,", "(,", true, true, true);
				StringFunctions.ReplaceIgnoreCase(ref line, ", )", ",)", true, true, true);
				StringFunctions.ReplaceIgnoreCase(ref line, " ,)", ",)", true, true, true);
				StringFunctions.ReplaceIgnoreCase(ref line, ", ,", ",,", true, true, true);
			}
			StringFunctions.ReplaceIgnoreCase(ref line, " (", "(", true, true, true);
			StringFunctions.ReplaceIgnoreCase(ref line, "=(", "= (", true, true, true);
		}
		RemoveZeroLowerBounds(ref line);
	}

	/// <summary>
	/// Drops an explicit zero lower bound from array bounds: "a(0 To 5)" becomes "a(5)" and "a(0
	/// To(n))" becomes "a((n))". The "0I" forms are the same text with a literal suffix. The '0'
	/// check only skips lines that cannot match.
	/// </summary>
	internal static void RemoveZeroLowerBounds(ref string line)
	{
		if (TextFunctions.IndexOfChar(line, '0') > -1)
		{
			StringFunctions.ReplaceIgnoreCase(ref line, "0 To ", "", true);
			StringFunctions.ReplaceIgnoreCase(ref line, "0 To(", "(", true);
			StringFunctions.ReplaceIgnoreCase(ref line, "0I To ", "", true);
			StringFunctions.ReplaceIgnoreCase(ref line, "0I To(", "(", true);
		}
	}

	/// <summary>
	/// Turns VB doubled quotes into backslash-escaped quotes, scanning backwards from the end of
	/// the line. A pair is escaped when it lies inside a string literal, or when it forms a char
	/// literal written as an apostrophe, two quotes and an apostrophe. A literal holding a""b ends
	/// up holding a\"b. A match at index 0 ends the loop, which also keeps line[index - 1] in
	/// range.
	/// </summary>
	internal static void EscapeDoubledQuotes(ref string line)
	{
		int index = line.Length - 1;
		while ((index = TextFunctions.LastIndexOfString(line, "\"\"", index)) > 0)
		{
			bool isCharLiteral = index + 2 < line.Length && line[index - 1] == '\'' && line[index + 2] == '\'';
			if (isCharLiteral || StringFunctions.IsInsideStringLiteral(line, index))
				StringFunctions.ReplaceRange(ref line, index, 2, "\\\"");
		}
	}

	/// <summary>
	/// Gives a variable declared with a type-suffix character an explicit type. The name is the
	/// last word before '=', or of the whole line. When TryGetTypeFromSuffix recognises it,
	/// Keywords.As and the type are inserted before '=' (adding a leading space only when none is
	/// there) or appended at the end. The suffix stays on the name. equalsIndex, asIndex and
	/// typeIndex are then recomputed for the edited line, typeIndex being the first character of
	/// the type.
	/// </summary>
	internal static bool AddTypeFromSuffix(ref string line, ref string typeName, out int equalsIndex, ref int asIndex, ref int typeIndex)
	{
		equalsIndex = TextFunctions.IndexOfChar(line, '=');
		string name;
		if (equalsIndex > -1)
			name = StringFunctions.LastWord(line.Substring(0, equalsIndex));
		else
			name = StringFunctions.LastWord(line);

		string suffixType;
		if (StatementFunctions.TryGetTypeFromSuffix(name, out suffixType))
		{
			typeName = suffixType;
			if (equalsIndex > -1)
			{
				if (line[equalsIndex - 1] == ' ')
					line = line.Insert(equalsIndex, Keywords.As + " " + typeName + " ");
				else
					line = line.Insert(equalsIndex, " " + Keywords.As + " " + typeName + " ");
				equalsIndex = TextFunctions.IndexOfChar(line, '=');
			}
			else
			{
				line = line + " " + Keywords.As + " " + typeName;
			}
			asIndex = StringFunctions.Find(line, " " + Keywords.As + " ", 0);
			if (asIndex > 0)
				typeIndex = asIndex + 2 + Keywords.As.Length;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Sets typeName from the expression after the first '=', falling back to "Integer" when
	/// TypeFunctions.InferType returns nothing. Without '=', typeName is left as it was and
	/// equalsIndex is -1.
	/// </summary>
	internal static void InferTypeFromInitializer(ref string line, ref string typeName, out int equalsIndex)
	{
		equalsIndex = TextFunctions.IndexOfChar(line, '=');
		if (equalsIndex > -1)
		{
			string value = line.Substring(equalsIndex + 1).Trim();
			typeName = TypeFunctions.InferType(value, false);
			if (typeName.Length == 0)
				typeName = "Integer";
		}
	}

	/// <summary>
	/// Removes Keywords.Then at the end of a condition line. It may follow a space, or come
	/// directly after ')' as in "If (a)Then", where the ')' is kept.
	/// </summary>
	internal static void RemoveTrailingThen(ref string line)
	{
		if (StringFunctions.EndsWithIgnoreCase(line, " " + Keywords.Then))
		{
			StringFunctions.ReplaceIgnoreCase(ref line, " " + Keywords.Then, "", false);
			return;
		}
		if (StringFunctions.EndsWithIgnoreCase(line, ")" + Keywords.Then))
			StringFunctions.ReplaceIgnoreCase(ref line, ")" + Keywords.Then, ")", false);
	}

	/// <summary>
	/// Drops a comparison with True in any spacing, so "If done = True" reads "If done". The spaced
	/// forms run first so no stray space is left behind.
	/// </summary>
	internal static void RemoveEqualsTrue(ref string line)
	{
		if (TextFunctions.IndexOfChar(line, '=') == -1)
			return;
		StringFunctions.ReplaceIgnoreCase(ref line, " = True", "", true);
		StringFunctions.ReplaceIgnoreCase(ref line, "= True", "", true);
		StringFunctions.ReplaceIgnoreCase(ref line, " =True", "", true);
		StringFunctions.ReplaceIgnoreCase(ref line, "=True", "", true);
	}

	/// <summary>
	/// Rewrites "x &lt;&gt; True" as a negation; the unspaced form is normalised first so one
	/// search text covers both. For each occurrence the preceding operand is found, the comparison
	/// removed and "! " inserted at the operand's start: "If done &lt;&gt; True" becomes "If ! done
	/// ". An occurrence with no operand is left, and the search moves past it. The final TrimEnd
	/// drops the space that stood before the removed text.
	/// </summary>
	internal static void ConvertNotEqualsTrue(ref string line)
	{
		if (TextFunctions.IndexOfChar(line, '<') == -1)
			return;
		StringFunctions.ReplaceIgnoreCase(ref line, "<>True", "<> True", true);
		int index = -1;
		while ((index = StringFunctions.Find(line, "<> True", index + 1)) > -1)
		{
			string operand = IdentifierFunctions.PrecedingOperand(line.Substring(0, index));
			if (operand.Length > 0)
			{
				int operandIndex = TextFunctions.LastIndexOfString(line, operand, index);
				line = line.Remove(index, "<> True".Length);
				line = line.Insert(operandIndex, "! ");
			}
		}
		line = line.TrimEnd();
	}

	/// <summary>
	/// Applies the same rewrite as ConvertNotEqualsTrue to "= False": "If done = False" becomes "If
	/// ! done".
	/// </summary>
	internal static void ConvertEqualsFalse(ref string line)
	{
		if (TextFunctions.IndexOfChar(line, '=') == -1)
			return;
		StringFunctions.ReplaceIgnoreCase(ref line, "=False", "= False", true);
		int index = -1;
		while ((index = StringFunctions.Find(line, "= False", index + 1)) > -1)
		{
			string operand = IdentifierFunctions.PrecedingOperand(line.Substring(0, index));
			if (operand.Length > 0)
			{
				int operandIndex = TextFunctions.LastIndexOfString(line, operand, index);
				line = line.Remove(index, "= False".Length);
				line = line.Insert(operandIndex, "! ");
			}
		}
		line = line.TrimEnd();
	}

	/// <summary>
	/// Drops an "= Nothing" initializer or comparison in any spacing, so "Dim x As Object =
	/// Nothing" loses its last part.
	/// </summary>
	internal static void RemoveEqualsNothing(ref string line)
	{
		if (TextFunctions.IndexOfChar(line, '=') == -1)
			return;
		StringFunctions.ReplaceIgnoreCase(ref line, " = Nothing", "", true);
		StringFunctions.ReplaceIgnoreCase(ref line, "= Nothing", "", true);
		StringFunctions.ReplaceIgnoreCase(ref line, " =Nothing", "", true);
		StringFunctions.ReplaceIgnoreCase(ref line, "=Nothing", "", true);
	}

	/// <summary>
	/// Maps source keywords to the target's, running keywordReplacements first. Lower-case me,
	/// mybase and nothing are then handled with target-specific results: Java gets "super" for
	/// mybase, and C++ gets "nullptr" for nothing. Keywords.Overloads followed by a space is
	/// removed. On lines with '=', Keywords.New directly after '=' gets a space on each side.
	/// </summary>
	internal static void ConvertKeywords(ref string line)
	{
		foreach (string keyword in keywordReplacements.Keys)
		{
			StringFunctions.ReplaceWholeWord(ref line, keyword, keywordReplacements[keyword], true, false, true);
		}
		StringFunctions.ReplaceWholeWord(ref line, "me", "this", true);
		if (ConversionSettings.TargetLanguage == Language.JavaCode)
			StringFunctions.ReplaceWholeWord(ref line, "mybase", "super", true);
		else
			StringFunctions.ReplaceWholeWord(ref line, "mybase", "base", true);
		if (ConversionSettings.TargetLanguage == Language.CPlusCode)
			StringFunctions.ReplaceWholeWord(ref line, "nothing", "nullptr", true);
		else
			StringFunctions.ReplaceWholeWord(ref line, "nothing", "null", true);
		StringFunctions.ReplaceWholeWord(ref line, Keywords.Overloads + " ", "", false);
		if (TextFunctions.IndexOfChar(line, '=') > -1)
		{
			StringFunctions.ReplaceIgnoreCase(ref line, " =" + Keywords.New + " ", " = " + Keywords.New + " ", true, false, true);
			StringFunctions.ReplaceIgnoreCase(ref line, "=" + Keywords.New + " ", " = " + Keywords.New + " ", true, false, true);
		}
	}

	/// <summary>
	/// Reverses the keywordReplacements step of ConvertKeywords, sending each target value back to
	/// its source key; a line with "this" gets "Me". The lower-case and target-specific rewrites in
	/// ConvertKeywords are not reversed here.
	/// </summary>
	internal static void RestoreKeywords(ref string line)
	{
		foreach (KeyValuePair<string, string> replacement in keywordReplacements)
		{
			StringFunctions.ReplaceWholeWord(ref line, replacement.Value, replacement.Key, true, false, true);
		}
	}

	/// <summary>
	/// Casts every non-integer index in the bracket pair from openIndex to closeIndex to int
	/// through CastHelper. Indexes are split at top-level commas and rejoined with ", ". The line
	/// is rewritten only when at least one cast was added. closeIndex is then recomputed, because
	/// the text between the brackets changed length. An empty index list is left alone.
	/// </summary>
	internal static void CastArrayIndexes(ref string line, int openIndex, ref int closeIndex)
	{
		string indexes = BracketFunctions.Between(line, openIndex, closeIndex).Trim();
		if (indexes.Length == 0)
			return;

		bool changed = false;
		string result = "";
		foreach (string part in StringFunctions.SplitTopLevel(indexes, ',', false))
		{
			string index = part.Trim();
			if (result.Length > 0)
				result += ", ";
			if (TypeFunctions.IsIntegerExpression(index))
			{
				result += index;
			}
			else
			{
				bool castAdded;
				CastHelper.AddCast(ref index, "int", false, false, false, out castAdded);
				if (castAdded)
					changed = true;
				result += index;
			}
		}

		if (changed)
		{
			StringFunctions.ReplaceRange(ref line, openIndex + 1, closeIndex - openIndex - 1, result);
			closeIndex = BracketFunctions.FindClosing(line, openIndex, BracketType.Square);
		}
	}

	/// <summary>
	/// Maps a DataType to the matching Convert method, using the Convert name from QualifiedNames.
	/// Any other type returns an empty string.
	/// </summary>
	internal static string GetConversionMethod(DataType type)
	{
		string method;
		string convertClass = QualifiedNames.Get(KnownType.Convert);
		switch (type)
		{
			case DataType.Boolean:
				method = convertClass + ".ToBoolean";
				break;
			case DataType.String:
				method = convertClass + ".ToString";
				break;
			case DataType.Char:
				method = convertClass + ".ToChar";
				break;
			case DataType.Date:
				method = convertClass + ".ToDateTime";
				break;
			case DataType.Decimal:
				method = convertClass + ".ToDecimal";
				break;
			case DataType.Double:
				method = convertClass + ".ToDouble";
				break;
			case DataType.Float:
				method = convertClass + ".ToSingle";
				break;
			case DataType.Long:
				method = convertClass + ".ToInt64";
				break;
			case DataType.Int:
				method = convertClass + ".ToInt32";
				break;
			case DataType.Short:
				method = convertClass + ".ToInt16";
				break;
			case DataType.Byte:
				method = convertClass + ".ToByte";
				break;
			case DataType.SByte:
				method = convertClass + ".ToSByte";
				break;
			case DataType.UnsignedLong:
				method = convertClass + ".ToUInt64";
				break;
			case DataType.UnsignedInt:
				method = convertClass + ".ToUInt32";
				break;
			case DataType.UnsignedShort:
				method = convertClass + ".ToUInt16";
				break;
			default:
				method = "";
				break;
		}
		return method;
	}

	/// <summary>
	/// Maps a type name the same way, except that with UseHelperConversions the numeric kinds use
	/// the simulated helper class's functions, such as CInt for Int and CDbl for Double. Boolean,
	/// String, Char, Date and Decimal always use Convert, and an unknown kind returns an empty
	/// string.
	/// </summary>
	internal static string GetConversionMethod(string typeName)
	{
		string method;
		string convertClass = QualifiedNames.Get(KnownType.Convert);
		bool useHelper = ConversionOptions.UseHelperConversions;
		switch (TypeFunctions.GetTypeKind(typeName))
		{
			case DataType.Boolean:
				method = convertClass + ".ToBoolean";
				break;
			case DataType.String:
				method = convertClass + ".ToString";
				break;
			case DataType.Char:
				method = convertClass + ".ToChar";
				break;
			case DataType.Date:
				method = convertClass + ".ToDateTime";
				break;
			case DataType.Decimal:
				method = convertClass + ".ToDecimal";
				break;
			case DataType.Double:
				method = useHelper ? HelperClasses.SimulateClassName + ".CDbl" : convertClass + ".ToDouble";
				break;
			case DataType.Float:
				method = useHelper ? HelperClasses.SimulateClassName + ".CSng" : convertClass + ".ToSingle";
				break;
			case DataType.Long:
				method = useHelper ? HelperClasses.SimulateClassName + ".CLng" : convertClass + ".ToInt64";
				break;
			case DataType.Int:
				method = useHelper ? HelperClasses.SimulateClassName + ".CInt" : convertClass + ".ToInt32";
				break;
			case DataType.Short:
				method = useHelper ? HelperClasses.SimulateClassName + ".CShort" : convertClass + ".ToInt16";
				break;
			case DataType.Byte:
				method = useHelper ? HelperClasses.SimulateClassName + ".CByte" : convertClass + ".ToByte";
				break;
			case DataType.SByte:
				method = useHelper ? HelperClasses.SimulateClassName + ".CSByte" : convertClass + ".ToSByte";
				break;
			case DataType.UnsignedLong:
				method = useHelper ? HelperClasses.SimulateClassName + ".CULng" : convertClass + ".ToUInt64";
				break;
			case DataType.UnsignedInt:
				method = useHelper ? HelperClasses.SimulateClassName + ".CUInt" : convertClass + ".ToUInt32";
				break;
			case DataType.UnsignedShort:
				method = useHelper ? HelperClasses.SimulateClassName + ".CUShort" : convertClass + ".ToUInt16";
				break;
			default:
				method = "";
				break;
		}
		return method;
	}

	/// <summary>
	/// Maps a VB conversion function name to a Parse method spelled with VB type names; only
	/// DateTime is qualified. The string switch is case-sensitive. CStr, like any unknown name,
	/// returns an empty string.
	/// </summary>
	internal static string GetParseMethod(string vbFunction)
	{
		switch (vbFunction)
		{
			case "CBool":
				return "Boolean.Parse";
			case "CChar":
				return "Char.Parse";
			case "CDate":
				return QualifiedNames.Get(KnownType.DateTime) + ".Parse";
			case "CDec":
				return "Decimal.Parse";
			case "CDbl":
				return "Double.Parse";
			case "CSng":
				return "Single.Parse";
			case "CByte":
				return "Byte.Parse";
			case "CSByte":
				return "SByte.Parse";
			case "CInt":
				return "Integer.Parse";
			case "CLng":
				return "Long.Parse";
			case "CShort":
				return "Short.Parse";
			case "CUInt":
				return "UInteger.Parse";
			case "CULng":
				return "ULong.Parse";
			case "CUShort":
				return "UShort.Parse";
			default:
				return "";
		}
	}

	/// <summary>
	/// Maps a VB conversion function name to its Convert method. Unlike GetParseMethod, this covers
	/// CStr. Matching is case-sensitive, and unknown names give an empty string.
	/// </summary>
	internal static string GetConvertMethod(string vbFunction)
	{
		string convertClass = QualifiedNames.Get(KnownType.Convert);
		switch (vbFunction)
		{
			case "CBool":
				return convertClass + ".ToBoolean";
			case "CStr":
				return convertClass + ".ToString";
			case "CChar":
				return convertClass + ".ToChar";
			case "CDate":
				return convertClass + ".ToDateTime";
			case "CDec":
				return convertClass + ".ToDecimal";
			case "CDbl":
				return convertClass + ".ToDouble";
			case "CSng":
				return convertClass + ".ToSingle";
			case "CByte":
				return convertClass + ".ToByte";
			case "CSByte":
				return convertClass + ".ToSByte";
			case "CInt":
				return convertClass + ".ToInt32";
			case "CLng":
				return convertClass + ".ToInt64";
			case "CShort":
				return convertClass + ".ToInt16";
			case "CUInt":
				return convertClass + ".ToUInt32";
			case "CULng":
				return convertClass + ".ToUInt64";
			case "CUShort":
				return convertClass + ".ToUInt16";
			default:
				return "";
		}
	}

	/// <summary>
	/// Gives the cast for an integral Convert method name. Java has no unsigned primitive types and
	/// its byte is signed, so for Java the unsigned methods map to the signed cast of the same size
	/// and ToSByte maps to "(byte)". Non-integral names return an empty string.
	/// </summary>
	internal static string GetCastForConvertMethod(string methodName)
	{
		switch (methodName)
		{
			case "ToByte":
				return "(byte)";
			case "ToInt32":
				return "(int)";
			case "ToInt64":
				return "(long)";
			case "ToSByte":
				return ConversionSettings.TargetLanguage == Language.JavaCode ? "(byte)" : "(sbyte)";
			case "ToInt16":
				return "(short)";
			case "ToUInt32":
				return ConversionSettings.TargetLanguage == Language.JavaCode ? "(int)" : "(uint)";
			case "ToUInt64":
				return ConversionSettings.TargetLanguage == Language.JavaCode ? "(long)" : "(ulong)";
			case "ToUInt16":
				return ConversionSettings.TargetLanguage == Language.JavaCode ? "(short)" : "(ushort)";
			default:
				return "";
		}
	}

	/// <summary>
	/// Supplies the object of a With block to member accesses that start with a dot. withObject is
	/// inserted before a dot when the character just before it is a space, an opening bracket, a
	/// comma or an operator; dots after identifiers or ')' are left. Dots followed by a digit are
	/// skipped as numbers. With withObject "obj", ".Name = .First &amp; x.y" becomes "obj.Name =
	/// obj.First &amp; x.y".
	/// </summary>
	internal static void QualifyLeadingDots(ref string line, string withObject)
	{
		bool addedSpace = false;
		// The search only accepts dots after index 0. A temporary space moves a leading dot to
		// index 1 and is removed again at the end.
		if (TextFunctions.StartsWithChar(line, '.'))
		{
			line = " " + line;
			addedSpace = true;
		}

		int index = -1;
		while ((index = StringFunctions.Find(line, '.', index + 1)) > 0)
		{
			if (index + 1 >= line.Length || !char.IsDigit(line[index + 1]))
			{
				bool skipped = false;
				// A dot inside the braces of a nested "With { ... }" initializer belongs to that
				// initializer, so the whole brace group is jumped over.
				if (BracketFunctions.IsInside(line, index, BracketType.Curly))
				{
					int open = BracketFunctions.FindEnclosingOpening(line, index, BracketType.Curly);
					if (open > -1 && StringFunctions.EndsWithIgnoreCase(line.Substring(0, open).TrimEnd(), Keywords.With))
					{
						int close = BracketFunctions.FindClosing(line, open, BracketType.Curly);
						if (close > -1)
						{
							skipped = true;
							index = close;
						}
					}
				}
				if (!skipped)
				{
					switch (line[index - 1])
					{
						case ' ':
						case '!':
						case '&':
						case '(':
						case '*':
						case '+':
						case ',':
						case '-':
						case '/':
						case '<':
						case '=':
						case '>':
						case '[':
						case '^':
						case '{':
						case '|':
						case '~':
							line = line.Insert(index, withObject);
							// Advancing by the inserted length keeps the search from finding the
							// same dot again.
							index += withObject.Length;
							break;
					}
				}
			}
		}

		// A '["' access not preceded by an identifier character, a digit or '_' also gets
		// withObject in front of it.
		if (TextFunctions.IndexOfChar(line, '[') > -1)
		{
			int bracketIndex = -1;
			while ((bracketIndex = StringFunctions.Find(line, "[\"", bracketIndex + 1)) > -1)
			{
				char previous = StringFunctions.PreviousNonSpaceChar(line, bracketIndex - 1);
				if (!IdentifierFunctions.IsLetter(previous) && !char.IsDigit(previous) && previous != '_')
				{
					line = line.Insert(bracketIndex, withObject);
					bracketIndex += withObject.Length;
				}
			}
		}

		if (addedSpace)
			line = line.Substring(1);
	}

	/// <summary>
	/// Converts the round-bracket group starting at openIndex, and each group that follows it
	/// directly, to square brackets: "a(1)(2)" becomes "a[1][2]". Nothing happens when openIndex is
	/// -1 or the first group has no closing ')'. Each replacement swaps one character for one, so
	/// the saved indexes stay valid.
	/// </summary>
	internal static void ConvertParenthesesToBrackets(ref string line, int openIndex)
	{
		if (openIndex == -1)
			return;
		int close = BracketFunctions.FindClosing(line, openIndex, BracketType.Round);
		if (close == -1)
			return;
		StringFunctions.ReplaceRange(ref line, openIndex, 1, "[");
		StringFunctions.ReplaceRange(ref line, close, 1, "]");
		while (line.Length > close + 1 && StringFunctions.NextNonSpaceChar(line, close + 1) == '(')
		{
			int open = TextFunctions.IndexOfChar(line, '(', close + 1);
			close = BracketFunctions.FindClosing(line, open, BracketType.Round);
			StringFunctions.ReplaceRange(ref line, open, 1, "[");
			StringFunctions.ReplaceRange(ref line, close, 1, "]");
		}
	}

	/// <summary>
	/// Works like the other overload but converts at most count groups; a count of 1 or less
	/// converts only the first.
	/// </summary>
	internal static void ConvertParenthesesToBrackets(ref string line, int openIndex, int count)
	{
		if (openIndex == -1)
			return;
		int close = BracketFunctions.FindClosing(line, openIndex, BracketType.Round);
		StringFunctions.ReplaceRange(ref line, openIndex, 1, "[");
		StringFunctions.ReplaceRange(ref line, close, 1, "]");
		int converted = 1;
		if (count > 1)
		{
			do
			{
				if (line.Length <= close + 1 || StringFunctions.NextNonSpaceChar(line, close + 1) != '(')
					break;
				int open = TextFunctions.IndexOfChar(line, '(', close + 1);
				close = BracketFunctions.FindClosing(line, open, BracketType.Round);
				StringFunctions.ReplaceRange(ref line, open, 1, "[");
				StringFunctions.ReplaceRange(ref line, close, 1, "]");
				converted++;
			} while (converted != count);
		}
	}

	/// <summary>
	/// Decides whether name at index is used without an argument list and adds "()" after it.
	/// needsParentheses reports the decision even when nothing is inserted. A name at the end of
	/// the line, or whose "&lt;...&gt;" or "(Of ...)" list closes at the end of the line, gets "()"
	/// appended; that append happens whatever insertWithinLine is. Insertions elsewhere in the line
	/// need insertWithinLine.
	/// </summary>
	internal static void AddEmptyParentheses(ref string line, out bool needsParentheses, string name, int index, bool checkArguments, bool insertWithinLine)
	{
		needsParentheses = false;
		int insertAt = -1;
		int end = index + name.Length;
		if (end == line.Length)
		{
			needsParentheses = true;
			insertAt = line.Length;
		}
		else
		{
			char next = StringFunctions.NextNonSpaceChar(line, end);
			char following = '\0';
			int followingIndex = -1;
			// After a type-argument list, the character that follows it decides, just as the
			// character after the name does otherwise. An unclosed '<' puts "()" right after the
			// name when insertWithinLine is set, and otherwise ends the method.
			if (next == '<')
			{
				int angleOpen = TextFunctions.IndexOfChar(line, '<', end);
				int angleClose = BracketFunctions.FindClosingAngle(line, angleOpen);
				if (angleClose == -1)
				{
					if (insertWithinLine)
					{
						needsParentheses = true;
						insertAt = end;
					}
					else
					{
						return;
					}
				}
				else if (angleClose == line.Length - 1)
				{
					needsParentheses = true;
					insertAt = line.Length;
				}
				else
				{
					following = StringFunctions.NextNonSpaceChar(line, angleClose + 1);
					followingIndex = TextFunctions.IndexOfChar(line, following, angleClose + 1);
				}
			}
			else if (next == '(')
			{
				if (StringFunctions.StartsWithIgnoreCase(line.Substring(end).TrimStart(), "(Of "))
				{
					int ofOpen = TextFunctions.IndexOfChar(line, '(', end);
					int ofClose = BracketFunctions.FindClosing(line, ofOpen, BracketType.Round);
					if (ofClose == -1)
						return;
					if (ofClose == line.Length - 1)
					{
						needsParentheses = true;
						insertAt = line.Length;
					}
					else
					{
						following = StringFunctions.NextNonSpaceChar(line, ofClose + 1);
						followingIndex = TextFunctions.IndexOfChar(line, following, ofClose + 1);
					}
				}
				else
				{
					following = next;
					followingIndex = TextFunctions.IndexOfChar(line, next, end);
				}
			}
			else
			{
				// Any character other than '<' or '(' directly after the name means there is no
				// argument list, so "()" goes right after the name.
				needsParentheses = true;
				insertAt = end;
			}

			// An existing '(' is treated as indexing the result only when checkArguments is set
			// and its first argument is integral or a string. With insertWithinLine, "x =
			// obj.Items(0)" becomes "x = obj.Items()(0)". A call already written with "()" is left
			// alone.
			if (following == '(')
			{
				if (checkArguments && followingIndex + 1 < line.Length && StringFunctions.NextNonSpaceChar(line, followingIndex + 1) != ')')
				{
					string arguments = BracketFunctions.Between(line, followingIndex, BracketType.Round).Trim();
					if (arguments.Length > 0)
					{
						string[] argumentList = StringFunctions.SplitTopLevel(arguments, ',', false);
						DataType firstType = TypeFunctions.GetExpressionTypeKind(argumentList[0].Trim());
						if (TypeFunctions.IsIntegral(firstType) || firstType == DataType.String)
						{
							needsParentheses = true;
							insertAt = followingIndex;
						}
					}
					else
					{
						return;
					}
				}
			}
			else if (!needsParentheses)
			{
				// A character other than '(' after a type-argument list puts "()" in front of that
				// character.
				needsParentheses = true;
				insertAt = followingIndex;
			}
		}

		if (needsParentheses)
		{
			if (insertAt == line.Length)
			{
				line = line + "()";
				return;
			}
			if (insertWithinLine)
				line = line.Insert(insertAt, "()");
		}
	}

	/// <summary>
	/// Handles VB assignments to the function's own name. For property names, lines containing
	/// Keywords.Function or Keywords.AddressOf are left alone. On a line with '=', if no non-empty
	/// line follows, the name is simply replaced by returnVariable. If the name follows
	/// Keywords.New, the line is kept. Before the end of the method or Keywords.EndGet, the
	/// assignment becomes a return. Before an exit or "Return name", it also becomes a return and
	/// that next line is marked "ignore".
	/// </summary>
	internal static void ReplaceFunctionNameAssignments(List<string> lines, ref string line, int index, string functionName, string returnVariable, bool hasOpenBlocks)
	{
		if (MemberNames.IsProperty(functionName))
		{
			if (StringFunctions.FindWord(line, Keywords.Function, 0) > -1 || StringFunctions.FindWord(line, Keywords.AddressOf, 0, false, true) > -1)
				return;
		}

		int nameIndex = StringFunctions.FindWord(line, functionName, 0);
		if (nameIndex > -1)
		{
			if (TextFunctions.IndexOfChar(line, '=') > -1)
			{
				int next = LineFunctions.NextNonEmptyLine(lines, index + 1);
				if (next == -1)
				{
					StringFunctions.ReplaceWholeWord(ref line, functionName, returnVariable, true);
					return;
				}
				if (nameIndex > 0 && StringFunctions.EqualsIgnoreCase(IdentifierFunctions.LastIdentifier(line.Substring(0, nameIndex)), Keywords.New))
					return;

				string nextLine = lines[next].Trim();
				if (BlockFunctions.IsEndOfMethod(nextLine, hasOpenBlocks) || StringFunctions.StartsWithIgnoreCase(nextLine, Keywords.EndGet))
				{
					ConvertToReturn(ref line, functionName);
				}
				else if (StringFunctions.StartsWithIgnoreCase(nextLine, Keywords.ExitFunction) || StringFunctions.StartsWithIgnoreCase(nextLine, Keywords.ExitProperty) || StringFunctions.StartsWithIgnoreCase(nextLine, Keywords.Return + " " + functionName))
				{
					if (ConvertToReturn(ref line, functionName))
						lines[next] = "ignore";
				}
			}

			// Remaining whole-word uses are renamed to returnVariable. "returnVariable(" is then
			// turned back into "name(", except on ReDim and ReDim Preserve lines. With
			// returnVariable "result", "Sum = Sum + Sum(x)" becomes "result = result + Sum(x)".
			if (returnVariable.Length > 0)
			{
				StringFunctions.ReplaceWholeWord(ref line, functionName, returnVariable, true);
				if (TextFunctions.IndexOfChar(line, '(') > -1)
				{
					string prefix = line.Substring(0, nameIndex).Trim();
					if (!StringFunctions.EqualsIgnoreCase(prefix, "ReDim") && !StringFunctions.EqualsIgnoreCase(prefix, "ReDim Preserve"))
						StringFunctions.ReplaceIgnoreCase(ref line, returnVariable + "(", functionName + "(", true);
				}
			}
		}
	}

	/// <summary>
	/// Turns "name = value" into Keywords.Return followed by value. NormalizeAssignment first evens
	/// out the spacing so the fixed "name = " text can match. Returns false, keeping the normalised
	/// line, when the trimmed line does not begin with that text.
	/// </summary>
	private static bool ConvertToReturn(ref string line, string functionName)
	{
		if (TextFunctions.IndexOfChar(line, '=') > -1)
		{
			LineFunctions.NormalizeAssignment(ref line, functionName);
			if (TextFunctions.StartsWithOrdinal(line.TrimStart(), functionName + " ="))
			{
				line = line.Replace(functionName + " = ", Keywords.Return + " ");
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Removes an empty argument list written right after name, along with any spaces before or
	/// inside it: "obj.Count ()" becomes "obj.Count". An argument list with content is kept.
	/// </summary>
	internal static void RemoveEmptyParentheses(ref string line, string name, int index)
	{
		int end = index + name.Length;
		if (end < line.Length && StringFunctions.NextNonSpaceChar(line, end) == '(')
		{
			int open = TextFunctions.IndexOfChar(line, '(', end);
			if (StringFunctions.NextNonSpaceChar(line, open + 1) == ')')
			{
				int close = TextFunctions.IndexOfChar(line, ')', open + 1);
				line = line.Remove(end, 1 + close - end);
			}
		}
	}

	/// <summary>
	/// Works like the overload above and also reports in removedAt the position where the list
	/// started; removedAt is untouched when nothing is removed.
	/// </summary>
	internal static void RemoveEmptyParentheses(ref string line, string name, int index, ref int removedAt)
	{
		int end = index + name.Length;
		if (end < line.Length && StringFunctions.NextNonSpaceChar(line, end) == '(')
		{
			int open = TextFunctions.IndexOfChar(line, '(', end);
			if (StringFunctions.NextNonSpaceChar(line, open + 1) == ')')
			{
				int close = TextFunctions.IndexOfChar(line, ')', open + 1);
				line = line.Remove(end, 1 + close - end);
				removedAt = end;
			}
		}
	}

	/// <summary>
	/// Builds a Keywords.Dim declaration for a new temp variable holding value. A
	/// DefaultValueMarker value becomes a New expression for class types or "0" for numeric types,
	/// and otherwise stays the marker. One pair of parentheses around the whole value is dropped:
	/// "(a + b)" becomes "a + b", but "(a) + (b)" is kept because its first ')' is not the last
	/// character.
	/// </summary>
	internal static void CreateTempVariable(string line, string typeName, string genericArguments, string dimensions, string value, bool isArrayElement, out string declaration, out string tempName)
	{
		if (value == Keywords.DefaultValueMarker)
		{
			if (TypeCatalog.IsClassType(typeName))
				value = Keywords.New + " " + typeName + genericArguments + dimensions + "()";
			else if (ConversionSettings.IsNumericType(typeName))
				value = "0";
		}
		tempName = CodeHelpers.NewTempName;
		if (TextFunctions.StartsWithChar(value, '(') && TextFunctions.EndsWithChar(value, ')') && BracketFunctions.FindClosing(value, 0, BracketType.Round) == value.Length - 1)
			value = value.Substring(1, value.Length - 2);

		// An array element gets dimensions on the name and the element type from WithoutArrayRank.
		// With generic arguments or dimensions, the type is left out entirely. In the final case
		// both are empty, so the declaration is just Dim, temp, As, typeName and value.
		if (isArrayElement)
		{
			declaration = Keywords.Dim + " " + tempName + dimensions + " " + Keywords.As + " " + TypeFunctions.WithoutArrayRank(typeName, 0) + genericArguments + " = " + value;
			return;
		}
		if (genericArguments.Length > 0 || dimensions.Length > 0)
		{
			declaration = Keywords.Dim + " " + tempName + " = " + value;
			return;
		}
		declaration = Keywords.Dim + " " + tempName + dimensions + " " + Keywords.As + " " + typeName + genericArguments + " = " + value;
	}

	/// <summary>
	/// Works like CreateTempVariable without a value, giving just the typed declaration and the new
	/// temp name.
	/// </summary>
	internal static void CreateTempDeclaration(string line, string typeName, string genericArguments, string dimensions, out string declaration, out string tempName)
	{
		tempName = CodeHelpers.NewTempName;
		declaration = Keywords.Dim + " " + tempName + dimensions + " " + Keywords.As + " " + typeName + genericArguments;
	}

	/// <summary>
	/// Converts calls to the library conversion functions, and accesses to the conversion
	/// properties in TypeFunctions, through MemberConversions.ConvertCall. Nothing is done under
	/// Option Strict. Calls are searched for only on lines with '(', and properties only on lines
	/// with '.'. A property is converted only when it is accessed through a dot.
	/// </summary>
	internal static void ConvertLibraryCalls(ref string line)
	{
		if (OptionStrict)
			return;

		if (TextFunctions.IndexOfChar(line, '(') > -1)
		{
			foreach (LibraryFunction function in TypeFunctions.ConversionFunctions)
			{
				int index = -1;
				while ((index = StringFunctions.Find(line, function.Name + "(", index + 1)) > -1)
				{
					// For a dotted function name, index moves to the start of its last part, so
					// the qualifier test below looks at the dot before it.
					if (TextFunctions.IndexOfChar(function.Name, '.') > -1)
					{
						string lastPart = IdentifierFunctions.LastIdentifier(function.Name);
						index = 1 + TextFunctions.IndexOfString(line, "." + lastPart, index);
					}

					string separator;
					int qualifierEnd;
					string qualifier;
					// A call after a dot is converted together with the expression before the dot.
					// Functions marked QualifiedOnly are skipped when written without one.
					if (IdentifierFunctions.IsPrecededByDot(line, index))
					{
						separator = ".";
						qualifierEnd = index - 1;
						qualifier = LineFunctions.ExpressionBefore(line, qualifierEnd, ExpressionOptions.None);
					}
					else
					{
						if (function.QualifiedOnly)
							continue;
						separator = "";
						qualifierEnd = -1;
						qualifier = "";
					}

					int open = TextFunctions.IndexOfChar(line, '(', index);
					int close = BracketFunctions.FindClosing(line, open, BracketType.Round);
					// call is the text from the qualifier through the closing ')'. start and end
					// bound it in the line and are passed by ref to ConvertCall.
					string call = qualifier + separator + line.Substring(index, 1 + close - index);
					int start;
					if (qualifierEnd > -1)
						start = TextFunctions.LastIndexOfString(line, qualifier, qualifierEnd);
					else
						start = index;
					int end = close + 1;
					MemberConversions.ConvertCall(ref line, call, ref start, ref end);
					// The search resumes at the next copy of the original call text after start.
					// If the conversion rewrote it and no copy remains, this function is done with
					// the line.
					index = StringFunctions.Find(line, call, start + 1);
					if (index == -1)
						break;
				}
			}
		}

		if (TextFunctions.IndexOfChar(line, '.') == -1)
			return;

		foreach (string property in TypeFunctions.ConversionProperties)
		{
			int index = -1;
			while ((index = StringFunctions.Find(line, property, index + 1)) > -1)
			{
				if (IdentifierFunctions.IsPrecededByDot(line, index))
				{
					int qualifierEnd = index - 1;
					string qualifier = LineFunctions.ExpressionBefore(line, qualifierEnd, ExpressionOptions.None);
					int start = TextFunctions.LastIndexOfString(line, qualifier, qualifierEnd);
					int end = index + property.Length;
					string access = qualifier + "." + property;
					MemberConversions.ConvertCall(ref line, access, ref start, ref end);
					index = StringFunctions.Find(line, access, start + 1);
					if (index == -1)
						break;
				}
			}
		}
	}

	/// <summary>
	/// Routes a line inside a property. In a setter, every line but Keywords.EndSet is de-indented
	/// by SetterIndent - BaseIndent and moved into the method's setter lines (Java also gets the
	/// Java line prefix), and the line becomes "ignore". In a getter, lines are only de-indented
	/// the same way. Elsewhere, lines that are not attributes, not inside an accessor and not
	/// Keywords.EndProperty are dropped as "ignore".
	/// </summary>
	internal static void HandleAccessorLine(ref string line, ConversionState state, out bool ignored)
	{
		ignored = false;
		if (state.Method.IsSetter && !StringFunctions.StartsWithIgnoreCase(line.TrimStart(), Keywords.EndSet))
		{
			if (ConversionSettings.TargetLanguage == Language.JavaCode)
				line = StringFunctions.JavaLinePrefix + line.TrimStart();
			if (state.Method.SetterIndent > state.Method.BaseIndent)
			{
				// The excess is removed only when the line is indented by more than it, and the
				// new indent is built from spaces. Example: SetterIndent 8, BaseIndent 4 and a
				// line indented by 12 leave 8 spaces.
				int currentIndent = line.Length - line.TrimStart().Length;
				int excess = state.Method.SetterIndent - state.Method.BaseIndent;
				if (currentIndent > excess)
				{
					int newIndent = currentIndent - excess;
					line = new string(' ', newIndent) + line.TrimStart();
				}
			}
			state.Method.AddSetterLine(line);
			line = "ignore";
			ignored = true;
			return;
		}

		if (state.Method.IsGetter && !StringFunctions.EqualsIgnoreCase(line.Trim(), Keywords.EndGet))
		{
			if (state.Method.GetterIndent > state.Method.BaseIndent)
			{
				int currentIndent = line.Length - line.TrimStart().Length;
				int excess = state.Method.GetterIndent - state.Method.BaseIndent;
				if (currentIndent > excess)
				{
					int newIndent = currentIndent - excess;
					line = new string(' ', newIndent) + line.TrimStart();
					return;
				}
			}
		}
		else if (!state.Method.IsSetter && !StatementFunctions.IsAttributeLine(line.Trim()) && !state.Method.InAccessor && !StringFunctions.EqualsIgnoreCase(line.Trim(), Keywords.EndProperty))
		{
			line = "ignore";
			ignored = true;
		}
	}

	/// <summary>
	/// Consumes VB Option statements. Strict and Infer set the file-level flags: only a trimmed
	/// line equal to "OPTION STRICT ON" or "OPTION INFER ON", ignoring case, counts as on, so Off
	/// or extra inner spacing sets false. Option Explicit is dropped. Option Compare sets
	/// compareMethod only when "TEXT" is found. Handled lines become "ignore"; any other non-blank
	/// line not starting with '#' or "OPTION" sets hasCode.
	/// </summary>
	internal static void ProcessOptionStatement(ref string line, ref bool hasCode, ref string compareMethod, out bool handled)
	{
		handled = false;
		if (StringFunctions.StartsWithIgnoreCase(line.TrimStart(), "OPTION"))
		{
			if (StringFunctions.StartsWithIgnoreCase(line.TrimStart(), "OPTION STRICT"))
			{
				if (StringFunctions.EqualsIgnoreCase(line.Trim(), "OPTION STRICT ON"))
					optionStrict = true;
				else
					optionStrict = false;
				line = "ignore";
				handled = true;
				return;
			}
			if (StringFunctions.StartsWithIgnoreCase(line.TrimStart(), "OPTION INFER"))
			{
				if (StringFunctions.EqualsIgnoreCase(line.Trim(), "OPTION INFER ON"))
					optionInfer = true;
				else
					optionInfer = false;
				line = "ignore";
				handled = true;
				return;
			}
			if (StringFunctions.StartsWithIgnoreCase(line.TrimStart(), "OPTION EXPLICIT"))
			{
				line = "ignore";
				handled = true;
				return;
			}
			if (StringFunctions.StartsWithIgnoreCase(line.TrimStart(), "OPTION COMPARE"))
			{
				if (StringFunctions.Find(line, "TEXT", 0) > -1)
					compareMethod = "Microsoft.VisualBasic.CompareMethod.Text";
				line = "ignore";
				handled = true;
				return;
			}
		}
		else if (line.Trim().Length > 0 && !TextFunctions.StartsWithChar(line.TrimStart(), '#'))
		{
			hasCode = true;
		}
	}

	/// <summary>
	/// Closes the body of a loop of the given kind; a loop of another kind adds nothing. Pending
	/// text is emitted as is when it starts with a newline, and otherwise on a new line one tab
	/// deeper than line. When needed, a continue label follows, such as "ContinueLabel3:" for
	/// ContinueLabelNumber 3.
	/// </summary>
	internal static void AppendLoopEndText(string line, StringBuilder output, LoopKind kind, LoopInfo loop)
	{
		if (loop.Kind == kind)
		{
			if (loop.PendingText != null && loop.PendingText.Length > 0)
			{
				if (TextFunctions.StartsWithOrdinal(loop.PendingText, StringFunctions.NewLine))
					output.Append(loop.PendingText);
				else
					output.Append(StringFunctions.NewLine + StringFunctions.LeadingWhitespace(line) + "\t" + loop.PendingText);
			}
			if (loop.NeedsContinueLabel)
				output.Append(StringFunctions.NewLine + StringFunctions.LeadingWhitespace(line) + "\tContinueLabel" + loop.ContinueLabelNumber.ToString() + ":");
		}
	}

	/// <summary>
	/// Writes the exit label of the innermost loop, the last one in loops, at line's own
	/// indentation when its kind matches and it needs one, for example "ExitLabel2:". loops must
	/// not be empty.
	/// </summary>
	internal static void AppendExitLabel(string line, StringBuilder output, LoopKind kind, List<LoopInfo> loops)
	{
		LoopInfo innermost = loops[loops.Count - 1];
		if (innermost.Kind == kind && innermost.NeedsExitLabel)
			output.Append(StringFunctions.NewLine + StringFunctions.LeadingWhitespace(line) + "ExitLabel" + innermost.ExitLabelNumber.ToString() + ":");
	}

	/// <summary>
	/// When line is itself a lone '}', the new brace goes one Indent deeper than it; otherwise it
	/// goes at line's indentation.
	/// </summary>
	internal static void AppendClosingBrace(string line, StringBuilder output)
	{
		if (line.Trim() == "}")
		{
			output.Append(StringFunctions.NewLine + StringFunctions.LeadingWhitespace(line) + CodeHelpers.Indent + "}");
			return;
		}
		output.Append(StringFunctions.NewLine + StringFunctions.LeadingWhitespace(line) + "}");
	}

	/// <summary>
	/// Appends "break;" at the indentation of the line before index. It is skipped when the
	/// previous non-empty line begins, ignoring case, with break, return, continue, throw or goto,
	/// and when there is no previous line.
	/// </summary>
	internal static void AppendBreak(StringBuilder output, List<string> lines, int index)
	{
		int previous = LineFunctions.PreviousNonEmptyLine(lines, index - 1);
		if (previous > -1 && !StringFunctions.StartsWithIgnoreCase(lines[previous].Trim(), Keywords.Break) && !StringFunctions.StartsWithIgnoreCase(lines[previous].Trim(), Keywords.Return) && !StringFunctions.StartsWithIgnoreCase(lines[previous].Trim(), Keywords.Continue) && !StringFunctions.StartsWithIgnoreCase(lines[previous].Trim(), Keywords.Throw) && !StringFunctions.StartsWithIgnoreCase(lines[previous].Trim(), "goto"))
			output.Append(StringFunctions.NewLine + StringFunctions.IndentationOfLine(lines, index - 1) + Keywords.Break + ";");
	}

	/// <summary>
	/// Keeps the conversion state consistent across #if branches. At #if, a copy of the state is
	/// pushed when code follows, otherwise null, so every #if pushes exactly one entry for #endif
	/// to pop. Each #else or #elif restores a fresh copy of that snapshot, so every branch starts
	/// from the state at #if. After #endif the state is whatever the last branch left. Matching is
	/// an ordinal prefix test on line.
	/// </summary>
	internal static void TrackConditionalDirectives(string line, List<string> lines, int index, Stack<ConversionState> savedStates, ref ConversionState state)
	{
		if (TextFunctions.StartsWithOrdinal(line, "#if"))
		{
			if (LineFunctions.ContainsCode(lines, index + 1))
			{
				savedStates.Push(state.Copy);
				return;
			}
			savedStates.Push(null);
			return;
		}
		if (TextFunctions.StartsWithOrdinal(line, "#else") || TextFunctions.StartsWithOrdinal(line, "#elif"))
		{
			if (savedStates.Count > 0 && savedStates.Peek() != null)
			{
				state = savedStates.Peek().Copy;
				return;
			}
		}
		else if (TextFunctions.StartsWithOrdinal(line, "#endif") && savedStates.Count > 0)
		{
			savedStates.Pop();
		}
	}

	/// <summary>
	/// Returns the index just past name, its type arguments and any argument list directly after
	/// it, and passes back the type-argument text. nameOnly, or a name with nothing after it,
	/// returns the end of the name. In "x = Foo(Of T)(1)" with Foo at 4, genericArguments becomes
	/// "(Of T)" and 16, the line length, is returned. An unclosed "(Of" or '&lt;' returns the end
	/// of the name.
	/// </summary>
	internal static int GetNameEnd(string line, string name, int index, bool nameOnly, out string genericArguments)
	{
		genericArguments = "";
		if (nameOnly)
			return index + name.Length;

		int end = index + name.Length;
		if (end < line.Length)
		{
			char next = StringFunctions.NextNonSpaceChar(line, end);
			if (next == '(')
			{
				int open = TextFunctions.IndexOfChar(line, '(', end);
				if (StringFunctions.StartsWithIgnoreCase(line.Substring(open), "(Of ", false, true))
				{
					int ofClose = BracketFunctions.FindClosing(line, open, BracketType.Round);
					if (ofClose == -1)
						return end;
					genericArguments = line.Substring(open, 1 + ofClose - open);
					if (ofClose + 1 < line.Length && StringFunctions.NextNonSpaceChar(line, ofClose + 1) == '(')
						open = TextFunctions.IndexOfChar(line, '(', ofClose + 1);
					else
						return ofClose + 1;
				}
				return 1 + BracketFunctions.FindClosing(line, open, BracketType.Round);
			}
			if (next == '<')
			{
				int angleOpen = TextFunctions.IndexOfChar(line, '<', end);
				int angleClose = BracketFunctions.FindClosingAngle(line, angleOpen);
				if (angleClose == -1)
					return end;
				genericArguments = line.Substring(angleOpen, 1 + angleClose - angleOpen);
				int argumentsOpen;
				if (angleClose + 1 < line.Length && StringFunctions.NextNonSpaceChar(line, angleClose + 1) == '(')
					argumentsOpen = TextFunctions.IndexOfChar(line, '(', angleClose + 1);
				else
					return angleClose + 1;
				return 1 + BracketFunctions.FindClosing(line, argumentsOpen, BracketType.Round);
			}
			return end;
		}
		return end;
	}

	/// <summary>
	/// Removes an empty "{}" initializer, containing only braces and spaces, that follows array
	/// bounds, searching from start. It is kept when it sits inside parentheses opened before it,
	/// or after '=', ',', '(' or '['. Empty or comma-only bounds before it are filled with one zero
	/// per dimension: "x = new int[] {}" becomes "x = new int[0]". One space before the braces is
	/// removed with them.
	/// </summary>
	internal static void RemoveEmptyArrayInitializer(ref string line, int start)
	{
		int braceIndex = StringFunctions.Find(line, '{', start);
		if (braceIndex == -1)
			return;

		int parenIndex = TextFunctions.IndexOfChar(line, '(', start);
		if (parenIndex > -1 && parenIndex < braceIndex)
		{
			int parenClose = BracketFunctions.FindClosing(line, parenIndex, BracketType.Round);
			if (parenClose > -1 && parenClose > braceIndex)
				return;
		}

		char previous = StringFunctions.PreviousNonSpaceChar(line, braceIndex - 1);
		if (previous == '=' || previous == ',' || previous == '(' || previous == '[')
			return;

		int braceClose = BracketFunctions.FindClosing(line, braceIndex, BracketType.Curly);
		if (braceClose == -1)
			return;

		string initializer = line.Substring(braceIndex, 1 + braceClose - braceIndex);
		if (StringFunctions.HasCharsOtherThan(initializer, "{} "))
			return;

		if (previous == ')' || previous == ']')
		{
			int boundsClose, boundsOpen;
			if (previous == ')')
			{
				boundsClose = TextFunctions.LastIndexOfChar(line, ')', braceIndex);
				boundsOpen = BracketFunctions.FindOpening(line, boundsClose, BracketType.Round);
			}
			else
			{
				boundsClose = TextFunctions.LastIndexOfChar(line, ']', braceIndex);
				boundsOpen = BracketFunctions.FindOpening(line, boundsClose, BracketType.Square);
			}

			if (boundsOpen > -1)
			{
				string bounds = TextFunctions.RemoveWhitespace(BracketFunctions.Between(line, boundsOpen, boundsClose));
				if (bounds.Length == 0 || !StringFunctions.HasCharsOtherThan(bounds, ","))
				{
					char beforeBounds = StringFunctions.PreviousNonSpaceChar(line, boundsOpen - 1);
					// When another bracket group comes right before the empty bounds, the group
					// found by FindOuterOpening decides. Empty outer bounds keep the initializer;
					// otherwise the braces are removed without adding zeros.
					if (beforeBounds == ']')
					{
						int outerOpen = BracketFunctions.FindOuterOpening(line, boundsClose, BracketType.Square);
						int outerClose = BracketFunctions.FindClosing(line, outerOpen, BracketType.Square);
						string outerBounds = BracketFunctions.Between(line, outerOpen, outerClose).Trim();
						if (outerBounds.Length == 0)
							return;
					}
					else if (beforeBounds == ')')
					{
						int outerOpen = BracketFunctions.FindOuterOpening(line, boundsClose, BracketType.Round);
						int outerClose = BracketFunctions.FindClosing(line, outerOpen, BracketType.Round);
						string outerBounds = BracketFunctions.Between(line, outerOpen, outerClose).Trim();
						if (outerBounds.Length == 0)
							return;
					}
					else
					{
						// Rank is one more than the top-level commas, so ",," gives rank 3 and "0,
						// 0, 0".
						int rank = 1 + StringFunctions.CountOutsideBrackets(bounds, ',', false);
						string zeroBounds;
						if (rank > 1)
						{
							zeroBounds = StringFunctions.Repeat(rank - 1, "0, ");
							zeroBounds = zeroBounds + "0";
						}
						else
						{
							zeroBounds = "0";
						}
						StringFunctions.ReplaceRange(ref line, boundsOpen + 1, boundsClose - boundsOpen - 1, zeroBounds);
						braceIndex = StringFunctions.Find(line, '{', boundsOpen);
					}
				}
			}
		}

		// braceIndex was re-found after the zeros were filled in, since the bounds text changed
		// length.
		line = line.Remove(braceIndex, initializer.Length);
		if (line[braceIndex - 1] == ' ')
			line = line.Remove(braceIndex - 1, 1);
	}

	/// <summary>
	/// Reduces a bracketed dimension text to its rank, keeping brackets and commas outside
	/// parentheses and dropping everything else: "[3, 4][2]" gives "[,][]". Scanning backwards lets
	/// characters be removed without shifting the positions still to visit.
	/// </summary>
	internal static string GetArrayRank(string dimensions)
	{
		string rank = dimensions;
		for (int i = rank.Length - 1; i > -1; i--)
		{
			if (rank[i] != '[' && rank[i] != ']')
			{
				if (rank[i] != ',' || BracketFunctions.IsInside(rank, i, BracketType.Round))
					rank = rank.Remove(i, 1);
			}
		}
		return rank;
	}

	/// <summary>
	/// Pulls the dimension groups after name off a declaration line and returns them in bracket
	/// form, with bounds turned into sizes. The line is tidied first and an empty initializer
	/// removed. A trailing "{...}" initializer is emptied while the bounds are found, so its
	/// contents cannot match, and put back at the end. The last ')' and any groups directly before
	/// it are cut from the line: "Dim m(2, 3) As X" leaves "Dim m As X".
	/// </summary>
	internal static void ExtractArrayDimensions(ref string line, out string dimensions, string name)
	{
		if (TextFunctions.IndexOfChar(line, '(') == -1)
		{
			dimensions = "";
			return;
		}

		NormalizeParenthesesSpacing(ref line);
		RemoveEmptyArrayInitializer(ref line, 0);

		string initializer;
		bool hasInitializer;
		if (TextFunctions.EndsWithChar(line, '}'))
		{
			hasInitializer = true;
			int braceClose = line.Length - 1;
			int braceOpen = BracketFunctions.FindOpening(line, braceClose, BracketType.Curly);
			int length = braceClose - (braceOpen + 1);
			initializer = line.Substring(braceOpen + 1, length);
			line = line.Remove(braceOpen + 1, length);
		}
		else
		{
			hasInitializer = false;
			initializer = "";
		}

		int nameIndex = 0;
		if (name.Length > 0)
			nameIndex = StringFunctions.Find(line, name, 0);

		int lastClose = TextFunctions.LastIndexOfChar(line, ')');
		if (lastClose == -1 || lastClose < nameIndex)
		{
			dimensions = "";
		}
		else
		{
			int open = -1;
			int close = lastClose;
			bool searching = true;
			// Walks back over directly adjacent groups such as "(2)(3)"; the check on open - 1
			// needs a character before each '('.
			while (searching)
			{
				open = BracketFunctions.FindOpening(line, close, BracketType.Round);
				if (line[open - 1] == ')')
					close = open - 1;
				else
					searching = false;
			}

			dimensions = line.Substring(open, 1 + lastClose - open);
			line = line.Remove(open, dimensions.Length);
			ConvertParenthesesToBrackets(ref dimensions, 0);

			// Dimensions holding only brackets, commas and spaces, such as "[,]", are kept as a
			// bare rank. Otherwise each bound goes through ArrayFunctions.UpperBoundToSize, with
			// an "(int)" cast when NeedsIntCast asks for one. An empty bound in a multi-dimension
			// group leaves just its comma.
			if (StringFunctions.HasCharsOtherThan(dimensions, "[] ,"))
			{
				List<string> groups = BracketFunctions.SplitGroups(dimensions, BracketType.Square);
				dimensions = "";
				for (int g = 0; g < groups.Count; g++)
				{
					dimensions = dimensions + "[";
					string group = groups[g].Trim();
					string bounds = group.Substring(1, group.Length - 2).Trim();
					if (bounds.Length > 0)
					{
						string[] boundList = StringFunctions.SplitTopLevel(bounds, ',', false);
						if (boundList.Length == 1)
						{
							string size = ArrayFunctions.UpperBoundToSize(bounds);
							if (ConversionSettings.NeedsIntCast(size))
								size = "(int)" + size;
							dimensions = dimensions + size;
						}
						else
						{
							for (int b = 0; b < boundList.Length; b++)
							{
								if (b > 0)
									dimensions = dimensions + ",";
								string bound = boundList[b].Trim();
								if (bound.Length > 0)
								{
									if (b > 0)
										dimensions = dimensions + " ";
									string boundSize = ArrayFunctions.UpperBoundToSize(bound);
									if (ConversionSettings.NeedsIntCast(boundSize))
										boundSize = "(int)" + boundSize;
									dimensions = dimensions + boundSize;
								}
							}
						}
					}
					dimensions = dimensions + "]";
				}
			}
		}

		if (hasInitializer)
			line = line.Replace("{}", "{" + initializer + "}");
	}

	/// <summary>
	/// Detects an Extension attribute. The qualified CompilerServices.Extension name anywhere in
	/// the line is enough. Otherwise the line, with whitespace removed, must be the attribute alone
	/// or have Extension first or last in an attribute list, using "[...]" when usesBrackets and
	/// "&lt;...&gt;" otherwise. "&lt; Extension() &gt;" matches as "&lt;Extension()&gt;". Contains
	/// is case-sensitive.
	/// </summary>
	internal static bool IsExtensionAttribute(string line, bool usesBrackets)
	{
		if (line.Contains("CompilerServices.Extension"))
			return true;

		if (line.Contains("Extension"))
		{
			string compact = TextFunctions.RemoveWhitespace(line);
			if (usesBrackets)
				return compact == "[Extension]" || TextFunctions.StartsWithOrdinal(compact, "[Extension()") || TextFunctions.StartsWithOrdinal(compact, "[Extension,") || TextFunctions.EndsWithOrdinal(compact, "Extension()]") || TextFunctions.EndsWithOrdinal(compact, ",Extension]");
			return compact == "<Extension>" || TextFunctions.StartsWithOrdinal(compact, "<Extension()") || TextFunctions.StartsWithOrdinal(compact, "<Extension,") || TextFunctions.EndsWithOrdinal(compact, "Extension()>") || TextFunctions.EndsWithOrdinal(compact, ",Extension>");
		}
		return false;
	}

	/// <summary>
	/// While an opening brace for a type, namespace or block is pending, or the method defers
	/// comments, "//" comment lines and blank lines are taken. They are added to
	/// state.PendingComments (a blank line as just a newline) and the line becomes "ignore".
	/// Returns true when the line was taken.
	/// </summary>
	internal static bool DeferComment(ConversionState state, ref string line)
	{
		if (state.PendingTypeBrace || state.PendingNamespaceBrace || state.PendingBrace || state.Method.DefersComments)
		{
			if (TextFunctions.StartsWithOrdinal(line.TrimStart(), "//"))
			{
				state.PendingComments = state.PendingComments + StringFunctions.NewLine + line;
				line = "ignore";
				return true;
			}
			if (line.Trim().Length == 0)
			{
				state.PendingComments = state.PendingComments + StringFunctions.NewLine;
				line = "ignore";
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Emits a pending brace once the next real line allows it. Nothing happens on #endif, #else or
	/// #elif lines. Nothing happens either while the next non-empty line, from index on, starts
	/// with Keywords.Implements or Keywords.Inherits. A block brace is written at the indentation
	/// of the line before index and its flags cleared; type and namespace braces are only reported
	/// through needsBrace.
	/// </summary>
	internal static void CheckPendingBrace(string line, StringBuilder output, List<string> lines, int index, ConversionState state, out bool needsBrace)
	{
		needsBrace = false;
		if (state.PendingTypeBrace || state.PendingNamespaceBrace || state.PendingBrace)
		{
			if (!TextFunctions.StartsWithOrdinal(line, "#endif") && !TextFunctions.StartsWithOrdinal(line, "#else") && !TextFunctions.StartsWithOrdinal(line, "#elif"))
			{
				int next = LineFunctions.NextNonEmptyLine(lines, index);
				if (next > -1 && !StringFunctions.StartsWithIgnoreCase(lines[next].Trim(), Keywords.Implements) && !StringFunctions.StartsWithIgnoreCase(lines[next].Trim(), Keywords.Inherits))
				{
					if (state.PendingBrace)
					{
						output.Append(StringFunctions.NewLine + StringFunctions.IndentationOfLine(lines, index - 1) + "{");
						state.PendingBrace = false;
						state.PendingBraceAfterDirective = false;
						return;
					}
					needsBrace = true;
				}
			}
		}
	}

	/// <summary>
	/// Comments out "#if _MyType" blocks. An "== " test counts only when ProjectInfo.MyType() is
	/// "Settings"; any "!= " test counts. Once a matching #endif is found, the #if line is
	/// commented out. For "==" the body and #endif are commented out too, except in WindowsFormBase
	/// files, where only #endif is. For "!=" only #endif is, leaving the body active. Returns
	/// false, changing nothing, when no #endif is found.
	/// </summary>
	internal static bool RemoveMyTypeDirective(ref string line, List<string> lines, int index, FileKind fileKind)
	{
		bool isEqualsTest = TextFunctions.StartsWithOrdinal(line.TrimStart(), "#if _MyType == ");
		bool isNotEqualsTest = !isEqualsTest && TextFunctions.StartsWithOrdinal(line.TrimStart(), "#if _MyType != ");
		if (isEqualsTest && ProjectInfo.MyType() == "Settings" || isNotEqualsTest)
		{
			int endIndex;
			if (BlockFunctions.FindLine(lines, "#endif", SearchScope.Global, index, true, false, out endIndex, ""))
			{
				line = LineFunctions.CommentOut(line);
				if (isEqualsTest)
				{
					if (fileKind == FileKind.WindowsFormBase)
					{
						lines[endIndex] = LineFunctions.CommentOut(lines[endIndex]);
					}
					else
					{
						for (int i = index + 1; i <= endIndex; i++)
						{
							lines[i] = LineFunctions.CommentOut(lines[i]);
						}
					}
				}
				else if (isNotEqualsTest)
				{
					lines[endIndex] = LineFunctions.CommentOut(lines[endIndex]);
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Renames every loop variable on the stack to its loop copy by appending LoopCopySuffix as a
	/// whole word, so "i" becomes "iWithinLoop". Blank entries and the "ignore" placeholders are
	/// skipped.
	/// </summary>
	internal static void RenameLoopVariables(ref string line, Stack<string> loopVariables)
	{
		if (loopVariables.Count > 0)
		{
			foreach (string variable in loopVariables)
			{
				if (variable.Trim().Length > 0 && variable != "ignore")
					StringFunctions.ReplaceWholeWord(ref line, variable, variable + LoopCopySuffix, true, false, true);
			}
		}
	}

	/// <summary>
	/// Rewrites a return statement inside the current method. In a function or getter, a return of
	/// the method's own name becomes a return of its return variable with ';'. Outside subs, a
	/// return of DefaultValueMarker becomes a return of the return variable. For functions,
	/// properties and operators, the value after the first Keywords.Return text then goes through
	/// the method's return converter. When that reports a change, the line is rebuilt from its
	/// leading whitespace, the keyword and the converted value.
	/// </summary>
	internal static void ConvertReturnStatement(ref string line, ConversionState state, string className)
	{
		if (state.Method != null)
		{
			if (state.Method.IsFunction || state.Method.IsGetter)
			{
				if (StringFunctions.EqualsIgnoreCase(line.Trim(), Keywords.Return + " " + state.Method.Name))
				{
					line = StringFunctions.LeadingWhitespace(line) + Keywords.Return + " " + state.Method.ReturnVariable + ";";
					return;
				}
			}

			if (line.Trim() == Keywords.Return + " " + Keywords.DefaultValueMarker && !state.Method.IsSub)
				StringFunctions.ReplaceIgnoreCase(ref line, Keywords.Return + " " + Keywords.DefaultValueMarker, Keywords.Return + " " + state.Method.ReturnVariable, false);

			if (state.Method.IsFunction || state.Method.IsProperty || state.Method.IsOperator)
			{
				if (!state.Method.IsSub)
				{
					int returnIndex = TextFunctions.IndexOfString(line, Keywords.Return);
					if (returnIndex > -1)
					{
						string value = line.Substring(returnIndex + Keywords.Return.Length).Trim();
						ValueConverter converter = state.Method.GetReturnConverter();
						if (converter != null)
						{
							bool converted;
							converter.ConvertValue(ref value, "", true, out converted);
							if (converted)
								line = StringFunctions.LeadingWhitespace(line) + Keywords.Return + " " + value;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Tells whether a function needs its own result variable, scanning from index to the end of
	/// the method; no assignment to the function name means false. The first assignment decides. A
	/// simple one right before the method's end (or End Get in a property) gives false. One right
	/// before an exit or "Return name" keeps the scan going when simple and gives true otherwise.
	/// Any other gives true: "F = 1" then "x = 2" is true.
	/// </summary>
	internal static bool NeedsReturnVariable(List<string> lines, string functionName, int index, bool isProperty)
	{
		bool needed = false;
		bool inSetter = false;
		Stack<string> blocks = null;
		bool isPropertyName = MemberNames.IsProperty(functionName);
		for (int i = index; i < lines.Count; i++)
		{
			string current = lines[i].Trim();
			if (current.Length != 0 && !TextFunctions.StartsWithOrdinal(current, ConversionSettings.CommentPrefix))
			{
				string comment;
				LineFunctions.StripComment(ref current, out comment);
				if (BlockFunctions.IsEndOfMethod(current, blocks != null))
					break;
				bool blockChanged;
				BlockFunctions.TrackBlocks(current, ref blocks, out blockChanged);

				// In a property only the getter counts. Lines after a Set line are skipped until a
				// Get line, and End Get stops the scan.
				if (isProperty)
				{
					if (inSetter)
					{
						if (!StringFunctions.StartsWithIgnoreCase(current, Keywords.Get))
							continue;
						inSetter = false;
						continue;
					}
					if (StringFunctions.StartsWithIgnoreCase(current, Keywords.Set))
					{
						inSetter = true;
						continue;
					}
					if (StringFunctions.StartsWithIgnoreCase(current, Keywords.EndGet))
						break;
				}

				if (StatementFunctions.IsAssignmentTo(current, functionName, isPropertyName))
				{
					int next = LineFunctions.NextNonEmptyLine(lines, i + 1);
					if (next == -1)
						break;
					string nextLine = lines[next].Trim();
					if (BlockFunctions.IsEndOfMethod(nextLine, blocks != null) || isProperty && StringFunctions.StartsWithIgnoreCase(nextLine, Keywords.EndGet))
					{
						if (StatementFunctions.IsSimpleAssignment(current, functionName))
						{
							needed = false;
							break;
						}
					}
					if (StringFunctions.StartsWithIgnoreCase(nextLine, Keywords.ExitFunction) || StringFunctions.StartsWithIgnoreCase(nextLine, Keywords.ExitProperty) || StringFunctions.StartsWithIgnoreCase(nextLine, Keywords.ExitOperator) || StringFunctions.EqualsIgnoreCase(nextLine, Keywords.Return + " " + functionName))
					{
						if (StatementFunctions.IsSimpleAssignment(current, functionName))
							continue;
						needed = true;
						break;
					}
					needed = true;
					break;
				}
			}
		}
		return needed;
	}

	/// <summary>
	/// Moves a custom event's RaiseEvent accessor out of the event as a separate public Sub
	/// inserted after the event's end. The RaiseEvent line becomes the Sub header, renamed to "On"
	/// + eventName when a name is given. The body lines follow, losing one Indent when the
	/// RaiseEvent line is indented, and End Sub closes the Sub. The original body and End
	/// RaiseEvent become "ignore". Returns false when either end is not found.
	/// </summary>
	internal static bool MoveRaiseEventBlock(string line, List<string> lines, int index, string eventName)
	{
		int endIndex;
		if (BlockFunctions.FindLine(lines, "End RaiseEvent", SearchScope.ClassLevel, index + 1, true, false, out endIndex, "") && endIndex > -1)
		{
			int eventEnd = BlockFunctions.FindBlockEnd(lines, index);
			if (eventEnd > -1)
			{
				// offset counts the lines already inserted after eventEnd, so each moved line
				// lands below the previous one. All insertions go after eventEnd, so indexes i and
				// endIndex stay put while they lie before it.
				int offset = 1;
				if (eventName.Length > 0)
				{
					StringFunctions.ReplaceWholeWord(ref line, Keywords.RaiseEvent, "On" + eventName, false);
					lines.Insert(eventEnd + 1, StringFunctions.LeadingWhitespace(lines[eventEnd]) + Keywords.Public + " " + Keywords.Sub + " " + line.Trim());
				}
				else
				{
					lines.Insert(eventEnd + 1, StringFunctions.LeadingWhitespace(lines[eventEnd]) + Keywords.Public + " " + Keywords.Sub + " " + line.Trim());
				}

				bool indented = TextFunctions.StartsWithOrdinal(line, CodeHelpers.Indent);
				for (int i = index + 1; i < endIndex; i++)
				{
					string current = lines[i];
					if (indented)
						StringFunctions.RemoveIndent(ref current, CodeHelpers.Indent.Length);
					offset++;
					lines.Insert(eventEnd + offset, current);
					lines[i] = "ignore";
				}
				offset++;
				lines.Insert(eventEnd + offset, StringFunctions.LeadingWhitespace(lines[eventEnd]) + Keywords.EndSub);
				lines[endIndex] = "ignore";
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Pushes one stack entry per loop. When a copy is needed, the variable is pushed and
	/// assignment is set to copy "variableWithinLoop" back into the variable at the next line's
	/// indentation. Otherwise "ignore" is pushed and assignment is left as passed in. The
	/// "WithinLoop" literal must match LoopCopySuffix.
	/// </summary>
	internal static void PushLoopVariable(bool needsCopy, string variable, List<string> lines, int index, ConversionState state, ref string assignment)
	{
		if (needsCopy && variable.Length > 0)
		{
			state.LoopVariables.Push(variable);
			assignment = StringFunctions.IndentationOfNextLine(lines, index + 1) + variable + " = " + variable + "WithinLoop;";
			return;
		}
		state.LoopVariables.Push("ignore");
	}

	/// <summary>
	/// Removes the Keywords.Let word and the space after it, returning true: "Let x = 5" becomes "x
	/// = 5". It is kept, returning false, when it comes after the first '(', when '(' directly
	/// follows it, or when the text before it ends with Keywords.As.
	/// </summary>
	internal static bool RemoveLetKeyword(ref string line)
	{
		int keywordIndex = StringFunctions.FindWord(line, Keywords.Let + " ", 0);
		if (keywordIndex > -1)
		{
			int open = TextFunctions.IndexOfChar(line, '(');
			if (open > -1)
			{
				if (keywordIndex > open)
					return false;
				if (StringFunctions.NextNonSpaceChar(line, keywordIndex + Keywords.Let.Length) == '(')
					return false;
			}
			if (keywordIndex > 0 && StringFunctions.EndsWithIgnoreCase(line.Substring(0, keywordIndex).TrimEnd(), Keywords.As))
				return false;
			line = line.Remove(keywordIndex, Keywords.Let.Length + " ".Length);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Splits a " Handles ..." clause off a method header. handledEvents gets the text after the
	/// keyword, and line keeps what came before it. If the header has an empty parameter list and
	/// the last identifier of handledEvents is one of the listed names, a sender and EventArgs
	/// parameter pair is inserted. Handled events "MyBase.Load" with a header ending in
	/// "Form1_Load()" give "Form1_Load(ByVal sender As Object, ByVal e As EventArgs)". A match at
	/// position 0 does not count.
	/// </summary>
	internal static void ExtractHandlesClause(ref string line, out bool hasHandles, out string handledEvents)
	{
		int handlesIndex = StringFunctions.Find(line, " " + Keywords.Handles + " ", 0);
		if (handlesIndex > 0)
		{
			handledEvents = line.Substring(handlesIndex + Keywords.Handles.Length + 2).Trim();
			line = line.Substring(0, handlesIndex).TrimEnd(' ');
			hasHandles = true;
			if (TextFunctions.EndsWithChar(line, ')'))
			{
				int open = BracketFunctions.FindOpening(line, line.Length - 1, BracketType.Round);
				if (open > -1 && BracketFunctions.Between(line, open, BracketType.Round).Trim().Length == 0)
				{
					switch (IdentifierFunctions.LastIdentifier(handledEvents))
					{
						case "Click":
						case "DoubleClick":
						case "Enter":
						case "Load":
						case "CheckedChanged":
						case "SelectedIndexChanged":
						case "SelectedValueChanged":
							line = line.Insert(open + 1, "ByVal sender As Object, ByVal e As EventArgs");
							break;
					}
				}
			}
			return;
		}
		hasHandles = false;
		handledEvents = "";
	}

	/// <summary>
	/// Tells whether a For loop's limit can change inside the loop. The variable behind the limit
	/// is the expression before ".Count", ".Length", ".GetUpperBound" or ".GetLength", or the first
	/// argument of "UBound(...)", or otherwise the limit itself: "items.Count - 1" gives "items". A
	/// limit that is not a simple identifier is treated as changing.
	/// </summary>
	private static bool IsLoopLimitModified(List<string> lines, string limit, int index)
	{
		int memberIndex = StringFunctions.Find(limit, ".Count", 0, false, true);
		if (memberIndex == -1)
			memberIndex = StringFunctions.Find(limit, ".Length", 0, false, true);
		if (memberIndex == -1)
			memberIndex = StringFunctions.Find(limit, ".GetUpperBound", 0, false, true);
		if (memberIndex == -1)
			memberIndex = StringFunctions.Find(limit, ".GetLength", 0, false, true);

		string variable = "";
		if (memberIndex > -1)
		{
			variable = LineFunctions.ExpressionBefore(limit, memberIndex, ExpressionOptions.None).Trim();
		}
		else if (TextFunctions.StartsWithOrdinal(limit, "UBound("))
		{
			int open = TextFunctions.IndexOfChar(limit, '(');
			string arguments = BracketFunctions.Between(limit, open, BracketType.Round).Trim();
			if (arguments.Length > 0)
			{
				string[] argumentList = StringFunctions.SplitTopLevel(arguments, ',', false);
				variable = argumentList[0].Trim();
			}
			else
			{
				variable = limit;
			}
		}
		else
		{
			variable = limit;
		}

		if (!IdentifierFunctions.IsSimpleIdentifier(variable))
			return true;

		Stack<string> blocks = null;
		int depth = 1;
		// depth starts at 1 for the loop itself. Nested For lines raise it and Next lines lower
		// it. Reaching 0 means the loop ended without a change, and so does reaching the end of
		// the method.
		for (int i = index + 1; i < lines.Count; i++)
		{
			string current = lines[i].Trim();
			if (current.Length != 0 && !TextFunctions.StartsWithOrdinal(current, ConversionSettings.CommentPrefix))
			{
				if (StringFunctions.StartsWithIgnoreCase(current, Keywords.For))
				{
					depth++;
				}
				else if (StringFunctions.StartsWithIgnoreCase(current, Keywords.Next))
				{
					depth--;
					if (depth != 0)
						continue;
					return false;
				}

				string comment;
				LineFunctions.StripComment(ref current, out comment);
				if (BlockFunctions.IsEndOfMethod(current, blocks != null))
					return false;
				bool blockChanged;
				BlockFunctions.TrackBlocks(current, ref blocks, out blockChanged);

				// A use counts as a change when the line starts with "variable." (a member call
				// such as "items.Add(x)"), or when the variable is a whole argument between '(' or
				// ',' and ',' or ')'. It also counts when the line assigns to it with =, +=, -=,
				// *= or /=.
				int variableIndex = StringFunctions.FindWord(current, variable, 0, false, true);
				if (variableIndex > -1)
				{
					if (TextFunctions.StartsWithOrdinal(current, variable + "."))
						return true;
					if (BracketFunctions.IsInside(current, variableIndex, BracketType.Round))
					{
						char before = StringFunctions.PreviousNonSpaceChar(current, variableIndex - 1);
						if (before == '(' || before == ',')
						{
							char after = StringFunctions.NextNonSpaceChar(current, variableIndex + variable.Length);
							if (after == ',' || after == ')')
								return true;
						}
					}
					else if (TextFunctions.IndexOfChar(current, '=') > -1)
					{
						string compact = TextFunctions.RemoveWhitespace(current);
						if (StringFunctions.StartsWithIgnoreCase(compact, variable + "=", false, true) || StringFunctions.StartsWithIgnoreCase(compact, variable + "+=", false, true) || StringFunctions.StartsWithIgnoreCase(compact, variable + "-=", false, true) || StringFunctions.StartsWithIgnoreCase(compact, variable + "*=", false, true) || StringFunctions.StartsWithIgnoreCase(compact, variable + "/=", false, true))
							return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Acts when name is assigned later in the same local scope, with or without a space before
	/// '='. Every whole-word use from the next line up to, but not including, the method's end line
	/// is renamed to name + "Copy". A declaration of the copy initialised from name is then
	/// inserted after index, one Indent deeper than line. The rename runs before the insert, so the
	/// new line keeps the original name on its right-hand side.
	/// </summary>
	internal static void CreateVariableCopy(string line, List<string> lines, int index, string name, string typeName, string genericArguments, string dimensions)
	{
		int assignmentIndex;
		if (BlockFunctions.FindLine(lines, name + " =", SearchScope.Local, index + 1, false, true, out assignmentIndex, "") || BlockFunctions.FindLine(lines, name + "=", SearchScope.Local, index + 1, false, true, out assignmentIndex, ""))
		{
			int methodEnd = BlockFunctions.FindMethodEnd(lines, index);
			if (methodEnd == -1)
				methodEnd = lines.Count - 1;
			string copyName = name + "Copy";
			for (int i = index + 1; i < methodEnd; i++)
			{
				string current = lines[i];
				StringFunctions.ReplaceWholeWord(ref current, name, copyName, true, false, false);
				lines[i] = current;
			}
			lines.Insert(index + 1, StringFunctions.LeadingWhitespace(line) + CodeHelpers.Indent + "Dim " + copyName + " As " + typeName + GenericFunctions.GenericText(genericArguments) + LineFunctions.ArrayRankText(dimensions) + " = " + name);
		}
	}

	/// <summary>
	/// Reorders arguments that use VB ":=" named syntax into parameter order. Every named argument
	/// must match one of the first parameterCount parameters, ignoring case, or the method returns
	/// false. positions gets each argument's parameter index, or -1 for a positional argument.
	/// Returns false with positions null when there is no ":=".
	/// </summary>
	internal static bool ConvertNamedArguments(ref string arguments, int parameterCount, List<MethodParameter> parameters, out List<int> positions)
	{
		positions = null;
		if (TextFunctions.IndexOfString(arguments, ":=") > -1)
		{
			arguments = arguments.Replace(" :=", ":=");
			string[] argumentList = StringFunctions.SplitTopLevel(arguments, ',', false);
			arguments = "";
			positions = new List<int>();
			for (int a = 0; a < argumentList.Length; a++)
			{
				argumentList[a] = argumentList[a].Trim();
				int namedIndex = TextFunctions.IndexOfString(argumentList[a], ":=");
				if (namedIndex > -1)
				{
					string argumentName = argumentList[a].Substring(0, namedIndex).Trim();
					bool found = false;
					for (int p = 0; p < parameterCount; p++)
					{
						if (StringFunctions.EqualsIgnoreCase(parameters[p].Name, argumentName))
						{
							found = true;
							positions.Add(p);
							break;
						}
					}
					if (!found)
						return false;
				}
				else
				{
					positions.Add(-1);
				}
			}

			// matched is reset for each parameter, so the positional and default branches apply
			// whenever no named argument matches that parameter.
			bool matched = false;
			// Each parameter takes its named argument; failing that, the argument at the same
			// position unless that one is named; failing that, when the list is too short, its
			// optional default. The first parameter without a default that has nothing to fill it
			// stops the build. With parameters a, b and optional c, "1, c:=5" gives "1, , 5",
			// since position 1 holds a named argument.
			for (int p = 0; p < parameterCount; p++)
			{
				matched = false;
				string parameterName = parameters[p].Name;
				for (int a = 0; a < argumentList.Length; a++)
				{
					if (StringFunctions.StartsWithIgnoreCase(argumentList[a], parameterName + ":=", true, false))
					{
						arguments = arguments + argumentList[a].Substring(parameterName.Length + ":=".Length).Trim();
						matched = true;
						break;
					}
				}
				if (!matched)
				{
					if (argumentList.Length > p)
					{
						if (StringFunctions.Find(argumentList[p], ":=", 0) == -1)
							arguments = arguments + argumentList[p];
					}
					else
					{
						if (!parameters[p].IsOptional || parameters[p].DefaultValue.Length <= 0)
							break;
						arguments = arguments + parameters[p].DefaultValue;
					}
				}
				arguments = arguments + ", ";
			}
			// Trailing separators are trimmed, including those left by empty trailing slots.
			arguments = arguments.TrimEnd(',', ' ');
			return true;
		}
		return false;
	}
}
