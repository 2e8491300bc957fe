/*
 * Rewrites one line of VB-style source into C#-style text and records, in the public flags of
 * StatementInfo, which block or member that line opened or closed. ConvertStatement compares the
 * trimmed line against fixed keyword forms and keeps the original leading whitespace. Through its
 * ref and out parameters it reports whether a semicolon should follow and whether a block or
 * nested block opens. Loop exits and continues are first offered to LineRewriter with the caller's
 * blockStack and counters, and otherwise fall back to a plain break or continue. Error-handling
 * statements it cannot convert are reported through StatusList instead of being rewritten, and
 * flags are only ever set, never cleared, so they accumulate across calls on one instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using LorriVik;

internal static partial class CodeConverter
{

	/// <summary>
	/// Holds the outcome flags of ConvertStatement; each field starts false, a matching statement
	/// sets it to true, and nothing in this class sets one back to false.
	/// </summary>
	private class StatementInfo
	{
		/// <summary>
		/// Set by End Class, and by End Module together with CombinedOuterBlockClosed; End Class
		/// leaves the line text unchanged.
		/// </summary>
		public bool OuterBlockClosed;
		/// <summary>
		/// Set by End Structure, which also leaves the line text unchanged.
		/// </summary>
		public bool OuterAlternateBlockClosed;
		/// <summary>
		/// Set only by End Module, so a caller can tell it apart from End Class, which sets
		/// OuterBlockClosed alone.
		/// </summary>
		public bool CombinedOuterBlockClosed;
		/// <summary>
		/// Set by End Enum outside a member, where the line becomes a closing brace.
		/// </summary>
		public bool BracedOuterBlockClosed;
		/// <summary>
		/// Set by End Interface outside a member, where the line becomes a closing brace.
		/// </summary>
		public bool SecondBracedOuterBlockClosed;
		/// <summary>
		/// Set inside a member by End Sub, End Function, End Property, End Operator and End Event.
		/// </summary>
		public bool MemberClosed;
		/// <summary>
		/// Set by a bare Return and by Exit Sub, Exit Property, Exit Function and Exit Operator,
		/// each written as the return keyword alone.
		/// </summary>
		public bool ReturnWritten;
		/// <summary>
		/// Set by End Function, End Get and End Operator, alongside MemberClosed or
		/// AlternateMemberClosed.
		/// </summary>
		public bool SpecialMemberClosed;
		/// <summary>
		/// Set when a Get accessor line, bare or with a modifier, opens a block.
		/// </summary>
		public bool ModifiedBlockOpened;
		/// <summary>
		/// Set when a Set accessor line, bare or with a modifier, opens a block and its parameter
		/// name goes to extractedText.
		/// </summary>
		public bool KeywordBlockOpened;
		/// <summary>
		/// Set by End Get.
		/// </summary>
		public bool AlternateMemberClosed;
		/// <summary>
		/// Set by End Set.
		/// </summary>
		public bool ThirdMemberClosed;
		/// <summary>
		/// Set only by Exit Select, which leaves the line unchanged.
		/// </summary>
		public bool ExitStatementSeen;
		/// <summary>
		/// Set by Try.
		/// </summary>
		public bool FirstBlockOpened;
		/// <summary>
		/// Set by Finally.
		/// </summary>
		public bool SecondBlockOpened;
		/// <summary>
		/// Set by End If.
		/// </summary>
		public bool FirstInnerBlockClosed;
		/// <summary>
		/// Set by Else.
		/// </summary>
		public bool ThirdBlockOpened;
		/// <summary>
		/// Set by End Try.
		/// </summary>
		public bool SecondInnerBlockClosed;
		/// <summary>
		/// Set by End While.
		/// </summary>
		public bool ThirdInnerBlockClosed;
		/// <summary>
		/// Set by End Select.
		/// </summary>
		public bool FourthInnerBlockClosed;
		/// <summary>
		/// Set by End Namespace outside a member.
		/// </summary>
		public bool ThirdBracedOuterBlockClosed;
		/// <summary>
		/// Set by End Using.
		/// </summary>
		public bool FifthInnerBlockClosed;

		/// <summary>
		/// Returns at the first matching form with handled still true; if nothing matches, control
		/// reaches the end, handled becomes false, and line and every ref argument keep the values
		/// passed in. insideMember chooses the forms tried: member closers, jumps, accessors and
		/// error statements inside; type and namespace closers outside. Only brace rewrites, block
		/// openers and reported error statements clear appendSemicolon; rewritten statements such
		/// as return, break or the exit call leave the caller's setting.
		/// </summary>
		public void ConvertStatement(ref string line, bool insideMember, out bool handled, ref bool appendSemicolon, ref bool opensBlock, ref bool opensNestedBlock, ref string extractedText, List<NodeContext> blockStack, ref int exitCounter, ref int continueCounter, ref bool trackingEnabled)
		{
			// Only this trimmed copy is compared; each rewrite rebuilds the line from
			// GetLeadingWhitespace of the original, so indentation is kept.
			string trimmed = line.TrimStart();
			// Assumed handled; the single assignment to false is at the very end, reached only
			// when every comparison fails.
			handled = true;

			if (insideMember)
			{
				// Each End form below is compared against the whole trimmed line, which is trimmed
				// only at the start, so any trailing text makes none of them match and the line
				// falls through unhandled.
				if (StringFunctions.StartsWithWord(trimmed, Keywords.End))
				{
					if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.EndIf))
					{
						FirstInnerBlockClosed = true;
						appendSemicolon = false;
						line = StringFunctions.GetLeadingWhitespace(line) + "}";
						return;
					}
					if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.EndSelect))
					{
						FourthInnerBlockClosed = true;
						appendSemicolon = false;
						line = StringFunctions.GetLeadingWhitespace(line) + "}";
						return;
					}
					if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.EndWhile))
					{
						ThirdInnerBlockClosed = true;
						appendSemicolon = false;
						line = StringFunctions.GetLeadingWhitespace(line) + "}";
						return;
					}
					if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.EndTry))
					{
						SecondInnerBlockClosed = true;
						appendSemicolon = false;
						line = StringFunctions.GetLeadingWhitespace(line) + "}";
						return;
					}
					if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.EndUsing))
					{
						FifthInnerBlockClosed = true;
						appendSemicolon = false;
						line = StringFunctions.GetLeadingWhitespace(line) + "}";
						return;
					}
					if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.EndSub))
					{
						MemberClosed = true;
						appendSemicolon = false;
						line = StringFunctions.GetLeadingWhitespace(line) + "}";
						return;
					}
					// End Function differs from End Sub only in also setting SpecialMemberClosed.
					if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.EndFunction))
					{
						MemberClosed = true;
						SpecialMemberClosed = true;
						appendSemicolon = false;
						line = StringFunctions.GetLeadingWhitespace(line) + "}";
						return;
					}
					if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.EndGet))
					{
						AlternateMemberClosed = true;
						SpecialMemberClosed = true;
						appendSemicolon = false;
						line = StringFunctions.GetLeadingWhitespace(line) + "}";
						return;
					}
					if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.EndSet))
					{
						ThirdMemberClosed = true;
						appendSemicolon = false;
						line = StringFunctions.GetLeadingWhitespace(line) + "}";
						return;
					}
					if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.EndProperty))
					{
						MemberClosed = true;
						appendSemicolon = false;
						line = StringFunctions.GetLeadingWhitespace(line) + "}";
						return;
					}
					if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.EndOperator))
					{
						MemberClosed = true;
						SpecialMemberClosed = true;
						appendSemicolon = false;
						line = StringFunctions.GetLeadingWhitespace(line) + "}";
						return;
					}
					// End AddHandler and End RemoveHandler close with a brace but set no flag.
					if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.EndAddHandler))
					{
						appendSemicolon = false;
						line = StringFunctions.GetLeadingWhitespace(line) + "}";
						return;
					}
					if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.EndRemoveHandler))
					{
						appendSemicolon = false;
						line = StringFunctions.GetLeadingWhitespace(line) + "}";
						return;
					}
					// End Event is the only closer that also turns trackingEnabled off for the
					// caller.
					if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.EndEvent))
					{
						MemberClosed = true;
						trackingEnabled = false;
						appendSemicolon = false;
						line = StringFunctions.GetLeadingWhitespace(line) + "}";
						return;
					}
					// A bare End becomes a process exit call; appendSemicolon is not cleared here,
					// so the caller's setting decides whether a semicolon follows.
					if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.End))
					{
						line = StringFunctions.GetLeadingWhitespace(line) + "System.Environment.Exit(0)";
						return;
					}
				}
				else
				{
					// Else opens both a block and a nested block, as Finally does, while Try opens
					// only a block.
					if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.Else))
					{
						line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Else;
						ThirdBlockOpened = true;
						opensBlock = true;
						opensNestedBlock = true;
						appendSemicolon = false;
						return;
					}


					// Only a bare Return matches; Return followed by a value falls through
					// unhandled.
					if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.Return))
					{
						line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Return;
						ReturnWritten = true;
						return;
					}

					// The loop exits below try to resolve against blockStack through LineRewriter. When
					// that call returns false, the line falls back to a single fixed statement in
					// place of the original text.
					if (StringFunctions.StartsWithWord(trimmed, "Exit"))
					{
						if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.ExitSub))
						{
							line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Return;
							ReturnWritten = true;
							return;
						}
						if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.ExitProperty))
						{
							line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Return;
							ReturnWritten = true;
							return;
						}
						if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.ExitFunction))
						{
							line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Return;
							ReturnWritten = true;
							return;
						}
						if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.ExitOperator))
						{
							line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Return;
							ReturnWritten = true;
							return;
						}
						// Every loop and Try exit passes its own BlockType but the same
						// exitCounter, so that counter is shared by For, Do, While and Try exits.
						if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.ExitFor))
						{
							if (!LineRewriter.Copyright_LorriVik_g1650(ref line, ref exitCounter, blockStack, BlockType.ForBlock, Keywords.ExitFor))
								line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Break;
							return;
						}
						if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.ExitDo))
						{
							if (!LineRewriter.Copyright_LorriVik_g1650(ref line, ref exitCounter, blockStack, BlockType.DoBlock, Keywords.ExitDo))
								line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Break;
							return;
						}
						if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.ExitWhile))
						{
							if (!LineRewriter.Copyright_LorriVik_g1650(ref line, ref exitCounter, blockStack, BlockType.WhileBlock, Keywords.ExitWhile))
								line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Break;
							return;
						}
						if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.ExitTry))
						{
							if (!LineRewriter.Copyright_LorriVik_g1650(ref line, ref exitCounter, blockStack, BlockType.TryBlock, Keywords.ExitTry))
								line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Break;
							return;
						}
						// Exit Select sets only ExitStatementSeen; line and appendSemicolon stay
						// as passed in and handled stays true.
						if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.ExitSelect))
						{
							ExitStatementSeen = true;
							return;
						}
					}
					else if (StringFunctions.StartsWithWord(trimmed, Keywords.Continue))
					{
						// Continue forms use continueCounter, kept apart from exitCounter, and
						// fall back to the continue keyword.
						if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.ContinueFor))
						{
							if (!LineRewriter._g1651(ref line, ref continueCounter, blockStack, BlockType.ForBlock, Keywords.ContinueFor))
								line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Continue;
							return;
						}
						if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.ContinueDo))
						{
							if (!LineRewriter._g1651(ref line, ref continueCounter, blockStack, BlockType.DoBlock, Keywords.ContinueDo))
								line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Continue;
							return;

						}
						if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.ContinueWhile))
						{
							if (!LineRewriter._g1651(ref line, ref continueCounter, blockStack, BlockType.WhileBlock, Keywords.ContinueWhile))
								line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Continue;
							return;
						}
					}
					else
					{
						if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.Try))
						{
							line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Try;
							FirstBlockOpened = true;
							opensBlock = true;
							appendSemicolon = false;
							return;
						}

						if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.Finally))
						{
							line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Finally;
							SecondBlockOpened = true;
							opensNestedBlock = true;
							opensBlock = true;
							appendSemicolon = false;
							return;
						}

						else if (StringFunctions.IndexOfUnqualifiedWordChecked(trimmed, Keywords.Get, 0, false) > -1)
						{
							// This branch is entered whenever Get occurs as an unqualified word,
							// but only a bare Get or a listed modifier-plus-Get form is converted;
							// any other such line skips the Set, Stop, RESUME and ON checks below
							// and ends unhandled.
							if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.Get))
							{
								line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Get;
								ModifiedBlockOpened = true;
								opensBlock = true;
								appendSemicolon = false;
								return;
							}

							// Modifier forms here must equal the whole line, unlike the Set forms
							// below, which allow text after the keyword.
							bool matched = false;
							if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.Public + " " + Keywords.Get))
							{
								line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Public + " " + Keywords.Get;
								matched = true;
							}
							else if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.Private + " " + Keywords.Get))
							{
								line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Private + " " + Keywords.Get;
								matched = true;
							}
							else if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.Friend + " " + Keywords.Get))
							{
								// Here the matched modifier Friend is written out as internal. The
								// other modifiers are copied unchanged.
								line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Internal + " " + Keywords.Get;
								matched = true;
							}
							else if (StringFunctions.StartsWithWord(trimmed, Keywords.Protected))
							{
								if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.Protected + " " + Keywords.Get))
								{
									line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Protected + " " + Keywords.Get;
									matched = true;
								}
								else if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.Protected + " " + Keywords.Friend + " " + Keywords.Get))
								{
									line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Protected + " " + Keywords.Internal + " " + Keywords.Get;
									matched = true;
								}
							}

							// Every modifier form that matched shares this block-opening tail.
							if (matched)
							{
								ModifiedBlockOpened = true;
								opensBlock = true;
								appendSemicolon = false;
								return;
							}
						}

						else if (StringFunctions.IndexOfUnqualifiedWordChecked(trimmed, Keywords.Set, 0, false) > -1)
						{
							// Set is accepted bare or directly followed by an argument list, with
							// or without a space before the parenthesis.
							if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.Set) || StringFunctions.StartsWithWord(trimmed, Keywords.Set + "(", true, false) || StringFunctions.StartsWithWord(trimmed, Keywords.Set + " (", true, false))
							{
								// The parameter name is read before the cut, because the cut drops
								// the argument list it comes from; for example, with Set at index
								// 4, the line keeps its first 4 plus Keywords.Set.Length
								// characters and everything after the keyword is gone.
								extractedText = cGeneral2.GetFirstParameterName(line);
								int position = StringFunctions.IndexOfInCode(line, Keywords.Set, 0);
								line = line.Substring(0, position + Keywords.Set.Length);
								StringFunctions.ReplaceWord(ref line, Keywords.Set, Keywords.Set, false);
								KeywordBlockOpened = true;
								opensBlock = true;
								appendSemicolon = false;
								return;
							}

							bool matched = false;
							// Modifier forms are matched with the keyword as a prefix, not as the
							// whole statement, so a trailing argument list is allowed. Only Friend
							// is rewritten to internal in place, and the other modifiers are
							// replaced with themselves.
							if (StringFunctions.StartsWithWord(trimmed, Keywords.Public + " " + Keywords.Set, false, false))
							{
								StringFunctions.ReplaceWord(ref line, Keywords.Public, Keywords.Public, false);
								matched = true;
							}
							else if (StringFunctions.StartsWithWord(trimmed, Keywords.Private + " " + Keywords.Set, false, false))
							{
								StringFunctions.ReplaceWord(ref line, Keywords.Private, Keywords.Private, false);
								matched = true;
							}
							else if (StringFunctions.StartsWithWord(trimmed, Keywords.Friend + " " + Keywords.Set, false, false))
							{
								StringFunctions.ReplaceWord(ref line, Keywords.Friend, Keywords.Internal, false);
								matched = true;
							}
							else if (StringFunctions.StartsWithWord(trimmed, Keywords.Protected))
							{
								if (StringFunctions.StartsWithWord(trimmed, Keywords.Protected + " " + Keywords.Set, false, false))
								{
									StringFunctions.ReplaceWord(ref line, Keywords.Protected, Keywords.Protected, false);
									matched = true;
								}
								else if (StringFunctions.StartsWithWord(trimmed, Keywords.Protected + " " + Keywords.Friend + " " + Keywords.Set, false, false))
								{
									StringFunctions.ReplaceWord(ref line, Keywords.Protected + " " + Keywords.Friend, Keywords.Protected + " " + Keywords.Internal, false);
									matched = true;
								}
							}

							if (matched)
							{
								// ReplaceWord has already run, so Set is located in the rewritten
								// line; when Friend became internal the index shifts with it and
								// the cut still ends right after Set.
								extractedText = cGeneral2.GetFirstParameterName(line);
								int position = StringFunctions.IndexOfInCode(line, Keywords.Set, 0);
								line = line.Substring(0, position + Keywords.Set.Length);
								StringFunctions.ReplaceWord(ref line, Keywords.Set, Keywords.Set, false);
								KeywordBlockOpened = true;
								opensBlock = true;
								appendSemicolon = false;
								return;
							}
						}
						else if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.Stop))
						{
							line = StringFunctions.GetLeadingWhitespace(line) + "System.Diagnostics.Debugger.Break()";
							return;
						}
						else if (StringFunctions.StartsWithWord(trimmed, "RESUME"))
						{
							// RESUME forms are only reported: the line keeps its text,
							// appendSemicolon is cleared, and any other RESUME line ends
							// unhandled.
							if (StringFunctions.EqualsIgnoreCase(trimmed, "RESUME"))
							{
								StatusList.AddAStatusMessage(ConversionNote.ResumeStatementNotConverted);
								appendSemicolon = false;
								return;
							}
							else if (StringFunctions.EqualsIgnoreCase(trimmed, "RESUME NEXT"))
							{
								StatusList.AddAStatusMessage(ConversionNote.ResumeNextStatementNotConverted);
								appendSemicolon = false;
								return;
							}
						}
						else if (StringFunctions.StartsWithWord(trimmed, "ON"))
						{
							// Only these two ON ERROR forms are recognised and reported; any other
							// line starting with ON ends unhandled.
							if (StringFunctions.EqualsIgnoreCase(trimmed, "ON ERROR RESUME NEXT"))
							{
								StatusList.AddAStatusMessage(ConversionNote.OnErrorResumeNextStatementNotConverted);
								appendSemicolon = false;
								return;
							}
							else if (StringFunctions.EqualsIgnoreCase(trimmed, "ON ERROR GOTO -1"))
							{
								StatusList.AddAStatusMessage(ConversionNote.OnErrorGotoNegativeOneNotConverted);
								appendSemicolon = false;
								return;
							}
						}
					}
				}
			}
			else if (StringFunctions.StartsWithWord(trimmed, Keywords.End))
			{
				// End Class and End Structure set a flag without rewriting the line, while the
				// other closers outside a member become a brace.
				if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.EndClass))
				{
					appendSemicolon = false;
					OuterBlockClosed = true;
					return;
				}
				if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.EndStructure))
				{
					appendSemicolon = false;
					OuterAlternateBlockClosed = true;
					return;
				}
				if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.EndEnum))
				{
					BracedOuterBlockClosed = true;
					appendSemicolon = false;
					line = StringFunctions.GetLeadingWhitespace(line) + "}";
					return;
				}
				if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.EndInterface))
				{
					appendSemicolon = false;
					SecondBracedOuterBlockClosed = true;
					line = StringFunctions.GetLeadingWhitespace(line) + "}";
					return;
				}
				// End Module sets both OuterBlockClosed and CombinedOuterBlockClosed and, unlike
				// End Class, also becomes a brace.
				if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.EndModule))
				{
					OuterBlockClosed = true;
					CombinedOuterBlockClosed = true;
					appendSemicolon = false;
					line = StringFunctions.GetLeadingWhitespace(line) + "}";
					return;
				}
				if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.EndNamespace))
				{
					ThirdBracedOuterBlockClosed = true;
					appendSemicolon = false;
					line = StringFunctions.GetLeadingWhitespace(line) + "}";
					return;
				}
			}

			// Reached only when no form matched, so the caller receives handled false together
			// with the unchanged line.
			handled = false;
		}
	}
}
