/*
 * Rewrites single Visual Basic source lines as C# text, one construct per method: doc comments,
 * type parameter lists, Imports, Using blocks, events, type headers, declarations, catch clauses,
 * For Each loops, Declare statements, directives and some expression forms. Each method edits the
 * line passed by ref through String_Methods, Bracket_Methods and similar helpers. Extra output
 * such as where clauses, delegate declarations, DllImport attributes or a nested using line comes
 * back through out parameters. Several methods also change shared state: they register variables
 * in Symbol_Table, log issues in Conversion_Log, add import aliases, and insert or overwrite
 * entries in the caller's line lists, moving the caller's index by ref.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace LorriVik_Inc_PseudoTranslator
{
	/// <summary>
	/// Holds no fields of its own; the state these methods read and change lives in Symbol_Table,
	/// Conversion_Log, Partial_Type_State, g_Options and the lists passed in by callers.
	/// </summary>
	internal static class Utility_Methods_CSharp
	{
		/// <summary>
		/// Turns ''' markers into /// and rewrites generic references inside the first cref
		/// attribute of the line into brace form, so cref="List(Of T)" becomes cref="List{T}". Any
		/// later cref attributes on the same line are not examined.
		/// </summary>
		internal static void Fix_Doc_CommentsCSharp(ref string p)
		{
			String_Methods.Replace_String(ref p, "'''", "///", false, false, true);
			// start points at the c of cref=", so the quote search on the next line finds the
			// attribute's opening quote and crefArgsEnd is its matching closing quote.
			int start = Fast_String.Index_Of(p, "cref=\"");
			if (start > -1)
			{
				int endQuote = Fast_String.Index_Of(p, "\"", start);
				int crefArgsEnd = String_Methods.Find_Closing_Quote(p, endQuote);
				if (crefArgsEnd > -1)
				{
					bool changesMade = false;
					// cref holds only the text between the two quotes; newCref is edited and
					// spliced back only if something changed.
					string cref = p.Substring(endQuote + 1, crefArgsEnd - endQuote - 1);
					string newCref = cref;
					int i = -1;
					// For each "(Of " the closing paren is replaced before the opening text,
					// because replacing the four-character "(Of " with one brace first would shift
					// i2 left by three. Trace for List(Of T): i=4, i2=9, giving List(Of T} and
					// then List{T}. The search resumes at i+1, so an occurrence without a closing
					// bracket is skipped rather than retried.
					while ((i = Fast_String.Index_Of(newCref, "(Of ", i + 1)) > -1)
					{
						int i2 = Bracket_Methods.Find_Closing(newCref, i, Bracket_Type.Round);
						if (i2 > -1)
						{
							String_Methods.Replace_At(ref newCref, i2, 1, "}");
							String_Methods.Replace_At(ref newCref, i, "(Of ".Length, "{");
							changesMade = true;
						}
					}
					if (changesMade)
					{
						// Splices the rewritten value over exactly cref.Length characters after
						// the opening quote, leaving the rest of the line as it was.
						String_Methods.Replace_At(ref p, endQuote + 1, cref.Length, newCref);
					}
				}
			}
		}

		/// <summary>
		/// Replaces a type parameter list "(Of ...)" with "&lt;...&gt;" and builds C# where clauses
		/// into s, one " where T: ..." per constrained parameter. It returns with p unchanged and s
		/// empty when the line has no '(', has no "(Of", or the "(Of" is not the first parenthesis
		/// on the line, or its closing bracket cannot be found.
		/// </summary>
		internal static void Fix_TypeParametersCSharp(ref string p, out string s)
		{
			s = "";
			if (Fast_String.Index_Of_Char(p, '(') == -1)
			{
				return;
			}
			int start = String_Methods.Find_Position(p, "(" + Special_Tokens_CSharp.Of_Token, 0);
			if (start == -1)
			{
				return;
			}
			// If an earlier '(' exists, the first parenthesis belongs to something else, for
			// example the parameter list in Sub F(x As List(Of T)), and no type parameter list is
			// converted.
			if (start > Fast_String.Index_Of_Char(p, '('))
			{
				return;
			}
			int start2 = Bracket_Methods.Find_Closing(p, start, Bracket_Type.Round);
			if (start2 == -1)
			{
				return;
			}
			// args is the text inside the round brackets; removing the Of keyword plus space
			// leaves a plain comma list such as "T As IComparable, U".
			string args = Bracket_Methods.Get_Contents(p, start, Bracket_Type.Round);
			String_Methods.Replace_String(ref args, Special_Tokens_CSharp.Of_Token + " ", "", false);
			string newArgs = "";
			// Splitting only on commas outside brackets keeps a braced constraint list such as
			// {Class, IDisposable, New} inside a single argument.
			foreach (string arg in String_Methods.Split_Outside_Brackets(args, ',', false))
			{
				string arg1 = arg.Trim();
				int asPos = String_Methods.Find_Keyword(arg1, Special_Tokens_CSharp.As_Token, 0);
				if (asPos > -1)
				{
					// basePart is the constraint text after the keyword found at asPos; the fixed
					// offset of two skips a two-letter keyword.
					string basePart = arg1.Substring(asPos + 2).Trim();
					// A New constraint without parentheses gets "()" appended, which is the form
					// the later comparison with "new()" matches.
					if (String_Methods.Find_Keyword(basePart, Special_Tokens_CSharp.New_Token, 0) > -1 && String_Methods.Find_Keyword(basePart, Special_Tokens_CSharp.New_Token + "()", 0) == -1)
					{
						String_Methods.Replace_String(ref basePart, Special_Tokens_CSharp.New_Token, Special_Tokens_CSharp.New_Token + "()", false);
					}
					bool isBracketed;
					// A leading brace marks a list of several constraints; the outer braces are
					// stripped (first and last character) and isBracketed triggers the reordering
					// below.
					if (Fast_String.Starts_With_Char(basePart, '{'))
					{
						basePart = basePart.Substring(1, basePart.Length - 2);
						isBracketed = true;
					}
					else
					{
						isBracketed = false;
					}
					// From here on arg1 holds only the type parameter's name, possibly with an In
					// or Out variance keyword in front.
					arg1 = arg1.Substring(0, asPos).Trim();
					String_Methods.Replace_String(ref basePart, Special_Tokens_CSharp.Class_Token, Special_Tokens_CSharp.Class_Token, false);
					String_Methods.Replace_String(ref basePart, Special_Tokens_CSharp.Structure_Token, Special_Tokens_CSharp.Struct_Token, false);
					// A constraint that is itself generic, such as IComparer(Of T), is run through
					// Parse_Declared_Type so its type arguments are converted too; the separate
					// generic output is discarded.
					if (Fast_String.Index_Of_Char(basePart, '(') > -1 && String_Methods.Find_Position(basePart, "(Of ", 0, false, true) > -1)
					{
						string ignore;
						Line_Conversion.Parse_Declared_Type(ref basePart, out ignore, false, -1, -1);
					}
					if (isBracketed)
					{
						// Rebuilds the constraint list in the order class or struct, base type,
						// interfaces, new(). A part starting with 'I' counts as an interface; the
						// first other part is taken as the base type, and once one is found every
						// further unmatched part is appended to interfaces. For example parts
						// new(), IDisposable, class come out as class, IDisposable, new().
						string classKeyword = "";
						string newKeyword = "";
						string interfaces = "";
						string others = "";
						foreach (string argPart in String_Methods.Split_Outside_Brackets(basePart, ',', false))
						{
							string part = argPart.Trim();
							if (part == "class" || part == "struct")
							{
								classKeyword = part;
							}
							else if (part == "new()")
							{
								newKeyword = "new()";
							}
							else if (Fast_String.Starts_With_Char(part, 'I') || others.Length > 0)
							{
								if (interfaces.Length > 0)
								{
									interfaces += ", ";
								}
								interfaces += part;
							}
							else
							{
								others = part;
							}
						}
						basePart = "";
						if (classKeyword.Length > 0)
						{
							basePart = classKeyword;
						}
						if (others.Length > 0)
						{
							if (basePart.Length > 0)
							{
								basePart += ", ";
							}
							basePart += others;
						}
						if (interfaces.Length > 0)
						{
							if (basePart.Length > 0)
							{
								basePart += ", ";
							}
							basePart += interfaces;
						}
						if (newKeyword.Length > 0)
						{
							if (basePart.Length > 0)
							{
								basePart += ", ";
							}
							basePart += newKeyword;
						}
					}

					// Clauses accumulate with a leading space so the caller can append s directly
					// after the header; a non-braced constraint is used as it stands.
					s += " where " + arg1 + ": " + basePart;
				}
				// Variance keywords Out and In on a type parameter are rewritten to the lowercase
				// out and in used by C#.
				if (String_Methods.Starts_With_Keyword(arg1, "Out "))
				{
					String_Methods.Replace_Keyword(ref arg1, "Out ", "out ", false);
				}
				else if (String_Methods.Starts_With_Keyword(arg1, "In "))
				{
					String_Methods.Replace_Keyword(ref arg1, "In ", "in ", false);
				}
				// Parameter names are joined with ", " in their original order, constrained or
				// not.
				if (newArgs.Length == 0)
				{
					newArgs = arg1;
				}
				else
				{
					newArgs = newArgs + ", " + arg1;
				}
			}
			newArgs = "<" + newArgs + ">";
			// Replaces from the opening paren through the closing paren inclusive, hence the
			// length 1 + start2 - start. Example: Class Box(Of T As New) becomes Class Box<T>,
			// with s set to " where T: new()".
			String_Methods.Replace_At(ref p, start, 1 + start2 - start, newArgs);
		}

		/// <summary>
		/// Converts one Imports line into a using directive. It reports through belongInSourceFile
		/// that the caller should keep the line in the source file, returns the imported name in
		/// origLibrary, and may return a separate using line for a nested namespace in nestedUsing.
		/// Aliases are recorded in g_ImportMap.
		/// </summary>
		internal static void Process_ImportsCSharp(ref string p, out bool belongInSourceFile, out string origLibrary, Dictionary<string, string> g_ImportMap, out string nestedUsing)
		{
			belongInSourceFile = false;
			origLibrary = "";
			nestedUsing = "";
			// The line is trimmed first, so the rewritten directive carries no leading
			// indentation.
			p = p.Trim();
			String_Methods.Replace_String(ref p, "Imports ", "using ", false);
			//Aliased Imports
			int equalPos = Fast_String.Index_Of_Char(p, '=');
			// An '=' marks an alias import: for "Imports VB = Microsoft.VisualBasic" the alias is
			// the last word before '=' and origLibrary is the text after it. An alias already in
			// the map keeps its first target, and an empty alias is not added.
			bool isAliasedImport = equalPos > -1;
			if (isAliasedImport)
			{
				origLibrary = p.Substring(equalPos + 1).Trim();
				string libraryNickname = Identifier_Methods.Get_Last_Word(p.Substring(0, equalPos));
				if (libraryNickname.Length > 0 && !g_ImportMap.ContainsKey(libraryNickname))
				{
					g_ImportMap.Add(libraryNickname, origLibrary);
				}
			}
			else
			{
				// Without an alias, everything after "using " is the imported name; this relies on
				// the line having started with Imports.
				origLibrary = p.Substring("using ".Length).Trim();
			}
			// Imports of the Microsoft.VisualBasic namespace itself, or of any sub-namespace other
			// than the four listed, are flagged for the source file and returned with no further
			// rewriting. Non-aliased imports of that kind also go to Late_Binding first. The four
			// listed sub-namespaces fall through to normal handling.
			if (String_Methods.Find_Position(p, "MICROSOFT.VISUALBASIC", 0) > -1)
			{
				if (String_Methods.Ends_With(p, "MICROSOFT.VISUALBASIC", true, false))
				{
					belongInSourceFile = true;
					return;
				}
				if (!String_Methods.Ends_With(p, "MICROSOFT.VISUALBASIC.APPLICATIONSERVICES") &&
					!String_Methods.Ends_With(p, "MICROSOFT.VISUALBASIC.DEVICES") &&
					!String_Methods.Ends_With(p, "MICROSOFT.VISUALBASIC.FILEIO") &&
					!String_Methods.Ends_With(p, "MICROSOFT.VISUALBASIC.LOGGING"))
				{
					if (!isAliasedImport)
					{
						Late_Binding.Handle_Possible_Late_Bound_Import(origLibrary);
					}
					belongInSourceFile = true;
					return;
				}
			}

			// old keeps the name before Fix_Global_References_CSharp rewrites origLibrary, so the
			// final Replace_String can swap the old text for the new within p.
			string old = origLibrary;
			bool global;
			bool isType;
			string nestedName;
			Utility_Methods_Manipulation.Fix_Global_References_CSharp(ref origLibrary, isAliasedImport, out global, out isType, out nestedName);
			// When the import names a type rather than a namespace, an aliased form is left as it
			// is. Otherwise the option Use_Using_Static turns it into "using static". Failing
			// both, the line is replaced by the commented-out current line and an issue is logged,
			// because a plain C# using directive accepts only namespaces.
			if (isType)
			{
				if (isAliasedImport)
				{
					return;
				}
				if (g_Options.Use_Using_Static)
				{
					String_Methods.Replace_String(ref p, "using ", "using static ", false, false, true);
					return;
				}
				// The nested using line is produced only for non-global imports with a nested
				// name, and it is offered alongside the commented-out line rather than replacing
				// it.
				if (!global && nestedName.Length > 0)
				{
					nestedUsing = String_Methods.Get_Leading_Whitespace(p) + "using " + nestedName + ";";
				}
				p = Expression_Methods.Comment_Out(Conversion_Log.Current_Line);
				Conversion_Log.Add(Conversion_Issue.CommentedLineSinceCSharpNonAliasedUsingStatementsOnlyOperateOnNamespaces);
				return;
			}

			// A global namespace import without an alias is flagged for the source file and left
			// as "using ..." with its original name.
			if (global && !isAliasedImport)
			{
				belongInSourceFile = true;
				return;
			}
			String_Methods.Replace_String(ref p, old, origLibrary, false);
		}

		/// <summary>
		/// Turns "Using a As New X, b As New Y" into a C# using statement with the resources in
		/// parentheses. Resources declared with the same type as the first are merged into one
		/// declarator list. A resource of another type gets its own nested Using line inserted
		/// after line i, plus an End Using at the block end, with the body re-indented. Inserted
		/// lines are still in Visual Basic form, and i is moved past them.
		/// </summary>
		internal static void Convert_UsingStatementCSharp(ref string p, List<string> lines, ref int i, List<string> entireFile, bool isVBDirective)
		{
			int usingPos = String_Methods.Find_Keyword(p, Special_Tokens_CSharp.Using_Token, 0);
			string resources = p.Substring(usingPos + Special_Tokens_CSharp.Using_Token.Length).Trim();
			// The resource text is removed from p so that only the keyword and indentation remain;
			// the rebuilt list is put back in parentheses at the end.
			String_Methods.Replace_String(ref p, resources, "", false);
			string[] parts = String_Methods.Split_Outside_Brackets(resources, ',', false);
			string newResources = "";
			string firstType = "";
			bool nestingStarted = false;
			int nestingCount = 0;
			string indentation = String_Methods.Get_Leading_Whitespace(p);
			// For directive lines the Tab text is stripped from the indentation that inserted
			// lines will use.
			if (isVBDirective)
			{
				String_Methods.Replace_String(ref indentation, Line_Helpers.Tab, "", false);
			}
			int blockEnd = -1;
			for (int j = 0; j < parts.Length; j++)
			{
				string part;
				bool hasAsClause = false;
				bool isUntypedAssignment = false;
				// A resource counts as a declaration if it has an As clause, or if it assigns to a
				// name with no type in Symbol_Table. An assignment to a known variable is kept as
				// a plain expression and not passed through declaration conversion.
				if (String_Methods.Find_Keyword(parts[j], Special_Tokens_CSharp.As_Token, 0) > -1)
				{
					hasAsClause = true;
				}
				else
				{
					int equalsPos = String_Methods.Find_Position(parts[j], '=', 0);
					if (equalsPos > -1)
					{
						string left = Expression_Methods.Get_Left_Operand(parts[j], equalsPos, Operand_Boundary.None);
						if (left.Length > 0)
						{
							string knownType = Symbol_Table.Get_Variable_Type(left);
							if (knownType.Length == 0)
							{
								isUntypedAssignment = true;
							}
						}
					}
				}
				if (hasAsClause || isUntypedAssignment)
				{
					// Prefixing Dim makes Convert_Variable_Declaration treat the resource as a
					// local. It is called with checkUnusedLocals false, so a resource is never
					// dropped as unused, and it yields C# text whose first word is the type.
					parts[j] = Special_Tokens_CSharp.Dim_Token + " " + parts[j].Trim();
					part = parts[j].Trim();
					string declaredName;
					string arrayPart;
					bool isWithEvents;
					Convert_Variable_Declaration(Special_Tokens_CSharp.Dim_Token, ref part, false, false, false, out declaredName, "", false, false, false, out arrayPart, out isWithEvents, entireFile, lines, i, null, null, false);
					string type = Identifier_Methods.Get_First_Word(part);
					if (firstType.Length == 0)
					{
						firstType = type;
					}
					else if (type == firstType && !isUntypedAssignment)
					{
						part = part.Substring(type.Length).TrimStart();
					}
					else
					{
						// A different type starts a nested block. The block end is found once, on
						// first need. Inserting End Using at blockEnd and the new Using line at i
						// (after i moves on by one) puts two lines at or before the old end, so
						// blockEnd moves by two. Every line between the new Using and that end
						// then gets one more Tab.
						if (!nestingStarted)
						{
							nestingStarted = true;
							blockEnd = Block_Methods.Find_Block_End(lines, i);
						}
						if (blockEnd > -1)
						{
							nestingCount++;
							lines.Insert(blockEnd, indentation + Special_Tokens_CSharp.End_Using_Token);
							i = i + 1;
							string nestedIndentation = indentation + String_Methods.Tabs(nestingCount);
							lines.Insert(i, nestedIndentation + "Using " + part);
							blockEnd += 2;
							for (int k = i + 1; k < blockEnd; k++)
							{
								lines[k] = Line_Helpers.Tab + lines[k];
							}
							// A resource moved to its own nested Using is left out of
							// newResources. If no block end was found it falls through and stays
							// in the list.
							continue;
						}
					}
				}
				else
				{
					part = parts[j].Trim();
				}
				if (j == 0)
				{
					newResources = part;
				}
				else
				{
					newResources = newResources + ", " + part;
				}
			}
			// Only the first "Using " is replaced, and the resources go back in parentheses right
			// after it.
			String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Using_Token + " ", Special_Tokens_CSharp.Using_Token + " (" + newResources + ")", false);
		}

		/// <summary>
		/// Converts an Event declaration. "Event E As H" becomes an event with the converted type
		/// H. "Event E(params)" becomes an event of a handler delegate type, and unless the event
		/// implements an interface member, a delegate declaration for that type is returned through
		/// delegateDeclaration for the caller to emit. The Implements clause is removed; Shared and
		/// Shadows become static and new.
		/// </summary>
		internal static void Convert_Event_Declaration(string accessModifier, ref string p, bool isInInterface, out string delegateDeclaration, out string eventName, string className, bool allowExplicitImplementation)
		{
			delegateDeclaration = "";
			string csAccessModifier = "";
			bool isShadows = false;
			bool isImplementation = false;
			string interfaceName = "";
			// From an Implements clause the interface name is the first implemented event up to
			// its last dot, so "Implements INotify.Changed" gives INotify. The offset of 2 skips
			// the spaces around the keyword, and the clause is cut from p.
			int implementsPos = String_Methods.Find_Position(p, " " + Special_Tokens_CSharp.Implements_Token + " ", 0);
			if (implementsPos > -1)
			{
				isImplementation = true;
				string implemented = p.Substring(implementsPos + 2 + Special_Tokens_CSharp.Implements_Token.Length);
				string[] implementedEvents = String_Methods.Split_Outside_Brackets(implemented, ',', false);
				string firstEvent = implementedEvents[0].Trim();
				int lastDot = Fast_String.Last_Index_Of_Char(firstEvent, '.');
				if (lastDot > -1)
				{
					interfaceName = firstEvent.Substring(0, lastDot);
				}
				p = p.Substring(0, implementsPos);
			}
			String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Event_Token + " ", Special_Tokens_CSharp.Event_Token + " ", false);
			String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Shared_Token + " ", Special_Tokens_CSharp.Static_Token + " ", false);
			isShadows = String_Methods.Find_Keyword(p, Special_Tokens_CSharp.Shadows_Token, 0) > -1;
			// Interface members get no modifier. Elsewhere a given modifier is converted in place;
			// with none, public is inserted after the indentation and accessModifier is set to the
			// capitalized token so the delegate built later carries the same modifier.
			if (!isInInterface)
			{
				if (accessModifier.Length > 0)
				{
					csAccessModifier = Type_Conversion.Convert_Access_Modifier(accessModifier, false);
					String_Methods.Replace_Keyword(ref p, accessModifier + " ", csAccessModifier + " ", false);
				}
				else
				{
					int indentLength = p.Length - p.TrimStart(' ').Length;
					csAccessModifier = Special_Tokens_CSharp.Public_Token;
					accessModifier = String_Methods.Capitalize(Special_Tokens_CSharp.Public_Token);
					p = p.Insert(indentLength, csAccessModifier + " ");
				}
			}
			string handlerType;
			string asType;
			string typeArguments;
			Declaration_Methods.Parse_Event(p, out eventName, out handlerType, out asType, out typeArguments);
			if (asType.Length > 0)
			{
				// With type arguments, p is cut at "(Of " and the C# form of the arguments from
				// Parse_Event is inserted after the type below.
				if (typeArguments.Length > 0)
				{
					int ofPos = String_Methods.Find_Position(p, "(" + Special_Tokens_CSharp.Of_Token + " ", 0);
					p = p.Substring(0, ofPos);
				}
				string csType = Type_Conversion.Convert_Type(asType);
				// The " As Type" text is removed and the converted type is placed right after the
				// Event keyword, with new in front when the event shadows.
				String_Methods.Replace_String(ref p, " " + Special_Tokens_CSharp.As_Token + " " + asType, "", false);
				if (isShadows)
				{
					String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Shadows_Token + " " + Special_Tokens_CSharp.Event_Token + " ", Special_Tokens_CSharp.New_Token + " " + Special_Tokens_CSharp.Event_Token + " " + csType + typeArguments + " ", false);
				}
				else
				{
					String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Event_Token + " ", Special_Tokens_CSharp.Event_Token + " " + csType + typeArguments + " ", false);
				}
				// For an explicit interface implementation, the access modifier is dropped and the
				// name is qualified as Interface.Event, since C# explicit implementations take no
				// access modifier.
				if (isImplementation && allowExplicitImplementation && g_Options.Use_Explicit_Interface_Events)
				{
					String_Methods.Replace_Keyword(ref p, csAccessModifier + " ", "", false, false, true);
					String_Methods.Replace_Keyword(ref p, eventName, interfaceName + "." + eventName, false, false, true);
				}
			}
			else
			{
				// A declaration without parentheses gets "()" so that the parameter text can be
				// read from a real bracket pair and comes out empty.
				int openParen = Fast_String.Index_Of_Char(p, '(');
				if (openParen == -1)
				{
					p = p + "()";
					openParen = Fast_String.Index_Of_Char(p, '(');
				}
				string parameters = Bracket_Methods.Get_Contents(p, openParen, Bracket_Type.Round).Trim();
				// When implementing an interface event, the handler type is looked up from the
				// interface's base name, its type-argument count and the event name, instead of
				// using the one from Parse_Event.
				if (isImplementation && interfaceName.Length > 0)
				{
					string interfaceBaseName;
					string interfaceTypeArguments;
					Generic_Methods.Split_Generic_Name(interfaceName, out interfaceBaseName, out interfaceTypeArguments);
					int typeArgumentCount;
					if (interfaceTypeArguments.Length > 0)
					{
						typeArgumentCount = Generic_Methods.Count_Type_Arguments(interfaceTypeArguments);
					}
					else
					{
						typeArgumentCount = 0;
					}
					handlerType = Declaration_Methods.Get_Interface_Event_Type(interfaceBaseName, typeArgumentCount, eventName, "");
					handlerType = Expression_Methods.Clean_Type_Name(handlerType);
				}
				string newDeclaration;
				// The event line is built from scratch: interface members carry no modifier,
				// shadowing events get new, and implementing events are public whatever modifier
				// was given.
				if (isInInterface)
				{
					if (isShadows)
					{
						newDeclaration = Special_Tokens_CSharp.New_Token + " " + Special_Tokens_CSharp.Event_Token + " " + handlerType + " " + eventName;
					}
					else
					{
						newDeclaration = Special_Tokens_CSharp.Event_Token + " " + handlerType + " " + eventName;
					}
				}
				else if (isShadows)
				{
					newDeclaration = csAccessModifier + " " + Special_Tokens_CSharp.New_Token + " " + Special_Tokens_CSharp.Event_Token + " " + handlerType + " " + eventName;
				}
				else if (isImplementation)
				{
					newDeclaration = Special_Tokens_CSharp.Public_Token + " " + Special_Tokens_CSharp.Event_Token + " " + handlerType + " " + eventName;
				}
				else
				{
					newDeclaration = csAccessModifier + " " + Special_Tokens_CSharp.Event_Token + " " + handlerType + " " + eventName;
				}
				string indentation = String_Methods.Get_Leading_Whitespace(p);
				// Implementing events stop here: delegateDeclaration stays empty and only the
				// event line is written.
				if (isImplementation)
				{
					p = indentation + newDeclaration;
					return;
				}
				if (isInInterface)
				{
					// The delegate is built in Visual Basic form ("Delegate Sub H(params)") and
					// then run through Method_Header_Converter, so the parameters get the same
					// conversion as ordinary method headers; a semicolon is added afterwards.
					delegateDeclaration = String_Methods.Capitalize(Special_Tokens_CSharp.Delegate_Token) + " " + String_Methods.Capitalize(Special_Tokens_CSharp.Sub_Token) + " " + handlerType + "(" + parameters + ")";
				}
				else
				{
					delegateDeclaration = accessModifier + " " + (isShadows ? Special_Tokens_CSharp.New_Token + " " : "") + String_Methods.Capitalize(Special_Tokens_CSharp.Delegate_Token) + " " + String_Methods.Capitalize(Special_Tokens_CSharp.Sub_Token) + " " + handlerType + "(" + parameters + ")";
				}
				Method_Header_Converter converter = new Method_Header_Converter();
				converter.Convert_Header(accessModifier, ref delegateDeclaration, isInInterface, false, false, false, false, false, className, true, false, null);
				delegateDeclaration = indentation + delegateDeclaration + ";";
				p = indentation + newDeclaration;
			}
		}

		/// <summary>
		/// Applies expression fixes to a line that is not an Imports line: Global. prefixes, the
		/// Mod operator, a float literal suffix in Font constructors and a log entry for MyClass,
		/// followed by operator and parenthesis conversion. Type names taken off Global. prefixes
		/// are returned in globalTypeMarkers for the caller.
		/// </summary>
		internal static void Convert_Global_References(ref string p, out string globalTypeMarkers)
		{
			globalTypeMarkers = "";
			if (Fast_String.Index_Of_Char(p, '.') > -1 && !String_Methods.Starts_With_Keyword(p.TrimStart(), Special_Tokens_CSharp.Imports_Token))
			{
				int i = -1;
				// Inside angle brackets Global. becomes global::. Elsewhere the prefix is deleted
				// and the following type name is recorded once in globalTypeMarkers, wrapped
				// between fixed start and end text. After a deletion the search resumes at i+1,
				// which is already past the text that moved left.
				while ((i = String_Methods.Find_Keyword(p, "Global.", i + 1, false, true)) > -1)
				{
					if (Bracket_Methods.Is_Inside(p, i, Bracket_Type.Angle))
					{
						String_Methods.Replace_At(ref p, i, "Global.".Length, "global::");
					}
					else
					{
						string typeName = Identifier_Methods.Get_First_Word(p.Substring(i + "Global.".Length));
						string marker = "DorbevoGlobalStart" + typeName + "DorbevoGlobalEnd";
						if (!globalTypeMarkers.Contains(marker))
						{
							globalTypeMarkers = globalTypeMarkers + marker;
						}
						p = p.Remove(i, "Global.".Length);
					}
				}
			}
			// The Mod operator is matched with a space on each side and becomes %.
			String_Methods.Replace_String(ref p, " Mod ", " % ", true);
			if (Fast_String.Index_Of_Char(p, '(') > -1)
			{
				// In lines that create a Font, the Visual Basic single-precision suffix ! before a
				// comma or closing paren becomes F, so 12!) becomes 12F). The replacement covers
				// the whole line, not only the constructor arguments.
				if (Fast_String.Index_Of(p, "System.Drawing.Font(") > -1 || String_Methods.Find_Position(p, "new Font(", 0) > -1)
				{
					p = p.Replace("!,", "F,");
					p = p.Replace("!)", "F)");
				}
			}
			if (Fast_String.Index_Of_Char(p, '.') > -1 && String_Methods.Find_Keyword(p, "MyClass.", 0) > -1)
			{
				Conversion_Log.Add(Conversion_Issue.MyClassKeyword);
			}
			// Operator conversion runs after the Mod replacement, and parenthesis fixing runs last
			// on the finished text.
			Line_Conversion.Convert_Operators(ref p);
			Statement_Conversion.Fix_Parentheses(ref p);
		}

		/// <summary>
		/// Converts a Structure header. It settles the Partial keyword and the access modifier,
		/// renames Structure and Shadows to struct and new, and converts any type parameter list,
		/// returning its where clauses. A default modifier is skipped only when
		/// Access_Modifier_Only_On_First_Part is enabled and the header is partial.
		/// </summary>
		internal static void Convert_Structure_Header(string line, string accessModifier, ref string p, bool isVBDirective, out string whereClauses)
		{
			Handle_Partial_Keyword(ref p, Special_Tokens_CSharp.Struct_Token, ref accessModifier);
			if (accessModifier.Length > 0)
			{
				String_Methods.Replace_Keyword(ref p, accessModifier, Type_Conversion.Convert_Access_Modifier(accessModifier, false), false);
			}
			else if (!Settings.Is_Enabled(Setting_Ids.Access_Modifier_Only_On_First_Part) || String_Methods.Find_Keyword(p, Special_Tokens_CSharp.Partial_Token, 0) <= -1)
			{
				Line_Conversion.Add_Default_Access_Modifier(ref p, isVBDirective);
			}
			String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Structure_Token, Special_Tokens_CSharp.Struct_Token, false);
			String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Shadows_Token, Special_Tokens_CSharp.New_Token, false);
			// Fix_TypeParametersCSharp is reached only when the Of keyword appears; otherwise no
			// clauses are produced.
			if (String_Methods.Find_Keyword(p, Special_Tokens_CSharp.Of_Token, 0) > -1)
			{
				Fix_TypeParametersCSharp(ref p, out whereClauses);
				return;
			}
			whereClauses = "";
		}

		/// <summary>
		/// Converts a Class or Module header along the same path as structures, also mapping
		/// NotInheritable and MustInherit to sealed and abstract. A Module becomes a class marked
		/// static, or abstract when targeting C# 1, which has no static classes.
		/// </summary>
		internal static void Convert_Class_Header(string className, Header_Kind kind, string accessModifier, ref string p, bool isVBDirective, out string whereClauses)
		{
			Handle_Partial_Keyword(ref p, kind == Header_Kind.ModuleHeader ? Special_Tokens_CSharp.Module_Token : Special_Tokens_CSharp.Class_Token, ref accessModifier);
			if (accessModifier.Length > 0)
			{
				String_Methods.Replace_Keyword(ref p, accessModifier, Type_Conversion.Convert_Access_Modifier(accessModifier, false), false);
			}
			else if (!Settings.Is_Enabled(Setting_Ids.Access_Modifier_Only_On_First_Part) || String_Methods.Find_Keyword(p, Special_Tokens_CSharp.Partial_Token, 0) <= -1)
			{
				Line_Conversion.Add_Default_Access_Modifier(ref p, isVBDirective);
			}
			String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Class_Token, Special_Tokens_CSharp.Class_Token, false);
			String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.NotInheritable_Token, Special_Tokens_CSharp.Sealed_Token, false);
			String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.MustInherit_Token, Special_Tokens_CSharp.Abstract_Token, false);
			String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Shadows_Token, Special_Tokens_CSharp.New_Token, false);
			if (kind == Header_Kind.ModuleHeader)
			{
				string moduleModifier = Target_Settings.Is_CSharp_One ? Special_Tokens_CSharp.Abstract_Token : Special_Tokens_CSharp.Static_Token;
				// For "Partial Module" the modifier goes in front of Partial, giving modifier,
				// Partial, Class in that order.
				if (String_Methods.Find_Keyword(p, Special_Tokens_CSharp.Partial_Token, 0, false, true) > -1)
				{
					String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Partial_Token + " " + Special_Tokens_CSharp.Module_Token + " ", moduleModifier + " " + Special_Tokens_CSharp.Partial_Token + " " + Special_Tokens_CSharp.Class_Token + " ", false);
				}
				else
				{
					String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Module_Token + " ", moduleModifier + " " + Special_Tokens_CSharp.Class_Token + " ", false);
				}
			}
			if (String_Methods.Find_Keyword(p, Special_Tokens_CSharp.Of_Token, 0) > -1)
			{
				Fix_TypeParametersCSharp(ref p, out whereClauses);
				return;
			}
			whereClauses = "";
		}

		/// <summary>
		/// Converts an Enum header and reports its underlying type. With an As clause the type is
		/// mapped through Get_Simple_Type and emitted after a colon; without one underlyingType is
		/// Int and no colon is written. p is rebuilt as everything through the Enum keyword, then
		/// the name, so any text after the name, including the As clause, is dropped.
		/// </summary>
		internal static void Convert_Enum_Header(string accessModifier, ref string p, bool isVBDirective, out Simple_Type underlyingType)
		{
			if (accessModifier.Length > 0)
			{
				String_Methods.Replace_Keyword(ref p, accessModifier, Type_Conversion.Convert_Access_Modifier(accessModifier, false), false);
			}
			else
			{
				Line_Conversion.Add_Default_Access_Modifier(ref p, isVBDirective);
			}
			String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Enum_Token, Special_Tokens_CSharp.Enum_Token, false);
			String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Shadows_Token, Special_Tokens_CSharp.New_Token, false);
			string csType;
			bool hasType;
			int asPos = String_Methods.Find_Keyword(p, Special_Tokens_CSharp.As_Token, 0);
			if (asPos > -1)
			{
				string type = p.Substring(asPos + Special_Tokens_CSharp.As_Token.Length).Trim();
				underlyingType = Type_Inference.Get_Simple_Type(type);
				csType = Type_Inference.Get_Type_Name(underlyingType);
				hasType = true;
			}
			else
			{
				underlyingType = Simple_Type.Int;
				csType = "";
				hasType = false;
			}
			string enumName = Declaration_Methods.Get_Type_Name(p);
			// enumPos is the index of the space before Enum, so the prefix length enumPos + 1 +
			// keyword length ends right after the keyword.
			int enumPos = Fast_String.Index_Of(p, " " + Special_Tokens_CSharp.Enum_Token);
			if (hasType && csType.Length > 0)
			{
				p = p.Substring(0, enumPos + 1 + Special_Tokens_CSharp.Enum_Token.Length) + " " + enumName + ": " + csType;
				return;
			}
			p = p.Substring(0, enumPos + 1 + Special_Tokens_CSharp.Enum_Token.Length) + " " + enumName;
		}

		/// <summary>
		/// Wraps large hexadecimal literals in unchecked((int)...). A literal qualifies when it is
		/// at least ten characters long (0x plus eight or more digits), has no type suffix, and its
		/// type is UnsignedInt, Long or UnsignedLong.
		/// </summary>
		internal static void Convert_Large_Hex_Literals(ref string p)
		{
			int i = -1;
			while ((i = String_Methods.Find_Position(p, "0x", i + 1, true, true)) > -1)
			{
				int length = Literal_Methods.Get_Hex_Literal_Length(p.Substring(i));
				if (length >= 10)
				{
					string literal = p.Substring(i, length);
					bool hasTypeSuffix;
					Simple_Type type = Literal_Methods.Get_Literal_Type(literal, Code_Language.VBCode, out hasTypeSuffix);
					if (!hasTypeSuffix)
					{
						if (type == Simple_Type.UnsignedInt || type == Simple_Type.Long || type == Simple_Type.UnsignedLong)
						{
							String_Methods.Replace_At(ref p, i, length, "unchecked((int)" + literal + ")");
							// Moving i past the inserted prefix lands it on the literal's 0x; the
							// next search starts one character later, so the same literal is not
							// wrapped twice.
							i += "unchecked((int)".Length;
						}
					}
				}
			}
		}

		/// <summary>
		/// Makes sure Partial sits directly before the type keyword. Partial is added when
		/// Partial_Type_State marks the type as partial, and the modifier recorded for another part
		/// is copied in when this header has none. For "Partial Public Class A" Partial is removed
		/// and put back before Class.
		/// </summary>
		private static void Handle_Partial_Keyword(ref string p, string typeKeyword, ref string accessModifier)
		{
			bool isPartial;
			if (String_Methods.Find_Keyword(p, Special_Tokens_CSharp.Partial_Token, 0) > -1)
			{
				isPartial = true;
				if (String_Methods.Find_Keyword(p, Special_Tokens_CSharp.Partial_Token + " " + typeKeyword, 0) == -1)
				{
					String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Partial_Token + " ", "", false);
					String_Methods.Replace_Keyword(ref p, typeKeyword, Special_Tokens_CSharp.Partial_Token + " " + typeKeyword, false);
				}
				else
				{
					String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Partial_Token + " ", Special_Tokens_CSharp.Partial_Token + " ", false);
				}
			}
			else if (Partial_Type_State.Is_Partial)
			{
				isPartial = true;
				String_Methods.Replace_Keyword(ref p, typeKeyword, Special_Tokens_CSharp.Partial_Token + " " + typeKeyword, false);
			}
			else
			{
				isPartial = false;
			}
			// The inherited modifier is put after the indentation and also written to
			// accessModifier, so the caller converts it like one written in the source.
			if (isPartial && accessModifier.Length == 0)
			{
				string otherPartModifier = Partial_Type_State.Access_Modifier;
				if (otherPartModifier.Length > 0)
				{
					p = String_Methods.Get_Leading_Whitespace(p) + otherPartModifier + " " + p.Trim();
					accessModifier = otherPartModifier;
				}
			}
		}

		/// <summary>
		/// Converts an Interface header along the same path as classes and structures, including
		/// the partial handling, the default access modifier rule, Shadows to new, and type
		/// parameters with where clauses.
		/// </summary>
		internal static void Convert_Interface_Header(string line, string accessModifier, ref string p, bool isVBDirective, out string whereClauses)
		{
			Handle_Partial_Keyword(ref p, Special_Tokens_CSharp.Interface_Token, ref accessModifier);
			if (accessModifier.Length > 0)
			{
				String_Methods.Replace_String(ref p, accessModifier, Type_Conversion.Convert_Access_Modifier(accessModifier, false), false);
			}
			else if (!Settings.Is_Enabled(Setting_Ids.Access_Modifier_Only_On_First_Part) || String_Methods.Find_Keyword(p, Special_Tokens_CSharp.Partial_Token, 0) <= -1)
			{
				Line_Conversion.Add_Default_Access_Modifier(ref p, isVBDirective);
			}
			String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Interface_Token, Special_Tokens_CSharp.Interface_Token, false);
			String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Shadows_Token, Special_Tokens_CSharp.New_Token, false);
			if (String_Methods.Find_Keyword(p, Special_Tokens_CSharp.Of_Token, 0) > -1)
			{
				Fix_TypeParametersCSharp(ref p, out whereClauses);
				return;
			}
			whereClauses = "";
		}

		/// <summary>
		/// First pass, run only on lines containing '=', converts "TypeOf x == T" or "TypeOf x !=
		/// T" into "x is T". Second pass turns GetType( into typeof( and rewrites array parentheses
		/// inside typeof arguments as square brackets.
		/// </summary>
		internal static void Convert_TypeOf_Expressions(ref string p)
		{
			if (Fast_String.Index_Of_Char(p, '=') > -1)
			{
				int i = -1;
				while (p.Length > i + 1 && (i = String_Methods.Find_Keyword(p, Special_Tokens_CSharp.TypeOf_Token, i + 1)) > -1)
				{
					// An occurrence preceded by a dot is a member name, not the operator, and is
					// skipped.
					if (i > 0 && p[i - 1] == '.')
					{
						continue;
					}
					bool isParenthesized = false;
					int searchStart;
					int operandStart = i + Special_Tokens_CSharp.TypeOf_Token.Length;
					// When the operand is parenthesized, the operator search starts after its
					// closing paren so that an == inside the operand is not taken. isParenthesized
					// is set only if the '(' directly follows the keyword; that decides whether
					// one extra character, the space, is removed with the keyword below.
					if (String_Methods.Next_Non_Whitespace_Char(p, operandStart) == '(')
					{
						int openParen = String_Methods.Find_Position(p, '(', operandStart);
						if (openParen == operandStart)
						{
							isParenthesized = true;
						}
						int closeParen = Bracket_Methods.Find_Closing(p, openParen, Bracket_Type.Round);
						if (closeParen == -1)
						{
							continue;
						}
						searchStart = closeParen;
					}
					else
					{
						searchStart = i;
					}
					int equalsPos = String_Methods.Find_Position(p, "==", searchStart);
					int notEqualsPos = String_Methods.Find_Position(p, "!=", searchStart);
					int operatorPos = -1;
					// Whichever of == and != comes first after the operand is used; the != case is
					// passed to Adjust_Negated_Type_Check, which may adjust p, i and operatorPos
					// together.
					if (equalsPos > -1 && (notEqualsPos == -1 || equalsPos < notEqualsPos))
					{
						operatorPos = equalsPos;
					}
					else if (notEqualsPos > -1 && (equalsPos == -1 || notEqualsPos < equalsPos))
					{
						operatorPos = notEqualsPos;
						Line_Conversion.Adjust_Negated_Type_Check(ref p, ref i, ref operatorPos);
					}
					if (operatorPos > -1)
					{
						string right = Expression_Methods.Get_Right_Operand(p, operatorPos + 1, Operand_Boundary.None);
						// A right operand ending in ')' has its outer parentheses removed unless
						// they hold only parens, spaces and commas, so (Foo) becomes Foo while an
						// array rank such as () or (,) is kept.
						if (Fast_String.Ends_With_Char(right, ')'))
						{
							int rightEnd = Fast_String.Index_Of(p, right) + right.Length - 1;
							int rightOpen = Bracket_Methods.Find_Opening(p, rightEnd, Bracket_Type.Round);
							if (rightOpen > -1)
							{
								string parenthesized = p.Substring(rightOpen, 1 + rightEnd - rightOpen);
								if (!String_Methods.Consists_Of(parenthesized, "() ,"))
								{
									Statement_Conversion.Remove_Parentheses(ref p, rightOpen);
								}
							}
						}
						// The operator is replaced first; because it lies to the right of the
						// keyword, index i still points at the keyword for the removal that
						// follows.
						String_Methods.Replace_At(ref p, operatorPos, 2, Special_Tokens_CSharp.Is_Token);
						if (isParenthesized)
						{
							p = p.Remove(i, Special_Tokens_CSharp.TypeOf_Token.Length);
						}
						else
						{
							p = p.Remove(i, 1 + Special_Tokens_CSharp.TypeOf_Token.Length);
						}
					}
				}
			}
			if (Fast_String.Index_Of_Char(p, '(') > -1)
			{
				// Each typeof( argument has () turned into [] and (, ,) into [, ,]. These
				// replacements keep the same length, so writing sub back over sub.Length
				// characters after the '(' covers exactly the old contents.
				String_Methods.Replace_Keyword(ref p, "GetType(", "typeof(", true);
				int searchPosition = -1;
				while ((searchPosition = String_Methods.Find_Keyword(p, Special_Tokens_CSharp.TypeOf_Token + "(", searchPosition + 1)) > -1)
				{
					string sub = Bracket_Methods.Get_Contents(p, searchPosition + Special_Tokens_CSharp.TypeOf_Token.Length, Bracket_Type.Round);
					String_Methods.Replace_String(ref sub, "()", "[]", true);
					String_Methods.Replace_String(ref sub, "(,", "[,", true);
					String_Methods.Replace_String(ref sub, ",)", ",]", true);
					String_Methods.Replace_At(ref p, searchPosition + Special_Tokens_CSharp.TypeOf_Token.Length + 1, sub.Length, sub);
				}
			}
		}

		/// <summary>
		/// Rewrites "TryCast(x, T)" as "x As T", converting the type through Parse_Declared_Type
		/// and removing a trailing parenthesized part of it. When a '.' follows the call the result
		/// is wrapped in parentheses, so TryCast(o, Foo).Bar becomes (o As Foo).Bar.
		/// </summary>
		internal static void Fix_If_WeirdVBCallToTryCast(ref string p)
		{
			if (Fast_String.Index_Of_Char(p, '(') == -1)
			{
				return;
			}
			int i = -1;
			while ((i = String_Methods.Find_Keyword(p, "TryCast(", i + 1)) > -1)
			{
				int openPar = i + "TryCast".Length;
				string args = Bracket_Methods.Get_Contents(p, openPar, Bracket_Type.Round);
				string[] arg = String_Methods.Split_Outside_Brackets(args, ',', false);
				// A call without exactly two arguments ends the whole method, so later TryCast
				// calls on the same line are also left unchanged.
				if (arg.Length != 2)
				{
					return;
				}
				int closePar = Bracket_Methods.Find_Closing(p, openPar, Bracket_Type.Round);
				string part2 = arg[1].Trim();
				string type;
				Line_Conversion.Parse_Declared_Type(ref part2, out type, false, -1, -1);
				if (Fast_String.Ends_With_Char(part2, ')'))
				{
					int openPar2 = Bracket_Methods.Find_Opening_Reverse(part2, part2.Length - 1, Bracket_Type.Round);
					if (openPar2 > -1)
					{
						Statement_Conversion.Remove_Parentheses(ref part2, openPar2);
					}
				}
				string newPart = arg[0].Trim() + " " + Special_Tokens_CSharp.As_Token + " " + part2;
				if (String_Methods.Next_Non_Whitespace_Char(p, closePar + 1) == '.')
				{
					String_Methods.Replace_At(ref p, i, 1 + closePar - i, "(" + newPart + ")");
				}
				else
				{
					String_Methods.Replace_At(ref p, i, 1 + closePar - i, newPart);
				}
			}
		}

		/// <summary>
		/// Converts a Catch line into catch (Type name) with an optional when filter. A bare Catch
		/// keeps only the keyword. A variable without As takes its type, generic part and array
		/// part from knownVariables (matched ignoring case), or the Object token if none matches.
		/// The variable is registered in Symbol_Table.
		/// </summary>
		internal static void Convert_Catch_Clause(ref string p, List<Variable_Info> knownVariables)
		{
			if (String_Methods.Equals_Ignore_Case(p.Trim(), Special_Tokens_CSharp.Catch_Token))
			{
				String_Methods.Replace_String(ref p, Special_Tokens_CSharp.Catch_Token, Special_Tokens_CSharp.Catch_Token, false);
				return;
			}
			int catchPos = String_Methods.Find_Keyword(p, Special_Tokens_CSharp.Catch_Token, 0);
			int whenPos = String_Methods.Find_Position(p, " When ", 0);
			string unsupportedFilter = "";
			string filter = "";
			// A When clause becomes " when (condition)" if exception filters are enabled.
			// Otherwise it is logged and appended to the result after // so the original condition
			// stays visible. In both cases it is cut from p before the type is parsed.
			if (whenPos > -1)
			{
				if (g_Options.Use_Exception_Filters)
				{
					string condition = p.Substring(whenPos + " When".Length).Trim();
					filter = " when (" + condition + ")";
				}
				else
				{
					unsupportedFilter = p.Substring(whenPos);
					Conversion_Log.Add(Conversion_Issue.NoEquivalentToWhen);
				}
				p = p.Substring(0, whenPos);
			}
			string variableName = "";
			string type = "";
			string genericPart = "";
			string arrayPart = "";
			int asPos = String_Methods.Find_Keyword(p, Special_Tokens_CSharp.As_Token, catchPos);
			// nameStart skips the Catch keyword and one space, so the rest of the text is the
			// variable name and its type.
			int nameStart = catchPos + Special_Tokens_CSharp.Catch_Token.Length + 1;
			if (asPos > -1)
			{
				string declaredType;
				Declaration_Methods.Split_Name_And_Type(p.Substring(nameStart).Trim(), out variableName, out declaredType);
				string baseType;
				string typeArguments;
				string arraySuffix;
				Expression_Methods.Split_Type(declaredType, out baseType, out typeArguments, out arraySuffix);
				type = Type_Conversion.Convert_Type(baseType);
				genericPart = Generic_Methods.To_CSharp_Generic(typeArguments);
				arrayPart = Expression_Methods.Convert_Array_Suffix(arraySuffix);
			}
			else if (p.Trim().Length > Special_Tokens_CSharp.Catch_Token.Length)
			{
				variableName = p.Substring(nameStart).Trim();
				bool found = false;
				for (int j = 0; j < knownVariables.Count; j++)
				{
					if (String_Methods.Equals_Ignore_Case(variableName, knownVariables[j].Name))
					{
						type = knownVariables[j].Type;
						genericPart = knownVariables[j].Generic_Part;
						arrayPart = knownVariables[j].Array_Part;
						found = true;
						break;
					}
				}
				if (!found)
				{
					type = Special_Tokens_CSharp.Object_Token;
				}
			}
			string newCatch;
			if (variableName.Length > 0)
			{
				newCatch = Special_Tokens_CSharp.Catch_Token + " (" + type + genericPart + arrayPart + " " + variableName + ")";
				Symbol_Table.Add_Variable(variableName, "", false, "", type, genericPart, arrayPart, false, false, false, false, false, false, false, false, false, false);
			}
			else
			{
				newCatch = Special_Tokens_CSharp.Catch_Token;
			}
			// Everything from the Catch keyword to the end of the line is replaced, keeping only
			// the indentation in front of it.
			String_Methods.Replace_At(ref p, catchPos, p.Length - catchPos, newCatch);
			if (unsupportedFilter.Length > 0)
			{
				p = p + " //" + unsupportedFilter;
				return;
			}
			if (filter.Length > 0)
			{
				p = p + filter;
			}
		}

		/// <summary>
		/// Converts one declaration, a local Dim or Const or a field, into C#. On the way it may
		/// merge a later assignment, drop an unused local, demote an invalid const, map modifiers,
		/// infer a type, move an initializer that uses instance members out of the field, and pick
		/// a default value, before rewriting "modifiers name As Type = value" into "modifiers Type
		/// name = value". It registers the variable in Symbol_Table and reports the array suffix
		/// and WithEvents through out parameters.
		/// </summary>
		internal static void Convert_Variable_Declaration(string accessModifier, ref string p, bool isField, bool isInStructure, bool isInModule, out string declaredName, string className, bool skipDefaultInitialization, bool collectInitializers, bool omitDimModifier, out string arrayPart, out bool isWithEvents, List<string> entireFile, List<string> lines, int index, List<Local_Declaration> localDeclarations, Initializer_Context initializerContext, bool checkUnusedLocals)
		{
			// The declared name is read before any rewriting, because later steps remove or
			// reorder the As clause and modifiers.
			declaredName = Declaration_Methods.Get_Declared_Name(p);
			bool assignedLater = false;
			// Merging with a later assignment is tried only for locals that are not As New and
			// that do not have array bounds before As; "Dim a() As X" qualifies, "Dim a(5) As X"
			// does not.
			if (!isField && String_Methods.Find_Keyword(p, "as new", 0) == -1)
			{
				if (String_Methods.Find_Keyword(p, ") as", 0) == -1 || String_Methods.Find_Keyword(p, "() as", 0) > -1)
				{
					int assignmentIndex;
					string assignedValue;
					bool isConditionalAssignment;
					// With Combine_Declaration_And_Assignment and no initializer (or a null one),
					// the assigned value is moved into the declaration and the assignment line is
					// overwritten with "ignore" for the caller to skip. A conditional assignment
					// is not moved but marks assignedLater. Without merging, a null initializer is
					// dropped and assignedLater set. Example: "Dim s As String" followed by "s =
					// GetName()" becomes "Dim s As String = GetName()".
					if (Declaration_Methods.Find_Later_Assignment(lines, index, declaredName, out assignmentIndex, out assignedValue, out isConditionalAssignment))
					{
						int equalsSign = Fast_String.Index_Of_Char(p, '=');
						bool isNullInitializer = equalsSign > -1 && Fast_String.Starts_With(p.Substring(equalsSign + 1).TrimStart(), "null");
						bool combined = false;
						if (g_Options.Combine_Declaration_And_Assignment && (equalsSign == -1 || isNullInitializer))
						{
							combined = true;
							if (isConditionalAssignment)
							{
								assignedLater = true;
							}
							else
							{
								if (equalsSign == -1)
								{
									p = p + " = " + assignedValue;
								}
								else
								{
									p = p.Substring(0, equalsSign).TrimEnd() + " = " + assignedValue;
								}
								lines[assignmentIndex] = "ignore";
							}
						}
						if (!combined)
						{
							if (equalsSign == -1)
							{
								assignedLater = true;
							}
							else if (isNullInitializer)
							{
								assignedLater = true;
								p = p.Substring(0, equalsSign).TrimEnd();
							}
						}
					}
				}
			}
			// Unused-local checking is skipped for snippets with missing references. A local
			// qualifies only if it has no initializer or a literal one and no use is found from
			// the next line on. Commenting out takes precedence over removal, and both return at
			// once with empty outs.
			if (!isField && checkUnusedLocals)
			{
				if (!Conversion_Context.Is_Snippet || !Conversion_Context.Has_Missing_References)
				{
					if (g_Options.Comment_Unused_Locals || g_Options.Remove_Unused_Locals)
					{
						bool hasNonLiteralInitializer = false;
						int initializerPos = Fast_String.Index_Of_Char(p, '=');
						if (initializerPos > -1)
						{
							string initialValue = p.Substring(initializerPos + 1).Trim();
							if (!Line_Helpers.Is_Literal(initialValue))
							{
								hasNonLiteralInitializer = true;
							}
						}
						int usageIndex;
						if (!hasNonLiteralInitializer && !Block_Methods.Is_Variable_Used(lines, declaredName, Variable_Scope.Local, index + 1, false, false, out usageIndex, ""))
						{
							if (g_Options.Comment_Unused_Locals)
							{
								Conversion_Log.Add(Conversion_Issue.CommentedUnusedLocalVariable);
								p = Expression_Methods.Comment_Out(p);
								arrayPart = "";
								isWithEvents = false;
								return;
							}
							if (g_Options.Remove_Unused_Locals)
							{
								p = "";
								arrayPart = "";
								isWithEvents = false;
								return;
							}
						}
					}
				}
			}
			arrayPart = "";
			isWithEvents = false;
			string csAccessModifier;
			bool isConst = false;
			string type = "";
			string defaultValue = "";
			bool isAnonymousType = false;
			bool isArray = false;
			bool hasArrayInitializer = false;
			bool hasTrailingInitializer = false;
			string trailingInitializer = "";
			bool isStatic = false;
			bool isReadOnly = false;
			// For fields, Dim maps to no modifier when omitDimModifier is set; locals never get a
			// C# access modifier.
			if (isField)
			{
				if (String_Methods.Find_Keyword(p, Special_Tokens_CSharp.Const_Token, 0) > -1)
				{
					isConst = true;
				}
				if (omitDimModifier && String_Methods.Equals_Ignore_Case(accessModifier, Special_Tokens_CSharp.Dim_Token))
				{
					csAccessModifier = "";
				}
				else
				{
					csAccessModifier = Type_Conversion.Convert_Access_Modifier(accessModifier, isInStructure);
				}
			}
			else
			{
				csAccessModifier = "";
				if (String_Methods.Starts_With_Keyword(p.TrimStart(), Special_Tokens_CSharp.Const_Token, false, false))
				{
					isConst = true;
				}
			}
			if (isConst)
			{
				// A Date constant is demoted, since C# const cannot hold a DateTime.
				bool isDateConstant = String_Methods.Find_Keyword(p, "As", 0, false, false) > -1 &&
					(String_Methods.Find_Keyword(p, "As Date", 0, false, false) > -1 || String_Methods.Find_Keyword(p, "As DateTime", 0, false, false) > -1 || String_Methods.Find_Keyword(p, "As System.DateTime", 0, false, false) > -1);
				if (isDateConstant)
				{
					isConst = false;
				}
				else
				{
					// The const expression is converted first; then vbCrLf forms become a "\r\n"
					// literal. Calls to Convert., Chr, Asc or ToString, or a + operand that
					// Is_Not_Constant reports, demote the constant. These checks form one else-if
					// chain, so the + check runs only when the line has no '('.
					Line_Conversion.Convert_Constants(ref p, entireFile);
					Late_Binding.Convert_Chars(ref p, true);
					Operator_Conversion.Convert(ref p, "");
					if (String_Methods.Find_Position(p, "vbCrLf", 0, false, false) > -1)
					{
						String_Methods.Replace_Keyword(ref p, "Microsoft.VisualBasic.Constants.vbCrLf", "\"\\r\\n\"", true);
					}
					else if (String_Methods.Find_Position(p, "Microsoft.VisualBasic.ControlChars.CrLf", 0, false, false) > -1)
					{
						String_Methods.Replace_Keyword(ref p, "Microsoft.VisualBasic.ControlChars.CrLf", "\"\\r\\n\"", true);
					}
					else if (Fast_String.Index_Of_Char(p, '(') > -1)
					{
						if (String_Methods.Find_Position(p, "= Convert.", 0, false, false) > -1 || String_Methods.Find_Position(p, "=Convert.", 0, false, false) > -1 || String_Methods.Find_Position(p, "ChrW(", 0, false, false) > -1 || String_Methods.Find_Position(p, "Chr(", 0, false, false) > -1 || String_Methods.Find_Position(p, "AscW(", 0, false, false) > -1 || String_Methods.Find_Position(p, "Asc(", 0, false, false) > -1 || String_Methods.Find_Position(p, ".ToString()", 0, false, false) > -1)
						{
							isConst = false;
						}
					}
					else
					{
						int plusPos = Fast_String.Index_Of_Char(p, '+');
						if (plusPos > -1)
						{
							string leftPart = Expression_Methods.Get_Left_Operand(p, plusPos, Operand_Boundary.None);
							if (Type_Inference.Is_Not_Constant(leftPart))
							{
								isConst = false;
							}
							else
							{
								string rightPart = Expression_Methods.Get_Right_Operand(p, plusPos, Operand_Boundary.None);
								if (Type_Inference.Is_Not_Constant(rightPart))
								{
									isConst = false;
								}
							}
						}
					}
				}
				// A demoted field becomes ReadOnly in a module (the module step below makes it
				// static) or Shared ReadOnly elsewhere; a demoted local becomes Dim and
				// accessModifier is set to match.
				if (!isConst)
				{
					if (isField)
					{
						if (isInModule)
						{
							String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Const_Token, Special_Tokens_CSharp.ReadOnly_Token, false);
						}
						else
						{
							String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Const_Token, Special_Tokens_CSharp.Shared_Token + " " + Special_Tokens_CSharp.ReadOnly_Token, false);
						}
					}
					else
					{
						String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Const_Token, Special_Tokens_CSharp.Dim_Token, false);
						accessModifier = Special_Tokens_CSharp.Dim_Token;
					}
				}
			}
			// Locals are always registered; fields only when initializers are being collected.
			bool registerVariable = collectInitializers || !isField;
			bool isShadows = false;
			if (isField)
			{
				if (String_Methods.Find_Keyword(p, Special_Tokens_CSharp.Shadows_Token, 0) > -1)
				{
					String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Shadows_Token + " ", "", false);
					isShadows = true;
				}
				if (!isConst)
				{
					if (String_Methods.Find_Keyword(p, Special_Tokens_CSharp.WithEvents_Token, 0) > -1)
					{
						String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.WithEvents_Token + " ", "", false);
						isWithEvents = true;
					}
					if (String_Methods.Find_Keyword(p, Special_Tokens_CSharp.Shared_Token + " ", 0, false, false) > -1)
					{
						isStatic = true;
						String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Shared_Token + " ", Special_Tokens_CSharp.Static_Token + " ", false);
					}
					// "ReadOnly static" is reordered to "static ReadOnly" so that the modifier
					// replacements near the end find the static and ReadOnly tokens in one fixed
					// order.
					if (String_Methods.Find_Keyword(p, Special_Tokens_CSharp.ReadOnly_Token + " ", 0, false, false) > -1)
					{
						isReadOnly = true;
						String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.ReadOnly_Token + " ", Special_Tokens_CSharp.ReadOnly_Token + " ", false);
						String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.ReadOnly_Token + " " + Special_Tokens_CSharp.Static_Token, Special_Tokens_CSharp.Static_Token + " " + Special_Tokens_CSharp.ReadOnly_Token, false);
					}
					// Non-const fields of a module, outside a structure, become static by
					// inserting the token after Public, Friend or Private.
					if (isInModule && !isStatic && !isInStructure)
					{
						isStatic = true;
						String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Public_Token + " ", Special_Tokens_CSharp.Public_Token + " " + Special_Tokens_CSharp.Static_Token + " ", false);
						String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Friend_Token + " ", Special_Tokens_CSharp.Friend_Token + " " + Special_Tokens_CSharp.Static_Token + " ", false);
						String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Private_Token + " ", Special_Tokens_CSharp.Private_Token + " " + Special_Tokens_CSharp.Static_Token + " ", false);
					}
				}
			}
			int equalsPos;
			bool isNothingAssigned = false;
			// "=Nothing" is first spaced to "= Nothing". If that ends the line and is its only
			// '=', it is removed and isNothingAssigned makes a default value get written instead.
			if (Fast_String.Index_Of_Char(p, '=') > -1)
			{
				p = p.Replace("=" + Special_Tokens_CSharp.Nothing_Token, "= " + Special_Tokens_CSharp.Nothing_Token);
				if (Fast_String.Ends_With(p, "= " + Special_Tokens_CSharp.Nothing_Token) && Fast_String.Index_Of_Char(p, '=') == Fast_String.Last_Index_Of_Char(p, '='))
				{
					p = p.Replace("= " + Special_Tokens_CSharp.Nothing_Token, "").TrimEnd(' ');
					isNothingAssigned = true;
				}
				equalsPos = Fast_String.Index_Of_Char(p, '=');
			}
			else
			{
				equalsPos = -1;
			}
			int typeStart = 0;
			int asPos = String_Methods.Find_Position(p, " " + Special_Tokens_CSharp.As_Token + " ", 0);
			// An As that follows the '=' belongs to the initializer, not the declared type, so it
			// is ignored here.
			if (equalsPos > -1 && asPos > equalsPos)
			{
				asPos = -1;
			}
			if (asPos > 0)
			{
				// Only when the first " As " is " As New " does Convert_As_New rewrite it into an
				// explicit initializer; equalsPos is read again because the text moved.
				if (asPos == String_Methods.Find_Position(p, " " + Special_Tokens_CSharp.As_Token + " " + Special_Tokens_CSharp.New_Token + " ", 0))
				{
					Statement_Conversion.Convert_As_New(ref p, asPos + 1);
					equalsPos = Fast_String.Index_Of_Char(p, '=');
				}
			}
			string genericPart;
			// Parse_Declared_Type converts the generic part of the declared type within the text
			// before the '=' and returns it in genericPart; equalsPos is refreshed afterwards.
			Line_Conversion.Parse_Declared_Type(ref p, out genericPart, true, 0, equalsPos);
			equalsPos = Fast_String.Index_Of_Char(p, '=');
			string inferredType = "";
			string inferredGeneric = "";
			string inferredArray = "";
			string fieldInitializer = "";
			bool hasInitializer = equalsPos > 0;
			if (hasInitializer)
			{
				// An initializer ending in '}' is classified by the text before its opening brace.
				// From means a collection initializer and is left alone. With means an object
				// initializer, and an anonymous type if the value starts with New. Anything else
				// is an array initializer.
				if (Fast_String.Ends_With_Char(p, '}'))
				{
					int openBrace = Bracket_Methods.Find_Opening(p, p.Length - 1, Bracket_Type.Curly);
					if (openBrace > -1)
					{
						string beforeBrace = Expression_Methods.Get_Left_Operand(p, openBrace, Operand_Boundary.None).Trim();
						if (!String_Methods.Ends_With(beforeBrace, Special_Tokens_CSharp.From_Token, false, false))
						{
							if (String_Methods.Ends_With(beforeBrace, Special_Tokens_CSharp.With_Token, false, false))
							{
								if (Fast_String.Starts_With(p.Substring(equalsPos + 1).TrimStart(), Special_Tokens_CSharp.New_Token))
								{
									isAnonymousType = true;
								}
							}
							else
							{
								hasArrayInitializer = true;
								isArray = true;
								// For "= New T() {...}" directly after the '=', an untyped
								// declaration with New Object() on a C# 2 or later target loses
								// the creation text up to the last ')' before the brace. Otherwise
								// the whole "= New ..." is moved to trailingInitializer and
								// appended again at the end, and the line is treated as having no
								// initializer.
								int newPos = String_Methods.Find_Position(p, "= " + Special_Tokens_CSharp.New_Token, 0);
								if (newPos > 0 && newPos == equalsPos)
								{
									bool removedObjectArrayCreation = false;
									if (asPos == -1 && !Target_Settings.Is_CSharp_One)
									{
										if (String_Methods.Starts_With_Keyword(p.Substring(newPos), "= " + Special_Tokens_CSharp.New_Token + " " + Special_Tokens_CSharp.Object_Token + "()"))
										{
											int creationStart = String_Methods.Find_Keyword(p, Special_Tokens_CSharp.New_Token, newPos);
											int creationEnd = Fast_String.Last_Index_Of_Char(p, ')', openBrace);
											p = p.Remove(creationStart, 1 + creationEnd - creationStart);
											String_Methods.Tidy_Spaces(ref p);
											removedObjectArrayCreation = true;
										}
									}
									if (!removedObjectArrayCreation)
									{
										hasTrailingInitializer = true;
										trailingInitializer = " " + p.Substring(newPos);
										p = p.Substring(0, newPos).TrimEnd(' ');
										hasInitializer = false;
									}
								}
								else
								{
									// For "Dim a() As Integer = {1, 2}" the bounds move into
									// arrayPart and the rank is one more than its comma count, so
									// "[,]" gives rank 2.
									Statement_Conversion.Extract_Array_Bounds(ref p, out arrayPart, "");
									int rank = 1 + String_Methods.Count_Char(arrayPart, ',', false);
									Expression_Methods.Apply_Array_Rank(ref p, rank);
								}
							}
						}
					}
				}
				else
				{
					// A non-brace initializer after array parentheses (") =" before the '=' or ")
					// As") is split off into trailingInitializer in the same way, with isArray
					// set.
					String_Methods.Replace_String(ref p, ")=", ") =", false);
					int parenEqualsPos = String_Methods.Find_Position(p, ") =", 0);
					if (String_Methods.Find_Position(p, ") " + Special_Tokens_CSharp.As_Token, 0) > 0 || (parenEqualsPos > 0 && parenEqualsPos < equalsPos))
					{
						isArray = true;
						equalsPos = Fast_String.Index_Of_Char(p, '=');
						hasTrailingInitializer = true;
						trailingInitializer = " " + p.Substring(equalsPos);
						p = p.Substring(0, equalsPos).TrimEnd(' ');
						hasInitializer = false;
					}
				}
				if (hasInitializer)
				{
					asPos = String_Methods.Find_Position(p, " " + Special_Tokens_CSharp.As_Token + " ", 0);
					if (equalsPos > -1 && asPos > equalsPos)
					{
						asPos = -1;
					}
					if (asPos > 0)
					{
						// typeStart skips the space, the keyword and the following space, so the
						// type text runs from there to the '='.
						typeStart = asPos + 2 + Special_Tokens_CSharp.As_Token.Length;
						equalsPos = Fast_String.Index_Of_Char(p, '=');
						type = p.Substring(typeStart, equalsPos - typeStart).Trim();
						// For locals declared As Object, Use_Var_For_Object writes var and records
						// the initializer's inferred type for the symbol table. Failing that,
						// Infer_Object_Types replaces Object with the inferred type, with a
						// generic part changed from (Of ...) to angle form when needed.
						if (!isField && (g_Options.Infer_Object_Types || g_Options.Use_Var_For_Object) && Type_Inference.Get_Simple_Type(type) == Simple_Type.Object)
						{
							if (g_Options.Use_Var_For_Object)
							{
								String_Methods.Replace_At(ref p, typeStart, type.Length, Special_Tokens_CSharp.Var_Token);
								equalsPos = Fast_String.Index_Of_Char(p, '=');
								type = Special_Tokens_CSharp.Var_Token;
								Infer_Initializer_Type(p, equalsPos, out inferredType, out inferredGeneric, out inferredArray);
							}
							else if (g_Options.Infer_Object_Types)
							{
								string initialValue = p.Substring(equalsPos + 1).Trim();
								string valueType;
								string valueGeneric;
								string valueArray;
								if (Type_Inference.Infer_Expression_Type(initialValue, true, out valueType, out valueGeneric, out valueArray))
								{
									if (valueGeneric.Length > 0)
									{
										if (Fast_String.Starts_With(valueGeneric, "(Of "))
										{
											genericPart = Generic_Methods.To_CSharp_Generic(valueGeneric);
										}
										else if (Fast_String.Starts_With_Char(valueGeneric, '<'))
										{
											genericPart = valueGeneric;
										}
										Generic_Fixes.Fix_Type_Arguments(ref genericPart);
									}
									String_Methods.Replace_At(ref p, typeStart, type.Length, valueType);
									equalsPos = Fast_String.Index_Of_Char(p, '=');
									type = valueType;
									arrayPart = valueArray;
								}
							}
						}
					}
					else if (isAnonymousType)
					{
						type = Special_Tokens_CSharp.Var_Token;
					}
					else
					{
						// Without As, the type comes from a type character if
						// Try_Get_Type_Character finds one. Otherwise a const gets
						// Infer_Constant_Type. A local with an initializer gets var (Prefer_Var or
						// Use_Var_For_Object) or an inferred type, plus new[...] before a bare
						// brace initializer.
						type = Special_Tokens_CSharp.Object_Token;
						if (!Statement_Conversion.Try_Get_Type_Character(ref p, ref type, out equalsPos, ref asPos, ref typeStart))
						{
							if (isConst)
							{
								Statement_Conversion.Infer_Constant_Type(ref p, ref type, out equalsPos);
							}
							else
							{
								equalsPos = Fast_String.Index_Of_Char(p, '=');
								if (!isField && equalsPos > -1)
								{
									arrayPart = "";
									if (Statement_Conversion.Prefer_Var)
									{
										type = Special_Tokens_CSharp.Var_Token;
										Infer_Initializer_Type(p, equalsPos, out inferredType, out inferredGeneric, out inferredArray);
									}
									else if (g_Options.Use_Var_For_Object)
									{
										type = Special_Tokens_CSharp.Var_Token;
										Infer_Initializer_Type(p, equalsPos, out inferredType, out inferredGeneric, out inferredArray);
									}
									else if (g_Options.Infer_Object_Types)
									{
										string initialValue = p.Substring(equalsPos + 1).Trim();
										string valueType;
										string valueGeneric;
										string valueArray;
										if (Type_Inference.Infer_Expression_Type(initialValue, true, out valueType, out valueGeneric, out valueArray))
										{
											if (valueGeneric.Length > 0)
											{
												if (Fast_String.Starts_With(valueGeneric, "(Of "))
												{
													genericPart = Generic_Methods.To_CSharp_Generic(valueGeneric);
												}
												else if (Fast_String.Starts_With_Char(valueGeneric, '<'))
												{
													genericPart = valueGeneric;
												}
												Generic_Fixes.Fix_Type_Arguments(ref genericPart);
											}
											type = valueType;
											arrayPart = valueArray;
										}
									}
									Insert_Array_New(ref p, equalsPos + 1);
								}
							}
						}
					}
					string initializer = p.Substring(equalsPos + 1).Trim();
					// An instance field initializer that names another instance member (not as
					// "New member"), uses Me or MyBase, or calls an instance method cannot stay
					// inline in C#. It is removed from p and, when collecting, kept in
					// fieldInitializer for Add_Field_Initializer. In the method case without
					// collecting, Is_Valid_Field_Initializer decides; if it fails, the issue is
					// logged and the initializer stays.
					if (isField && className.Length > 0 && !isStatic && !isReadOnly)
					{
						bool movedToConstructor = false;
						List<string> memberNames = Symbol_Table.Get_Instance_Member_Names();
						if (memberNames != null)
						{
							foreach (string memberName in memberNames)
							{
								if (String_Methods.Find_Keyword(initializer, memberName, 0, false, false) > -1 && String_Methods.Find_Keyword(initializer, Special_Tokens_CSharp.New_Token + " " + memberName, 0, false, false) == -1)
								{
									if (collectInitializers)
									{
										fieldInitializer = " = " + initializer;
									}
									hasInitializer = false;
									p = p.Substring(0, equalsPos).TrimEnd();
									movedToConstructor = true;
									break;
								}
							}
						}
						if (!movedToConstructor)
						{
							bool refersToInstance = false;
							if (String_Methods.Find_Keyword(initializer, Special_Tokens_CSharp.Me_Token, 0, false, true) > -1 || String_Methods.Find_Keyword(initializer, Special_Tokens_CSharp.MyBase_Token, 0, false, true) > -1)
							{
								refersToInstance = true;
							}
							else
							{
								List<string> methodNames = Symbol_Table.Get_Instance_Method_Names();
								if (methodNames != null)
								{
									foreach (string methodName in methodNames)
									{
										if (String_Methods.Find_Keyword(initializer, methodName, 0, false, false) > -1 && String_Methods.Find_Keyword(initializer, Special_Tokens_CSharp.New_Token + " " + methodName, 0, false, false) == -1)
										{
											refersToInstance = true;
											break;
										}
									}
								}
							}
							if (refersToInstance)
							{
								bool moveInitializer = true;
								string assignment = " = " + initializer;
								if (collectInitializers)
								{
									fieldInitializer = assignment;
								}
								else
								{
									string fieldName = Declaration_Methods.Get_Declared_Name(p);
									if (!Symbol_Table.Is_Valid_Field_Initializer(fieldName + assignment))
									{
										Conversion_Log.Add(Conversion_Issue.InstanceFieldsCannotBeInitializedViaOtherInstanceFields);
										moveInitializer = false;
									}
								}
								if (moveInitializer)
								{
									hasInitializer = false;
									p = p.Substring(0, equalsPos).TrimEnd();
								}
							}
							else if (isWithEvents && g_Options.Initialize_WithEvents_In_Constructor)
							{
								if (collectInitializers)
								{
									fieldInitializer = " = " + initializer;
								}
								hasInitializer = false;
								p = p.Substring(0, equalsPos).TrimEnd();
							}
						}
					}
					if (hasInitializer)
					{
						Simple_Type simpleType = Type_Inference.Get_Simple_Type(type);
						// String initializers go through literal and concatenation conversion and
						// are written back after the '='; array initializers are skipped here.
						if (simpleType == Simple_Type.String && !hasArrayInitializer)
						{
							Late_Binding.Convert_String_Literal(ref initializer, g_Options.New_Line_Handling == "NewLine");
							Line_Conversion.Fix_String_Concatenation(ref initializer);
							p = p.Substring(0, equalsPos + 1) + " " + initializer;
						}
						// An array initializer is converted with the C# element type unless
						// arrayPart contains "][", that is, a jagged array.
						if (hasArrayInitializer && Fast_String.Index_Of(arrayPart, "][") == -1)
						{
							int openBrace = Fast_String.Index_Of_Char(p, '{');
							int closeBrace = Bracket_Methods.Find_Closing(p, openBrace, Bracket_Type.Curly);
							Line_Helpers.Convert_Array_Initializer(ref p, Type_Conversion.Convert_Type(type), Initializer_Kind.ArrayType, openBrace, ref closeBrace);
						}
					}
				}
			}
			if (!hasInitializer)
			{
				// With no initializer, a '(' means an array. A bare "Dim a(5)" whose bracket
				// closes the line after an identifier gets " As Object" so it has a type to
				// convert. Bounds made only of brackets, spaces and commas, such as [] or [,], go
				// through Convert_Array_Declaration; sized bounds are kept in arrayPart as they
				// are.
				int parenPos = Fast_String.Index_Of_Char(p, '(');
				isArray = parenPos > -1;
				if (isArray)
				{
					if (asPos == -1 && !hasTrailingInitializer && Bracket_Methods.Find_Closing_Outside_Literals(p, parenPos, Bracket_Type.Round) == p.Length - 1 && parenPos - 1 > 0 && Identifier_Methods.Is_Identifier_Char(String_Methods.Previous_Non_Whitespace_Char(p, parenPos - 1)))
					{
						p = p + " As Object";
					}
					string arrayName = Statement_Conversion.Get_Array_Name(p);
					string bounds = "";
					Statement_Conversion.Extract_Array_Bounds(ref p, out bounds, "");
					if (String_Methods.Consists_Of(bounds, "[] ,"))
					{
						Statement_Conversion.Convert_Array_Declaration(p, genericPart, bounds, arrayName, out arrayPart, out trailingInitializer, out hasTrailingInitializer, out hasArrayInitializer);
					}
					else
					{
						arrayPart = bounds;
					}
				}
				// Here the type is everything after " As " to the end of the line, since there is
				// no '=' left to stop at.
				asPos = String_Methods.Find_Position(p, " " + Special_Tokens_CSharp.As_Token + " ", 0);
				if (asPos > 0)
				{
					typeStart = asPos + 2 + Special_Tokens_CSharp.As_Token.Length;
					type = p.Substring(typeStart).Trim();
				}
				else
				{
					type = Special_Tokens_CSharp.Object_Token;
					if (!Statement_Conversion.Try_Get_Type_Character(ref p, ref type, out equalsPos, ref asPos, ref typeStart))
					{
						// An untyped local whose initializer was moved to trailingInitializer can
						// still become var under Prefer_Var, inferring from the full declaration
						// text.
						if (hasTrailingInitializer)
						{
							string fullDeclaration = p + trailingInitializer;
							int fullEqualsPos = Fast_String.Index_Of_Char(fullDeclaration, '=');
							if (!isField && fullEqualsPos > -1)
							{
								arrayPart = "";
								if (Statement_Conversion.Prefer_Var)
								{
									type = Special_Tokens_CSharp.Var_Token;
									Infer_Initializer_Type(fullDeclaration, fullEqualsPos, out inferredType, out inferredGeneric, out inferredArray);
								}
							}
						}
					}
				}
			}
			string csGenericPart;
			// Infer_Initializer_Type returns generics in (Of ...) form, so an inferred generic is
			// converted here; otherwise the generic parsed from the declaration is used.
			if (inferredGeneric.Length > 0)
			{
				csGenericPart = Generic_Methods.To_CSharp_Generic(inferredGeneric);
			}
			else
			{
				csGenericPart = genericPart;
			}
			string csType = Type_Conversion.Convert_Type(type);
			string declaredType;
			if (inferredType.Length > 0)
			{
				declaredType = Type_Conversion.Convert_Type(inferredType);
			}
			else
			{
				declaredType = csType;
			}
			string declaredArrayPart;
			if (inferredArray.Length > 0)
			{
				declaredArrayPart = Expression_Methods.Convert_Array_Suffix(inferredArray);
				isArray = true;
			}
			else
			{
				declaredArrayPart = arrayPart;
			}
			if (hasInitializer)
			{
				String_Methods.Replace_String(ref p, Special_Tokens_CSharp.New_Token + " " + type, Special_Tokens_CSharp.New_Token + " " + type, false);
			}
			// "= Nothing" gives Nothing for arrays and the declared type's default value
			// otherwise. A local with no initializer of any kind also gets a default unless
			// skipDefaultInitialization is set, except an array that has an array initializer.
			if (isNothingAssigned)
			{
				if (isArray)
				{
					defaultValue = Special_Tokens_CSharp.Nothing_Token;
				}
				else
				{
					defaultValue = Type_Conversion.Get_Default_Value(declaredType, csGenericPart, false, entireFile);
				}
			}
			else if (!isField && !hasInitializer && !hasTrailingInitializer && !skipDefaultInitialization)
			{
				if (isArray)
				{
					if (!hasArrayInitializer)
					{
						defaultValue = Special_Tokens_CSharp.Nothing_Token;
					}
				}
				else
				{
					defaultValue = Type_Conversion.Get_Default_Value(csType, genericPart, false, entireFile);
				}
			}
			if (defaultValue.Length > 0)
			{
				defaultValue = " = " + defaultValue;
			}
			// typeStart stays 0 when no As clause was parsed, and the default is then appended.
			// Otherwise the " As Type" text is replaced by the default for fields or uninitialized
			// locals, or simply removed when assignedLater is set or an initializer is present.
			if (typeStart == 0)
			{
				p = p + defaultValue;
			}
			else if (defaultValue.Length > 0 && (isField || !hasInitializer))
			{
				if (assignedLater)
				{
					String_Methods.Replace_String(ref p, " " + Special_Tokens_CSharp.As_Token + " " + type, "", false);
				}
				else
				{
					String_Methods.Replace_String(ref p, " " + Special_Tokens_CSharp.As_Token + " " + type, defaultValue, false);
				}
			}
			else
			{
				String_Methods.Replace_String(ref p, " " + Special_Tokens_CSharp.As_Token + " " + type, "", false);
			}
			// Constants get "const Type " after their modifier (fields) or after the Const keyword
			// (locals), and are registered with the constant flag and no generic part.
			if (isConst)
			{
				if (isField)
				{
					if (csAccessModifier.Length > 0)
					{
						string constDeclaration = csAccessModifier + " " + Special_Tokens_CSharp.Const_Token + " " + csType + " ";
						if (accessModifier.Length > 0)
						{
							String_Methods.Replace_Keyword(ref p, accessModifier + " " + Special_Tokens_CSharp.Const_Token + " ", constDeclaration, false);
						}
						else
						{
							String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Const_Token + " ", constDeclaration, false);
						}
					}
				}
				else
				{
					String_Methods.Replace_String(ref p, Special_Tokens_CSharp.Const_Token + " ", Special_Tokens_CSharp.Const_Token + " " + csType + " ", false);
				}
				if (registerVariable)
				{
					Symbol_Table.Add_Variable(declaredName, className, isField, csAccessModifier, csType, "", arrayPart, false, false, false, false, false, true, false, false, false, false);
				}
			}
			else
			{
				// The C# type goes after the modifiers: after "static ReadOnly", "static" or
				// "ReadOnly" when present, at the front after the indentation for fields with no
				// written modifier, or in place of the Dim keyword for locals. new is inserted for
				// shadowing fields.
				string fullType = csType + genericPart + arrayPart;
				if (isField)
				{
					string vbModifier = accessModifier.Length == 0 ? "" : accessModifier + " ";
					string csModifier = csAccessModifier.Length > 0 ? csAccessModifier + " " : "";
					string newModifier = isShadows ? Special_Tokens_CSharp.New_Token + " " : "";
					if (isStatic && isReadOnly)
					{
						String_Methods.Replace_String(ref p, vbModifier + Special_Tokens_CSharp.Static_Token + " " + Special_Tokens_CSharp.ReadOnly_Token + " ", csModifier + newModifier + Special_Tokens_CSharp.Static_Token + " " + Special_Tokens_CSharp.ReadOnly_Token + " " + fullType + " ", false);
					}
					else if (isStatic)
					{
						String_Methods.Replace_String(ref p, vbModifier + Special_Tokens_CSharp.Static_Token + " ", csModifier + newModifier + Special_Tokens_CSharp.Static_Token + " " + fullType + " ", false);
					}
					else if (isReadOnly)
					{
						String_Methods.Replace_String(ref p, vbModifier + Special_Tokens_CSharp.ReadOnly_Token + " ", csModifier + newModifier + Special_Tokens_CSharp.ReadOnly_Token + " " + fullType + " ", false);
					}
					else if (vbModifier.Length == 0)
					{
						p = String_Methods.Get_Leading_Whitespace(p) + csModifier + newModifier + fullType + " " + p.TrimStart();
					}
					else
					{
						String_Methods.Replace_String(ref p, vbModifier, csModifier + newModifier + fullType + " ", false);
					}
				}
				else
				{
					String_Methods.Replace_String(ref p, accessModifier + " ", fullType + " ", false);
				}
				if (registerVariable)
				{
					// The symbol records the inferred type if there is one and counts as an array
					// if isArray or the declared type is an array type; a Protected modifier is
					// passed as its own flag.
					Symbol_Table.Add_Variable(declaredName, className, isField, csAccessModifier, declaredType, csGenericPart, declaredArrayPart, isWithEvents, isStatic, isArray || Declaration_Methods.Is_Array_Type(declaredType), false, accessModifier == "Protected", false, false, false, false, false);
				}
				if (!collectInitializers)
				{
					Symbol_Entry symbol;
					if (isField && Symbol_Table.Try_Get_Symbol(declaredName, out symbol))
					{
						Symbol_Table.Update_Symbol(declaredName, symbol);
					}
				}
				if (hasTrailingInitializer)
				{
					p = p + trailingInitializer;
				}
				// On targets other than C# 1, a local whose converted type is var and that uses
				// CreateObject becomes dynamic. So does an Object local whose line uses
				// CreateObject, or whose name is later used with a member not in
				// Object_Member_Names, or later assigned from CreateObject. The scan runs from the
				// declaration line to the end of the enclosing block, tracking nested blocks.
				// Example: o.Save() makes it dynamic; o.ToString() does not.
				if (!isField && !Target_Settings.Is_CSharp_One)
				{
					bool usesDynamic = false;
					if (csType == Special_Tokens_CSharp.Var_Token)
					{
						if (String_Methods.Find_Position(p, "CreateObject", 0) > -1)
						{
							String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Var_Token, Special_Tokens_CSharp.Dynamic_Token, false, false, true);
							usesDynamic = true;
						}
					}
					else if (csType == Special_Tokens_CSharp.Object_Token && lines != null && Fast_String.Starts_With(p.TrimStart(), Special_Tokens_CSharp.Object_Token + " "))
					{
						if (String_Methods.Find_Position(p, "CreateObject", 0) > -1)
						{
							String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Object_Token, Special_Tokens_CSharp.Dynamic_Token, false, false, true);
							usesDynamic = true;
						}
						else
						{
							Stack<string> blocks = null;
							for (int j = index; j < lines.Count; j++)
							{
								string line = lines[j].Trim();
								if (line.Length == 0 || Fast_String.Starts_With(line, Type_Conversion.Comment_Token))
								{
									continue;
								}
								string comment;
								Expression_Methods.Remove_Comment(ref line, out comment);
								if (Block_Methods.Is_Block_End(line, blocks != null))
								{
									break;
								}
								bool blockChanged;
								Block_Methods.Track_Block(line, ref blocks, out blockChanged);
								int memberAccessPos = String_Methods.Find_Keyword(line, declaredName + ".", 0);
								if (memberAccessPos > -1)
								{
									string memberName = Identifier_Methods.Get_Identifier(line.Substring(memberAccessPos + declaredName.Length + 1));
									if (Known_Types.Object_Member_Names.Contains(memberName))
									{
										continue;
									}
									String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Object_Token, Special_Tokens_CSharp.Dynamic_Token, false, false, true);
									usesDynamic = true;
									break;
								}
								if (Fast_String.Index_Of_Char(line, '(') > -1 && Fast_String.Index_Of_Char(line, '=') > -1 && String_Methods.Starts_With_Keyword(line, declaredName) && line.Length > declaredName.Length && String_Methods.Next_Non_Whitespace_Char(line, declaredName.Length) == '=')
								{
									int assignmentPos = Fast_String.Index_Of_Char(line, '=');
									string assigned = line.Substring(assignmentPos + 1).TrimStart();
									if (String_Methods.Starts_With_Keyword(assigned, "CreateObject(") || String_Methods.Starts_With_Keyword(assigned, "Microsoft.VisualBasic.Interaction.CreateObject("))
									{
										String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.Object_Token, Special_Tokens_CSharp.Dynamic_Token, false, false, true);
										usesDynamic = true;
										break;
									}
								}
							}
						}
					}
					if (usesDynamic)
					{
						// dynamic needs framework version 4, so the three older targets get a
						// logged issue; the declaration is still changed.
						if (Target_Settings.Framework == Framework_Version.Version2 || Target_Settings.Framework == Framework_Version.Version3 || Target_Settings.Framework == Framework_Version.Version3p5)
						{
							Conversion_Log.Add(Conversion_Issue.DynamicRequiresVersionFourOrHigherFramework);
						}
					}
				}
			}
			// Collected initializers are stored as "name = value" with their context so the caller
			// can emit them elsewhere.
			if (collectInitializers && fieldInitializer.Length > 0 && declaredName.Length > 0)
			{
				Symbol_Table.Add_Field_Initializer(declaredName + fieldInitializer, initializerContext);
			}
		}

		/// <summary>
		/// Inserts "new[] " before the first '{' on the line where C# needs an explicit array
		/// creation: an argument after '(' or ',', after In, in a declaration of type Array or
		/// System.Array, after return, or after '='. Nothing changes if the brace is at position 0,
		/// the braces are empty, or the brace sits inside curly or square brackets.
		/// </summary>
		internal static void Add_Implicit_Array_New(ref string p, bool isDeclaration)
		{
			int openBrace = String_Methods.Find_Position(p, '{', 0);
			if (openBrace <= 0)
			{
				return;
			}
			string contents = Bracket_Methods.Get_Contents(p, openBrace, Bracket_Type.Curly).Trim();
			if (contents.Length == 0)
			{
				return;
			}
			if (Bracket_Methods.Is_Inside(p, openBrace, Bracket_Type.Round))
			{
				char previous = String_Methods.Previous_Non_Whitespace_Char(p, openBrace - 1);
				if (previous == '(' || previous == ',')
				{
					p = p.Insert(openBrace, "new[] ");
				}
				return;
			}
			if (Bracket_Methods.Is_Inside(p, openBrace, Bracket_Type.Curly) || Bracket_Methods.Is_Inside(p, openBrace, Bracket_Type.Square))
			{
				return;
			}
			if (Fast_String.Ends_With(p.Substring(0, openBrace).TrimEnd(), "In"))
			{
				p = p.Insert(openBrace, "new[] ");
				return;
			}
			if (isDeclaration)
			{
				if (Fast_String.Starts_With(p.TrimStart(), "Array ") || Fast_String.Starts_With(p.TrimStart(), "System.Array "))
				{
					p = p.Insert(openBrace, "new[] ");
				}
			}
			else
			{
				if (p.Substring(0, openBrace).Trim() == Special_Tokens_CSharp.Return_Token)
				{
					p = p.Insert(openBrace, "new[] ");
					return;
				}
				if (Fast_String.Ends_With_Char(p.Substring(0, openBrace).TrimEnd(), '='))
				{
					p = p.Insert(openBrace, "new[] ");
				}
			}
		}

		/// <summary>
		/// Rewrites "new List&lt;T&gt;() From {{a}, {b}}" into separate Add calls and returns true
		/// when it did so. The generic must already be in angle form and the From brace must hold
		/// inner braces. Only the first matching occurrence on the line is handled. Lines are
		/// inserted into g_SourceFile after i, which is moved to the last one.
		/// </summary>
		internal static bool Convert_Collection_Initializer(ref string p, List<string> g_SourceFile, ref int i, bool isVBDirective, string propertyName)
		{
			if (Fast_String.Index_Of_Char(p, '{') == -1 || Fast_String.Index_Of_Char(p, '>') == -1)
			{
				return false;
			}
			String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.From_Token + " {", Special_Tokens_CSharp.From_Token + "{", true);
			int i2 = -1;
			while ((i2 = String_Methods.Find_Keyword(p, Special_Tokens_CSharp.From_Token + "{", i2 + 1)) > -1)
			{
				// The '>' must come right before From, or ">()" must, once spaces are stripped;
				// closer is the matching '<', and the text before it must end in new List or its
				// fully qualified name.
				if (String_Methods.Previous_Non_Whitespace_Char(p, i2 - 1) == '>' ||
					Fast_String.Ends_With(Fast_String.Strip_Spaces(p.Substring(0, i2)), ">()"))
				{
					int forward = Fast_String.Last_Index_Of_Char(p, '>', i2);
					int closer = Bracket_Methods.Find_Opening(p, forward, Bracket_Type.Angle);
					if (closer > -1)
					{
						if (Fast_String.Ends_With(p.Substring(0, closer).TrimEnd(), "new List")
							|| Fast_String.Ends_With(p.Substring(0, closer).TrimEnd(), "new System.Collections.Generic.List"))
						{
							int openingCurly = Fast_String.Index_Of_Char(p, '{', i2);
							if (String_Methods.Next_Non_Whitespace_Char(p, openingCurly + 1) == '{')
							{
								string curService = Bracket_Methods.Get_Contents(p, openingCurly, Bracket_Type.Curly).Trim();
								List<string> curServiceArray = new List<string>();

								string[] param_RS = String_Methods.Split_Outside_Brackets(curService, ',', false);
								for (int j = 0; j < param_RS.Length; j++)
								{
									// Each comma-separated inner item has its braces stripped, so
									// {1} becomes the argument of one Add call.
									curServiceArray.Add(Bracket_Methods.Get_Contents(param_RS[j].Trim(), 0, Bracket_Type.Curly).Trim());
								}

								int closingCurly = Bracket_Methods.Find_Closing(p, openingCurly, Bracket_Type.Curly);
								if (closingCurly > -1)
								{
									string leadingWhiteSpace = String_Methods.Get_Leading_Whitespace(p);
									string part = leadingWhiteSpace;
									if (isVBDirective)
									{
										String_Methods.Replace_String(ref part, Line_Helpers.Tab, "", false);
									}

									int newToken = Fast_String.Last_Index_Of(p, "new", closer);
									string typeName = Bracket_Methods.Get_Contents(p, closer, Bracket_Type.Angle).Trim();
									string listName = Line_Helpers.Temp_List_Name;

									// With a property name, the whole creation expression is
									// replaced by a call to a new Shared property named after it
									// plus "Initializer", whose getter builds and returns the
									// list; these lines are written in Visual Basic form for later
									// conversion.
									if (propertyName.Length > 0)
									{
										string newName = propertyName + "Initializer";
										String_Methods.Replace_At(ref p, newToken, 1 + closingCurly - newToken, newName);
										i = i + 1;
										g_SourceFile.Insert(i, part + "Private Shared Property " + newName + "() As List(Of " + typeName + ")");
										i = i + 1;
										g_SourceFile.Insert(i, part + Line_Helpers.Tab + "Get");
										i++;
										g_SourceFile.Insert(i, part + Line_Helpers.Tab + Line_Helpers.Tab + "Dim " + listName + " As List(Of " + typeName + ") = new List(Of " + typeName + ")()");
										foreach (string arrayService in curServiceArray)
										{
											i++;
											g_SourceFile.Insert(i, part + Line_Helpers.Tab + Line_Helpers.Tab + listName + ".Add(" + arrayService + ")");
										}
										i++;
										g_SourceFile.Insert(i, part + Line_Helpers.Tab + Line_Helpers.Tab + "return " + listName);
										i++;
										g_SourceFile.Insert(i, part + Line_Helpers.Tab + "End Get");
										i++;
										g_SourceFile.Insert(i, part + "End Property");
									}
									else
									{
										// Otherwise p becomes a declaration of the temporary list,
										// followed by one Add line per item and then the original
										// statement with the creation replaced by the list name.
										// Example: x = new List<int>() From {{1}, {2}} becomes the
										// declaration, Add(1), Add(2), then x set to the temporary
										// list.
										foreach (string arrayService in curServiceArray)
										{
											i++;
											g_SourceFile.Insert(i, part + listName + ".Add(" + arrayService + ")");
										}
										string assignment = p;
										String_Methods.Replace_At(ref assignment, newToken, 1 + closingCurly - newToken, listName);
										assignment = part + assignment.TrimStart();
										i++;
										g_SourceFile.Insert(i, assignment);
										p = leadingWhiteSpace + "List<" + typeName + "> " + listName + " = new List<" + typeName + ">();";
									}
									return true;
								}
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Turns "New With {.A = 1, Key .B = 2}" into "New {A = 1, B = 2}" by dropping the With
		/// keyword, the Key prefix and the leading dots. Object initializers of named types are
		/// converted the same way.
		/// </summary>
		internal static void Replace_Any_AnonymousNewStatementInitializer(ref string p)
		{
			if (Fast_String.Index_Of_Char(p, '{') == -1)
			{
				return;
			}
			// "With {" is normalized to "With{" so one search text finds each occurrence.
			String_Methods.Replace_Keyword(ref p, Special_Tokens_CSharp.With_Token + " {", Special_Tokens_CSharp.With_Token + "{", true);
			int i2 = -1;
			while ((i2 = String_Methods.Find_Keyword(p, Special_Tokens_CSharp.With_Token + "{", i2 + 1)) > -1)
			{
				bool isAnonymousType;
				if (String_Methods.Equals_Ignore_Case(Identifier_Methods.Get_Last_Word(p.Substring(0, i2)), Special_Tokens_CSharp.New_Token))
				{
					isAnonymousType = true;
				}
				else
				{
					isAnonymousType = false;
				}
				int openingCurly = Fast_String.Index_Of_Char(p, '{', i2);
				int closingCurly = Bracket_Methods.Find_Closing(p, openingCurly, Bracket_Type.Curly);
				if (closingCurly > -1)
				{
					string params1 = Bracket_Methods.Get_Contents(p, openingCurly, Bracket_Type.Curly);
					if (params1.Length > 0)
					{
						string newAssignment = "";
						bool needsAdditionalImmutableAttribute = false;
						string[] params2 = String_Methods.Split_Outside_Brackets(params1, ',', false);
						for (int j = 0; j < params2.Length; j++)
						{
							params2[j] = params2[j].Trim();
							bool isValueAssignedToKeyword;
							if (Fast_String.Starts_With(params2[j], "Key "))
							{
								params2[j] = params2[j].Substring("Key ".Length);
								isValueAssignedToKeyword = true;
							}
							else
							{
								isValueAssignedToKeyword = false;
							}
							// A member without Key in an anonymous type is writable in Visual
							// Basic, but C# anonymous type members are read-only, so one issue is
							// logged per initializer that has such a member.
							if (Fast_String.Starts_With_Char(params2[j], '.'))
							{
								params2[j] = params2[j].TrimStart(new char[] { '.', ' ' });
								if (!isValueAssignedToKeyword)
								{
									needsAdditionalImmutableAttribute = true;
								}
							}
							if (j > 0)
							{
								newAssignment += ", ";
							}
							newAssignment += params2[j];
						}
						if (needsAdditionalImmutableAttribute)
						{
							if (isAnonymousType)
							{
								Conversion_Log.Add(Conversion_Issue.EveryFieldInCSharpAnonymousTypeInitializerIsImmutable);
							}
						}
						String_Methods.Replace_At(ref p, openingCurly + 1, params1.Length, newAssignment);
					}
				}
				// The With keyword is removed after the braces are rewritten; the next search
				// starts at i2+1, already past the shifted text.
				p = p.Remove(i2, Special_Tokens_CSharp.With_Token.Length);
			}
		}

		internal static void Convert_Preprocessor_Directive(ref string c)
		{
			c = Expression_Methods.Collapse_Spaces(c);
			if (String_Methods.Starts_With_Keyword(c.TrimStart(), "#Disable") || String_Methods.Starts_With_Keyword(c.TrimStart(), "#Enable"))
			{
				String_Methods.Replace_String(ref c, "#Disable Warning", "#pragma warning disable", false);
				String_Methods.Replace_String(ref c, "#Enable Warning", "#pragma warning restore", false);
				return;
			}
			// "#Else If" is joined into "#ElseIf" first so it is handled by the #ELSEIF branch and
			// not treated as #Else.
			String_Methods.Replace_String(ref c, "#Else If", "#ElseIf", false);
			if (String_Methods.Starts_With_Keyword(c.TrimStart(), "#IF", true, false))
			{
				String_Methods.Replace_String(ref c, "#If", "#if", false);
				// The search runs backwards from the end for " Then" and removes it together with
				// its leading space.
				int closingDeclaration = String_Methods.Find_Reverse(c, " " + Special_Tokens_CSharp.Then_Token, c.Length - 1);
				if (closingDeclaration > 0)
				{
					c = c.Remove(closingDeclaration, 1 + Special_Tokens_CSharp.Then_Token.Length);
				}
				Statement_Conversion.Fix_Directive_Operators(ref c);
				Statement_Conversion.Fix_Directive_Comparisons(ref c);
				Statement_Conversion.Fix_Directive_Negation(ref c);
				if (c.Contains("<>") || c.Contains("="))
				{
					Conversion_Log.Add(Conversion_Issue.CSharpCompilerConstantsCannotBeSetToExplicitValues);
				}
			}
			else if (String_Methods.Starts_With_Keyword(c.TrimStart(), "#ELSEIF", true, false))
			{
				String_Methods.Replace_String(ref c, "#ElseIf", "#elif", false);
				int closingDeclaration = String_Methods.Find_Reverse(c, " " + Special_Tokens_CSharp.Then_Token, c.Length - 1);
				if (closingDeclaration > 0)
				{
					c = c.Remove(closingDeclaration, 1 + Special_Tokens_CSharp.Then_Token.Length);
				}
				Statement_Conversion.Fix_Directive_Operators(ref c);
				Statement_Conversion.Fix_Directive_Comparisons(ref c);
				Statement_Conversion.Fix_Directive_Negation(ref c);
				if (c.Contains("<>") || c.Contains("="))
				{
					Conversion_Log.Add(Conversion_Issue.CSharpCompilerConstantsCannotBeSetToExplicitValues);
				}
			}
			else if (String_Methods.Find_Position(c, "#Const", 0) > -1)
			{
				if (String_Methods.Ends_With(c.TrimEnd(), "= TRUE", true, false) || String_Methods.Ends_With(c.TrimEnd(), "=TRUE", true, false))
				{
					String_Methods.Replace_String(ref c, "#Const", "#define", false);
					Statement_Conversion.Fix_Directive_Operators(ref c);
					Statement_Conversion.Fix_Undef(ref c);
				}
				else if (String_Methods.Ends_With(c.TrimEnd(), "= Nothing", true, false))
				{
					String_Methods.Replace_String(ref c, "#Const", "#undef", false);
					Statement_Conversion.Fix_Undef(ref c);
				}
				else
				{
					Conversion_Log.Add(Conversion_Issue.CSharpCompilerConstantsCannotBeSetToExplicitValues);
					return;
				}
			}
			else
			{
				// Plain #Else, #End If, #EndIf and region lines are mapped to lowercase forms;
				// quotes are removed from #Region names. Region lines skip the final comment
				// check.
				String_Methods.Replace_String(ref c, "#Else", "#else", false);
				String_Methods.Replace_String(ref c, "#End If", "#endif", false);
				String_Methods.Replace_String(ref c, "#EndIf", "#endif", false);
				if (String_Methods.Find_Position(c, "#Region", 0) > -1)
				{
					String_Methods.Replace_String(ref c, "#Region", "#region", false);
					String_Methods.Replace_String(ref c, "\"", "", true);
				}
				String_Methods.Replace_String(ref c, "#End Region", "#endregion", false);
			}
			if (!Fast_String.Starts_With(c.TrimStart(), "#region") && !Fast_String.Starts_With(c.TrimStart(), "#endregion"))
			{
				Line_Conversion.Check_Comment(ref c, false);
			}
		}

		/// <summary>
		/// Turns "For Each x As T In items" into a foreach header with the type inside the
		/// parentheses. The type comes from the As clause, from a known loop variable, from
		/// Symbol_Table, or is inferred from the collection, defaulting to var. It reports a reused
		/// loop variable through loopVariableName and isReassigned, and moves loop-body
		/// declarations when the loop end is found.
		/// </summary>
		internal static void Convert_For_Each(ref string p, List<string> lines, int index, StringBuilder sb, List<Loop_Variable> loopVariables, out string loopVariableName, out bool isReassigned)
		{
			loopVariableName = "";
			isReassigned = false;
			int forEachPos = String_Methods.Find_Position(p, Special_Tokens_CSharp.For_Token + " " + Special_Tokens_CSharp.Each_Token + " ", 0);
			string name = Identifier_Methods.Get_First_Word(p.Substring(forEachPos + Special_Tokens_CSharp.For_Token.Length + Special_Tokens_CSharp.Each_Token.Length + 2));
			string type = "";
			string genericPart = "";
			string arrayPart = "";
			int inPos = String_Methods.Find_Keyword(p, Special_Tokens_CSharp.In_Token, forEachPos);
			// A loop variable with a dot in its name, such as a member, gets no type.
			if (Fast_String.Index_Of_Char(name, '.') == -1)
			{
				int asPos = String_Methods.Find_Keyword(p, Special_Tokens_CSharp.As_Token, forEachPos);
				// The As must lie between For Each and In. Parse_Declared_Type may change the
				// text, in which case inPos is found again.
				if (asPos > forEachPos && asPos < inPos)
				{
					bool typeChanged = Line_Conversion.Parse_Declared_Type(ref p, out genericPart, true, asPos, inPos);
					if (typeChanged)
					{
						inPos = String_Methods.Find_Keyword(p, Special_Tokens_CSharp.In_Token, forEachPos);
					}
					type = Identifier_Methods.Get_First_Word(p.Substring(asPos + Special_Tokens_CSharp.As_Token.Length + 1));
					bool isArray = false;
					int typePos = String_Methods.Find_Position(p, type, asPos + Special_Tokens_CSharp.As_Token.Length + 1);
					// An array type, "As T()" for example, has its parentheses converted into the
					// array suffix and removed from p.
					if (String_Methods.Next_Non_Whitespace_Char(p, typePos + type.Length) == '(')
					{
						isArray = true;
						int openParen = Fast_String.Index_Of_Char(p, '(', typePos + type.Length);
						int closeParen = Bracket_Methods.Find_Closing_Outside_Literals(p, openParen, Bracket_Type.Round);
						if (closeParen > -1)
						{
							arrayPart = Expression_Methods.Convert_Array_Suffix(p.Substring(openParen, 1 + closeParen - openParen));
							p = p.Remove(openParen, 1 + closeParen - openParen);
						}
					}
					// Removes " As Type", starting at the space before the keyword: two spaces
					// plus the keyword plus the type name.
					p = p.Remove(asPos - 1, 2 + Special_Tokens_CSharp.As_Token.Length + type.Length);
					type = Type_Conversion.Convert_Type(type);
					Symbol_Table.Add_Variable(name, "", false, Special_Tokens_CSharp.Dim_Token, type, genericPart, arrayPart, false, false, isArray, true, false, false, false, false, false, false);
					Statement_Conversion.Register_Loop_Variable(p, lines, index, name, type, genericPart, arrayPart);
				}
				else
				{
					// Without As, a variable already listed in loopVariables keeps its recorded
					// type and is registered again under its name plus "WithinLoop".
					for (int j = 0; j < loopVariables.Count; j++)
					{
						if (String_Methods.Equals_Ignore_Case(name, loopVariables[j].Name))
						{
							loopVariableName = name;
							type = loopVariables[j].Type;
							isReassigned = loopVariables[j].Is_Reassigned;
							genericPart = loopVariables[j].Generic_Part;
							arrayPart = loopVariables[j].Array_Part;
							Symbol_Table.Add_Variable(name + "WithinLoop", "", false, Special_Tokens_CSharp.Dim_Token, type, genericPart, arrayPart, false, false, arrayPart.Length > 0, true, false, false, false, false, false, false);
							break;
						}
					}
				}
				if (type.Length == 0)
				{
					type = Symbol_Table.Get_Variable_Type(name);
					if (type.Length == 0)
					{
						type = Special_Tokens_CSharp.Var_Token;
						string collection = p.Substring(inPos + "in".Length).Trim();
						string elementType = "";
						string elementGeneric = "";
						string elementArray = "";
						string collectionType;
						string collectionGeneric;
						string collectionArray;
						// Inference from the collection: a dictionary gives KeyValuePair with the
						// same type arguments, an angle-bracket generic gives its first type
						// argument if that is a plain identifier, a string gives char, and
						// otherwise indexing with [0] is inferred. Only a non-empty element type
						// is registered.
						if (Type_Inference.Infer_Expression_Type(collection, true, out collectionType, out collectionGeneric, out collectionArray))
						{
							if (collectionArray.Length > 0)
							{
								type = Type_Conversion.Convert_Type(type);
							}
							else if (collectionGeneric.Length > 0)
							{
								if (Known_Types.Is_Dictionary_Type(collectionType))
								{
									elementType = "KeyValuePair";
									elementGeneric = collectionGeneric;
								}
								else if (Fast_String.Starts_With_Char(collectionGeneric, '<') && Fast_String.Ends_With_Char(collectionGeneric, '>'))
								{
									string typeArguments = collectionGeneric.Substring(1, collectionGeneric.Length - 2);
									Expression_Methods.Split_Type_Arguments(typeArguments, out elementType, out elementGeneric, out elementArray);
									if (Identifier_Methods.Is_Identifier(elementType))
									{
										elementType = Type_Conversion.Convert_Type(elementType);
									}
									else
									{
										elementType = "";
									}
								}
							}
							else if (Type_Inference.Get_Simple_Type(collectionType) == Simple_Type.String)
							{
								elementType = "char";
							}
							else
							{
								string itemType;
								string itemGeneric;
								string itemArray;
								if (Type_Inference.Infer_Expression_Type(collection + "[0]", true, out itemType, out itemGeneric, out itemArray))
								{
									elementType = itemType;
									elementGeneric = itemGeneric;
									elementArray = itemArray;
									type = itemType;
									genericPart = itemGeneric;
									arrayPart = itemArray;
								}
							}
						}
						if (elementType.Length > 0)
						{
							Symbol_Table.Add_Variable(name, "", false, Special_Tokens_CSharp.Dim_Token, elementType, elementGeneric, elementArray, false, false, false, true, false, false, false, false, false, false);
						}
					}
				}
			}
			if (type.Length > 0)
			{
				// The For and Each tokens are joined without a space and followed by " (" and the
				// type, and ")" is appended at the end, so the whole header is in parentheses.
				String_Methods.Replace_String(ref p, Special_Tokens_CSharp.For_Token + " " + Special_Tokens_CSharp.Each_Token + " ", Special_Tokens_CSharp.For_Token + Special_Tokens_CSharp.Each_Token + " (" + type + genericPart + arrayPart + " ", false);
			}
			else
			{
				String_Methods.Replace_String(ref p, Special_Tokens_CSharp.For_Token + " " + Special_Tokens_CSharp.Each_Token + " ", Special_Tokens_CSharp.For_Token + Special_Tokens_CSharp.Each_Token + " (", false);
			}
			String_Methods.Replace_String(ref p, " " + Special_Tokens_CSharp.In_Token + " ", " " + Special_Tokens_CSharp.In_Token + " ", false);
			p = p + ")";
			inPos = String_Methods.Find_Keyword(p, Special_Tokens_CSharp.In_Token, forEachPos, false, true);
			// new[...] is inserted after In when the collection is a brace literal.
			Insert_Array_New(ref p, inPos + Special_Tokens_CSharp.In_Token.Length);
			int loopEnd = Block_Methods.Find_Loop_End(lines, index);
			if (loopEnd > -1)
			{
				Line_Conversion.Move_Loop_Declarations(p, lines, index, loopEnd, sb);
			}
		}

		/// <summary>
		/// Converts a Declare statement into a static extern method plus a DllImport attribute
		/// returned separately. Words before '(' are read by position: 0 modifier, 1 Declare, 2
		/// Sub, Function or charset; then name, Lib, library and optional Alias name, each one
		/// later when a charset is present. A missing modifier becomes Public first so these
		/// positions hold.
		/// </summary>
		internal static void Convert_Declare_Statement(string accessModifier, ref string p, out string dllImportAttribute)
		{
			string indentation = String_Methods.Get_Leading_Whitespace(p);
			if (accessModifier.Length == 0)
			{
				accessModifier = String_Methods.Capitalize(Special_Tokens_CSharp.Public_Token);
				p = indentation + accessModifier + " " + p.TrimStart();
			}
			string declaration = p.Trim();
			string parameters = "";
			int openParen = Fast_String.Index_Of_Char(declaration, '(');
			int closeParen = Bracket_Methods.Find_Closing(declaration, openParen, Bracket_Type.Round);
			// Empty parentheses leave parameters empty; otherwise the text between them goes
			// through Convert_Parameter_List.
			if (openParen != closeParen - 1)
			{
				parameters = declaration.Substring(openParen + 1, closeParen - openParen - 1);
			}
			bool hasOptional;
			bool hasParamArray;
			string csParameters = Type_Conversion.Convert_Parameter_List(parameters, out hasOptional, out hasParamArray, false, false);
			string returnType = "";
			string returnGeneric = "";
			string returnArray = "";
			int declarePos = String_Methods.Find_Keyword(declaration, "DECLARE", 0);
			if (String_Methods.Find_Keyword(declaration, "FUNCTION", declarePos) > -1)
			{
				string vbReturnType;
				// A Function with nothing after its parameters returns Object. Otherwise the
				// return type starts four characters after " As " begins.
				if (closeParen + 1 == declaration.Length)
				{
					vbReturnType = Special_Tokens_CSharp.Object_Token;
				}
				else
				{
					string afterParameters = declaration.Substring(closeParen + 1);
					int asPos = String_Methods.Find_Position(afterParameters, " " + Special_Tokens_CSharp.As_Token + " ", 0);
					vbReturnType = afterParameters.Substring(asPos + 4).Trim();
				}
				string baseType;
				string typeArguments;
				string arraySuffix;
				Expression_Methods.Split_Type(vbReturnType, out baseType, out typeArguments, out arraySuffix);
				returnType = Type_Conversion.Convert_Type(baseType);
				returnGeneric = Generic_Methods.To_CSharp_Generic(typeArguments);
				returnArray = Expression_Methods.Convert_Array_Suffix(arraySuffix);
			}
			else
			{
				returnType = Special_Tokens_CSharp.Void_Token;
			}
			string csAccessModifier = Type_Conversion.Convert_Access_Modifier(accessModifier, false);
			string[] words = String_Methods.Split_Outside_Brackets(declaration.Substring(0, openParen), ' ', false);
			string charSet;
			string exactSpelling;
			bool hasCharSet;
			int aliasIndex;
			// Without a charset word the attribute uses Ansi with ExactSpelling true; Unicode and
			// Ansi also get true, and any other word gives Auto with false.
			if (String_Methods.Equals_Ignore_Case(words[2], Special_Tokens_CSharp.Function_Token) || String_Methods.Equals_Ignore_Case(words[2], Special_Tokens_CSharp.Sub_Token))
			{
				hasCharSet = false;
				charSet = "Ansi";
				exactSpelling = "true";
				aliasIndex = 8;
			}
			else
			{
				hasCharSet = true;
				aliasIndex = 9;
				switch (words[2].ToUpper())
				{
					case "UNICODE":
						charSet = "Unicode";
						exactSpelling = "true";
						break;
					case "ANSI":
						charSet = "Ansi";
						exactSpelling = "true";
						break;
					default:
						charSet = "Auto";
						exactSpelling = "false";
						break;
				}
			}
			string methodName;
			string libraryName;
			if (hasCharSet)
			{
				methodName = words[4];
				libraryName = words[6];
			}
			else
			{
				methodName = words[3];
				libraryName = words[5];
			}
			string entryPoint = "";
			// aliasIndex is one past the alias position, so the alias is read only if that many
			// words exist. Example: "Public Declare Function Foo Lib "mylib" () As Integer" has
			// six words, so EntryPoint is "Foo".
			if (words.Length >= aliasIndex)
			{
				entryPoint = words[aliasIndex - 1];
				entryPoint = entryPoint.Replace("\"", "");
			}
			if (entryPoint.Length == 0)
			{
				// The library name keeps its quotes from the source; the entry point is quoted
				// here.
				dllImportAttribute = indentation + "[System.Runtime.InteropServices.DllImport(" + libraryName + ", EntryPoint=\"" + methodName + "\", ExactSpelling=" + exactSpelling + ", CharSet=System.Runtime.InteropServices.CharSet." + charSet + ", SetLastError=true)]";
			}
			else
			{
				dllImportAttribute = indentation + "[System.Runtime.InteropServices.DllImport(" + libraryName + ", EntryPoint=\"" + entryPoint + "\", ExactSpelling=" + exactSpelling + ", CharSet=System.Runtime.InteropServices.CharSet." + charSet + ", SetLastError=true)]";
			}
			p = indentation + csAccessModifier + " static extern " + returnType + returnGeneric + returnArray + " " + methodName + "(" + csParameters + ")";
		}

		/// <summary>
		/// Converts a page directive: content values naming Visual Basic become C#, Strict and
		/// Explicit attributes are removed in each spelling listed, and Page_Directive_Conversion
		/// builds the result. It returns true only when that produced text, and only then replaces
		/// p.
		/// </summary>
		internal static bool Convert_Page_Directive(ref string p)
		{
			Settings.Prepare_Page_Directive(ref p);
			String_Methods.Replace_String(ref p, "content=\"VB", "content=\"C#", true);
			String_Methods.Replace_String(ref p, "content = \"VB", "content=\"C#", true);
			String_Methods.Replace_String(ref p, "content=VB", "content=C#", true);
			String_Methods.Replace_String(ref p, "content = VB", "content=C#", true);
			String_Methods.Replace_String(ref p, "content=\"Visual Basic 7.0", "content=\"C#", true);
			String_Methods.Replace_String(ref p, "content=\"Visual Basic .NET 7.1", "content=\"C#", true);
			String_Methods.Replace_Keyword(ref p, "Strict=\"true\"", "", false);
			String_Methods.Replace_Keyword(ref p, "Strict = \"true\"", "", false);
			String_Methods.Replace_Keyword(ref p, "Strict=true", "", false);
			String_Methods.Replace_Keyword(ref p, "Strict = true", "", false);
			String_Methods.Replace_Keyword(ref p, "Strict=\"false\"", "", false);
			String_Methods.Replace_Keyword(ref p, "Strict = \"false\"", "", false);
			String_Methods.Replace_Keyword(ref p, "Strict=false", "", false);
			String_Methods.Replace_Keyword(ref p, "Strict = false", "", false);
			String_Methods.Replace_Keyword(ref p, "Explicit=\"true\"", "", false);
			String_Methods.Replace_Keyword(ref p, "Explicit = \"true\"", "", false);
			String_Methods.Replace_Keyword(ref p, "Explicit=true", "", false);
			String_Methods.Replace_Keyword(ref p, "Explicit = true", "", false);
			String_Methods.Replace_Keyword(ref p, "Explicit=\"false\"", "", false);
			String_Methods.Replace_Keyword(ref p, "Explicit = \"false\"", "", false);
			String_Methods.Replace_Keyword(ref p, "Explicit=false", "", false);
			String_Methods.Replace_Keyword(ref p, "Explicit = false", "", false);
			string converted = Page_Directive_Conversion.Convert(p, false, true, "");
			if (converted.Length > 0)
			{
				p = converted;
				return true;
			}
			return false;
		}

		/// <summary>
		/// When the next non-space character at pos is '{', inserts " new[...]" at pos with one
		/// comma less than the count of leading braces: "{1, 2}" gives new[], "{{1, 2}, {3, 4}}"
		/// gives new[,].
		/// </summary>
		private static void Insert_Array_New(ref string p, int pos)
		{
			if (String_Methods.Next_Non_Whitespace_Char(p, pos) == '{')
			{
				int braceCount = 0;
				for (int j = pos; j < p.Length; j++)
				{
					if (!char.IsWhiteSpace(p[j]))
					{
						if (p[j] != '{')
						{
							break;
						}
						braceCount++;
					}
				}
				p = p.Insert(pos, " " + Special_Tokens_CSharp.New_Token + "[" + String_Methods.Repeat(braceCount - 1, ",") + "]");
			}
		}

		/// <summary>
		/// Rewrites Nullable&lt;T&gt;, also when prefixed with System or global::System, as T?.
		/// Example: System.Nullable&lt;DateTime&gt; becomes DateTime?. An empty type argument is
		/// left unchanged.
		/// </summary>
		internal static void Convert_Nullable_Types(ref string p)
		{
			if (Fast_String.Index_Of_Char(p, '<') == -1)
			{
				return;
			}
			int i = -1;
			String_Methods.Replace_Keyword(ref p, "global::System.Nullable<", "Nullable<", true, false, false);
			String_Methods.Replace_Keyword(ref p, "System.Nullable<", "Nullable<", true, false, false);
			while ((i = String_Methods.Find_Position(p, "Nullable<", i + 1, false, false)) > -1)
			{
				int openAngle = Fast_String.Index_Of_Char(p, '<', i);
				int closeAngle = Bracket_Methods.Find_Closing_Angle(p, openAngle);
				string typeArgument = Bracket_Methods.Get_Contents(p, openAngle, Bracket_Type.Angle).Trim();
				if (typeArgument.Length > 0)
				{
					String_Methods.Replace_At(ref p, i, 1 + closeAngle - i, typeArgument + "?");
				}
			}
		}

		/// <summary>
		/// Infers the initializer's type after equalsPos and returns its generic part in (Of ...)
		/// form, converting angle-bracket results with To_VB_Generic. Callers convert it back to C#
		/// form later, and the success flag of the inference is not used.
		/// </summary>
		private static void Infer_Initializer_Type(string p, int equalsPos, out string type, out string genericPart, out string arrayPart)
		{
			type = "";
			genericPart = "";
			arrayPart = "";
			string initializer = p.Substring(equalsPos + 1).Trim();
			string inferredGeneric;
			Type_Inference.Infer_Expression_Type(initializer, true, out type, out inferredGeneric, out arrayPart);
			if (inferredGeneric.Length > 0)
			{
				if (Fast_String.Starts_With(inferredGeneric, "(Of "))
				{
					genericPart = inferredGeneric;
				}
				else if (Fast_String.Starts_With_Char(inferredGeneric, '<'))
				{
					genericPart = Generic_Methods.To_VB_Generic(inferredGeneric);
				}
				else
				{
					genericPart = inferredGeneric;
				}
				Generic_Fixes.Fix_Type_Arguments(ref genericPart);
			}
		}
	}
}
