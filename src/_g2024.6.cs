using _g2178;
using _g2223;
using _g2261;
using _g2267;
using _g2304;
using _g2323;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using _g2263;
using _g2294;
using _g2302;
using _g2311;

internal static partial class _g2024
{

	/// <summary>
	/// Turns one Visual Basic statement into C#. The public flags stay set once raised, so they
	/// gather what this instance has seen over all the lines it converts; nothing here ever clears
	/// them.
	/// </summary>
	private class StatementConverter
	{
		public bool OuterBlockClosed;
		public bool OuterAlternateBlockClosed;
		public bool CombinedOuterBlockClosed;
		public bool BracedOuterBlockClosed;
		public bool SecondBracedOuterBlockClosed;
		public bool MemberClosed;
		public bool ReturnWritten;
		public bool SpecialMemberClosed;
		public bool ModifiedBlockOpened;
		public bool KeywordBlockOpened;
		public bool AlternateMemberClosed;
		public bool ThirdMemberClosed;
		public bool ExitStatementSeen;
		public bool FirstBlockOpened;
		public bool SecondBlockOpened;
		public bool FirstInnerBlockClosed;
		public bool ThirdBlockOpened;
		public bool SecondInnerBlockClosed;
		public bool ThirdInnerBlockClosed;
		public bool FourthInnerBlockClosed;
		public bool ThirdBracedOuterBlockClosed;
		public bool FifthInnerBlockClosed;

