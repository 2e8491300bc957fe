using System;
using System.Collections.Generic;
using System.Text;
using LorriVik;

// The private helpers _m24-_m29 of the main pass, written from their callers (and from the
// older readable version of the same routines in General.cs).
internal static partial class CodeConverter
{
	/// <summary>
	/// The statements that close or leave a block, through StatementInfo.ConvertStatement: the
	/// flags it raises tell the main pass which member or type ends here (isMethodEnd, isClassEnd,
	/// isTypeEnd, isInterfaceEnd) and which entry of the block stack closes (closedBlock). An End
	/// Select of a switch asks for a break after the last case, and an Exit Select leaves the
	/// switch or, where the Select became if statements, is dropped before the next Case.
	/// </summary>
	private static void _m24(ref string line, ConversionState state, out bool lineHandled, out bool skipLine, StringBuilder output, List<string> lines, int lineIndex, ref int lookaheadIndex, out bool isMethodEnd, out bool isClassEnd, out bool isTypeEnd, out bool isInterfaceEnd, ref bool addSemicolon, ref bool opensBlock, ref bool needsBlockFollowUp, ref BlockType closedBlock, ref bool needsLineFollowUp)
	{
		skipLine = false;

		StatementInfo statement = new StatementInfo();
		statement.ConvertStatement(ref line, state._g2086, out lineHandled, ref addSemicolon, ref opensBlock, ref needsBlockFollowUp, ref state.Copyright_LorriVik_g2060.setterParameterName, state._g2063, ref state.Copyright_LorriVik_g2075, ref state._g2076, ref state._g2087);

		// A property getter returns like a function: from Get to End Get the property's name used
		// as a variable stands for its temp variable, whose declaration (stored by the property
		// header) goes first in the getter's body.
		if (statement.ModifiedBlockOpened)
		{
			state.Copyright_LorriVik_g2060.overloaded = true;
			state.Copyright_LorriVik_g2060.endIndex = StringFunctions.GetLeadingWhitespace(line).Length;
			if (state._g2083.Length > 0)
			{
				lines.Insert(lineIndex + 1, StringFunctions.GetNextIndentation(lines, lineIndex + 1) + state._g2083.TrimStart());
			}
		}

		isMethodEnd = statement.MemberClosed;
		isClassEnd = statement.OuterBlockClosed;
		isTypeEnd = statement.OuterAlternateBlockClosed;
		isInterfaceEnd = statement.SecondBracedOuterBlockClosed;
		// End Enum: the lines after it are no longer enum members.
		if (statement.BracedOuterBlockClosed)
		{
			state._g2079 = false;
		}

		if (!lineHandled)
		{
			return;
		}

		// A Try block goes onto the block stack, so an Exit Try inside it finds its target.
		if (statement.FirstBlockOpened)
		{
			state._g2063.Add(new NodeContext(BlockType.TryBlock));
		}

		// Returns of a function or property getter (as the older readable pass in General.cs does
		// them): an Exit Function returns the temp variable that stands for the function's name,
		// or else the return type's default; at End Function a temp variable is returned unless
		// the last code line already returned, and a function whose return tracking
		// (PresetStateStack) still finds a path without a return gets one, with a note.
		MethodDeclaration member = state.Copyright_LorriVik_g2060;
		if (state._g2077 && (statement.FirstInnerBlockClosed || statement.FourthInnerBlockClosed))
		{
			PresetStateStack.EndingStateByPop();
		}
		else if (state._g2077 && statement.ThirdBlockOpened)
		{
			// An Else is the last branch: a path through every branch may now have returned.
			PresetStateStack.CancelAttemptToRestartState(true);
		}
		if (statement.ReturnWritten && (member.isFunction || member.overloaded) && line.Trim() == Keywords.Return)
		{
			line = line + " " + (state._g2082.Length > 0 ? state._g2082 : member.DefaultReturnValue);
			if (state._g2077)
			{
				PresetStateStack.State = false;
			}
		}
		else if (statement.SpecialMemberClosed && (member.isFunction || member.overloaded) && !state._g2084 && !state.Copyright_LorriVik_g2085)
		{
			// Imported (Declare/DllImport) and partial functions have no body to return from.
			string indent = StringFunctions.GetLeadingWhitespace(line) + SharedHelpers.Indent;
			int previousIndex = GlobalMembers.GetPreviousCodeLineIndex(lines, lineIndex - 1);
			bool returned = previousIndex > -1 && (StringFunctions.StartsWithWord(lines[previousIndex].Trim(), Keywords.Return) || StringFunctions.StartsWithWord(lines[previousIndex].Trim(), Keywords.ExitFunction));
			if (state._g2082.Length > 0)
			{
				if (!returned)
				{
					output.Append(StringFunctions.NewLine + indent + Keywords.Return + " " + state._g2082 + ";");
				}
			}
			else if (state._g2077 && PresetStateStack.State && !returned)
			{
				StatusList.AddAStatusMessage(output, ConversionNote.InsertedReturnStatement);
				output.Append(StringFunctions.NewLine + indent + Keywords.Return + " " + member.DefaultReturnValue + ";");
			}
			state._g2077 = false;
		}
		// End Get: the name is the property's own again.
		if (statement.AlternateMemberClosed)
		{
			member.overloaded = false;
		}
		// From Set to End Set the setter's parameter stands for value, and a parameterized
		// property's setter lines are stored (LineConversion.FilterPropertyAccessorLine), indented
		// from the Set.
		if (statement.KeywordBlockOpened)
		{
			member.isGeneric = true;
			member.overloadCount = StringFunctions.GetLeadingWhitespace(line).Length;
		}
		else if (statement.ThirdMemberClosed)
		{
			member.isGeneric = false;
		}
		// A parameterized property becomes methods: its Get, End Get, Set and End Set lines are
		// dropped, and at End Property the stored setter lines follow as a Sub set_ method; a
		// property without a getter (its header dropped) leaves no closing brace.
		if (member.isParameterizedProperty)
		{
			if (statement.MemberClosed)
			{
				member.insertSetterMethod(line, lines, ref lookaheadIndex, false);
				state._g2086 = false;
				if (!member.hasGetter)
				{
					state.Copyright_LorriVik_g2060 = new MethodDeclaration();
					line = "ignore";
					skipLine = true;
					return;
				}
			}
			else if (statement.ModifiedBlockOpened || statement.AlternateMemberClosed || statement.KeywordBlockOpened || statement.ThirdMemberClosed)
			{
				line = "ignore";
				skipLine = true;
				return;
			}
		}

		// An imported (DllImport) method has no body: its end writes no brace (a trailing comment
		// stays), and the next member is no longer imported.
		if (statement.MemberClosed && state._g2084)
		{
			state._g2084 = false;
			line = StringFunctions.GetLeadingWhitespace(line);
		}

		// Each block that the main pass pushed onto the block stack is named here when it ends,
		// so its labels are written and its entry removed.
		if (statement.OuterBlockClosed)
		{
			closedBlock = BlockType.ClassBlock;
		}
		else if (statement.OuterAlternateBlockClosed)
		{
			closedBlock = BlockType.StructureBlock;
		}
		else if (statement.SecondBracedOuterBlockClosed)
		{
			closedBlock = BlockType.InterfaceBlock;
		}
		else if (statement.ThirdInnerBlockClosed)
		{
			closedBlock = BlockType.WhileBlock;
		}
		else if (statement.FifthInnerBlockClosed)
		{
			closedBlock = BlockType.UsingBlock;
		}
		else if (statement.SecondInnerBlockClosed)
		{
			closedBlock = BlockType.TryBlock;
		}
		else if (statement.FourthInnerBlockClosed)
		{
			closedBlock = BlockType.SelectBlock;
			if (state._g2062.Count > 0)
			{
				// A Select kept as a switch with at least one Case needs a break after its last
				// case; one rewritten as if statements does not.
				if (!state._g2062.Peek()._g1742 && !state._g2062.Peek()._g1748)
				{
					needsLineFollowUp = true;
				}
				state._g2062.Pop();
			}
		}
		else if (statement.ExitStatementSeen)
		{
			if (state._g2062.Count > 0 && state._g2062.Peek()._g1742)
			{
				// The Select became if statements, so there is no switch to break out of. Right
				// before a Case or the End Select the exit does nothing and is dropped; anywhere
				// else it is left for the user.
				int nextIndex = GlobalMembers.GetNextNonDirectiveIndex(lines, lineIndex + 1);
				if (nextIndex > -1)
				{
					string next = lines[nextIndex].TrimStart();
					if (StringFunctions.StartsWithWord(next, Keywords.Case) || StringFunctions.StartsWithWord(next, Keywords.CaseElse) || StringFunctions.StartsWithWord(next, Keywords.EndSelect))
					{
						skipLine = true;
						return;
					}
				}
				StatusList.AddAStatusMessage(ConversionNote.ExitSelectMustBeManuallyConverted);
				return;
			}

			if (!LineRewriter.Copyright_LorriVik_g1650(ref line, ref state.Copyright_LorriVik_g2075, state._g2063, BlockType.SelectBlock, Keywords.ExitSelect))
			{
				StringFunctions.ReplaceWord(ref line, Keywords.ExitSelect, Keywords.Break, false);
			}
		}
	}

