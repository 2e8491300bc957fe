/*
 * Rewrites single source lines into C# text, and appends generated code to a shared StringBuilder.
 * ProcessBraceLine runs a BraceLineAnalyzer on one line, then updates state in the ProcessLine
 * object and in static helpers (BlockCounter, ReturnCounter, BraceDepthFunctions). Through its ref
 * and out flags it rewrites the line, adds braces, returns and InitializeComponent calls, or tells
 * the caller to drop the line. The other helpers each do one job: retarget a ResourceManager
 * constructor argument, emit an entry point, build a property around an event-bound field, guard a
 * line with a null check, and turn ":=" into ":".
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Instant_CSharp
{
	internal static partial class CSharpProcessingFunctions
	{
		#region RemoveOrAddBraces
		/// <summary>
		/// Handles one line and reports back through flags; when bSkipLine is true, sLine is
		/// usually set to "ignore". The ref flags (try, select, try/catch just finished, local
		/// block kind, missing end brace) carry state from one call to the next, so callers must
		/// pass the same variables for consecutive lines.
		/// </summary>
		private static void ProcessBraceLine(ref string sLine, ProcessLine PL, out bool bBlockFound, out bool bSkipLine, StringBuilder sb, List<string> OriginalWork, int i, ref int iLines, out bool bMethod, out bool bClass, out bool bStructure, out bool bInterface, ref bool bTryBlockJustFinished, ref bool bSelectCaseJustFinished, ref bool bTryCatchJustFinished, ref StatementSyntax eLocalBlock, ref bool bFunctionMissingEndBrace)
		{
			// The out flags are cleared first so that every early return leaves them defined;
			// Analyze sets bBlockFound.
			bSkipLine = false;
			bMethod = false;
			bClass = false;
			bStructure = false;
			bInterface = false;
			bool bCancelBlock = false;
			CSharpProcessingFunctions.BraceLineAnalyzer analyzer = new CSharpProcessingFunctions.BraceLineAnalyzer();

			// Analyze may rewrite sLine and update the brace, paren and bracket depths and the
			// pending text held in PL; its flags drive all the handling below.
			analyzer.Analyze(ref sLine, PL.bInsideMethod, out bBlockFound, ref bTryBlockJustFinished
				, ref bSelectCaseJustFinished, ref bTryCatchJustFinished, ref PL.ccMethod.iBraceDepth, PL.colCodeBlocks
				, ref PL.iParenDepth, ref PL.iBracketDepth, ref PL.sPendingText);
			// A return inside a nested method whose enclosing method is an iterator becomes "yield
			// break" at the same indentation; returning here also skips the using-static rewriting
			// at the end.
			if (analyzer.bReturn &&
				PL.colOuterMethods.Count > 0 &&
				PL.colOuterMethods.Peek().bIsIterator)
			{
				sLine = StringFunctions.LeadingWhiteSpace(sLine) + "yield break";
				return;
			}
			if (bBlockFound)
			{
				bClass = analyzer.bClass;
				bStructure = analyzer.bStructure;
				bMethod = analyzer.bMethod;
				bInterface = analyzer.bInterface;
				// Entering a lambda or anonymous method body counts as being inside a method, so
				// block counting restarts; brace depth is only raised when the body is kept.
				if (analyzer.bAnonymousMethodStart || analyzer.bLambdaStart)
				{
					PL.bInsideMethod = true;
					BlockCounter.Reset();
					if (!PL.ccMethod.bRemoveBody)
					{
						BraceDepthFunctions.Increase(OriginalWork, i, ref iLines, StringFunctions.LeftUntilStringIsMatched(OriginalWork, i + 1), PL.ccMethod.sMethodName);
					}
				}
				else if (bMethod)
				{
					BraceDepthFunctions.Decrease();
				}
				else if (analyzer.bAnonymousMethodEnd || analyzer.bLambdaEnd)
				{
					BraceDepthFunctions.Decrease();
				}
				// This second chain acts on only the first matching flag, so the order decides
				// precedence; for example, a line flagged both as an if start and a method is
				// handled only as an if.
				if (analyzer.bIfStart)
				{
					BlockCounter.Increment();
					if (PL.bTrackReturns)
					{
						ReturnCounter.MarkBlock();
					}
				}
				else if (analyzer.bElseIfStart)
				{
					// The else-if branch and the lock branch both call Increment and then
					// Decrement on BlockCounter.
					BlockCounter.Increment();
					BlockCounter.Decrement();
					if (PL.bTrackReturns)
					{
						ReturnCounter.MarkElseBlock(true);
					}
				}
				else if (analyzer.bCatchStart)
				{
					BlockCounter.Increment();
					if (PL.bTrackReturns)
					{
						ReturnCounter.MarkBlock();
					}
					eLocalBlock = StatementSyntax.TryBlock;
				}
				else if (analyzer.bWhileStart)
				{
					BlockCounter.Increment();
					eLocalBlock = StatementSyntax.WhileBlock;
				}
				else if (bMethod)
				{
					// A method line resets bracket tracking and the paren and bracket depths so
					// that unbalanced text from the previous member cannot leak into this one, and
					// flushes pending declarations first.
					BracketTracker.Reset();
					PL.iParenDepth = 0;
					PL.iBracketDepth = 0;
					StatementFunctions.FlushPendingDeclarations();

					// A skipped method drops the line and clears both skip flags and the
					// inside-method flag, so only one method is skipped per request.
					if (PL.bSkipMethod || PL.bSkipNextMethod)
					{
						sLine = "ignore";
						PL.bSkipMethod = PL.bSkipNextMethod = PL.bInsideMethod = false;
						bSkipLine = true;
						return;
					}

					// The brace is added only once per method: any trailing comment goes onto the
					// signature line first, then "{" on a new line indented like line i-1, then
					// the text queued for after the brace and an optional region.
					if (PL.ccMethod.bAddOpeningBrace)
					{
						PL.ccMethod.bAddOpeningBrace = false;
						if (PL.sTrailingComment.Length > 0)
						{
							sb.Append(" //" + PL.sTrailingComment);
							PL.sTrailingComment = "";
						}
						sb.Append(StringFunctions.NewLine +
						StringFunctions.LeadingWhiteSpaceOfLine(OriginalWork, i - 1) +
						"{");
						sb.Append(PL.sAfterBrace);
						PL.sAfterBrace = "";
						if (!PL.ccMethod.bRegionHandled &&
							ConversionState.bHasRegions)
						{
							AddRegion(sb, PL.ccMethod.sRegionName);
						}
					}
					// The presence check scans the whole output built so far, so any earlier
					// occurrence of the word InitializeComponent prevents the call being inserted.
					if (Options.bRemoveInitializeComponent &&
						PL.colClassStack.Count > 0 &&
						PL.ccMethod.bIsConstructor &&
						Options.IsInitializeComponentMethod(PL.colClassStack.Peek().sName) &&
						StringCompare.IndexOfWord(sb.ToString(), "InitializeComponent") == -1)
					{
						// The inserted call is indented one tab deeper than the current line, then
						// normalized.
						string sTemp = StringFunctions.NormalizeIndent(StringFunctions.LeadingWhiteSpace(sLine) + "\t");
						sb.Append(StringFunctions.NewLine + sTemp + "InitializeComponent();");
					}
					DeclarationFunctions.ProcessLocalDeclarations(PL);
					// When the body is removed, the doc text is still collected; unless the method
					// is kept, its state is replaced with a fresh MethodState and the line is
					// dropped.
					if (PL.ccMethod.bRemoveBody)
					{
						PL.ccMethod.PopulateXmlDoc(sLine, OriginalWork, ref iLines, false);
						PL.bInsideMethod = false;
						if (!PL.ccMethod.bKeepMethod)
						{
							PL.ccMethod = new MethodState();
							sLine = "ignore";
							bSkipLine = true;
							return;
						}
					}
				}
				else if (bClass)
				{
					PL.bAfterClassDeclaration = false;
					eLocalBlock = StatementSyntax.ClassBlock;
				}
				else if (bStructure)
				{
					eLocalBlock = StatementSyntax.StructureBlock;
				}
				else if (analyzer.bPropertyEnd)
				{
					// Leaving a property resets both the in-property flag and the accessor being
					// tracked.
					PL.bInProperty = false;
					PL.ePropertyBlock = PropertyBlockName.None;
				}
				else if (analyzer.bWhileTrue)
				{
					// An empty result from FixWhileTrue drops the line.
					string sTemp = StatementFunctions.FixWhileTrue();
					if (sTemp.Length == 0)
					{
						bSkipLine = true;
						return;
					}
				}
				else if (analyzer.bExitSelect)
				{
					// Inside a select block an exit is redundant when the next statement starts
					// another case or ends the select; for example, an exit followed by a Case
					// line is dropped. Otherwise a problem is logged and the line is left
					// unchanged.
					if (PL.colBlockStack.Count > 0 &&
						PL.colBlockStack.Peek().bIsSelect)
					{
						int iNext = LineFunctions.NextStatementLine(OriginalWork, i + 1);
						if (iNext > -1)
						{
							if (StringFunctions.StartsWithKeyword(OriginalWork[iNext].TrimStart(), Keywords.Case) ||
								StringFunctions.StartsWithKeyword(OriginalWork[iNext].TrimStart(), Keywords.CaseElse) ||
								StringFunctions.StartsWithKeyword(OriginalWork[iNext].TrimStart(), Keywords.EndSelect))
							{
								bSkipLine = true;
								return;
							}
						}
						ConversionLog.AddProblem(Problem.ExitSelectMustBeManuallyConverted);
						return;
					}
					// Outside a select block, ReplaceExitInBlock gets the first try; if it reports
					// false, the first exit keyword becomes break.
					if (!BlockFunctions.ReplaceExitInBlock(ref sLine, ref PL.iParenDepth, PL.colCodeBlocks, StatementSyntax.SelectBlock, Keywords.ExitSelect))
					{
						StringFunctions.ReplaceFirst(ref sLine, Keywords.ExitSelect, Keywords.Break, false);
					}
				}
				else if (analyzer.bAnonymousMethodStart)
				{
					// The anonymous method's indentation is recorded. A pending statement is
					// inserted into OriginalWork right after iLines; iLines is incremented first,
					// so the insert lands on the following line and shifts later indices.
					PL.ccMethod.bInAnonymousMethod = true;
					PL.ccMethod.iAnonymousIndent = StringFunctions.LeadingWhiteSpace(sLine).Length;

					if (PL.sPendingStatement.Length > 0)
					{
						iLines++;
						OriginalWork.Insert(iLines, IndentSettings.IndentString + PL.sPendingStatement);
					}
					int iPosWithWhitespace;
					// Return tracking starts only when IsInsideLambda reports that this anonymous
					// method is not inside a lambda.
					if (!LambdaFunctions.IsInsideLambda(OriginalWork, Keywords.Function, DeclarationScope.Local, i, false, true, out iPosWithWhitespace, ""))
					{
						PL.bTrackReturns = true;
						ReturnCounter.Start();
					}
				}
				else if (analyzer.bLambdaStart)
				{
					// A lambda start records its indentation and the return type taken from the
					// current type, then registers the lambda with ConversionState.
					PL.ccMethod.bInLambda = true;
					PL.ccMethod.iLambdaIndent = StringFunctions.LeadingWhiteSpace(sLine).Length;
					PL.ccMethod.sLambdaReturnType = TypeHelper.GetReturnType(ConversionLog.sCurrentType);
					ConversionState.AddLambda(Keywords.Value, PL.ccFile.sName, false, "", PL.ccMethod.sReturnType, PL.ccMethod.sParameterList, PL.ccMethod.sGenericParameters, false, false, false, false, false, false, false, false, false, false);
				}
				else if (analyzer.bLambdaEnd)
				{
					PL.ccMethod.bInLambda = false;
				}
				else if (bInterface)
				{
					// An interface nested in a structure still reports bInterface, but bBlockFound
					// is cleared at the very end so the caller does not open a block for it.
					eLocalBlock = StatementSyntax.InterfaceBlock;
					if (PL.bInStructure)
					{
						bCancelBlock = true;
					}
				}
				else if (analyzer.bBlockEnd)
				{
					// A block end is recorded as a select block. The top of the block stack
					// decides the flags: blocks that are not try/catch are counted, plain blocks
					// set bFunctionMissingEndBrace, and try/catch sets bTryCatchJustFinished. The
					// entry is popped only when the stack is not empty.
					eLocalBlock = StatementSyntax.SelectBlock;
					if (PL.colBlockStack.Count > 0)
					{
						if (!PL.colBlockStack.Peek().bIsTryCatch)
						{
							BlockCounter.Increment();
							if (PL.bTrackReturns)
							{
								ReturnCounter.MarkBlock();
							}
						}
						if (!PL.colBlockStack.Peek().bIsSelect)
						{
							if (!PL.colBlockStack.Peek().bIsTryCatch)
							{
								bFunctionMissingEndBrace = true;
							}
							if (PL.colBlockStack.Peek().bIsTryCatch)
							{
								bTryCatchJustFinished = true;
							}
						}
						PL.colBlockStack.Pop();
					}
				}
				else if (analyzer.bUsingStart)
				{
					BlockCounter.Increment();
					eLocalBlock = StatementSyntax.UsingBlock;
				}
				else if (analyzer.bTryStart)
				{
					// A try start marks the line as inside a method, lowers the block and return
					// counters, and pushes a try entry onto colCodeBlocks.
					PL.bInsideMethod = true;
					BlockCounter.Decrement();
					if (PL.bTrackReturns)
					{
						ReturnCounter.Decrement(false);
					}
					PL.colCodeBlocks.Add(new SelectCaseInfo(StatementSyntax.TryBlock));
				}
				else if (analyzer.bLockStart)
				{
					BlockCounter.Increment();
					BlockCounter.Decrement();
				}
				// Return fixing applies only to methods that return a value, or while inside an
				// anonymous method.
				if (PL.ccMethod.bReturnsValue ||
					PL.ccMethod.bInAnonymousMethod)
				{
					if (analyzer.bMethodEnd)
					{
						// At method end a stored return value is emitted as "return value;" at the
						// indentation of line i-1, unless the previous statement already starts
						// with return.
						if (PL.sReturnValue.Length > 0)
						{
							int iPos = LineFunctions.PreviousStatementLine(OriginalWork, i - 1);
							if (!StringFunctions.StartsWithKeyword(OriginalWork[iPos].Trim(), Keywords.Return, false, false))
							{
								sb.Append(StringFunctions.NewLine + StringFunctions.LeadingWhiteSpaceOfLine(OriginalWork, i - 1) + Keywords.Return + " " + PL.sReturnValue + ";");
								if (PL.bTrackReturns)
									ReturnCounter.bPending = false;
							}
						}
						// If a return is still pending, a default return and a logged problem are
						// inserted, except for async methods whose return type is exactly "Task"
						// or "System.Threading.Tasks.Task". For example, an async Task method gets
						// nothing, while a non-async method gets "return" plus
						// sDefaultReturnValue.
						if (PL.bTrackReturns && ReturnCounter.bPending)
						{
							if (!PL.ccMethod.bIsAsync ||
								!(PL.ccMethod.sReturnType == "Task" || PL.ccMethod.sReturnType == "System.Threading.Tasks.Task"))
							{
								ConversionLog.InsertProblem(sb, Problem.InsertedReturnStatement);
								string sTemp = StringFunctions.LeadingWhiteSpaceOfLine(OriginalWork, i - 1);
								sb.Append(StringFunctions.NewLine + sTemp + Keywords.Return + " " + PL.ccMethod.sDefaultReturnValue + ";");
								PL.bTrackReturns = false;
								ReturnCounter.bPending = false;
							}
						}
						PL.sReturnValue = "";
						analyzer.bMethodEnd = false;
					}
					else if (analyzer.bReturn && PL.colOuterMethods.Count == 0)
					{
						if (PL.ccMethod.bIsIterator)
						{
							sLine = StringFunctions.LeadingWhiteSpace(sLine) + "yield break";
						}
						else if (PL.sReturnValue.Length > 0)
						{
							int iPos = LineFunctions.PreviousStatementLine(OriginalWork, i - 1);
							if (!StringFunctions.StartsWithKeyword(OriginalWork[iPos].Trim(), Keywords.Return, false, false))
							{
								StringFunctions.ReplaceFirst(ref sLine, Keywords.Return, Keywords.Return + " " + PL.sReturnValue, false);
							}
						}
						else
						{
							if (PL.ccMethod.bInLambda)
							{
								StringFunctions.ReplaceFirst(ref sLine, Keywords.Return, Keywords.Return, false);
							}
							else
							{
								StringFunctions.ReplaceFirst(ref sLine, Keywords.Return, Keywords.Return + " " + PL.ccMethod.sDefaultReturnValue, false);
							}
							if (PL.bTrackReturns)
								ReturnCounter.bPending = false;
						}
					}
				}
				// The anonymous-method flag is cleared only after the return handling above, so
				// the closing line still gets its return fixed.
				if (analyzer.bAnonymousMethodEnd)
				{
					PL.ccMethod.bInAnonymousMethod = false;
				}

				// When the method body is being removed, lambda and anonymous-method boundaries
				// are dropped as well, and the select flag is cleared.
				if (PL.ccMethod.bRemoveBody)
				{
					if (analyzer.bAnonymousMethodEnd || analyzer.bLambdaEnd || analyzer.bAnonymousMethodStart || analyzer.bLambdaStart)
					{
						bSelectCaseJustFinished = false;
						sLine = "ignore";
						bSkipLine = true;
						return;
					}
				}
			}
			// Every line that reaches this point, block or not, gets the innermost using-static
			// rewrite and is indented by IndentSize times the number of active using statics.
			if (PL.colUsingStatics.Count > 0)
			{
				DeclarationFunctions.ApplyUsingStatic(ref sLine, PL.colUsingStatics.Peek());
				StringFunctions.Indent(ref sLine, Formatting.IndentSize * PL.colUsingStatics.Count);
			}
			if (bBlockFound)
			{
				if (bCancelBlock)
				{
					bBlockFound = false;
				}
			}
		}
		#endregion
		#region FixMain
		/// <summary>
		/// Retargets the first string argument of a ResourceManager constructor to the given
		/// namespace. It acts only when there are at least two arguments and the first starts with
		/// a quote. Example with namespace "App": "Old.Name.Resources", typeof(X).Assembly becomes
		/// "App.Resources", typeof(X).Assembly, and a namespace ending in My.Resources becomes
		/// ...Properties.
		/// </summary>
		static void FixResourceManager(ref string sLine, string sNamespace)
		{
			// Lines without any '(' cannot hold a constructor call, so they return at once.
			if (sLine.IndexOf('(') == -1)
				return;
			if (StringCompare.IndexOfWord(sLine, "ResourceManager") > -1)
			{
				int iPos = StringFunctions.IndexOfOutsideStrings(sLine, "new ResourceManager", 0);
				if (iPos == -1)
					iPos = StringFunctions.IndexOfOutsideStrings(sLine, "new System.Resources.ResourceManager", 0);
				if (iPos > -1)
				{
					int iParen = sLine.IndexOf('(', iPos);
					if (iParen > -1)
					{
						string innerParen = BracketFunctions.InnerText(sLine, iParen, BracketType.Round);
						string[] saArgs = StringFunctions.SplitOutsideBrackets(innerParen, ',', false);
						if (saArgs.Length > 1)
						{
							string item = saArgs[0].Trim();
							if (item.Substring(0,1) == "\"")
							{
								if (StringCompare.EndsWith(sNamespace, "My.Resources"))
									sNamespace = sNamespace.Substring(0, sNamespace.Length - "My.Resources".Length) + "Properties";
								string sTemp;
								// Only the text after the last dot is kept, closing quote
								// included; without a dot only the opening quote is stripped, so
								// "Res" becomes "App.Res", and an empty namespace adds no prefix.
								int in1MResources = item.LastIndexOf('.');
								if (in1MResources > -1)
								{
									sTemp = "\"" + (sNamespace.Length > 0 ? sNamespace + "." : "") + item.Substring(in1MResources + 1);
								}
								else
									sTemp = "\"" + (sNamespace.Length > 0 ? sNamespace + "." : "") + item.Substring(1);
								// The remaining arguments are appended trimmed, each separated by
								// ", ".
								for (int i = 1; i < saArgs.Length; i++)
								{
									sTemp += ", " + saArgs[i].Trim();
								}
								int iParenClose = BracketFunctions.ClosingPosition(sLine, iParen, BracketType.Round);
								// Only the text between the parentheses is replaced; the
								// parentheses themselves stay.
								StringFunctions.ReplaceAt(ref sLine, iParen + 1, iParenClose - iParen - 1, sTemp);
							}
						}
					}
				}
			}
		}
		#endregion //FixMain
		#region ImplementIMyApplication
		/// <summary>
		/// Appends an entry point indented one level deeper than sIndent. With
		/// ApplicationBaseInfo.bUse it adds a static MyApp field, a get-only Application property,
		/// and a Main(string[] args) that creates and runs the class. Otherwise Main() calls
		/// Application.Run on a new instance, optionally preceded by
		/// SetCompatibleTextRenderingDefault(false).
		/// </summary>
		static void AddMainMethod(StringBuilder sb, string sIndent)
		{
			sIndent += IndentSettings.IndentString;
			string sTop, sBottom;
			if (ApplicationBaseInfo.bUse)
			{
				sTop =
					  StringFunctions.NewLine + StringFunctions.NewLine + sIndent + "private static " + ApplicationBaseInfo.sClass + " MyApp;" +
				StringFunctions.NewLine + sIndent + "internal static " + ApplicationBaseInfo.sClass + " Application" +
				StringFunctions.NewLine + sIndent + "{" +
				StringFunctions.NewLine + sIndent + IndentSettings.IndentString + "get" +
				StringFunctions.NewLine + sIndent + IndentSettings.IndentString + "{" +
				StringFunctions.NewLine + sIndent + IndentSettings.IndentString + IndentSettings.IndentString + "return MyApp;" +
				StringFunctions.NewLine + sIndent + IndentSettings.IndentString + "}" +
				StringFunctions.NewLine + sIndent + "}" +
				StringFunctions.NewLine;
				sb.Append(sTop);
				sBottom = StringFunctions.NewLine + sIndent + "[STAThread]" +
				StringFunctions.NewLine + sIndent + "static void Main(string[] args)" +
				StringFunctions.NewLine + sIndent + "{"
				+ StringFunctions.NewLine + sIndent + IndentSettings.IndentString + "System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);" +
				StringFunctions.NewLine + sIndent + IndentSettings.IndentString + "MyApp = new " + ApplicationBaseInfo.sClass + "();" +
				StringFunctions.NewLine + sIndent + IndentSettings.IndentString + "MyApp.Run(args);" +
				StringFunctions.NewLine + sIndent + "}" +
				StringFunctions.NewLine;
				sb.Append(sBottom);
			}
			else
			{
				sTop = StringFunctions.NewLine + StringFunctions.NewLine + sIndent + @"[STAThread]" + StringFunctions.NewLine + sIndent + "static void Main()" + StringFunctions.NewLine + sIndent + "{" +
					   (BaseOptions.bOmitCompatibleTextRendering ? "" : StringFunctions.NewLine + sIndent + IndentSettings.IndentString + "Application.SetCompatibleTextRenderingDefault(false);");
				sb.Append(sTop);
				sBottom = StringFunctions.NewLine + sIndent + IndentSettings.IndentString + "Application.Run(new " + ApplicationBaseInfo.sClass + "());" +
				StringFunctions.NewLine + sIndent + "}" +
				StringFunctions.NewLine;
				sb.Append(sBottom);
			}
		}
		/// <summary>
		/// When handlers are recorded for sName, it emits an AccessedThroughProperty attribute, a
		/// private backing field "_" + sName built from the rewritten line, and a property of the
		/// original name. The property's synchronized setter detaches every handler from the old
		/// value, assigns value, and attaches them to the new one. bAdded is true only in that
		/// case. Example: name btn with Click handled by btn_Click gives "if (_btn != null)
		/// _btn.Click -= btn_Click;".
		/// </summary>
		static void AddWithEventsProperty(ref string sLine, string sName, StringBuilder sb, string sAccess, out bool bAdded)
		{
			bAdded = false;
			List<AccessedThroughPropertyData> colAT;
			ConversionState.FindAccessedThroughProperties(sName, out colAT);
			#region Implement
			if (colAT != null && colAT.Count > 0)
			{
				string sOriginal = sLine;
				string sBlanks = StringFunctions.LeadingWhiteSpace(sLine);
				sb.Append(StringFunctions.NewLine + sBlanks + "[System.Runtime.CompilerServices.AccessedThroughProperty(nameof(" + sName + "))]");

				// Unless the access is already private, the modifier keywords are replaced with
				// Private; the combined Shared ReadOnly pair is replaced before the single words.
				if (sAccess != StringFunctions.ConvertKeyword(Keywords.Private))
				{
					StringFunctions.ReplaceWord(ref sLine, Keywords.WithEvents, Keywords.Private, false, false, true);
					StringFunctions.ReplaceWord(ref sLine, Keywords.Shared + " " + Keywords.ReadOnly, Keywords.Private, false, false, true);
					StringFunctions.ReplaceWord(ref sLine, Keywords.Shared, Keywords.Private, false, false, true);
					StringFunctions.ReplaceWord(ref sLine, Keywords.ReadOnly, Keywords.Private, false, false, true);
				}
				string sBackingField = "_" + sName;
				StringFunctions.ReplaceWord(ref sLine, sName, sBackingField, false, false, true);
				StringFunctions.ReplaceWord(ref sLine, Keywords.Dim + " ", "", false, false, true);
				sb.Append(StringFunctions.NewLine +
					sLine +
					";");
				string sFinal;
				// The property header comes from the original line, so it keeps the original
				// access. Text from '=' on is cut, leaving the initializer only on the field;
				// without '=' only trailing semicolons are trimmed.
				int iPos = sOriginal.IndexOf('=');
				if (iPos > -1)
				{
					sFinal = sOriginal.Substring(0, iPos).TrimEnd();
				}
				else
					sFinal = sOriginal.TrimEnd(';');

				sb.Append(StringFunctions.NewLine + sFinal);
				sb.Append(StringFunctions.NewLine + sBlanks + "{");
				sb.Append(StringFunctions.NewLine + sBlanks + IndentSettings.IndentString + "[System.Diagnostics.DebuggerNonUserCode]");
				sb.Append(StringFunctions.NewLine + sBlanks + IndentSettings.IndentString + Keywords.Get);
				sb.Append(StringFunctions.NewLine + sBlanks + IndentSettings.IndentString + "{");
				sb.Append(StringFunctions.NewLine + sBlanks + IndentSettings.IndentString + IndentSettings.IndentString +
					Keywords.Return + " " + sBackingField + ";");
				sb.Append(StringFunctions.NewLine + sBlanks + IndentSettings.IndentString + "}");
				sb.Append(StringFunctions.NewLine + sBlanks + IndentSettings.IndentString +
					"[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode]");
				sb.Append(StringFunctions.NewLine + sBlanks + IndentSettings.IndentString +
					Keywords.Set);
				sb.Append(StringFunctions.NewLine + sBlanks + IndentSettings.IndentString +
					"{");

				sb.Append(StringFunctions.NewLine + sBlanks + IndentSettings.IndentString + IndentSettings.IndentString +
					Keywords.If + " (" + sBackingField + " != " + Keywords.Null + ")");
				// Braces around the handler statements are written when there is more than one
				// handler or when braces are always required; the same test is repeated for each
				// of the four brace lines.
				if (colAT.Count > 1 || BraceOptions.bAlwaysUseBraces)
				{
					sb.Append(
						StringFunctions.NewLine + sBlanks + IndentSettings.IndentString + IndentSettings.IndentString +
						"{");
				}
				foreach(AccessedThroughPropertyData at in colAT)
				{
					sb.Append(
						StringFunctions.NewLine + sBlanks + IndentSettings.IndentString + IndentSettings.IndentString + IndentSettings.IndentString +
						sBackingField + "." + at.Name + " -= " + at.Method + ";");
				}
				if (colAT.Count > 1 || BraceOptions.bAlwaysUseBraces)
				{
					sb.Append(
						StringFunctions.NewLine + sBlanks + IndentSettings.IndentString + IndentSettings.IndentString +
						"}");
				}
				sb.Append(StringFunctions.NewLine);
				sb.Append(StringFunctions.NewLine + sBlanks + IndentSettings.IndentString + IndentSettings.IndentString +
					sBackingField + " = " + Keywords.Value + ";");
				sb.Append(StringFunctions.NewLine);
				sb.Append(StringFunctions.NewLine + sBlanks + IndentSettings.IndentString + IndentSettings.IndentString +
					Keywords.If + " (" + Keywords.Value + " != " + Keywords.Null + ")");
				if (colAT.Count > 1 || BraceOptions.bAlwaysUseBraces)
				{
					sb.Append(
						StringFunctions.NewLine + sBlanks + IndentSettings.IndentString + IndentSettings.IndentString +
						"{");
				}
				foreach(AccessedThroughPropertyData at in colAT)
				{
					sb.Append(
						StringFunctions.NewLine + sBlanks + IndentSettings.IndentString + IndentSettings.IndentString + IndentSettings.IndentString +
						sBackingField + "." + at.Name + " += " + at.Method + ";");
				}
				if (colAT.Count > 1 || BraceOptions.bAlwaysUseBraces)
				{
					sb.Append(
						StringFunctions.NewLine + sBlanks + IndentSettings.IndentString + IndentSettings.IndentString +
						"}");
				}
				sb.Append(StringFunctions.NewLine + sBlanks + IndentSettings.IndentString + "}");
				sb.Append(StringFunctions.NewLine + sBlanks + "}");

				bAdded = true;
			}

			#endregion //Implement
		}
		#endregion //ImplementIMyApplication
		#region FixAssignInCaseExpression
		/// <summary>
		/// The variable is the trimmed line without its comment. A custom event is renamed to
		/// name_Changed instead of being guarded. Otherwise, unless line i-1, with whitespace
		/// removed, already ends with "x!=" NullKeyword ")" or "x)!=" NullKeyword ")", an if guard
		/// is appended and the line is indented one level. At i == 0 the guard is always added.
		/// </summary>
		private static void AddNullCheck(ref string sLine, StringBuilder sb,
				List<string> OriginalWork, int i)
		{
			string sVar = CommentFunctions.RemoveComment(sLine.Trim());
			if (EventFunctions.IsCustomEvent(sVar))
			{
				StringFunctions.ReplaceWord(ref sLine, sVar, sVar + "_" + Keywords.Changed, false);
				return;
			}

			string sTemp = sVar + "!=" + Keywords.NullKeyword + ")";
			string sTemp2 = sVar + ")!=" + Keywords.NullKeyword + ")";
			if (i == 0 || (!StringCompare.EndsWith(StringCompare.RemoveWhiteSpace(OriginalWork[i - 1]), sTemp) &&
							  !StringCompare.EndsWith(StringCompare.RemoveWhiteSpace(OriginalWork[i - 1]), sTemp2)))
			{
				string sTemp3 = StringFunctions.LeadingWhiteSpace(sLine);
				// The guard's indentation has each IndentString turned into a tab.
				sTemp3 = sTemp3.Replace(IndentSettings.IndentString, "\t");
				sb.
						Append(
							StringFunctions.NewLine + sTemp3 + "if" + " (" + sVar + " != " + Keywords.NullKeyword + ")");
				sLine = IndentSettings.IndentString + sLine;
			}
		}
		#endregion //FixAssignInCaseExpression
		#region FixCollectionInitializers
		/// <summary>
		/// Removes the '=' from each ":=" found outside strings, so f(a:=1, b:=2) becomes f(a:1,
		/// b:2); the search resumes just past the removed character.
		/// </summary>
		private static void FixNamedArguments(ref string sLine)
		{
			int
				iPos = -1;
			while ((iPos = StringFunctions.IndexOfOutsideStrings(sLine,
				":=", iPos + 1)) > -1)
			{
				sLine = sLine.Remove(iPos + 1, 1);
			}
		}
		#endregion //FixCollectionInitializers

		#region Classes
		/// <summary>
		/// Describes one text replacement: the pattern, whether a space is expected before and
		/// after it, the replacement, and a result string that starts empty.
		/// </summary>
		private class ReplacementInfo
		{
			public bool bSpaceBefore, bSpaceAfter;
			public string sPattern = "",
			sReplacement = "", sResult = "";
			public ReplacementInfo(string sPatternArg, bool bSpaceBeforeArg, bool bSpaceAfterArg, string sReplacementArg)
			{
				sPattern = sPatternArg;
				bSpaceBefore = bSpaceBeforeArg;
				bSpaceAfter = bSpaceAfterArg;
				sReplacement = sReplacementArg;
			}
		}
		/// <summary>
		/// Holds one line of text together with an active flag that starts out true.
		/// </summary>
		private class PendingLine
		{
			public string sLine;
			public bool bActive;
			public PendingLine(string sLineArg)
			{
				sLine = sLineArg;
				bActive = true;
			}
		}
		#endregion //Classes
	}
}
