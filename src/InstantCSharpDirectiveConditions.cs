/*
 * Tracks nested conditional-compilation blocks and builds, for the innermost one, the full boolean
 * condition under which its current branch applies, in the target language's syntax.
 * DirectivePushCondition is fed directive lines in order. An opening line pushes a condition
 * combined with the enclosing block's condition, else-if and else lines rewrite the top entry as
 * the negation of all earlier branches, and an end line pops. PeekDirectiveConditionFullCondition
 * reads the result, and DeepClone copies the whole stack.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal class InstantCSharpDirectiveConditions
{
	/// <summary>
	/// One open block: its opening condition, the else-if conditions seen so far, the enclosing
	/// block's full condition and the current branch's full condition.
	/// </summary>
	private class DirectiveCondition
	{
		internal String mosCondition = "";
		internal List<string> oSubConds = new List<string>();
		internal string msStartCond = "";
		internal string msFullCond = "";

		internal DirectiveCondition(String sCond, String sStartCond)
		{
			mosCondition = sCond;
			msStartCond = sStartCond;
			// A top-level block uses its condition as is; a nested one ANDs it with the enclosing
			// full condition. For example, enclosing A || B and condition TRACE give (A || B) &&
			// TRACE in C#.
			if (msStartCond.Length == 0)
			{
				msFullCond = mosCondition;
			}
			else
			{
				if (ConversionSettings.TargetLanguage == TargetLanguage.VisualBasic)
				{
					msFullCond = Grouped(msStartCond) + " AndAlso " + Grouped(mosCondition);
				}
				else
				{
					msFullCond = Grouped(msStartCond) + " && " + Grouped(mosCondition);
				}
			}
		}

		private static string Grouped(string sCond)
		{
			// Any condition containing a space is parenthesized to keep it grouped; a single
			// symbol such as DEBUG stays bare.
			return _formatFunctions.IndexOfChar(sCond, ' ') > -1 ? "(" + sCond + ")" : sCond;
		}

		internal DirectiveCondition DeepClone
		{
			get
			{
				DirectiveCondition oDirectiveCond = (DirectiveCondition) MemberwiseClone();
				// MemberwiseClone would share the sub-condition list, so a separate list is made;
				// the strings are immutable and need no copy.
				oDirectiveCond.oSubConds = CloneFunctions.DeepClone<string>(oSubConds, null);
				return oDirectiveCond;
			}
		}

		internal string sFullCond
		{
			get
			{
				return msFullCond;
			}
		}

		internal void addElseIf(String sNextCond)
		{
			String sAndAlso;
			if (ConversionSettings.TargetLanguage == TargetLanguage.VisualBasic)
			{
				sAndAlso = "AndAlso";
			}
			else
			{
				sAndAlso = "&&";
			}
			// The new branch is the negation of the opening condition and all earlier else-if
			// conditions, ANDed with the new condition and, when nested, with the enclosing
			// condition. In C#, #if A then #elif B gives ! A && B, and a further #elif C gives ! A
			// && ! B && C.
			if (msStartCond.Length == 0)
			{
				if (_formatFunctions.IndexOfChar(sNextCond, ' ') > -1)
				{
					msFullCond = mssNot + " " + sAndAlso + " (" + sNextCond + ")";
				}
				else
				{
					msFullCond = mssNot + " " + sAndAlso + " " + sNextCond;
				}
			}
			else
			{
				if (_formatFunctions.IndexOfChar(sNextCond, ' ') > -1)
				{
					msFullCond = Grouped(msStartCond) + " " + sAndAlso + " " + mssNot + " " + sAndAlso + " (" + sNextCond + ")";
				}
				else
				{
					msFullCond = Grouped(msStartCond) + " " + sAndAlso + " " + mssNot + " " + sAndAlso + " " + sNextCond;
				}
			}
			// Added after the condition is built, so mssNot leaves out the branch being opened but
			// includes it for any later branch.
			oSubConds.Add(sNextCond);
		}

		internal void addElse()
		{
			// An else branch negates every earlier branch: after #if A and #elif B it becomes ! A
			// && ! B, prefixed by the enclosing condition when nested.
			if (msStartCond.Length == 0)
			{
				msFullCond = mssNot;
			}
			else
			{
				if (ConversionSettings.TargetLanguage == TargetLanguage.VisualBasic)
				{
					msFullCond = Grouped(msStartCond) + " AndAlso " + mssNot;
				}
				else
				{
					msFullCond = Grouped(msStartCond) + " && " + mssNot;
				}
			}
		}

		private String mssNot
		{
			get
			{
				String sAndAlso;
				String sNot;
				if (ConversionSettings.TargetLanguage == TargetLanguage.VisualBasic)
				{
					sAndAlso = "AndAlso";
					sNot = "Not";
				}
				else
				{
					sAndAlso = "&&";
					sNot = "!";
				}
				String sNewCondition;
				// Negates the opening condition and then each else-if condition in order,
				// parenthesizing any with spaces. For example, A and B || C give ! A && ! (B ||
				// C); Visual Basic uses Not and AndAlso.
				if (_formatFunctions.IndexOfChar(mosCondition, ' ') > -1)
				{
					sNewCondition = sNot + " (" + mosCondition + ")";
				}
				else
				{
					sNewCondition = sNot + " " + mosCondition;
				}
				foreach (string oCond in oSubConds)
				{
					if (_formatFunctions.IndexOfChar(oCond, ' ') > -1)
					{
						sNewCondition += " " + sAndAlso + " " + sNot + " (" + oCond + ")";
					}
					else
					{
						sNewCondition += " " + sAndAlso + " " + sNot + " " + oCond;
					}
				}
				return sNewCondition;
			}
		}
	}

	private Stack<DirectiveCondition> oStack = new Stack<DirectiveCondition>();

	internal String PeekDirectiveConditionFullCondition
	{
		get
		{
			if (oStack.Count == 0)
			{
				return "";
			}
			return oStack.Peek().sFullCond;
		}
	}

	internal InstantCSharpDirectiveConditions DeepClone
	{
		get
		{
			InstantCSharpDirectiveConditions oClone = (InstantCSharpDirectiveConditions) MemberwiseClone();
			// Each stacked entry is cloned through its own DeepClone, so the copy shares no
			// sub-condition lists with this instance.
			oClone.oStack = CloneFunctions.DeepClone(oStack, (DirectiveCondition oDirectCnd) => {
				return oDirectCnd.DeepClone;
			} );
			return oClone;
		}
	}

	internal void DirectivePushCondition(String sChecked)
	{
		// The target language picks the spelling: #if, #elif, #else and #endif for C#, and #If,
		// #ElseIf, #Else and #End If for Visual Basic. Any other line leaves the stack unchanged.
		if (ConversionSettings.TargetLanguage != TargetLanguage.VisualBasic && _formatFunctions.startsWith(sChecked.TrimStart(), "#if ") || ConversionSettings.TargetLanguage == TargetLanguage.VisualBasic && _formatFunctions.startsWith(sChecked.TrimStart(), "#If "))
		{
			// #if and #If have the same length, so this cut works for both; Visual Basic's
			// trailing Then is removed next.
			String sAssumed = sChecked.TrimStart().Substring("#if ".Length).Trim();
			if (ConversionSettings.TargetLanguage == TargetLanguage.VisualBasic && _formatFunctions.endsWith(sAssumed, " Then"))
			{
				sAssumed = sAssumed.Substring(0, sAssumed.Length - " Then".Length);
			}
			String sStartCond;
			if (oStack.Count == 0)
			{
				sStartCond = "";
			}
			else
			{
				sStartCond = oStack.Peek().msFullCond;
			}
			oStack.Push(new DirectiveCondition(sAssumed, sStartCond));
		}
		else if (ConversionSettings.TargetLanguage != TargetLanguage.VisualBasic && _formatFunctions.startsWith(sChecked.TrimStart(), "#elif "))
		{
			String sNext = sChecked.TrimStart().Substring("#elif ".Length).Trim();
			// An else-if, else or end line with no open block is ignored.
			if (oStack.Count > 0)
			{
				oStack.Peek().addElseIf(sNext);
			}
		}
		else if (ConversionSettings.TargetLanguage == TargetLanguage.VisualBasic && _formatFunctions.startsWith(sChecked.TrimStart(), "#ElseIf "))
		{
			String sNext = sChecked.TrimStart().Substring("#ElseIf ".Length).Trim();
			if (_formatFunctions.endsWith(sNext, " Then"))
			{
				sNext = sNext.Substring(0, sNext.Length - " Then".Length);
			}
			if (oStack.Count > 0)
			{
				oStack.Peek().addElseIf(sNext);
			}
		}
		else if (ConversionSettings.TargetLanguage != TargetLanguage.VisualBasic && sChecked.Trim() == "#else" || ConversionSettings.TargetLanguage == TargetLanguage.VisualBasic && sChecked.Trim() == "#Else")
		{
			if (oStack.Count > 0)
			{
				oStack.Peek().addElse();
			}
		}
		else if (ConversionSettings.TargetLanguage != TargetLanguage.VisualBasic && sChecked.Trim() == "#endif" || ConversionSettings.TargetLanguage == TargetLanguage.VisualBasic && sChecked.Trim() == "#End If")
		{
			if (oStack.Count > 0)
			{
				oStack.Pop();
			}
		}
	}
}