	/// <summary>
	/// A new ResourceManager whose first argument is a string literal gets its base name
	/// qualified by the given namespace (a namespace ending in "My.Resources" becomes
	/// "Properties"); only the text after the literal's last dot is kept. Calls with fewer than
	/// two arguments are left as they are.
	/// </summary>
	private static void Copyright_LorriVik_m25(ref string line, string namespaceName)
	{
		if (line.IndexOf('(') == -1)
		{
			return;
		}

		if (Extensions.IndexOfOrdinal(line, "ResourceManager") > -1)
		{
			int newIndex = StringFunctions.IndexOfInCode(line, "new ResourceManager", 0);
			if (newIndex == -1)
			{
				newIndex = StringFunctions.IndexOfInCode(line, "new System.Resources.ResourceManager", 0);
			}

			if (newIndex > -1)
			{
				int openIndex = line.IndexOf('(', newIndex);
				if (openIndex > -1)
				{
					string arguments = BracketHelper.GetBracketContents(line, openIndex, BracketType.Round);
					string[] argumentParts = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
					if (argumentParts.Length > 1)
					{
						string baseName = argumentParts[0].Trim();
						if (baseName.Substring(0, 1) == "\"")
						{
							if (Extensions.EndsWithOrdinal(namespaceName, "My.Resources"))
							{
								namespaceName = namespaceName.Substring(0, namespaceName.Length - "My.Resources".Length) + "Properties";
							}

							string prefix = namespaceName.Length > 0 ? namespaceName + "." : "";
							string newArguments;
							int lastDot = baseName.LastIndexOf('.');
							// The closing quote comes along with the kept tail.
							if (lastDot > -1)
							{
								newArguments = "\"" + prefix + baseName.Substring(lastDot + 1);
							}
							else
							{
								newArguments = "\"" + prefix + baseName.Substring(1);
							}

							for (int argumentIndex = 1; argumentIndex < argumentParts.Length; argumentIndex++)
							{
								newArguments = newArguments + ", " + argumentParts[argumentIndex].Trim();
							}

							int closeIndex = BracketHelper.FindMatchingClose(line, openIndex, BracketType.Round);
							StringFunctions.ReplaceAt(ref line, openIndex + 1, closeIndex - openIndex - 1, newArguments);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Writes the entry point into the startup class: with My.MyApplication as the startup object
	/// the class is run through its own Run(args), with a static instance and an Application
	/// property; otherwise a plain Main runs the startup form.
	/// </summary>
	private static void _m26(StringBuilder output, string indent)
	{
		indent += SharedHelpers.Indent;
		string inner = indent + SharedHelpers.Indent;
		string startupClass = ProjectConvertor.StartupObject;

		if (ProjectConvertor.MyApplicationIsStartupObject)
		{
			output.Append(StringFunctions.NewLine + StringFunctions.NewLine + indent + "private static " + startupClass + " MyApp;");
			output.Append(StringFunctions.NewLine + indent + "internal static " + startupClass + " Application");
			output.Append(StringFunctions.NewLine + indent + "{");
			output.Append(StringFunctions.NewLine + inner + "get");
			output.Append(StringFunctions.NewLine + inner + "{");
			output.Append(StringFunctions.NewLine + inner + SharedHelpers.Indent + "return MyApp;");
			output.Append(StringFunctions.NewLine + inner + "}");
			output.Append(StringFunctions.NewLine + indent + "}");
			output.Append(StringFunctions.NewLine);
			output.Append(StringFunctions.NewLine + indent + "[STAThread]");
			output.Append(StringFunctions.NewLine + indent + "static void Main(string[] args)");
			output.Append(StringFunctions.NewLine + indent + "{");
			output.Append(StringFunctions.NewLine + inner + "System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);");
			output.Append(StringFunctions.NewLine + inner + "MyApp = new " + startupClass + "();");
			output.Append(StringFunctions.NewLine + inner + "MyApp.Run(args);");
			output.Append(StringFunctions.NewLine + indent + "}");
			output.Append(StringFunctions.NewLine);
			return;
		}

		output.Append(StringFunctions.NewLine + StringFunctions.NewLine + indent + "[STAThread]");
		output.Append(StringFunctions.NewLine + indent + "static void Main()");
		output.Append(StringFunctions.NewLine + indent + "{");
		output.Append(StringFunctions.NewLine + inner + "Application.SetCompatibleTextRenderingDefault(false);");
		output.Append(StringFunctions.NewLine + inner + "Application.Run(new " + startupClass + "());");
		output.Append(StringFunctions.NewLine + indent + "}");
		output.Append(StringFunctions.NewLine);
	}

	/// <summary>
	/// Strict Handles conversion of a WithEvents field: the field becomes a private backing field
	/// "_" + name, and a property of the field's name detaches the handlers that the class's
	/// Handles clauses wire to it from the old value and attaches them to the new one. A field
	/// that no Handles clause names is left as it is, and converted stays false.
	/// </summary>
	private static void _m27(ref string line, string fieldName, StringBuilder output, string accessModifier, out bool converted)
	{
		converted = false;

		List<WithEventsHandler> handlers;
		GlobalVars.TakeHandlersForField(fieldName, out handlers);
		if (handlers == null || handlers.Count == 0)
		{
			return;
		}

		string originalLine = line;
		string indent = StringFunctions.GetLeadingWhitespace(line);
		string single = SharedHelpers.Indent;
		// One handler line can stand under an if without braces.
		bool useBraces = handlers.Count > 1 || FormatOptions.IncludeBracesOnSingleStatementBlocks;

		output.Append(StringFunctions.NewLine + indent + "[System.Runtime.CompilerServices.AccessedThroughProperty(\"" + fieldName + "\")]");

		// A wider backing field is narrowed to private so outside code goes through the property;
		// "protected internal" is replaced before its two words.
		if (!StringFunctions.EqualsIgnoreCase(accessModifier, Keywords.Private))
		{
			StringFunctions.ReplaceWord(ref line, Keywords.Public, Keywords.Private, false, false, true);
			StringFunctions.ReplaceWord(ref line, Keywords.Protected + " " + Keywords.Internal, Keywords.Private, false, false, true);
			StringFunctions.ReplaceWord(ref line, Keywords.Protected, Keywords.Private, false, false, true);
			StringFunctions.ReplaceWord(ref line, Keywords.Internal, Keywords.Private, false, false, true);
		}

		string backingField = "_" + fieldName;
		StringFunctions.ReplaceWord(ref line, fieldName, backingField, false, false, true);
		StringFunctions.ReplaceWord(ref line, Keywords.WithEvents + " ", "", false, false, true);
		output.Append(StringFunctions.NewLine + line + ";");

		// The property header is the original declaration cut at any initializer.
		string propertyHeader;
		int equalsIndex = originalLine.IndexOf('=');
		if (equalsIndex > -1)
		{
			propertyHeader = originalLine.Substring(0, equalsIndex).TrimEnd();
		}
		else
		{
			propertyHeader = originalLine.TrimEnd(';');
		}

		output.Append(StringFunctions.NewLine + propertyHeader);
		output.Append(StringFunctions.NewLine + indent + "{");
		output.Append(StringFunctions.NewLine + indent + single + "[System.Diagnostics.DebuggerNonUserCode]");
		output.Append(StringFunctions.NewLine + indent + single + Keywords.Get);
		output.Append(StringFunctions.NewLine + indent + single + "{");
		output.Append(StringFunctions.NewLine + indent + single + single + Keywords.Return + " " + backingField + ";");
		output.Append(StringFunctions.NewLine + indent + single + "}");
		output.Append(StringFunctions.NewLine + indent + single + "[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode]");
		output.Append(StringFunctions.NewLine + indent + single + Keywords.Set);
		output.Append(StringFunctions.NewLine + indent + single + "{");

		// Detaching runs before the assignment and attaching after it; both are skipped while
		// the field is null.
		output.Append(StringFunctions.NewLine + indent + single + single + Keywords.If + " (" + backingField + " != " + Keywords.Null + ")");
		if (useBraces)
		{
			output.Append(StringFunctions.NewLine + indent + single + single + "{");
		}
		foreach (WithEventsHandler handler in handlers)
		{
			output.Append(StringFunctions.NewLine + indent + single + single + single + backingField + "." + handler.EventName + " -= " + handler.HandlerName + ";");
		}
		if (useBraces)
		{
			output.Append(StringFunctions.NewLine + indent + single + single + "}");
		}

		output.Append(StringFunctions.NewLine + indent + single + single + backingField + " = " + Keywords.Value + ";");

		output.Append(StringFunctions.NewLine + indent + single + single + Keywords.If + " (" + backingField + " != " + Keywords.Null + ")");
		if (useBraces)
		{
			output.Append(StringFunctions.NewLine + indent + single + single + "{");
		}
		foreach (WithEventsHandler handler in handlers)
		{
			output.Append(StringFunctions.NewLine + indent + single + single + single + backingField + "." + handler.EventName + " += " + handler.HandlerName + ";");
		}
		if (useBraces)
		{
			output.Append(StringFunctions.NewLine + indent + single + single + "}");
		}

		output.Append(StringFunctions.NewLine + indent + single + "}");
		output.Append(StringFunctions.NewLine + indent + "}");

		converted = true;
	}

	/// <summary>
	/// A raised event is guarded by a null check on the line before it, unless the previous line
	/// already holds that check. A custom event is raised through the "On" + name method that its
	/// RaiseEvent block became.
	/// </summary>
	private static void _m28(ref string line, StringBuilder output, List<string> lines, int lineIndex)
	{
		string eventName = cGeneral2.GetNameBeforeParenthesis(line.Trim());
		if (eventName.Length == 0)
		{
			return;
		}

		if (CodeDetailsPass.IsCustomEvent(eventName))
		{
			StringFunctions.ReplaceWord(ref line, eventName, "On" + eventName, false);
			return;
		}

		string check = eventName + "!=" + Keywords.NullLiteral + ")";
		string parenthesizedCheck = eventName + ")!=" + Keywords.NullLiteral + ")";
		if (lineIndex == 0 || (!Extensions.EndsWithOrdinal(Extensions.RemoveWhiteSpace(lines[lineIndex - 1]), check) && !Extensions.EndsWithOrdinal(Extensions.RemoveWhiteSpace(lines[lineIndex - 1]), parenthesizedCheck)))
		{
			string indent = StringFunctions.GetLeadingWhitespace(line).Replace(SharedHelpers.Indent, "\t");
			output.Append(StringFunctions.NewLine + indent + Keywords.If + " (" + eventName + " != " + Keywords.NullLiteral + ")");
			// The raise line goes one level deeper, under the inserted if.
			line = SharedHelpers.Indent + line;
		}
	}

	/// <summary>
	/// Named arguments: each ":=" outside string literals loses its '=', so "count:=3" becomes
	/// the C# form "count:3".
	/// </summary>
	private static void _m29(ref string line)
	{
		int index = -1;
		while ((index = StringFunctions.IndexOfInCode(line, ":=", index + 1)) > -1)
		{
			line = line.Remove(index + 1, 1);
		}
	}
}

/// <summary>
/// One handler that a Handles clause wires to an event of a WithEvents field.
/// </summary>
internal class WithEventsHandler
{
	internal string EventName;
	internal string HandlerName;

	internal WithEventsHandler(string eventName, string handlerName)
	{
		EventName = eventName;
		HandlerName = handlerName;
	}
}

/// <summary>
/// One conversion handed to the background worker by ConvertCode: the code and the caller's
/// switches in, the converted code (_g2028) out.
/// </summary>
internal class ConversionJob
{
	internal string ElvaLin_g2025;
	/// <summary>
	/// The caller skips the free edition's check (snippets and samples).
	/// </summary>
	internal bool _g2026;
	/// <summary>
	/// Preprocess run: the code's server-side sections are separated first.
	/// </summary>
	internal bool _g2027;
	internal string _g2028 = "";
	internal string _g512;

	internal ConversionJob(string code, bool skipDemoCheck, bool preprocess, string fileName)
	{
		ElvaLin_g2025 = code;
		_g2026 = skipDemoCheck;
		_g2027 = preprocess;
		_g512 = fileName;
	}
}