		/// <summary>
		/// Sets handled to true at entry and back to false only at the end, so every early return
		/// counts as handled. Output parameters such as appendSemicolon and opensBlock are written
		/// only by the branch that matches, so the caller must set them before the call.
		/// </summary>
		public void ConvertStatement(ref string line, bool insideMember, out bool handled, ref bool appendSemicolon, ref bool opensBlock, ref bool opensNestedBlock, ref string extractedText, List<_g1707> blockStack, ref int exitCounter, ref int continueCounter, ref bool trackingEnabled)
		{
			// Matching runs on the text with its leading whitespace removed, but each rewrite
			// rebuilds the line from _g1339(line) plus the new text, which keeps the original
			// indentation.
			string trimmed = line.TrimStart();
			handled = true;

			if (insideMember)
			{
				// Block-ending statements inside a member are tested one after another, and the
				// first match returns. Keep longer or more specific forms ahead of any shorter
				// form they might also match.
				if (_g1332._g1344(trimmed, Copyright_LorriVik_g2160._g2227))
				{
					if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2218))
					{
						FirstInnerBlockClosed = true;
						appendSemicolon = false;
						line = _g1332._g1339(line) + "}";
						return;
					}
					if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160.Copyright_LorriVik_g2225))
					{
						FourthInnerBlockClosed = true;
						appendSemicolon = false;
						line = _g1332._g1339(line) + "}";
						return;
					}
					if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2232))
					{
						ThirdInnerBlockClosed = true;
						appendSemicolon = false;
						line = _g1332._g1339(line) + "}";
						return;
					}
					if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160.Copyright_LorriVik_g2230))
					{
						SecondInnerBlockClosed = true;
						appendSemicolon = false;
						line = _g1332._g1339(line) + "}";
						return;
					}
					if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2231))
					{
						FifthInnerBlockClosed = true;
						appendSemicolon = false;
						line = _g1332._g1339(line) + "}";
						return;
					}
					if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2228))
					{
						MemberClosed = true;
						appendSemicolon = false;
						line = _g1332._g1339(line) + "}";
						return;
					}
					if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2216))
					{
						MemberClosed = true;
						SpecialMemberClosed = true;
						appendSemicolon = false;
						line = _g1332._g1339(line) + "}";
						return;
					}
					if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2217))
					{
						AlternateMemberClosed = true;
						SpecialMemberClosed = true;
						appendSemicolon = false;
						line = _g1332._g1339(line) + "}";
						return;
					}
					if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2226))
					{
						ThirdMemberClosed = true;
						appendSemicolon = false;
						line = _g1332._g1339(line) + "}";
						return;
					}
					if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2223))
					{
						MemberClosed = true;
						appendSemicolon = false;
						line = _g1332._g1339(line) + "}";
						return;
					}
					if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2222))
					{
						MemberClosed = true;
						SpecialMemberClosed = true;
						appendSemicolon = false;
						line = _g1332._g1339(line) + "}";
						return;
					}
					if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2212))
					{
						appendSemicolon = false;
						line = _g1332._g1339(line) + "}";
						return;
					}
					if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2224))
					{
						appendSemicolon = false;
						line = _g1332._g1339(line) + "}";
						return;
					}
					if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160.Copyright_LorriVik_g2215))
					{
						// This closing form also switches trackingEnabled off for the caller,
						// which is the only place this method clears it.
						MemberClosed = true;
						trackingEnabled = false;
						appendSemicolon = false;
						line = _g1332._g1339(line) + "}";
						return;
					}
					// The bare form of the prefix is tested last, so it is reached only after
					// every longer closing form has failed to match.
					if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2227))
					{
						line = _g1332._g1339(line) + "System.Environment.Exit(1)";
						return;
					}
				}
				else
				{
					if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2209))
					{
						line = _g1332._g1339(line) + Copyright_LorriVik_g2160._g2209;
						ThirdBlockOpened = true;
						opensBlock = true;
						opensNestedBlock = true;
						appendSemicolon = false;
						return;
					}


					if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2311))
					{
						line = _g1332._g1339(line) + Copyright_LorriVik_g2160._g2311;
						ReturnWritten = true;
						return;
					}

					// The loop exits below try to resolve against blockStack through _g1598. When
					// that call returns false, the line falls back to a single fixed statement in
					// place of the original text.
					if (_g1332._g1344(trimmed, "Exit"))
					{
						if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160.Copyright_LorriVik_g2245))
						{
							line = _g1332._g1339(line) + Copyright_LorriVik_g2160._g2311;
							ReturnWritten = true;
							return;
						}
						if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2243))
						{
							line = _g1332._g1339(line) + Copyright_LorriVik_g2160._g2311;
							ReturnWritten = true;
							return;
						}
						if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2241))
						{
							line = _g1332._g1339(line) + Copyright_LorriVik_g2160._g2311;
							ReturnWritten = true;
							return;
						}
						if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2242))
						{
							line = _g1332._g1339(line) + Copyright_LorriVik_g2160._g2311;
							ReturnWritten = true;
							return;
						}
						if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160.Copyright_LorriVik_g2240))
						{
							// exitCounter is passed by reference, so the helper can advance it
							// when it resolves an exit.
							if (!_g1598.Copyright_LorriVik_g1650(ref line, ref exitCounter, blockStack, _g1706.ForBlock, Copyright_LorriVik_g2160.Copyright_LorriVik_g2240))
								line = _g1332._g1339(line) + Copyright_LorriVik_g2160._g2187;
							return;
						}
						if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2239))
						{
							if (!_g1598.Copyright_LorriVik_g1650(ref line, ref exitCounter, blockStack, _g1706.DoBlock, Copyright_LorriVik_g2160._g2239))
								line = _g1332._g1339(line) + Copyright_LorriVik_g2160._g2187;
							return;
						}
						if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2247))
						{
							if (!_g1598.Copyright_LorriVik_g1650(ref line, ref exitCounter, blockStack, _g1706.WhileBlock, Copyright_LorriVik_g2160._g2247))
								line = _g1332._g1339(line) + Copyright_LorriVik_g2160._g2187;
							return;
						}
						if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2246))
						{
							if (!_g1598.Copyright_LorriVik_g1650(ref line, ref exitCounter, blockStack, _g1706.TryBlock, Copyright_LorriVik_g2160._g2246))
								line = _g1332._g1339(line) + Copyright_LorriVik_g2160._g2187;
							return;
						}
						// This form writes no output here and only sets ExitStatementSeen. The
						// line text is left as it came in, and appendSemicolon keeps the caller's
						// value.
						if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2244))
						{
							ExitStatementSeen = true;
							return;
						}
					}
					else if (_g1332._g1344(trimmed, Copyright_LorriVik_g2160._g2196))
					{
						if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2198))
						{
							// Continue statements follow the exit pattern but use their own
							// counter. The fallback writes the bare continue keyword.
							if (!_g1598._g1651(ref line, ref continueCounter, blockStack, _g1706.ForBlock, Copyright_LorriVik_g2160._g2198))
								line = _g1332._g1339(line) + Copyright_LorriVik_g2160._g2196;
							return;
						}
						if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2197))
						{
							if (!_g1598._g1651(ref line, ref continueCounter, blockStack, _g1706.DoBlock, Copyright_LorriVik_g2160._g2197))
								line = _g1332._g1339(line) + Copyright_LorriVik_g2160._g2196;
							return;

						}
						if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2199))
						{
							if (!_g1598._g1651(ref line, ref continueCounter, blockStack, _g1706.WhileBlock, Copyright_LorriVik_g2160._g2199))
								line = _g1332._g1339(line) + Copyright_LorriVik_g2160._g2196;
							return;
						}
					}
					else
					{
						// Block openers set appendSemicolon to false because the line ends with a
						// block header, not a statement.
						if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160.Copyright_LorriVik_g2330))
						{
							line = _g1332._g1339(line) + Copyright_LorriVik_g2160.Copyright_LorriVik_g2330;
							FirstBlockOpened = true;
							opensBlock = true;
							appendSemicolon = false;
							return;
						}

						if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160.Copyright_LorriVik_g2250))
						{
							line = _g1332._g1339(line) + Copyright_LorriVik_g2160.Copyright_LorriVik_g2250;
							SecondBlockOpened = true;
							opensNestedBlock = true;
							opensBlock = true;
							appendSemicolon = false;
							return;
						}

						else if (_g1332._g1371(trimmed, Copyright_LorriVik_g2160.Copyright_LorriVik_g2255, 0, false) > -1)
						{
							if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160.Copyright_LorriVik_g2255))
							{
								line = _g1332._g1339(line) + Copyright_LorriVik_g2160.Copyright_LorriVik_g2255;
								ModifiedBlockOpened = true;
								opensBlock = true;
								appendSemicolon = false;
								return;
							}

							bool matched = false;
							if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2303 + " " + Copyright_LorriVik_g2160.Copyright_LorriVik_g2255))
							{
								line = _g1332._g1339(line) + Copyright_LorriVik_g2160._g2303 + " " + Copyright_LorriVik_g2160.Copyright_LorriVik_g2255;
								matched = true;
							}
							else if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160.Copyright_LorriVik_g2300 + " " + Copyright_LorriVik_g2160.Copyright_LorriVik_g2255))
							{
								line = _g1332._g1339(line) + Copyright_LorriVik_g2160.Copyright_LorriVik_g2300 + " " + Copyright_LorriVik_g2160.Copyright_LorriVik_g2255;
								matched = true;
							}
							else if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2252 + " " + Copyright_LorriVik_g2160.Copyright_LorriVik_g2255))
							{
								// Here the matched modifier _g2252 is written out as _g2265. The
								// other modifiers are copied unchanged.
								line = _g1332._g1339(line) + Copyright_LorriVik_g2160.Copyright_LorriVik_g2265 + " " + Copyright_LorriVik_g2160.Copyright_LorriVik_g2255;
								matched = true;
							}
							else if (_g1332._g1344(trimmed, Copyright_LorriVik_g2160._g2302))
							{
								if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2302 + " " + Copyright_LorriVik_g2160.Copyright_LorriVik_g2255))
								{
									line = _g1332._g1339(line) + Copyright_LorriVik_g2160._g2302 + " " + Copyright_LorriVik_g2160.Copyright_LorriVik_g2255;
									matched = true;
								}
								else if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2302 + " " + Copyright_LorriVik_g2160._g2252 + " " + Copyright_LorriVik_g2160.Copyright_LorriVik_g2255))
								{
									line = _g1332._g1339(line) + Copyright_LorriVik_g2160._g2302 + " " + Copyright_LorriVik_g2160.Copyright_LorriVik_g2265 + " " + Copyright_LorriVik_g2160.Copyright_LorriVik_g2255;
									matched = true;
								}
							}

							if (matched)
							{
								ModifiedBlockOpened = true;
								opensBlock = true;
								appendSemicolon = false;
								return;
							}
						}

						else if (_g1332._g1371(trimmed, Copyright_LorriVik_g2160._g2314, 0, false) > -1)
						{
							// Accepts the keyword on its own or followed directly by an argument
							// list, with or without a space before the parenthesis.
							if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2314) || _g1332._g1344(trimmed, Copyright_LorriVik_g2160._g2314 + "(", true, false) || _g1332._g1344(trimmed, Copyright_LorriVik_g2160._g2314 + " (", true, false))
							{
								// The text after the keyword is taken from the full line before
								// the line is cut. Cutting first would lose it.
								extractedText = _g1749._g1783(line);
								int position = _g1332._g1374(line, Copyright_LorriVik_g2160._g2314, 0);
								// Keeps everything up to and including the first occurrence of the
								// keyword and drops the rest, whose content has already moved to
								// extractedText.
								line = line.Substring(0, position + Copyright_LorriVik_g2160._g2314.Length);
								_g1332._g1363(ref line, Copyright_LorriVik_g2160._g2314, Copyright_LorriVik_g2160._g2314, false);
								KeywordBlockOpened = true;
								opensBlock = true;
								appendSemicolon = false;
								return;
							}

							bool matched = false;
							// Modifier forms are matched with the keyword as a prefix, not as the
							// whole statement, so a trailing argument list is allowed. Only _g2252
							// is rewritten to _g2265 in place, and the other modifiers are
							// replaced with themselves.
							if (_g1332._g1344(trimmed, Copyright_LorriVik_g2160._g2303 + " " + Copyright_LorriVik_g2160._g2314, false, false))
							{
								_g1332._g1363(ref line, Copyright_LorriVik_g2160._g2303, Copyright_LorriVik_g2160._g2303, false);
								matched = true;
							}
							else if (_g1332._g1344(trimmed, Copyright_LorriVik_g2160.Copyright_LorriVik_g2300 + " " + Copyright_LorriVik_g2160._g2314, false, false))
							{
								_g1332._g1363(ref line, Copyright_LorriVik_g2160.Copyright_LorriVik_g2300, Copyright_LorriVik_g2160.Copyright_LorriVik_g2300, false);
								matched = true;
							}
							else if (_g1332._g1344(trimmed, Copyright_LorriVik_g2160._g2252 + " " + Copyright_LorriVik_g2160._g2314, false, false))
							{
								_g1332._g1363(ref line, Copyright_LorriVik_g2160._g2252, Copyright_LorriVik_g2160.Copyright_LorriVik_g2265, false);
								matched = true;
							}
							else if (_g1332._g1344(trimmed, Copyright_LorriVik_g2160._g2302))
							{
								if (_g1332._g1344(trimmed, Copyright_LorriVik_g2160._g2302 + " " + Copyright_LorriVik_g2160._g2314, false, false))
								{
									_g1332._g1363(ref line, Copyright_LorriVik_g2160._g2302, Copyright_LorriVik_g2160._g2302, false);
									matched = true;
								}
								else if (_g1332._g1344(trimmed, Copyright_LorriVik_g2160._g2302 + " " + Copyright_LorriVik_g2160._g2252 + " " + Copyright_LorriVik_g2160._g2314, false, false))
								{
									_g1332._g1363(ref line, Copyright_LorriVik_g2160._g2302 + " " + Copyright_LorriVik_g2160._g2252, Copyright_LorriVik_g2160._g2302 + " " + Copyright_LorriVik_g2160.Copyright_LorriVik_g2265, false);
									matched = true;
								}
							}

							if (matched)
							{
								// This is the same extract-then-truncate step as the bare keyword
								// form, done after the modifier has been rewritten so the search
								// for the keyword still finds it.
								extractedText = _g1749._g1783(line);
								int position = _g1332._g1374(line, Copyright_LorriVik_g2160._g2314, 0);
								line = line.Substring(0, position + Copyright_LorriVik_g2160._g2314.Length);
								_g1332._g1363(ref line, Copyright_LorriVik_g2160._g2314, Copyright_LorriVik_g2160._g2314, false);
								KeywordBlockOpened = true;
								opensBlock = true;
								appendSemicolon = false;
								return;
							}
						}
						else if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160.Copyright_LorriVik_g2320))
						{
							line = _g1332._g1339(line) + "System.Diagnostics.Debugger.Break()";
							return;
						}
						else if (_g1332._g1344(trimmed, "RESUME"))
						{
							if (_g1332._g1343(trimmed, "RESUME"))
							{
								_g602._g618(_g599.ResumeStatementNotConverted);
								appendSemicolon = false;
								return;
							}
							else if (_g1332._g1343(trimmed, "RESUME NEXT"))
							{
								_g602._g618(_g599.ResumeNextStatementNotConverted);
								appendSemicolon = false;
								return;
							}
						}
						else if (_g1332._g1344(trimmed, "ON"))
						{
							if (_g1332._g1343(trimmed, "ON ERROR RESUME NEXT"))
							{
								_g602._g618(_g599.OnErrorResumeNextStatementNotConverted);
								appendSemicolon = false;
								return;
							}
							else if (_g1332._g1343(trimmed, "ON ERROR GOTO -1"))
							{
								_g602._g618(_g599.OnErrorGotoNegativeOneNotConverted);
								appendSemicolon = false;
								return;
							}
						}
					}
				}
			}
			else if (_g1332._g1344(trimmed, Copyright_LorriVik_g2160._g2227))
			{
				if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2213))
				{
					appendSemicolon = false;
					OuterBlockClosed = true;
					return;
				}
				if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2229))
				{
					appendSemicolon = false;
					OuterAlternateBlockClosed = true;
					return;
				}
				if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2214))
				{
					BracedOuterBlockClosed = true;
					appendSemicolon = false;
					line = _g1332._g1339(line) + "}";
					return;
				}
				if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2219))
				{
					appendSemicolon = false;
					SecondBracedOuterBlockClosed = true;
					line = _g1332._g1339(line) + "}";
					return;
				}
				// This form raises both OuterBlockClosed and CombinedOuterBlockClosed, so callers
				// that test only OuterBlockClosed also see it.
				if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160.Copyright_LorriVik_g2220))
				{
					OuterBlockClosed = true;
					CombinedOuterBlockClosed = true;
					appendSemicolon = false;
					line = _g1332._g1339(line) + "}";
					return;
				}
				if (_g1332._g1343(trimmed, Copyright_LorriVik_g2160._g2221))
				{
					ThirdBracedOuterBlockClosed = true;
					appendSemicolon = false;
					line = _g1332._g1339(line) + "}";
					return;
				}
			}

			// Reached by anything that matched no branch, including statements that passed a
			// prefix test but none of the exact forms under it.
			handled = false;
		}
	}
}
