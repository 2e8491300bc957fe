/*
 * Converts Visual Basic source text, or the script of an ASP.NET page or handler, into C# one line
 * at a time and returns the built-up C# text. On a full pass it first resets the shared converter
 * state; for a web page it also takes the page's namespace and class from the Page directive's
 * Inherits attribute. Each iteration then sends the current line through a long chain of rewriters
 * chosen by what kind of declaration or statement it is. Per-line flags then decide semicolons,
 * braces, trailing comments and deferred members. A ConversionState object, reused across partial
 * passes, carries block and type context from line to line. Each processed line is written back
 * into the working list before the next one is read, so helpers that look ahead or behind see
 * rewritten text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LorriVik;

internal static partial class CodeConverter
{
	/// <summary>
	/// isPartialPass reuses previousState and skips the global resets and final class members;
	/// reportProgress keeps per-line status handling on during a partial pass; withinMethodBody
	/// seeds the in-body flag; sourceName only labels the timing log and falls back to "snippet".
	/// Returns an empty string if cancelled midway.
	/// </summary>
	internal static string Copyright_LorriVik_g2030(string source, Boolean isPartialPass, Boolean reportProgress, ConversionState previousState, Boolean isWebPage, Boolean withinMethodBody, String sourceName = "")
	{
		// Start time for the elapsed-ticks entry logged under "MP" just before returning; a
		// cancelled run returns early and logs nothing.
		Int32 startTicks = Environment.TickCount;

		StringBuilder output = new StringBuilder();
		// A partial pass carries on with the caller's state, so open types, loops and With targets
		// from earlier text stay in effect; a full pass, or a missing previousState, starts fresh.
		ConversionState state = isPartialPass && previousState != null ? previousState : new ConversionState();
		// Only used by TrackConditionalDirective, which may save or swap the state (passed by ref)
		// across conditional-compilation branches.
		Stack<ConversionState> stateStack = new Stack<ConversionState>();
		// Filled by ConvertImports from Imports statements; ReplaceNames applies it early in each
		// line's rewrite chain and RestoreNames reverses it near the end, so the rewriters in
		// between see the replaced names.
		Dictionary<String, String> importAliases = new Dictionary<String, String>();
		// Members collected while declaring locals (_m20); _g1618 flushes them into the output at
		// the recorded insertion offset at each class end and at the end of a full pass.
		List<GlobalVars.CodeLine> pendingMembers = new List<GlobalVars.CodeLine>();
		// Once an Option statement has been handled, later lines skip option processing entirely.
		Boolean optionsProcessed = false;
		// Stays true for the rest of the call once a WebHandler directive is seen, which turns off
		// the page-capture step for all following lines.
		Boolean isWebHandler = false;
		// Page-parsing context shared by CaptureMultiLineJSPcode and ClearTempValue; null when the
		// input is not a web page, where neither call is made.
		JspSection webContext = isWebPage ? new JspSection() : null;
		List<String> lines = new List<String>();
		// The list is modified in place: each line is written back after processing, and "ignore"
		// entries written here are skipped when read again.
		lines.AddRange(StringFunctions.SplitLines(source));
		// Seeds the in-body flag that later sets exclude from modifier detection and declaration
		// classification; plain statement lines and custom events set it to true, and ends of
		// methods, classes and types clear it.
		state._g2086 = withinMethodBody;

		// A snippet converted as method-body code on a full pass starts with a nesting depth of
		// zero; partial passes keep the depth that earlier text built up.
		if (withinMethodBody && !isPartialPass)
		{
			NestingCounter.Reset();
		}

		// A fresh tracker per call; every preprocessor line goes through it, and it is handed to
		// the method, field and local declaration handlers.
		PreprocessDirectiveManager directiveTracker = new PreprocessDirectiveManager();

		// A full pass clears the type-block stack, the directive stack and the application-event
		// state so nothing from a previously converted file leaks in.
		if (!isPartialPass)
		{
			state._g2061.Clear();
			PreprocessDirectiveStack.ClearAll();
			// The four ApplicationEvents calls run in this fixed order before any line is
			// processed.
			ApplicationEvents.Shutdown();
			ApplicationEvents.Refresh();
			ApplicationEvents.Reset();
			ApplicationEvents.Cleanup();

			if (isWebPage)
			{
				// For pages, the project root namespace is pushed first; any namespace taken from
				// Inherits below is pushed on top of it or relative to it.
				if (ProjectConvertor.RootNamespace.Length > 0)
				{
					PreprocessDirectiveStack.PushNamespace(ProjectConvertor.RootNamespace);
				}

				//look for inherits attribute in file

				Boolean foundInherits = false;
				// Only the two spellings "<%@ Page" and "<%@Page" are looked for, with ordinal,
				// case-sensitive matching; any other spacing or casing counts as no directive, and
				// the unnamed-class fallback below applies.
				Int32 pageDirectiveIndex = Extensions.IndexOfOrdinal(source, "<%@ Page");
				if (pageDirectiveIndex == -1)
				{
					pageDirectiveIndex = Extensions.IndexOfOrdinal(source, "<%@Page");
				}

				if (pageDirectiveIndex > -1)
				{
					// The search runs from the directive to the end of the source, not just to the
					// end of the directive tag.
					Int32 inheritsIndex = Extensions.IndexOfOrdinal(source, "Inherits=\"", pageDirectiveIndex);
					if (inheritsIndex > -1)
					{
						// Searching from inheritsIndex finds the quote that ends 'Inherits="', so
						// openQuoteIndex sits just before the class name and closeQuoteIndex at
						// the next quote.
						Int32 openQuoteIndex = Extensions.IndexOfOrdinal(source, "\"", inheritsIndex);
						Int32 closeQuoteIndex = Extensions.IndexOfOrdinal(source, "\"", openQuoteIndex + 1);
						// With no closing quote the attribute is treated as absent and the
						// unnamed-class fallback below applies.
						if (closeQuoteIndex > -1)
						{
							foundInherits = true;
							// For Inherits="Shop.Pages.Default" this yields "Shop.Pages.Default",
							// with surrounding whitespace trimmed.
							String inheritedName = source.Substring(openQuoteIndex + 1, closeQuoteIndex - openQuoteIndex - 1).Trim();

							// Splitting at the last dot gives className "Default" and
							// namespaceName "Shop.Pages" for the example above.
							Int32 lastDotIndex = inheritedName.LastIndexOf('.');
							String className = "";

							if (lastDotIndex > -1)
							{
								className = inheritedName.Substring(lastDotIndex + 1);
								String namespaceName = inheritedName.Substring(0, lastDotIndex);
								// With no root namespace, the whole prefix is pushed as is.
								if (ProjectConvertor.RootNamespace.Length == 0)
								{
									PreprocessDirectiveStack.PushNamespace(namespaceName);
								}
								else if (namespaceName != ProjectConvertor.RootNamespace)
								{
									// A prefix nested under the root is pushed relative to it.
									// With root "Shop" (length 4) and prefix "Shop.Pages",
									// IndexOf('.', 4) finds 4 and Substring(5) gives "Pages".
									if (Extensions.StartsWithOrdinal(namespaceName, ProjectConvertor.RootNamespace + "."))
									{
										//find next dot
										Int32 nextDotIndex = namespaceName.IndexOf('.', ProjectConvertor.RootNamespace.Length);
										String relativeNamespace = namespaceName.Substring(nextDotIndex + 1);
										PreprocessDirectiveStack.PushNamespace(relativeNamespace);
									}
									else
									{
										// A prefix outside the root namespace is pushed in full.
										PreprocessDirectiveStack.PushNamespace(namespaceName);
									}
								}
							}
							else
							{
								// An Inherits value with no dot is taken entirely as the class
								// name, and no namespace is pushed for it.
								className = inheritedName;
							}

							// The type block and the directive-stack entry are pushed as a pair,
							// and both are popped together when the class end is reached.
							state._g2061.Push(new TypeBlock(className, false, false, false, ""));

							PreprocessDirectiveStack.Push(className, null, null);
						}
					}
				}

				// Without a usable Inherits value, an unnamed type block stands in for the page
				// class, and "System.Web.UI.Page" is registered as project type "Page".
				if (!foundInherits)
				{
					state._g2061.Push(new TypeBlock("", false, false, false, ""));
					PreprocessDirectiveStack.Push("", null, null);
					FrameworkTypeInfo.ProjectTypes._g124("System.Web.UI.Page", "Page", "", 0);
				}
			}
			else
			{
				// In generic-type-parameter mode an unnamed outer block is pushed as well; that is
				// why the interface-end code also treats a block count of 1 as top level.
				if (PreprocessDirectiveStack.useGenericTypeParametersInConversion)
				{
					state._g2061.Push(new TypeBlock("", false, false, false, ""));
					PreprocessDirectiveStack.Push("", null, null);
				}
			}
		}

		// Holds the line being processed; it outlives the iteration so the next iteration can
		// store its final form back into the list.
		String line = "";
		// Starting at -1 lets the first increment land on 0 and keeps the write-back from running
		// before any line has been read.
		Int32 lineIndex = -1;

		// Runs while another line remains; lineIndex can also be moved by helpers that take it by
		// ref, and by the page re-run step that steps it back.
		while (lineIndex < lines.Count - 1)
		{
			// Cancellation is honoured only when the console UI is off; it returns an empty
			// string, discarding all output built so far.
			if (!AppUI.ShowConsoleUI && App.CancelRequested)
			{
				return "";
			}

			// The status list is cleared before each line so that messages raised for this line
			// are the only ones inserted after it.
			if (!isPartialPass || reportProgress)
			{
				StatusList.ResetTheStatusList();
			}

			// Filled by SplitTrailingComment; appended as " //" plus its text after the converted
			// line, or kept in state for headers and constructors.
			String trailingComment = "";

			// Set only by loop-closing lines (Next, Loop forms); it drives the loop-end and
			// exit-label steps and the removal of the innermost loop context.
			BlockType closedBlock = BlockType.None;

			// Code to emit right after the opening brace of the block this line opens; filled by
			// PushLoopCopyVariable for For Each loops.
			String blockBodyStart = "";
			// When set by _m22, pendingLine is written after the converted line with the same
			// leading whitespace.
			bool appendPendingLine = false;
			String pendingLine = "";
			// Text that must come before the converted line in the output; only set here by
			// ConvertDeclare.
			String precedingLine = "";

			bool isClassHeader = false;
			bool isStructureHeader = false;
			bool isEnumHeader = false;
			bool isInterfaceHeader = false;
			bool isMethodEnd = false;
			bool isClassEnd = false;
			bool isTypeEnd = false;
			bool isInterfaceEnd = false;
			// When true, a "{" at the line's indentation is appended after the line is written.
			bool opensBlock = false;
			// Set for ElseIf, Catch and some member rewrites; it makes AppendClosingBrace run
			// before the line is written, closing the previous block.
			bool needsBlockFollowUp = false;
			// Decided per line by heuristics below; when true, a ";" is appended unless the line
			// already ends with one.
			bool addSemicolon = false;
			// Only set by _m21 for Case lines; it makes AppendBreakIfNeeded run before the line is
			// written.
			bool needsLineFollowUp = false;
			bool isDeclarationHeader = false;
			bool declarationFlag = false;
			bool isVariableDeclaration = false;
			// Passed from the field-declaration handler (_m19) to ConvertCollectionInitializer.
			String fieldTrailer = "";
			bool isBlockStatement = false;

			// Any exception while processing one line is reported through HandleParseError, and
			// the loop moves on; the end-of-block handling after the try still runs with whatever
			// flags were set before the failure.
			try
			{
				if (lineIndex > -1)
				{
					// Stores the previous iteration's final text, so a line set to "ignore" before
					// a continue is skipped if it is read again, and look-behind helpers see
					// converted text.
					lines[lineIndex] = line;
				}

				lineIndex++;
				// Lookahead cursor handed by ref to helpers that read following lines; moving it
				// does not change lineIndex.
				Int32 lookaheadIndex = lineIndex;

				// Removes a leftover carriage return from CRLF input so that end-of-line checks
				// such as EndsWith('+') see the real last character.
				line = lines[lineIndex].TrimEnd('\r');

				// Sentinel left by earlier steps for lines that have been consumed or must produce
				// no output.
				if (line == "ignore")
				{
					continue;
				}

				// In generic-type-parameter mode the log entry carries no file name.
				if (PreprocessDirectiveStack.useGenericTypeParametersInConversion)
				{
					ConversionLog.RecordLine(line, "MainPass", "", isPartialPass);
				}
				else
				{
					ConversionLog.RecordLine(line, "MainPass", ProjectConvertor.CurrentFile, isPartialPass);
				}

				if (!isPartialPass)
				{
					// On full passes the line's indentation is saved in shared text for helpers
					// that rebuild lines.
					StringFunctions.StoredText = StringFunctions.GetLeadingWhitespace(line);
				}

				// Once true, the long rewrite chain is skipped, but the semicolon, brace, status
				// and output steps at the end of the iteration still run.
				Boolean lineComplete = false;

				// The cheap '<' and '%' checks guard the costlier whitespace removal; "<% @
				// WebHandler" also matches because all whitespace is removed first.
				if (line.IndexOf('<') > -1 && line.IndexOf('%') > -1 && Extensions.StartsWithOrdinal(Extensions.RemoveWhiteSpace(line), "<%@WebHandler"))
				{
					isWebHandler = true;
					if (!isWebPage)
					{
						ASPcode.MarkForTempLateStaticScriptCode(ref line);
						ASPcode.ProtectExtensionTargetedPhraseInPage(ref line);
					}
				}
				else
				{
					// Page code is captured only for non-blank lines of a page that has not turned
					// out to be a handler; the capture can finish the line by itself through
					// lineComplete.
					if (isWebPage && !isWebHandler && line.Trim().Length > 0)
					{
						ASPcode.ImportToCode(ref line);

						Boolean webClassEnd;
						Boolean webReset;
						ASPcode.CaptureMultiLineJSPcode(ref line, lines, ref lookaheadIndex, false, webContext, ref state._g2086, ref lineComplete, out webClassEnd, out webReset);

						// A reset from the page capture clears the event state, the two counters,
						// the loop-context list and the nesting depth so the next script block
						// starts from zero.
						if (webReset)
						{
							ApplicationEvents.Cleanup();
							state.Copyright_LorriVik_g2075 = 0;
							state._g2076 = 0;
							state._g2063.Clear();
							NestingCounter.Reset();
						}
					}

					if (!lineComplete)
					{
						// When this state flag is set on a full pass, every non-blank line except
						// preprocessor lines gets one more indent; the same flag adds a final
						// closing "}" after the loop, so it wraps the whole output in a block.
						if (state.Copyright_LorriVik_g2095 && !isPartialPass && line.Trim().Length > 0)
						{
							// TrimStart with an empty array trims whitespace, so this tests
							// whether the line's first non-blank character is '#'.
							if (line.IndexOf('#') <= -1 || !Extensions.StartsWith(line.TrimStart(new Char[0]), '#'))
							{
								if (Extensions.StartsWith(line, '/') && Extensions.StartsWithOrdinal(line, "//"))
								{
									// Comment lines are indented too, except commented-out
									// directives ("//" then "#") and lines starting with either of
									// the two marker prefixes.
									if (!Extensions.StartsWith(line.TrimStart(new Char[] { '/' }).TrimStart(new Char[0]), '#') && !Extensions.StartsWithOrdinal(line, "//ORIGINAL LINE: ") && !Extensions.StartsWithOrdinal(line, "//" + App.ProductName.ToUpper()))
									{
										line = SharedHelpers.Indent + line;
									}
								}
								else
								{
									line = SharedHelpers.Indent + line;
								}
							}
						}

						if (!isPartialPass)
						{
							// On full passes a line inside a try body built from On Error GoTo may
							// be re-indented here, before any conversion.
							OnErrorGotoConverter.IndentTryBodyLine(ref line);
						}

						// A line swallowed into a pending comment produces no output of its own.
						if (LineConversion.CollectPendingComment(state, ref line))
						{
							continue;
						}

						// While inside a parameterized property, accessor lines are filtered
						// first, and a line the filter handles fully is skipped.
						if (state.Copyright_LorriVik_g2060.isParameterizedProperty)
						{
							Boolean eventLineHandled;
							LineConversion.FilterPropertyAccessorLine(ref line, state, out eventLineHandled);
							if (eventLineHandled)
							{
								continue;
							}
						}

						// Comment-only lines never take a semicolon and skip the whole statement
						// pipeline below.
						if (Extensions.StartsWithOrdinal(line.TrimStart(new Char[0]), "//"))
						{
							addSemicolon = false;

							// The stack popped by End With is used here as an indent depth: with
							// TabSize 4 and two open With blocks, 8 leading blanks are removed.
							if (state._g2067.Count > 0)
							{
								StringFunctions.RemoveLeadingBlank(ref line, ConverterSettings.TabSize * state._g2067.Count);
							}

							// While the state flag set by a Global namespace is off, late-added
							// comments and "///" doc comments go to _m18, the doc-comment case
							// with true.
							if (!state._g2094)
							{
								// Lines containing "Formerly VB " are left out of the late-added
								// check.
								if (StatusList.IsALateAddedComment(line, lines, lineIndex) && Extensions.IndexOfOrdinal(lines[lineIndex], "Formerly VB ") == -1)
								{
									_m18(ref line, state, output, source, false);
								}
								else if (Extensions.StartsWithOrdinal(line, "///"))
								{
									_m18(ref line, state, output, source, true);
								}
							}
						}
						else
						{
							if (!isPartialPass)
							{
								// Saved on full passes as the unconverted text; the Select Case
								// step may comment it out as the line's replacement, and the
								// Nothing-assignment check reads it for Erase.
								StatusList.ORIGINAL_LINE_Text = line;
							}

							if (!optionsProcessed)
							{
								Boolean optionLineHandled;
								// Option statements are handled before anything else, and a fully
								// handled one produces no output.
								LineConversion.ProcessOptionStatement(ref line, ref optionsProcessed, out optionLineHandled);
								if (optionLineHandled)
								{
									continue;
								}
							}

							// Blank lines go on through the pipeline but never receive a
							// semicolon.
							if (line.Trim().Length == 0)
							{
								addSemicolon = false;
							}
							else
							{
								// Splitting off the trailing comment first keeps every rewrite
								// below from touching comment text; it is re-appended after the
								// converted line.
								ApplicationEvents.Reset();

								GlobalMembers.SplitTrailingComment(ref line, out trailingComment);
								_g1497._g1506(ref line);
								if (state._g2067.Count > 0)
								{
									// Inside a With block, the innermost target is added to the
									// line and one tab width per open With is removed from its
									// start.
									LineConversion.InsertWithTarget(ref line, state._g2067.Peek());
									StringFunctions.RemoveLeadingBlank(ref line, ConverterSettings.TabSize * state._g2067.Count);
								}

								// After an enum header this flag is on, so enum member lines never
								// get semicolons.
								if (state._g2079)
								{
									addSemicolon = false;
								}
								else
								{
									addSemicolon = true;
									// A line ending in '+' or '=' is taken to continue on the next
									// line and gets no semicolon.
									if (Extensions.EndsWith(line, '+') || Extensions.EndsWith(line, '='))
									{
										addSemicolon = false;
									}
									else if (Extensions.StartsWith(line.TrimStart(new Char[0]), '\"') || Extensions.EndsWith(line, '\"'))
									{
										if (lineIndex + 1 < lines.Count)
										{
											Int32 nextLineIndex = GlobalMembers.GetNextNonDirectiveIndex(lines, lineIndex + 1);
											if (nextLineIndex > -1)
											{
												if (Extensions.StartsWith(lines[nextLineIndex].TrimStart(new Char[0]), '&') || Extensions.StartsWith(lines[nextLineIndex].TrimStart(new Char[0]), '+') || Extensions.StartsWith(lines[nextLineIndex].TrimStart(new Char[0]), '\"'))
												{
													addSemicolon = false;
												}
											}
										}
									}
								}

								// Whether the line already has an access modifier changes how
								// module type references are qualified in the three calls that
								// follow.
								Boolean hasModifiers = cGeneral2.GetAccessModifier(line).Length > 0;
								// These rewrites run on every non-blank, non-comment line before
								// classification, in a fixed order: type references first, then
								// integer division, cast functions and string conversions, then
								// name replacement.
								CodeDetailsPass.AdjustModuleTypeReferences(ref line, state._g2101, hasModifiers, state._g2086);
								FrameworkTypeInfo.ProjectTypes.Copyright_LorriVik_g105(ref line, state._g2101, hasModifiers, state._g2086);
								FrameworkTypeInfo.AssemblyTypes.Copyright_LorriVik_g105(ref line, state._g2101, hasModifiers, state._g2086);
								LineRewriter.ConvertIntegerDivision(ref line);
								LineRewriter.ConvertCastFunctions(ref line);
								LineRewriter.FinishStringConversions(ref line);
								NestedTypeQualifier.ReplaceTypeCodes(ref line);
								TypeMembers.ReplaceNames(ref line, importAliases);

								// XML literal lines go to _m22, which may finish them; unfinished
								// ones refresh the saved unconverted text with the line as it
								// stands now.
								if (LineConversion.IsXmlLiteralLine(line))
								{
									_m22(ref line, state, ref declarationFlag, ref appendPendingLine, ref pendingLine, ref addSemicolon, out lineComplete);
									if (!lineComplete && !isPartialPass)
									{
										StatusList.ORIGINAL_LINE_Text = line;
									}
								}

								if (!lineComplete)
								{
									TypeMembers.FixTypeNameCasing(ref line);

									// Preprocessor lines: directives are not statements, so they
									// never get a semicolon.
									if (line.IndexOf('#') > -1 && Extensions.StartsWith(line.TrimStart(new Char[0]), '#'))
									{
										addSemicolon = false;

										// #region and #endregion lines, and #Const lines, skip the
										// _g1646 rewrite.
										Boolean isRegionDirective = Extensions.StartsWithOrdinal(line.TrimStart(new Char[0]), "#region") || Extensions.StartsWithOrdinal(line.TrimStart(new Char[0]), "#endregion");
										if (!isRegionDirective && !Extensions.StartsWithOrdinal(line.TrimStart(new Char[0]), "#Const"))
										{
											LineRewriter._g1646(ref line, false);
										}

										directiveTracker.ProcessDirective(line);

										Boolean closesBlock;
										// OpenPendingBlock may report that the directive closes a
										// pending block; _m4 then writes the closing part at the
										// previous line's indentation and may ask to drop the
										// directive.
										LineConversion.OpenPendingBlock(line.Trim(), output, lines, lineIndex, state, out closesBlock);
										if (closesBlock)
										{
											Boolean skipDirective;
											_m4(output, StringFunctions.GetPreviousIndentation(lines, lineIndex - 1), lines, ref lineIndex, state, out skipDirective);
											if (skipDirective)
											{
												continue;
											}
										}

										// When ConvertMyTypeDirective rewrites the directive, the
										// remaining directive handling is skipped.
										if (!LineConversion.ConvertMyTypeDirective(ref line, lines, lineIndex, ProjectConvertor.ProjectTypeValue))
										{
											if (!state._g2094 && !isRegionDirective)
											{
												// _m18 is called for a directive unless the next
												// non-directive line starts with "<Assembly:".
												Int32 nextCodeIndex = GlobalMembers.GetNextNonDirectiveIndex(lines, lineIndex + 1);
												if (nextCodeIndex > -1 && !Extensions.StartsWithOrdinal(lines[nextCodeIndex].TrimStart(new Char[0]), "<Assembly:"))
												{
													_m18(ref line, state, output, source, false);
												}
											}

											// In a constructor, an #if followed by a line that
											// does not call another constructor has that following
											// line run through the constructor handler ahead of
											// time; the rewritten copy is not stored back into the
											// list here.
											if (state.Copyright_LorriVik_g2060.isConstructor && Extensions.StartsWithOrdinal(line.TrimStart(new Char[0]), "#if"))
											{
												Int32 followingIndex = GlobalMembers.GetNextNonDirectiveIndex(lines, lineIndex + 1);
												if (followingIndex > -1 && !cGeneral2.LineCallsConstructor(lines[followingIndex]))
												{
													String followingLine = lines[followingIndex];
													Boolean followingSkipped;
													Copyright_LorriVik_m10(ref followingLine, state, lines, followingIndex, output, ref trailingComment, out followingSkipped);
												}
											}

											// Records the conditional branch, possibly swapping
											// the state for the branch that follows.
											SharedHelpers.TrackConditionalDirective(line.Trim(), lines, lineIndex, stateStack, ref state);
										}
									}
									else
									{
										Boolean skipLine;

										// A bare InitializeComponent call (no '(' on the line)
										// gets its parentheses; this takes the place of the _m24
										// step for that line.
										if (line.IndexOf('(') == -1 && StringFunctions.EqualsIgnoreCase(line.Trim(), "InitializeComponent"))
										{
											StringFunctions.ReplaceWord(ref line, "InitializeComponent", "InitializeComponent()", false);
										}
										else
										{
											Boolean lineHandled;
											// _m24 can finish or drop the line and reports method,
											// class, type and interface ends through the out flags
											// used after the try block.
											_m24(ref line, state, out lineHandled, out skipLine, output, lines, lineIndex, ref lookaheadIndex, out isMethodEnd, out isClassEnd, out isTypeEnd, out isInterfaceEnd, ref addSemicolon, ref opensBlock, ref needsBlockFollowUp, ref closedBlock, ref needsLineFollowUp);
											if (skipLine)
											{
												continue;
											}
											// A line that _m24 handled is treated as finished,
											// except in a constructor, where it still goes on to
											// the constructor handler.
											if (lineHandled && !state.Copyright_LorriVik_g2060.isConstructor)
											{
												lineComplete = true;
											}
										}

										if (!lineComplete)
										{
											String modifiers;

											// Inside a method body no access modifier is looked
											// for; elsewhere one is read, and one is inserted
											// unless in an interface.
											if (state._g2086)
											{
												modifiers = "";
											}
											else
											{
												modifiers = cGeneral2.GetAccessModifier(line);

												if (!state._g2096)
												{
													LineConversion.InsertAccessModifier(ref line, ref modifiers, state._g2097);
												}
											}

											// Lines inside a constructor, an interface body, or a
											// class or structure body first go to their own
											// handler, each of which can drop the line.
											if (state.Copyright_LorriVik_g2060.isConstructor)
											{
												Copyright_LorriVik_m10(ref line, state, lines, lineIndex, output, ref trailingComment, out skipLine);
												if (skipLine)
												{
													continue;
												}
											}
											else if (state._g2081)
											{
												_m13(ref line, state, output, lines, lineIndex, ref trailingComment, out skipLine);
												if (skipLine)
												{
													continue;
												}
											}
											else if (state._g2071 || state._g2078)
											{
												_m14(ref line, state, output, lines, ref lineIndex, ref trailingComment, out skipLine);
												if (skipLine)
												{
													continue;
												}
											}

											// Lines that are never classified, such as enum
											// members and bare braces, keep the Other kind for the
											// later Other-only rewrites.
											DeclarationType lineKind = DeclarationType.Other;

											// Inside an enum, member lines are rewritten using the
											// enum data saved from the enum header.
											if (state._g2079 && line.Trim().Length > 0)
											{
												LineRewriter.Copyright_LorriVik_g1645(ref line, lines, lineIndex, state.Copyright_LorriVik_g2080);
											}
											else
											{
												if (state._g2096 && cGeneral2.IdentifyStatementType(line, modifiers, lines, lineIndex, true) == DeclarationType.MethodHeader)
												{
													Copyright_LorriVik_m15(ref line, state, output, lines, ref lookaheadIndex, pendingLine, declarationFlag, isWebPage, modifiers, isPartialPass, ref addSemicolon, out skipLine);
													if (skipLine)
													{
														continue;
													}
													isDeclarationHeader = true;
												}
												else if (!(line.IndexOf('{') > -1 && line.Trim() == "{" || line.IndexOf('}') > -1 && line.Trim() == "}"))
												{
													// Lambda declarations at the start of the line are
													// collected before the line is classified.
													LineRewriter._g1659(ref line);

													DorbevoLambdaDeclarationCollector.ParseBeginningLambdas(ref line, lines, lineIndex, state);
													LineRewriter.Copyright_LorriVik_g1660(ref line, lines, lineIndex, state);

													// Inside a method body every line is treated as a
													// statement; declarations are only looked for
													// outside bodies.
													if (state._g2086)
													{
														lineKind = DeclarationType.Other;
													}
													else
													{
														lineKind = cGeneral2.IdentifyStatementType(line, modifiers, lines, lineIndex, false);
													}

													LineConversion.ConvertMyReferences(ref line, lineKind, PreprocessDirectiveStack.GetTypeName(), state._g2073, ProjectConvertor.MyApplicationIsStartupObject, ProjectConvertor.RootNamespace);

													if (lineKind != DeclarationType.Other)
													{
														// Each case converts one declaration form; headers
														// that open a block set opensBlock and clear
														// addSemicolon so the line gets a brace instead.
														switch (lineKind)
														{
															case DeclarationType.AbstractMethodHeader:
																_m17(ref line, state, output, lines, ref lookaheadIndex, isWebPage, declarationFlag, modifiers, pendingLine, isPartialPass, ref addSemicolon, out skipLine);
																if (skipLine)
																{
																	continue;
																}
																isDeclarationHeader = true;
																break;
															case DeclarationType.DelegateDeclaration:
																// A delegate inside an interface only raises a
																// status note, while one elsewhere goes to _m18
																// unless the Global flag is on; both then go through
																// the conversion below.
																if (state._g2096)
																{
																	StatusList.AddAStatusMessage(ConversionNote.DelegatesWithinInterface);
																}
																else if (!state._g2094)
																{
																	_m18(ref line, state, output, source, true);
																}

																MethodDeclaration delegateParser = new MethodDeclaration();

																// Generic parameters are put on the directive stack
																// before convert runs and cleared after, and the
																// constraints split off by ConvertGenericParameters
																// are appended after the converted header.
																delegateParser.addMissingParentheses(ref line, isPartialPass);

																PreprocessDirectiveStack.SetStackGenericTypeParameters(line);
																StatementConverter.ConvertGenericParameters(ref line, out string constraints);
																delegateParser.convert(modifiers, ref line, false, false, state._g2097, false, isWebPage, declarationFlag, PreprocessDirectiveStack.GetTypeName(), true, false, output, null, -1);
																line += constraints;
																PreprocessDirectiveStack.ClearStackGenericTypeParameters();

																// The Shadows modifier becomes C#'s new modifier.
																StringFunctions.ReplaceWord(ref line, Keywords.Shadows + " ", Keywords.New + " ", false);
																isDeclarationHeader = true;
																break;
															case DeclarationType.OlderStyleAPIDeclaration:
																// ConvertDeclare may also return a line that is
																// written out before the converted one.
																StatementConverter.ConvertDeclare(modifiers, ref line, out precedingLine);
																isDeclarationHeader = true;
																break;
															case DeclarationType.MethodHeader:
															case DeclarationType.ShorthandProperty:
																isDeclarationHeader = true;
																// Method headers and shorthand properties share _m7,
																// which may drop the line or make it open a block.
																_m7(ref line, state, lineKind, output, lines, lineIndex, ref lookaheadIndex, isPartialPass, isWebPage, modifiers, pendingLine, declarationFlag, ref addSemicolon, ref opensBlock, directiveTracker, out skipLine);
																if (skipLine)
																{
																	continue;
																}
																break;
															case DeclarationType.ClassHeader:
															case DeclarationType.ModuleHeader:
																ApplicationEvents.Reset();
																// Class and module headers are converted completely
																// here; isClassHeader makes the class-body flag turn
																// on after this line is written.
																_m8(ref line, lineKind, state, output, lines, lineIndex, source, modifiers, ref addSemicolon, ref pendingLine, ref isClassHeader);
																lineComplete = true;
																break;
															case DeclarationType.StructureHeader:
																ApplicationEvents.Reset();
																_m9(ref line, state, output, source, modifiers, ref isStructureHeader, ref addSemicolon);
																lineComplete = true;
																break;
															case DeclarationType.InterfaceHeader:
																// Interface headers likewise set isInterfaceHeader,
																// which turns the interface-body flag on after
																// output.
																_m16(ref line, state, output, modifiers, source, ref addSemicolon, ref isInterfaceHeader);
																lineComplete = true;
																break;
															case DeclarationType.EnumHeader:
																// An enum inside an interface only gets a status
																// note; elsewhere it goes to _m18 unless the Global
																// flag is on.
																if (state._g2096)
																{
																	StatusList.AddAStatusMessage(ConversionNote.EnumsWithinInterface);
																}
																else if (!state._g2094)
																{
																	_m18(ref line, state, output, source, true);
																}

																isEnumHeader = true;
																// The enum data written into state here is what the
																// member-line rewrite above uses for the lines that
																// follow.
																StatementConverter.ConvertEnumHeader(modifiers, ref line, PreprocessDirectiveStack.InGenericMethod(state._g2061.Count), out state.Copyright_LorriVik_g2080);
																opensBlock = true;
																addSemicolon = false;
																lineComplete = true;
																break;
															// A custom event turns on body mode and the
															// custom-event flag, clears the captured handler
															// parameter name, and stores the event name for
															// RaiseEvent extraction.
															case DeclarationType.CustomEvent:
																state._g2086 = true;
																isDeclarationHeader = true;
																state._g2087 = true;
																state._g2089 = "";
																LineConversion.ClearBlockState(state);
																String customEventDeclaration;
																String customEventName;
																StatementConverter.ConvertEvent(modifiers, ref line, state._g2096, out customEventDeclaration, out customEventName, PreprocessDirectiveStack.GetTypeName(), true);
																state._g2088 = customEventName;

																StringFunctions.ReplaceWord(ref line, Keywords.Custom + " ", "", false);
																opensBlock = true;
																addSemicolon = false;
																break;
															// An extra declaration returned for the event is
															// deferred in an interface, to be written after the
															// interface closes; elsewhere it is written right
															// before this line.
															case DeclarationType.EventDeclaration:
																String eventDeclaration;
																String eventName;
																StatementConverter.ConvertEvent(modifiers, ref line, state._g2096, out eventDeclaration, out eventName, PreprocessDirectiveStack.GetTypeName(), false);
																if (eventDeclaration.Length > 0)
																{
																	if (state._g2096)
																	{
																		state._g2069.Add(eventDeclaration.TrimStart(new Char[0]));
																	}
																	else
																	{
																		output.Append(StringFunctions.NewLine + eventDeclaration);
																	}
																}
																isDeclarationHeader = true;
																break;
															case DeclarationType.FieldDeclaration:
																isVariableDeclaration = true;
																// The field handler runs first; the three
																// member-reference rewrites then run before its skip
																// request is honoured.
																_m19(ref line, state, lines, ref lookaheadIndex, output, isWebPage, modifiers, directiveTracker, out skipLine, out fieldTrailer);
																Boolean fieldSpecialSyntax = DeclarationHelpers.StartsWithDeclarationKeyword(line);
																CodeDetailsPass.AdjustModuleMemberReferences(ref line, state._g2101, true, fieldSpecialSyntax, false);
																FrameworkTypeInfo.ProjectTypes._g104(ref line, true, fieldSpecialSyntax, false);
																FrameworkTypeInfo.AssemblyTypes._g104(ref line, true, fieldSpecialSyntax, false);
																if (skipLine)
																{
																	continue;
																}
																break;
															case DeclarationType.ImportsStatement:
																Boolean ignoreImport;
																String importedNamespace;
																String importExtra;
																// An ignored import becomes "ignore", and that value
																// is written back into the list at the start of the
																// next iteration.
																StatementConverter.ConvertImports(ref line, out ignoreImport, out importedNamespace, importAliases, out importExtra);
																if (ignoreImport)
																{
																	line = "ignore";
																	continue;
																}
																// Imported namespaces are recorded for the project
																// except in generic-type-parameter mode.
																if (importedNamespace.Length > 0 && !PreprocessDirectiveStack.useGenericTypeParametersInConversion)
																{
																	ProjectConvertor.AddUserNamespace(importedNamespace);
																}
																if (importExtra.Length > 0)
																{
																	output.Append(StringFunctions.NewLine + importExtra);
																}
																// An import that became a comment gets no semicolon.
																if (Extensions.StartsWithOrdinal(line.TrimStart(new Char[0]), "//"))
																{
																	addSemicolon = false;
																}
																lineComplete = true;
																break;
															case DeclarationType.NamespaceStatement:
																String declaredNamespace = cGeneral2.GetNamespaceName(line);
																String namespaceName = declaredNamespace;

																// ConvertMyNamespace may consume lines by moving
																// lineIndex, or drop this one.
																LineConversion.ConvertMyNamespace(ref line, ref declaredNamespace, lines, ref lineIndex, output, out skipLine);

																if (skipLine)
																{
																	continue;
																}

																if (!state._g2094)
																{
																	// A "Global." prefix is stripped and turns on the
																	// Global flag, so "Global.Acme.Data" is pushed as
																	// "Acme.Data".
																	if (Extensions.StartsWithOrdinal(namespaceName, "Global."))
																	{
																		state._g2094 = true;
																		namespaceName = namespaceName.Substring("Global.".Length);
																		StringFunctions.ReplaceUnqualifiedWord(ref line, "Global.", "", false);
																		if (Extensions.StartsWithOrdinal(declaredNamespace, "Global."))
																		{
																			declaredNamespace = declaredNamespace.Substring("Global.".Length);
																		}
																	}
																	else
																	{
																		// A namespace named just Global only turns on the
																		// Global flag, and the line is dropped from the
																		// output.
																		if (namespaceName == "Global")
																		{
																			state._g2094 = true;
																			continue;
																		}
																		_m18(ref line, state, output, source, true);
																	}
																}

																// Pushed so later type names are resolved inside
																// this namespace; the keyword itself is lowercased
																// and a brace follows.
																PreprocessDirectiveStack.PushNamespace(namespaceName);

																StringFunctions.ReplaceWord(ref line, "Namespace ", "namespace ", false);
																opensBlock = true;
																addSemicolon = false;
																lineComplete = true;
																break;
														}
													}

													// NameOf conversion applies to statements and field
													// declarations only.
													if (lineKind == DeclarationType.Other || lineKind == DeclarationType.FieldDeclaration)
													{
														FrameworkTypeInfo.ConvertNameOf(ref line);
													}

													if (lineKind == DeclarationType.Other)
													{
														// Any statement turns on body mode, so later lines
														// skip modifier detection and declaration
														// classification until a method, class or type end
														// clears it.
														state._g2086 = true;
														state.Copyright_LorriVik_g2060.prefixParameterAdditions(ref line);
														if (cGeneral2.LineStartsLocalDeclaration(line))
														{
															isVariableDeclaration = true;
															Copyright_LorriVik_m20(ref line, state, lines, lineIndex, ref lookaheadIndex, pendingMembers, isWebPage, directiveTracker, ref addSemicolon, out lineComplete, out skipLine);
															if (skipLine)
															{
																continue;
															}
															// A var declaration assigned a lambda (=> outside
															// round brackets) gets a status note.
															if (!lineComplete && Extensions.StartsWithOrdinal(line.TrimStart(new Char[0]), "var "))
															{
																Int32 lambdaIndex = Extensions.IndexOfOrdinal(line, "=>");
																if (lambdaIndex > -1 && !BracketHelper.IsInsideBrackets(line, lambdaIndex, BracketType.Round))
																{
																	StatusList.AddAStatusMessage(ConversionNote.CannotAssignLambdaToVar);
																}
															}
														}

														if (!lineComplete)
														{
															Boolean specialSyntax = DeclarationHelpers.StartsWithDeclarationKeyword(line);
															CodeDetailsPass.AdjustModuleMemberReferences(ref line, state._g2101, isVariableDeclaration, specialSyntax, false);
															FrameworkTypeInfo.ProjectTypes._g104(ref line, isVariableDeclaration, specialSyntax, false);
															FrameworkTypeInfo.AssemblyTypes._g104(ref line, isVariableDeclaration, specialSyntax, false);
															// In functions and overloaded members, assignments
															// to the member's own name are turned into return
															// handling; when the name ends in a type character,
															// "Total$" is also matched as "Total".
															if (state.Copyright_LorriVik_g2060.isFunction ||
																state.Copyright_LorriVik_g2060.overloaded)
															{
																if (state.Copyright_LorriVik_g2060.name.Length > 0)
																{
																	LineConversion.ConvertFunctionNameAssignment(lines, ref line, lineIndex, state.Copyright_LorriVik_g2060.name, state._g2082, state.Copyright_LorriVik_g2070.Count > 0);

																	if (state.Copyright_LorriVik_g2060.nameHasTypeCharacter)
																	{
																		LineConversion.ConvertFunctionNameAssignment(lines, ref line, lineIndex, state.Copyright_LorriVik_g2060.name.Substring(0, state.Copyright_LorriVik_g2060.name.Length - 1), state._g2082, state.Copyright_LorriVik_g2070.Count > 0);
																	}
																}
															}
															// Only non-declaration statements are checked for
															// control-flow keywords, by the first qualified
															// identifier of the trimmed line.
															if (!isVariableDeclaration)
															{
																_g1497._g1502(ref line, lines, ref lookaheadIndex);

																String trimmedLine = line.Trim();
																String leadingWord = IdentifierHelper.GetLeadingQualifiedIdentifier(trimmedLine);

																// If opens a block and raises the nesting depth;
																// when the preset-state flag is on, a preset state
																// is also pushed.
																if (StringFunctions.EqualsIgnoreCase(leadingWord, Keywords.If))
																{
																	LineRewriter._g1626(ref line);

																	NestingCounter.Increment();

																	if (state._g2077)
																	{
																		PresetStateStack.BeginningStateByPush(true);
																	}

																	isBlockStatement = true;
																	opensBlock = true;
																	addSemicolon = false;
																}
																else if (StringFunctions.StartsWithWord(trimmedLine, Keywords.CSharpElseIf))
																{
																	LineRewriter._g1627(ref line);
																	NestingCounter.Decrement();
																	NestingCounter.Increment();
																	needsBlockFollowUp = true;
																	if (state._g2077)
																	{
																		PresetStateStack.CancelAttemptToRestartState(false);
																	}
																	isBlockStatement = true;
																	opensBlock = true;
																	addSemicolon = false;
																}
																else if (StringFunctions.EqualsIgnoreCase(leadingWord, Keywords.For))
																{
																	// Both For forms add a ForBlock context and raise
																	// the count of open For loops, so a Next line is
																	// only recognised while that count is above zero.
																	if (StringFunctions.StartsWithWord(trimmedLine, Keywords.For + " " + Keywords.Each, false, false))
																	{
																		state._g2063.Add(new NodeContext(BlockType.ForBlock));
																		NestingCounter.Increment();

																		state._g2092++;

																		String eachVariable;
																		Boolean eachFlag;
																		StatementConverter.ConvertForEach(ref line, lines, lineIndex, output, state._g2064, out eachVariable, out eachFlag);

																		opensBlock = true;
																		addSemicolon = false;

																		// For Each may need a copy of its loop variable;
																		// PushLoopCopyVariable can put the copy's
																		// declaration into blockBodyStart, which is emitted
																		// right after the opening brace.
																		LineConversion.PushLoopCopyVariable(eachFlag, eachVariable, lines, lineIndex, state, ref blockBodyStart);
																	}
																	else
																	{
																		state._g2063.Add(new NodeContext(BlockType.ForBlock));
																		NestingCounter.Increment();

																		state._g2092++;

																		String loopValue;
																		String loopVariable;
																		LineRewriter._g1642(ref line, lines, lineIndex, output, out loopValue, out loopVariable);

																		// A counted For pushes "ignore" onto the loop stack
																		// that Next handling and AppendWithinLoopSuffix use.
																		state._g2066.Push("ignore");

																		// When the loop variable is known, the end condition
																		// may be hoisted out of the loop header.
																		if (loopVariable.Length > 0)
																		{
																			LineConversion.HoistLoopEndCondition(ref line, state, loopVariable, ref loopValue, lines, lineIndex, output);
																		}

																		opensBlock = true;
																		addSemicolon = false;
																	}
																}
																else if (state._g2092 > 0 && StringFunctions.EqualsIgnoreCase(leadingWord, Keywords.Next))
																{
																	NestingCounter.Decrement();
																	LineRewriter._g1644(ref line, ref closedBlock, ref state._g2092, state._g2066, lines, ref lookaheadIndex);
																	addSemicolon = false;
																}
																else if (StringFunctions.EqualsIgnoreCase(leadingWord, Keywords.Return))
																{
																	if (state._g2077)
																	{
																		PresetStateStack.State = false;
																	}
																}
																else if (StringFunctions.EqualsIgnoreCase(leadingWord, Keywords.While))
																{
																	state._g2063.Add(new NodeContext(BlockType.WhileBlock));
																	NestingCounter.Increment();

																	LineRewriter.Copyright_LorriVik_g1630(ref line, lines, lineIndex, output);

																	isBlockStatement = true;
																	opensBlock = true;
																	addSemicolon = false;
																}
																else
																{
																	if (StringFunctions.EqualsIgnoreCase(leadingWord, Keywords.Do))
																	{
																		// Do While and Do Until push false onto the Do
																		// stack; a bare Do pushes true, which makes the
																		// matching bare Loop emit "} while (true);".
																		if (StringFunctions.StartsWithWord(trimmedLine, Keywords.DoWhile) || StringFunctions.StartsWithWord(trimmedLine, Keywords.DoUntil))
																		{
																			state._g2063.Add(new NodeContext(BlockType.DoBlock));
																			NestingCounter.Increment();

																			state._g2068.Push(false);
																			LineRewriter.Copyright_LorriVik_g1630(ref line, lines, lineIndex, output);

																			isBlockStatement = true;
																			opensBlock = true;
																			addSemicolon = false;
																		}
																		else if (StringFunctions.EqualsIgnoreCase(trimmedLine, Keywords.Do))
																		{
																			state._g2063.Add(new NodeContext(BlockType.DoBlock));
																			NestingCounter.Increment();

																			state._g2068.Push(true);
																			StringFunctions.ReplaceWord(ref line, Keywords.Do, Keywords.Do, false);

																			opensBlock = true;
																			addSemicolon = false;
																			lineComplete = true;
																		}
																	}
																	else if (StringFunctions.EqualsIgnoreCase(leadingWord, Keywords.Loop))
																	{
																		if (StringFunctions.StartsWithWord(trimmedLine, Keywords.LoopUntil))
																		{
																			LineRewriter._g1628(ref line);

																			if (state._g2068.Count > 0)
																			{
																				state._g2068.Pop();
																			}

																			isBlockStatement = true;
																			NestingCounter.Decrement();
																			closedBlock = BlockType.DoBlock;
																		}
																		else if (StringFunctions.StartsWithWord(trimmedLine, Keywords.LoopWhile))
																		{
																			LineRewriter._g1629(ref line);

																			if (state._g2068.Count > 0)
																			{
																				state._g2068.Pop();
																			}

																			isBlockStatement = true;
																			NestingCounter.Decrement();
																			closedBlock = BlockType.DoBlock;
																		}
																		else if (StringFunctions.EqualsIgnoreCase(trimmedLine, Keywords.Loop))
																		{
																			// A bare Loop whose Do pushed true becomes "} while
																			// (true);"; with an empty stack or a false entry it
																			// becomes just "}".
																			if (state._g2068.Count > 0 && state._g2068.Pop())
																			{
																				StringFunctions.ReplaceWord(ref line, Keywords.Loop, "} " + Keywords.While + " (" + Keywords.True + ");", false);
																			}
																			else
																			{
																				StringFunctions.ReplaceWord(ref line, Keywords.Loop, "}", false);
																			}

																			NestingCounter.Decrement();
																			closedBlock = BlockType.DoBlock;
																			addSemicolon = false;
																			lineComplete = true;
																		}
																	}
																	else if (StringFunctions.EqualsIgnoreCase(leadingWord, Keywords.Case))
																	{
																		// _m21 converts Case lines and may request a break
																		// before the line or a closing brace.
																		_m21(ref line, state, ref addSemicolon, ref opensBlock, ref needsBlockFollowUp, ref needsLineFollowUp, out lineComplete);
																	}
																	else if (StringFunctions.EqualsIgnoreCase(leadingWord, Keywords.Select))
																	{
																		// Select adds a SelectBlock context; when _g1657
																		// reports a converted Select, the line is either
																		// replaced by the commented-out unconverted text
																		// with a status note or dropped.
																		state._g2063.Add(new NodeContext(BlockType.SelectBlock));
																		NestingCounter.Increment();

																		Boolean selectConverted;
																		LineRewriter._g1657(ref line, lines, lineIndex, state._g2101, state._g2067, ref addSemicolon, ref opensBlock, state._g2062, ref state._g2074, out selectConverted);

																		if (selectConverted)
																		{
																			if (StatusList.ShouldInsertStatusKey(ConversionNote.SelectCase))
																			{
																				StatusList.AddAStatusMessage(ConversionNote.SelectCase);
																				line = GlobalMembers.CommentOut(StatusList.ORIGINAL_LINE_Text);
																				lineComplete = true;
																			}
																			else
																			{
																				continue;
																			}
																		}
																	}
																	else if (StringFunctions.EqualsIgnoreCase(leadingWord, Keywords.Catch))
																	{
																		NestingCounter.Decrement();
																		NestingCounter.Increment();
																		StatementConverter.ConvertCatch(ref line, state.Copyright_LorriVik_g2065);

																		needsBlockFollowUp = true;
																		opensBlock = true;
																		addSemicolon = false;

																		if (state._g2077)
																		{
																			PresetStateStack.CancelAttemptToRestartState(false);
																		}

																		// A bare Catch is already in final form and skips
																		// the remaining rewrites.
																		if (StringFunctions.EqualsIgnoreCase(line.Trim(), Keywords.Catch))
																		{
																			lineComplete = true;
																		}
																	}
																	else if (StringFunctions.EqualsIgnoreCase(leadingWord, Keywords.Throw))
																	{
																		StringFunctions.ReplaceWord(ref line, Keywords.Throw, Keywords.Throw, false);
																		if (state._g2077)
																		{
																			PresetStateStack.State = false;
																		}

																		if (StringFunctions.EqualsIgnoreCase(line.Trim(), Keywords.Throw))
																		{
																			lineComplete = true;
																		}
																	}
																	else if (StringFunctions.EqualsIgnoreCase(leadingWord, Keywords.With))
																	{
																		// With lines are handled entirely by _m23 and
																		// produce no output of their own.
																		_m23(ref line, state, lines, lineIndex, output);
																		continue;
																	}
																	else if (StringFunctions.StartsWithWord(trimmedLine, Keywords.EndWith, false, false))
																	{
																		// End With pops the innermost With target, if any,
																		// and is written back as "ignore".
																		if (state._g2067.Count > 0)
																		{
																			state._g2067.Pop();
																		}

																		line = "ignore";
																		continue;
																	}
																	else if (StringFunctions.EqualsIgnoreCase(leadingWord, Keywords.RaiseEvent))
																	{
																		// Inside a custom event, RaiseEvent lines may be
																		// pulled out through ExtractRaiseEventBlock using
																		// the stored event name, and are then dropped.
																		if (state._g2087)
																		{
																			if (LineConversion.ExtractRaiseEventBlock(line, lines, lineIndex, state._g2088))
																			{
																				line = "ignore";
																				continue;
																			}
																		}
																		else
																		{
																			// Elsewhere the keyword is removed and parentheses
																			// are ensured: "RaiseEvent Changed" becomes
																			// "Changed()", which is then passed to _m28.
																			StringFunctions.ReplaceWord(ref line, Keywords.RaiseEvent + " ", "", false);
																			if (!Extensions.EndsWithOrdinal(line, ")"))
																			{
																				line += "()";
																			}

																			_m28(ref line, output, lines, lineIndex);
																		}
																	}
																	else if (state._g2087 && StringFunctions.IndexOfUnqualifiedWordChecked(line, Keywords.AddHandler, 0, false) > -1)
																	{
																		// In a custom event, AddHandler(param) opens an add
																		// accessor and captures the parameter name so it can
																		// be replaced with value in the accessor body.
																		if (StringFunctions.StartsWithWord(trimmedLine.Replace(" (", "("), Keywords.AddHandler + "(", true, false))
																		{
																			state._g2089 = cGeneral2.GetFirstParameterName(line);
																			line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Add;

																			addSemicolon = false;
																			opensBlock = true;
																			lineComplete = true;
																		}
																		else if (StringFunctions.EqualsIgnoreCase(trimmedLine, Keywords.AddHandler))
																		{
																			state._g2088 = "";
																			state._g2089 = "";
																			line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Add;

																			addSemicolon = false;
																			opensBlock = true;
																			lineComplete = true;
																		}
																	}
																	else if (state._g2087 && StringFunctions.IndexOfUnqualifiedWordChecked(line, Keywords.RemoveHandler, 0, false) > -1)
																	{
																		// RemoveHandler is handled the same way, producing a
																		// remove accessor.
																		if (StringFunctions.StartsWithWord(trimmedLine.Replace(" (", "("), Keywords.RemoveHandler + "(", true, false))
																		{
																			state._g2089 = cGeneral2.GetFirstParameterName(line);
																			line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Remove;

																			addSemicolon = false;
																			opensBlock = true;
																			lineComplete = true;
																		}
																		else if (StringFunctions.EqualsIgnoreCase(trimmedLine, Keywords.RemoveHandler))
																		{
																			state._g2088 = "";
																			state._g2089 = "";
																			line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Remove;

																			addSemicolon = false;
																			opensBlock = true;
																			lineComplete = true;
																		}
																	}
																	else if (StringFunctions.EqualsIgnoreCase(leadingWord, Keywords.Yield))
																	{
																		StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.Yield, Keywords.Yield + " " + Keywords.Return, false);
																	}
																	else if (StringFunctions.EqualsIgnoreCase(leadingWord, "RESUME"))
																	{
																		// RESUME is rewritten to goto as a whole statement,
																		// and no further rewrites apply to it.
																		StringFunctions.ReplaceWord(ref line, "resume ", "goto ", false);
																		lineComplete = true;
																	}
																	else if (StringFunctions.StartsWithWord(trimmedLine, "ON ERROR GOTO", false, false))
																	{
																		// On Error GoTo is converted only while the
																		// converter is active; an empty result drops the
																		// line, and otherwise a status note is added.
																		if (OnErrorGotoConverter.IsActive)
																		{
																			OnErrorGotoConverter.ConvertOnErrorGoto(ref line);
																			if (line.Length == 0)
																			{
																				continue;
																			}
																		}
																		else
																		{
																			StatusList.AddAStatusMessage(ConversionNote.FollowingOnErrorGotoCannotBeConverted);
																		}

																		addSemicolon = false;
																		lineComplete = true;
																	}
																	else if (Extensions.EndsWith(trimmedLine, ':'))
																	{
																		// A line ending in ':' is a label; for "Retry:" the
																		// label name is "Retry", and AppendCatchBlock may
																		// write a catch block for it, in which case one
																		// indent is removed from the label.
																		String labelName = trimmedLine.TrimEnd(new Char[] { ':' });

																		Boolean labelHandled;
																		OnErrorGotoConverter.AppendCatchBlock(output, labelName, out labelHandled);

																		if (labelHandled && Extensions.StartsWithOrdinal(line, SharedHelpers.Indent))
																		{
																			line = line.Substring(SharedHelpers.Indent.Length);
																		}

																		// Numeric labels get a status note.
																		if (NumberUtilities.IsNumber(labelName))
																		{
																			StatusList.AddAStatusMessage(ConversionNote.NumericLabels);
																		}

																		addSemicolon = false;
																		lineComplete = true;
																	}
																	else if (StringFunctions.EqualsIgnoreCase(leadingWord, "CALL"))
																	{
																		// Call is removed while keeping the indentation:
																		// "Call Foo(1)" becomes "Foo(1)".
																		line = StringFunctions.GetLeadingWhitespace(line) + trimmedLine.Substring("call".Length).TrimStart(new Char[0]);
																	}
																	else if (StringFunctions.EqualsIgnoreCase(leadingWord, "SYNCLOCK"))
																	{
																		// SyncLock becomes lock, with the target wrapped in
																		// parentheses if needed: "SyncLock obj" becomes
																		// "lock (obj)", followed by an opening brace.
																		Int32 syncLockIndex = StringFunctions.IndexOfUnqualifiedWord(line, "SYNCLOCK", 0);
																		String lockTarget = line.Substring(syncLockIndex + "SYNCLOCK".Length).Trim();
																		if (!Extensions.StartsWith(lockTarget, '('))
																		{
																			lockTarget = "(" + lockTarget + ")";
																		}
																		line = StringFunctions.GetLeadingWhitespace(line) + "lock " + lockTarget;

																		opensBlock = true;
																		addSemicolon = false;
																	}
																	else if (StringFunctions.StartsWithWord(trimmedLine, "END SYNCLOCK", false, false))
																	{
																		StringFunctions.ReplaceWord(ref line, "End SyncLock", "}", false);
																		addSemicolon = false;
																	}
																	else if (StringFunctions.EqualsIgnoreCase(leadingWord, Keywords.Using))
																	{
																		// Using adds a UsingBlock context and raises the
																		// depth; ConvertUsing may read following lines
																		// through the lookahead cursor.
																		state._g2063.Add(new NodeContext(BlockType.UsingBlock));

																		NestingCounter.Increment();

																		StatementConverter.ConvertUsing(ref line, lines, ref lookaheadIndex, state.Copyright_LorriVik_g2095);

																		opensBlock = true;
																		addSemicolon = false;
																	}
																}
															}

															if (!lineComplete)
															{
																Int32 handlerIndex;

																// Each AddHandler or RemoveHandler in the line is
																// rewritten in turn; the loop stops as soon as a
																// rewrite fails, so an occurrence that cannot be
																// rewritten does not repeat forever.
																while ((handlerIndex = StringFunctions.IndexOfUnqualifiedWordChecked(line, Keywords.AddHandler, 0, false)) > -1)
																{
																	if (!LineRewriter._g1661(ref line, Keywords.AddHandler, handlerIndex, state.Copyright_LorriVik_g2060.isShared))
																	{
																		break;
																	}
																}

																while ((handlerIndex = StringFunctions.IndexOfUnqualifiedWordChecked(line, Keywords.RemoveHandler, 0, false)) > -1)
																{
																	if (!LineRewriter._g1661(ref line, Keywords.RemoveHandler, handlerIndex, state.Copyright_LorriVik_g2060.isShared))
																	{
																		break;
																	}
																}

																LineConversion.AppendWithinLoopSuffix(ref line, state._g2066);

																if (state._g2087)
																{
																	// In a custom event accessor, the captured handler
																	// parameter is renamed to value; with no captured
																	// name, only value itself is normalised.
																	if (state._g2089.Length > 0)
																	{
																		StringFunctions.ReplaceUnqualifiedWord(ref line, state._g2089, Keywords.Value, true);
																	}
																	else
																	{
																		StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.Value, Keywords.Value, true);
																	}
																}

																if (state.Copyright_LorriVik_g2060.isGeneric)
																{
																	// In a generic member, the setter parameter is
																	// renamed to value in the same way.
																	if (state.Copyright_LorriVik_g2060.setterParameterName.Length > 0)
																	{
																		StringFunctions.ReplaceUnqualifiedWord(ref line, state.Copyright_LorriVik_g2060.setterParameterName, Keywords.Value, true);
																	}
																	else
																	{
																		StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.Value, Keywords.Value, true);
																	}
																}
															}
														}
													}

													// The general rewrite chain; its order matters
													// because later steps expect the C# forms produced
													// by earlier ones.
													if (!lineComplete)
													{
														LineConversion.ReplaceVbKeywords(ref line);
														// Array, LINQ type-argument, lower-bound and
														// hex-literal rewrites only apply to statements and
														// field declarations.
														if (lineKind == DeclarationType.Other || lineKind == DeclarationType.FieldDeclaration)
														{
															LineRewriter._g1613(ref line);
															FrameworkTypeInfo.RemoveLinqTypeArguments(ref line);
															LineConversion.RemoveZeroLowerBounds(ref line);
															StatementConverter.ConvertArrayInitializers(ref line, isVariableDeclaration);
															StatementConverter.ConvertHexLiterals(ref line);
														}

														LineRewriter.ExpandConvertAsync(ref line, lineKind);
														LineRewriter._g1623(ref line);
														LineRewriter._g1646(ref line, isDeclarationHeader);

														// Nested type references are qualified for
														// statements and for the declaration kinds that
														// contain type names.
														if (lineKind == DeclarationType.Other || lineKind == DeclarationType.FieldDeclaration || lineKind == DeclarationType.AbstractMethodHeader || lineKind == DeclarationType.MethodHeader || lineKind == DeclarationType.DelegateDeclaration)
														{
															NestedTypeQualifier.QualifyTypeReferences(ref line, isVariableDeclaration);
														}

														VisualBasic.QualifyVBNamespacesAndTypes(ref line, ProjectConvertor.RootNamespace);

														if (lineKind == DeclarationType.Other || lineKind == DeclarationType.FieldDeclaration || isDeclarationHeader)
														{
															VisualBasic.QualifyVBMembers(ref line, isVariableDeclaration);

															// With DateDiff conversion on, DateInterval
															// references point to the date helper class.
															if (ConverterOptions.ConvertDateDiff)
															{
																StringFunctions.ReplaceUnqualifiedWord(ref line, "Microsoft.VisualBasic.DateInterval", HelperClasses.DateHelperClassName + ".DateInterval", true);
															}
														}

														if (lineKind == DeclarationType.Other || lineKind == DeclarationType.FieldDeclaration)
														{
															DefaultInstanceConverter.ConvertLine(ref line, false);
															StatementConverter.ConvertAnonymousType(ref line);

															// CreateObject("Some.ProgId") becomes
															// System.Activator.CreateInstance(System.Type.GetTypeFromProgID("Some.ProgId"));
															// the replaced span runs from the call name through
															// its matching ')', which is 1 + close - start
															// characters.
															if (line.IndexOf('.') > -1 && line.IndexOf('(') > -1)
															{
																Int32 createObjectIndex = StringFunctions.IndexOfUnqualifiedWord(line, "Microsoft.VisualBasic.Interaction.CreateObject(", 0, false, true, false);

																if (createObjectIndex > -1)
																{
																	Int32 openParenIndex = line.IndexOf('(', createObjectIndex);
																	Int32 closeParenIndex = BracketHelper.FindMatchingClose(line, openParenIndex, BracketType.Round);
																	if (closeParenIndex > -1)
																	{
																		String progId = BracketHelper.GetBracketContents(line, openParenIndex, closeParenIndex).Trim();

																		StringFunctions.ReplaceAt(ref line, createObjectIndex, (1 + closeParenIndex - createObjectIndex), "System.Activator.CreateInstance(System.Type.GetTypeFromProgID(" + progId + "))");
																	}
																}
															}

															if (lineKind == DeclarationType.Other)
															{
																VisualBasic.ConvertVBMsgBox(ref line);
																if (ConverterOptions.ConvertIIf)
																{
																	VisualBasic.ConvertVBIIf(ref line);
																}
																LinqQueryConverter.AddParensToChainedExtensionMethods(ref line, lines, lineIndex);
															}

															VisualBasic.ConvertVBFunctionToComparison(ref line, "IsNothing", "Information", Keywords.NullLiteral);
															VisualBasic.ReplaceVisualBasicFunction(ref line, "IsDBNull", "Information", "System.Convert.IsDBNull", "", "");

															if (ConverterOptions.ConvertDateFunctions)
															{
																VisualBasic.ConvertVBDateAndTimeFunctions(ref line);
															}
															if (ConverterOptions.ConvertStringFunctions)
															{
																VBStringsConverter.ConvertStringFunctions(ref line);

																// When strict string calls are on, any use of Right,
																// Left, Mid or Replace from the string helper class
																// marks that helper for output.
																if (ConverterOptions.StrictStringFunctionCalls && line.IndexOf('.') > -1 && Extensions.IndexOfOrdinal(line, HelperClasses.VBStringsClassName + ".") > -1)
																{
																	if (Extensions.IndexOfOrdinal(line, HelperClasses.VBStringsClassName + ".Right") > -1)
																	{
																		HelperDefinitions.MarkToBeUsed(HelperType.VBStrings);
																	}
																	if (Extensions.IndexOfOrdinal(line, HelperClasses.VBStringsClassName + ".Left") > -1)
																	{
																		HelperDefinitions.MarkToBeUsed(HelperType.VBStrings);
																	}
																	if (Extensions.IndexOfOrdinal(line, HelperClasses.VBStringsClassName + ".Mid") > -1)
																	{
																		HelperDefinitions.MarkToBeUsed(HelperType.VBStrings);
																	}
																	if (Extensions.IndexOfOrdinal(line, HelperClasses.VBStringsClassName + ".Replace") > -1)
																	{
																		HelperDefinitions.MarkToBeUsed(HelperType.VBStrings);
																	}
																}
															}
															// Likewise, any numeric conversion call on the
															// casting helper class marks the casting helper for
															// output.
															if (ConverterOptions.StrictNumericCasts && line.IndexOf('.') > -1 && (line.IndexOf('C') > -1 || line.IndexOf('c') > -1))
															{
																if (line.Length > HelperClasses.VBCastingClassName.Length && Extensions.IndexOfOrdinal(line, HelperClasses.VBCastingClassName + ".") > -1)
																{
																	if (Extensions.IndexOfOrdinal(line, HelperClasses.VBCastingClassName + ".CDbl") > -1 || Extensions.IndexOfOrdinal(line, HelperClasses.VBCastingClassName + ".CSng") > -1 || Extensions.IndexOfOrdinal(line, HelperClasses.VBCastingClassName + ".CShort") > -1 || Extensions.IndexOfOrdinal(line, HelperClasses.VBCastingClassName + ".CInt") > -1 || Extensions.IndexOfOrdinal(line, HelperClasses.VBCastingClassName + ".CLng") > -1 || Extensions.IndexOfOrdinal(line, HelperClasses.VBCastingClassName + ".CUShort") > -1 || Extensions.IndexOfOrdinal(line, HelperClasses.VBCastingClassName + ".CUInt") > -1 || Extensions.IndexOfOrdinal(line, HelperClasses.VBCastingClassName + ".CULng") > -1 || Extensions.IndexOfOrdinal(line, HelperClasses.VBCastingClassName + ".CByte") > -1 || Extensions.IndexOfOrdinal(line, HelperClasses.VBCastingClassName + ".CSByte") > -1)
																	{
																		HelperDefinitions.MarkToBeUsed(HelperType.VBCasting);
																	}
																}
															}

															if (ConverterOptions.ConvertVal)
															{
																VisualBasic.ConvertVBFunctionsNamesValToNumericHelper(ref line);
															}
															if (ConverterOptions.ConvertIsNumeric)
															{
																VisualBasic.ConvertVBFunctionsNamesIsNumericToNumericHelper(ref line);
															}
															if (ConverterOptions.ConvertIsDate)
															{
																VisualBasic.ConvertVBFunctionsNamesIsDateToDateHelper(ref line);
															}
															if (ConverterOptions.ConvertDateDiff)
															{
																VisualBasic.ConvertVBDateDiff(ref line);
															}

															VBStringsConverter.ConvertLSetAndRSet(ref line);
															VBStringsConverter.ConvertStrReverse(ref line);
															VBStringsConverter.ConvertMidStatement(ref line);

															VisualBasic.ConvertVBFileSystemFunctions(ref line);
															VisualBasic.ConvertVBConversionSpecialFunctions(ref line);
														}

														// Applies to every kind of line that reaches this
														// chain, using the current namespace nesting.
														Copyright_LorriVik_m25(ref line, PreprocessDirectiveStack.NamespaceNesting);

														if (line.IndexOf('.') > -1 && StringFunctions.IndexOfInCode(line, "Assembly.GetManifestResourceNames", 0, false, true, false) > -1)
														{
															StatusList.AddAStatusMessage(ConversionNote.DifferentFormatsForEmbeddedResourceNames);
														}

														// Return statements are adjusted to the converted
														// return type of the current method.
														if (lineKind == DeclarationType.Other && StringFunctions.StartsWithWord(line.TrimStart(new Char[0]), Keywords.Return))
														{
															LineConversion.ConvertReturnStatement(ref line, state, state.Copyright_LorriVik_g2060.ConvertedReturnType);
														}

														// Field references are rewritten on non-header
														// lines, using the class, base and extra names of
														// the current class context, or empty strings
														// without one.
														if (!isDeclarationHeader)
														{
															if (state._g2102 != null)
															{
																state._g2102._g1496(ref line, ConverterOptions.SuppressCaseAdjustments);
															}

															String ownerClass;
															String ownerBase;
															String ownerExtra;
															if (state._g2102 != null)
															{
																ownerClass = state._g2102._g1479;
																ownerBase = state._g2102._g1493;
																ownerExtra = state._g2102.Copyright_LorriVik_g1495;
															}
															else
															{
																ownerClass = "";
																ownerBase = "";
																ownerExtra = "";
															}

															// Whether the current method was a constructor
															// changes how field references are rewritten.
															Boolean methodFlag = (state.Copyright_LorriVik_g2060 != null) && state.Copyright_LorriVik_g2060.wasConstructor;
															GlobalVars.ReplaceCurrentClassFields(ref line, methodFlag, output, ownerClass, lines, lineIndex, isVariableDeclaration, ref needsBlockFollowUp, addSemicolon);
															GlobalVars.ReplaceOuterClassFields(ref line, methodFlag, output, ownerClass, lines, lineIndex, isVariableDeclaration, ref needsBlockFollowUp, addSemicolon);
															GlobalVars.ReplaceQualifiedFields(ref line, methodFlag, output, ownerBase, ownerExtra, ownerClass, lines, lineIndex, isVariableDeclaration, ref needsBlockFollowUp, addSemicolon);
														}

														// LINQ, TryCast and the assembly- and project-type
														// rewrites run only for statements and field
														// declarations.
														if (lineKind == DeclarationType.Other || lineKind == DeclarationType.FieldDeclaration)
														{
															LinqQueryConverter.UpdateVBNetLinq(ref line);
															StatementConverter.ConvertTryCast(ref line);
															FrameworkTypeInfo.AssemblyTypes._g103(ref line, isVariableDeclaration, PreprocessDirectiveStack.GetTypeName());
															FrameworkTypeInfo.AssemblyTypes._g118(ref line, isVariableDeclaration, PreprocessDirectiveStack.GetTypeName());
															FrameworkTypeInfo.ProjectTypes._g118(ref line, isVariableDeclaration, PreprocessDirectiveStack.GetTypeName());
															FrameworkTypeInfo.AssemblyTypes._g117(ref line, isVariableDeclaration, PreprocessDirectiveStack.GetTypeName());
															FrameworkTypeInfo.ProjectTypes._g117(ref line, isVariableDeclaration, PreprocessDirectiveStack.GetTypeName());
														}
													}
												}

												// Type-name conversion and the member rewrites below
												// skip finished lines and bare braces.
												if (!lineComplete && !((line.IndexOf('{') > -1 && line.Trim() == "{") || (line.IndexOf('}') > -1 && line.Trim() == "}")))
												{
													StatementConverter.ConvertTypeNames(ref line);

													// Interface bodies skip the member-level rewrites,
													// and declaration headers skip the rest of this
													// block.
													if (!state._g2096)
													{
														if (!isDeclarationHeader)
														{
															SharedHelpers.RemoveUnnecessaryDictionaryUsages(ref line);

															LineRewriter._g1619(ref line);

															String currentClassName;
															if (state._g2102 != null)
															{
																currentClassName = state._g2102._g1479;
															}
															else
															{
																currentClassName = "";
															}

															FrameworkTypeInfo.ProjectTypes.Copyright_LorriVik_g75(ref line, isVariableDeclaration, currentClassName);
															FrameworkTypeInfo.AssemblyTypes.Copyright_LorriVik_g75(ref line, isVariableDeclaration, currentClassName);

															FrameworkTypeInfo.ProjectTypes._g119(ref line, isVariableDeclaration, currentClassName);
															FrameworkTypeInfo.AssemblyTypes._g119(ref line, isVariableDeclaration, currentClassName);

															LineRewriter.ConvertAssignedMemberComparisons(ref line, isVariableDeclaration);

															LineRewriter.ConvertCTypeDynamic(ref line);

															StatementConverter.ConvertTypeOf(ref line);

															LineRewriter._g1663(ref line);

															GlobalVars.ReplaceCurrentClassMembers(ref line, currentClassName, output, lines, lineIndex, isVariableDeclaration);
															GlobalVars.ReplaceOuterClassMembers(ref line, currentClassName, output, lines, lineIndex, isVariableDeclaration);
															GlobalVars.ReplaceQualifiedMembers(ref line, currentClassName, output, lines, lineIndex, isVariableDeclaration);
															GlobalVars.ReplaceLocals(ref line, currentClassName, output, lines, lineIndex, isVariableDeclaration);

															if (StringFunctions.StartsWithWord(line.TrimStart(new Char[0]), Keywords.ReDim, false, false))
															{
																StatusList.AddAStatusMessage(ConversionNote.ReDimCouldNotBeResolved);
															}

															CodeDetailsPass.RenameEventFields(ref line);

															CodeDetailsPass.RenameScopedEventFields(ref line);

															CSharpMethods.ConvertCasts(ref line);

															LineRewriter.ConvertCType(ref line);

															LineRewriter.ConvertDirectCast(ref line);

															LineConversion.ConvertBuiltInMethodCalls(ref line);

															// Parenthesised content is only rewritten for If,
															// ElseIf, While and Do lines.
															if (isBlockStatement)
															{
																LineRewriter.ConvertParenthesizedContent(ref line);
															}

															FrameworkTypeInfo.ProjectTypes._g121(ref line, output, lines, lineIndex, isVariableDeclaration, currentClassName, ref needsBlockFollowUp, addSemicolon);
															FrameworkTypeInfo.AssemblyTypes._g121(ref line, output, lines, lineIndex, isVariableDeclaration, currentClassName, ref needsBlockFollowUp, addSemicolon);
															FrameworkTypeInfo.ProjectTypes.Copyright_LorriVik_g120(ref line, output, lines, lineIndex, isVariableDeclaration, currentClassName, ref needsBlockFollowUp, addSemicolon);
															FrameworkTypeInfo.AssemblyTypes.Copyright_LorriVik_g120(ref line, output, lines, lineIndex, isVariableDeclaration, currentClassName, ref needsBlockFollowUp, addSemicolon);

															_m29(ref line);

															VisualBasic.ConvertVBConstantsToCSharpConstants(ref line, ConverterOptions.ConvertVbCrLf == "NewLine");
															LineRewriter.Copyright_LorriVik_g1655(ref line);

															DorbevoObjectConversionAssistant.ConvertOperatorToCall(ref line, "Like", "Microsoft.VisualBasic.CompilerServices.StringType.StrLike", LineConversion.CompareMethodExpression, false, Keywords.Operator);
															LineRewriter.ExpandConvertGoTo(ref line);
														}

														_g1497._g1507(ref line, state.Copyright_LorriVik_g2060 == null ? null : state.Copyright_LorriVik_g2060.ConvertedReturnType);
														LineRewriter.ReplaceMDI(ref line);

														VisualBasic.ReplaceErrWithCallToVBErrorHandler(line);
														LineRewriter.DeclareFloatsAndDoubles(ref line, isVariableDeclaration);
														LineRewriter.ExpandIntegerDivision(ref line);
														if (line.IndexOf('.') > -1)
														{
															StringFunctions.ReplaceUnqualifiedWord(ref line, "Date.", "System.DateTime.", false);
														}

														if (!isDeclarationHeader)
														{
															// With Option Compare Text, x == "abc" becomes
															// x.Equals("abc",
															// System.StringComparison.OrdinalIgnoreCase). The
															// span replaced runs from just after the last
															// character of the left operand through the closing
															// quote, which is quoteEnd - operandStart
															// characters.
															if (LineConversion.IsOptionCompareText)
															{
																Int32 equalsIndex = -1;
																while ((equalsIndex = StringFunctions.IndexOfInCode(line, "== \"", equalsIndex + 1)) > -1)
																{
																	Char precedingChar = StringFunctions.PreviousNonWhitespaceChar(line, equalsIndex - 1);

																	Int32 operandStart = line.LastIndexOf(precedingChar, equalsIndex - 1);

																	Int32 quoteStart = Extensions.IndexOfOrdinal(line, "\"", equalsIndex);
																	Int32 quoteEnd = StringFunctions.IndexOfClosingQuote(line, quoteStart);
																	if (quoteEnd > -1)
																	{
																		String literal = line.Substring(quoteStart, (1 + quoteEnd - quoteStart));
																		StringFunctions.ReplaceAt(ref line, operandStart + 1, (quoteEnd - operandStart), ".Equals(" + literal + ", System.StringComparison.OrdinalIgnoreCase)");
																	}
																}

																// x != "abc" becomes "! x.Equals(...)", with the
																// left operand found by GetLastExpression and
																// replaced along with the literal.
																Int32 notEqualsIndex = -1;
																while ((notEqualsIndex = StringFunctions.IndexOfInCode(line, "!= \"", notEqualsIndex + 1)) > -1)
																{
																	String operand = GlobalMembers.GetLastExpression(line, notEqualsIndex, OperatorPrecedence.None);
																	if (operand.Length > 0)
																	{
																		Int32 operandIndex = Extensions.LastIndexOfOrdinal(line, operand, notEqualsIndex - 1);
																		Int32 literalStart = Extensions.IndexOfOrdinal(line, "\"", notEqualsIndex);
																		Int32 literalEnd = StringFunctions.IndexOfClosingQuote(line, literalStart);
																		if (literalEnd > -1)
																		{
																			String comparedLiteral = line.Substring(literalStart, (1 + literalEnd - literalStart));
																			StringFunctions.ReplaceAt(ref line, operandIndex, (1 + literalEnd - operandIndex), "! " + operand.Trim() + ".Equals(" + comparedLiteral + ", System.StringComparison.OrdinalIgnoreCase)");
																		}
																	}
																}
															}

															StatementConverter.ConvertCollectionInitializer(ref line, lines, ref lookaheadIndex, state.Copyright_LorriVik_g2095, fieldTrailer);

															LineRewriter._g1641(ref line);
															LineRewriter.ConvertKnownMemberAccesses(ref line, (ConverterOptions.ConvertVbCrLf == "NewLine"), true);

															VisualBasic.ConvertVBFunctionsToCSharpFunctions(ref line, ConverterOptions.ConvertStringFunctions);
														}

														// On full passes, temporary locals are discarded
														// after each statement line, but not while a lambda
														// placeholder token is still in the line.
														if (!isPartialPass && lineKind == DeclarationType.Other && !line.Contains("DorbevoLambdaToken"))
														{
															GlobalVars.RemoveTemporaryLocals();
														}
													}

													// Undoes the import-alias replacement applied before
													// the rewrite chain.
													TypeMembers.RestoreNames(ref line, importAliases);

													if (!state._g2079 && !state._g2096)
													{
														VisualBasic.ConvertVBEnviron(ref line);
														LineRewriter._g1643(ref line);
													}

													if (lineKind == DeclarationType.Other)
													{
														if (ConverterOptions.RemoveAssignmentsToNothing || ConverterOptions.CommentAssignmentsToNothing)
														{
															// An assignment of null to a local, at nesting depth
															// 0 inside a method and not from an Erase statement,
															// is checked for being redundant.
															if (state.Copyright_LorriVik_g2060 != null && NestingCounter.Depth == 0 && Extensions.EndsWithOrdinal(line, "= null"))
															{
																if (!StringFunctions.StartsWithWord(StatusList.ORIGINAL_LINE_Text.TrimStart(new Char[0]), Keywords.Erase))
																{
																	Int32 assignIndex = line.LastIndexOf('=');
																	String assignedTarget = line.Substring(0, assignIndex).Trim();
																	if (assignedTarget.Length > 0 && GlobalVars.MatchesLocal(assignedTarget))
																	{
																		Boolean isUnnecessary = false;

																		// Lines after this one are scanned: the assignment
																		// is unnecessary only if the method ends before the
																		// variable is named again; comment lines and blank
																		// lines are skipped.
																		for (Int32 scanIndex = lineIndex + 1; scanIndex < lines.Count; scanIndex++)
																		{
																			String scanLine = lines[scanIndex].Trim();
																			if (scanLine.Length > 0 && !Extensions.StartsWithOrdinal(scanLine, "//"))
																			{
																				if (StringFunctions.IndexOfUnqualifiedWord(scanLine, assignedTarget, 0) > -1)
																				{
																					break;
																				}

																				if (CSharpMethods.IsMethodEnd(scanLine, state.Copyright_LorriVik_g2070.Count > 0))
																				{
																					isUnnecessary = true;
																					break;
																				}
																			}
																		}

																		if (isUnnecessary)
																		{
																			// Commenting wins over removing; in both cases the
																			// line itself is left out of the output.
																			if (ConverterOptions.CommentAssignmentsToNothing)
																			{
																				StatusList.AddAStatusMessage(output, ConversionNote.UnnecessaryAssignmentToNothing);
																				continue;
																			}
																			if (ConverterOptions.RemoveAssignmentsToNothing)
																			{
																				continue;
																			}
																		}
																	}
																}
															}
														}
													}

													// With static using on, outside web pages, type
													// references are made unqualified again for the
													// kinds that were qualified earlier.
													if (ConverterOptions.UseStaticUsing && !isWebPage)
													{
														if (lineKind == DeclarationType.Other || lineKind == DeclarationType.FieldDeclaration || lineKind == DeclarationType.AbstractMethodHeader || lineKind == DeclarationType.MethodHeader || lineKind == DeclarationType.DelegateDeclaration)
														{
															NestedTypeQualifier.UnqualifyTypeReferences(ref line);
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}

				// The ";" is added after trailing whitespace is trimmed.
				if (addSemicolon && !Extensions.EndsWith(line, ';'))
				{
					line = line.TrimEnd(new Char[0]) + ";";
				}

				if (needsLineFollowUp)
				{
					LineConversion.AppendBreakIfNeeded(output, lines, lineIndex);
				}

				if (needsBlockFollowUp)
				{
					LineConversion.AppendClosingBrace(line, output);
				}

				// Records the output length at the first body line of the current type; pending
				// members are later inserted at that offset.
				if (state._g2086 && state._g2093 == -1)
				{
					state._g2093 = output.Length;
				}

				if (isWebPage)
				{
					Boolean rerunLine;
					// Page handling may ask for the same line to be processed again; the line is
					// stored and the index stepped back so the next iteration reads it at this
					// index.
					ASPcode.ClearTempValue(ref line, webContext, out rerunLine);
					if (rerunLine)
					{
						lines[lineIndex] = line;
						lineIndex--;
						continue;
					}
				}

				if (!isPartialPass || reportProgress)
				{
					// Status messages raised while converting this line are written before the
					// line.
					StatusList.InsertStatusMessageAtBeginningOfText(output);
				}

				if (appendPendingLine)
				{
					output.Append(StringFunctions.NewLine + StringFunctions.GetLeadingWhitespace(line) + pendingLine);
				}

				// Loop-end labels for the innermost loop context are written before the loop's
				// closing line; its exit label follows after.
				if (state._g2063.Count > 0 && closedBlock != BlockType.None)
				{
					LineConversion.AppendLoopEndLabels(line, output, closedBlock, state._g2063[state._g2063.Count - 1]);
				}

				// Class and type end lines are not written here; the end-of-block code after the
				// try writes their closing brace.
				if (!isClassEnd && !isTypeEnd)
				{
					if (precedingLine.Length > 0)
					{
						output.Append(StringFunctions.NewLine + precedingLine);
					}

					// The lambda collector may write the line itself; otherwise the line is
					// appended, with a newline only when the output is not empty.
					if (!DorbevoLambdaDeclarationCollector.AssembleResult(ref line, output, state))
					{
						if (output.Length == 0)
						{
							output.Append(line);
						}
						else
						{
							output.Append(StringFunctions.NewLine + line);
						}
					}

					if (trailingComment.Length > 0)
					{
						// The trailing comment is dropped on the end line of InitializeComponent
						// and on a method end whose name matches a current type named
						// MyApplication.
						if (!isMethodEnd || !StringFunctions.EqualsIgnoreCase(state.Copyright_LorriVik_g2060.name, "InitializeComponent"))
						{
							if (!isMethodEnd || !(state.Copyright_LorriVik_g2060.name == PreprocessDirectiveStack.GetTypeName() && StringFunctions.EqualsIgnoreCase(PreprocessDirectiveStack.GetTypeName(), "MyApplication")))
							{
								// For class, structure and interface headers and for constructors,
								// the comment is saved in state instead of being written here.
								if (isClassHeader || isStructureHeader || isInterfaceHeader || state.Copyright_LorriVik_g2060.isConstructor)
								{
									state._g2091 = trailingComment;
								}
								else
								{
									output.Append(" //" + trailingComment);
								}
							}
						}
					}
					trailingComment = "";
				}

				if (state._g2063.Count > 0 && closedBlock != BlockType.None)
				{
					LineConversion.AppendExitLabel(line, output, closedBlock, state._g2063);
					state._g2063.RemoveAt(state._g2063.Count - 1);
				}

				// The opening brace takes the line's own indentation, and any block-start code
				// goes directly after it.
				if (opensBlock)
				{
					output.Append(StringFunctions.NewLine + StringFunctions.GetLeadingWhitespace(line) + "{");

					if (blockBodyStart.Length > 0)
					{
						output.Append(StringFunctions.NewLine + blockBodyStart);
					}
				}
			}
			catch (Exception ex)
			{
				// The error is reported into the output and the loop goes on to the next line.
				StatusList.HandleParseError(output, isPartialPass, ex);
			}

			// Class and type ends leave body mode and then emit generated members, pending members
			// and the closing brace.
			if (isClassEnd || isTypeEnd)
			{
				state._g2086 = false;
				ApplicationEvents.Reset();

				// When a class or structure body was open, _m4 writes the closing part of that
				// state and may skip the rest of this end handling.
				if (state._g2071 || state._g2078)
				{
					Boolean skipClosing;
					_m4(output, StringFunctions.GetPreviousIndentation(lines, lineIndex - 1), lines, ref lineIndex, state, out skipClosing);
					if (skipClosing)
					{
						continue;
					}
				}

				if (isClassEnd)
				{
					DefaultInstanceConverter.AppendDefaultInstanceProperty(output, PreprocessDirectiveStack.GetTypeName(), StringFunctions.GetLeadingWhitespace(line));

					// A startup class gets _m26 once, when the VB assembly is not referenced; the
					// startup object is then cleared so no other class gets it.
					if (ProjectConvertor.StartupObject.Length > 0 && state._g2102 != null)
					{
						if (ProjectConvertor.StartupObject == state._g2102._g1479 && !ProjectConvertor.MicrosoftVBAssemblyReferenced)
						{
							_m26(output, StringFunctions.GetLeadingWhitespace(line));
							ProjectConvertor.StartupObject = "";
						}
					}
				}

				// Members collected by local declarations are inserted at the body offset recorded
				// for this type.
				LineRewriter._g1618(output, pendingMembers, state._g2093);

				if (isClassEnd)
				{
					// DorbevoTempFlag markers tag inserted text with the type's identifier, so
					// that a later pass can locate and finish it.
					trailingComment = trailingComment + "DorbevoTempFlag_" + HandlesConverter.EndClassFlag + PreprocessDirectiveStack.TypeAndNamespaceNesting;

					String typeName = PreprocessDirectiveStack.GetTypeName();
					if (typeName.Length == 0)
					{
						// A type with no name on the directive stack is written as "<missing
						// class>" in generated member names.
						typeName = "<missing class>";
					}

					// Static initializers with no shared constructor produce an empty static
					// constructor tagged with the static-constructor marker for later filling.
					if (!CodeDetailsPass.HasSharedConstructor && GlobalVars.GetStaticInitializers(PreprocessDirectiveStack.TypeAndNamespaceNesting).Count > 0)
					{
						String staticConstructor = StringFunctions.NewLine + StringFunctions.NewLine + state._g2102._g1339 + SharedHelpers.Indent + "static " + typeName + "()" + StringFunctions.NewLine + state._g2102._g1339 + SharedHelpers.Indent + "{" + StringFunctions.NewLine + StringFunctions.NewLine + state._g2102._g1339 + SharedHelpers.Indent + "} //DorbevoTempFlag_" + HandlesConverter.StaticConstructorFlag + PreprocessDirectiveStack.TypeAndNamespaceNesting;

						output.Append(staticConstructor);

						CodeDetailsPass.SetHasSharedConstructor();
					}

					// Files ending in ".Designer.cs" get no generated constructor or OnInit.
					if (!StringFunctions.EndsWithWord(ProjectConvertor.CurrentFile, ".Designer.cs"))
					{
						// A class whose base type is excluded from conversion is treated as a web
						// form; its instance initializers go into a generated OnInit override
						// instead of a constructor.
						Boolean isWebFormClass = state._g2102 != null && CommonConverter.IsExcludedFromConversion(state._g2102._g1493);
						if (isWebFormClass && GlobalVars.GetInstanceInitializers(PreprocessDirectiveStack.TypeAndNamespaceNesting).Count > 0 && !CodeDetailsPass.CurrentTypeHasPageInit)
						{
							String onInitMethod = StringFunctions.NewLine + StringFunctions.NewLine + state._g2102._g1339 + SharedHelpers.Indent + "override protected void OnInit(EventArgs e)" + StringFunctions.NewLine + state._g2102._g1339 + SharedHelpers.Indent + "{" + StringFunctions.NewLine + state._g2102._g1339 + SharedHelpers.Indent + "oninit_token; //DorbevoTempFlag_" + HandlesConverter.PageInitFlag + PreprocessDirectiveStack.TypeAndNamespaceNesting + StringFunctions.NewLine + StringFunctions.NewLine + state._g2102._g1339 + SharedHelpers.Indent + SharedHelpers.Indent + "base.OnInit(e);" + StringFunctions.NewLine + state._g2102._g1339 + SharedHelpers.Indent + "}";

							output.Append(onInitMethod);

							CodeDetailsPass.SetCurrentTypeHasPageInit();
						}

						// Late initializers, or instance initializers in a class that is not a web
						// form, produce a parameterless constructor only when the type has no
						// constructor yet.
						if (GlobalVars.GetLateInitializers(PreprocessDirectiveStack.TypeAndNamespaceNesting).Count > 0 || (!isWebFormClass && GlobalVars.GetInstanceInitializers(PreprocessDirectiveStack.TypeAndNamespaceNesting).Count > 0))
						{
							if (CodeDetailsPass.ConstructorCount == 0)
							{
								String constructor = StringFunctions.NewLine + StringFunctions.NewLine + state._g2102._g1339 + SharedHelpers.Indent + "public " + typeName + "()" + StringFunctions.NewLine + state._g2102._g1339 + SharedHelpers.Indent + "{" + StringFunctions.NewLine + state._g2102._g1339 + SharedHelpers.Indent + "} //DorbevoTempFlag_" + HandlesConverter.InstanceConstructorFlag + PreprocessDirectiveStack.TypeAndNamespaceNesting;

								output.Append(constructor);
								CodeDetailsPass.AddParameterlessConstructor();
							}
						}
					}
				}

				// The closing brace takes the end line's indentation; the trailing comment then
				// carries the end-of-class marker.
				output.Append(StringFunctions.NewLine + StringFunctions.GetLeadingWhitespace(line) + "}");

				if (trailingComment.Length > 0)
				{
					output.Append(" //" + trailingComment);
				}

				// Clears the insertion offset so the next type records its own.
				state._g2093 = -1;

				// Pops the type block and its directive-stack entry together, matching the pair
				// pushed for the type.
				if (state._g2061.Count > 0)
				{
					state._g2061.Pop();
				}
				PreprocessDirectiveStack.Pop();
			}
			else if (isInterfaceEnd)
			{
				if (state._g2061.Count > 0)
				{
					state._g2061.Pop();
				}
				PreprocessDirectiveStack.Pop();

				// Deferred interface events are written after the interface closes: internal at
				// top level (or at depth 1 in generic-type-parameter mode), private when nested in
				// a type.
				if (state._g2069.Count > 0)
				{
					foreach (String pendingEvent in state._g2069)
					{
						if (state._g2061.Count == 0 || (PreprocessDirectiveStack.useGenericTypeParametersInConversion && state._g2061.Count == 1))
						{
							output.Append(StringFunctions.NewLine + StringFunctions.GetLeadingWhitespace(line) + "internal " + pendingEvent);
						}
						else
						{
							output.Append(StringFunctions.NewLine + StringFunctions.GetLeadingWhitespace(line) + "private " + pendingEvent);
						}
					}

					state._g2069.Clear();
				}
			}
			else if (isMethodEnd)
			{
				state._g2086 = false;

				// HandlesConverter appends its output after each method end, based on the current
				// state.
				HandlesConverter.AppendFlags(output, state);

				// After an instance InitializeComponent in a named class, the insertion offset is
				// cleared so the next body line records a new one.
				if (!state.Copyright_LorriVik_g2060.isShared && state._g2102 != null && state._g2102._g1479.Length > 0 && StringFunctions.EqualsIgnoreCase(state.Copyright_LorriVik_g2060.name, "InitializeComponent"))
				{
					state._g2093 = -1;
				}

				// A fresh declaration makes later lines see no function, constructor or generic
				// member context.
				state.Copyright_LorriVik_g2060 = new MethodDeclaration();
			}
			else if (isEnumHeader)
			{
				// Header flags turn on only after the header line has been written, so the header
				// itself is not processed as a body line.
				state._g2079 = true;
			}
			else if (isClassHeader)
			{
				state._g2071 = true;
			}
			else if (isStructureHeader)
			{
				state._g2078 = true;
			}
			else if (isInterfaceHeader)
			{
				state._g2081 = true;
			}
		}

		// Final steps run only on full passes.
		if (!isPartialPass)
		{
			try
			{
				if (state.Copyright_LorriVik_g2095)
				{
					output.Append(StringFunctions.NewLine + "}");
				}

				// An insertion offset still set here means body code was seen without a class end,
				// so the collected members and initializers need a placeholder type.
				if (state._g2093 > -1)
				{
					LineRewriter._g1618(output, pendingMembers, state._g2093);

					if (GlobalVars.GetInstanceInitializers("").Count > 0)
					{
						// Instance initializers with no constructor produce a placeholder
						// constructor that calls the event-subscription method, along with a
						// status note.
						if (CodeDetailsPass.ConstructorCount == 0)
						{
							StatusList.AddAStatusMessage(output, ConversionNote.ConstructorButNoType);

							output.Append(StringFunctions.NewLine + SharedHelpers.Indent + "public " + SharedHelpers.ClassNamePlaceholder + "()");
							output.Append(StringFunctions.NewLine + SharedHelpers.Indent + "{");
							output.Append(StringFunctions.NewLine + SharedHelpers.Indent + SharedHelpers.Indent + HandlesConverter.SubscribeToEventsName + "();");
							output.Append(StringFunctions.NewLine + SharedHelpers.Indent + "}");
						}

						HandlesConverter.AppendEndClassMembers("", output, StringFunctions.GetLeadingWhitespace(line));
					}

					// Static initializers with no shared constructor produce a placeholder static
					// constructor holding the static handlers.
					if (GlobalVars.GetStaticInitializers("").Count > 0 && !CodeDetailsPass.HasSharedConstructor)
					{
						StatusList.AddAStatusMessage(output, ConversionNote.ConstructorButNoType);

						output.Append(StringFunctions.NewLine + SharedHelpers.Indent + "static " + SharedHelpers.ClassNamePlaceholder + "()");

						output.Append(StringFunctions.NewLine + SharedHelpers.Indent + "{");
						HandlesConverter.AppendStaticHandlers("", output, SharedHelpers.Indent + SharedHelpers.Indent);
						output.Append(StringFunctions.NewLine + SharedHelpers.Indent + "}");
					}
				}
			}
			catch
			{
				StatusList.FilterMessagesFlag = false;
			}
		}

		if (!isPartialPass)
		{
			// Full passes leave no open type blocks behind for the next call.
			state._g2061.Clear();
		}

		// The log entry records the elapsed ticks for the whole pass.
		ConversionLog.RecordStep(sourceName.Length > 0 ? sourceName : "snippet", Environment.TickCount - startTicks, "MP");

		return output.ToString();
	}
}
