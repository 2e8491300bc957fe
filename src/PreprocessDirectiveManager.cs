/*
 * Works out, one line at a time, the full preprocessor condition under which the current code is
 * compiled, written in the output language's syntax. Each directive line goes to ProcessDirective
 * in source order. An opening directive pushes a ConditionFrame whose outer condition is the
 * enclosing frame's combined condition. Else-if and else directives rewrite the top frame's
 * combined condition, and the closing directive pops the frame. CurrentCondition reads the top
 * frame, and Clone copies the whole stack so the copy can go on processing directives apart from
 * the original.
 */
using System;
using System.Collections.Generic;

// Tracks the combined condition of the nested conditional directives enclosing the current line.
class PreprocessDirectiveManager
{
    private class ConditionFrame
    {
        /// <summary>
        /// The opening directive's own condition, kept so that every later branch of the block can
        /// negate it.
        /// </summary>
        internal string m_condition = "";
        /// <summary>
        /// Conditions of the else-if branches seen so far; each later branch negates all of them.
        /// </summary>
        internal List<string> m_elseIfConditions = new List<string>();
        internal string m_outerCondition = "";
        /// <summary>
        /// Condition that holds inside the branch being read now, which is what CurrentCondition
        /// returns.
        /// </summary>
        internal string m_combinedCondition = "";

        /// <summary>
        /// The combined condition is this condition ANDed after the outer one, written with the
        /// operator of the output language. Either side that contains a space is put in
        /// parentheses, so an "or" in it keeps its meaning.
        /// </summary>
        internal ConditionFrame(string condition, string outerCondition)
        {
            m_condition = condition;
            m_outerCondition = outerCondition;
            if (m_outerCondition.Length == 0)
                m_combinedCondition = m_condition;
            else if (App.TargetLanguageDescription == CodeLanguage.VBCode)
                m_combinedCondition = Grouped(m_outerCondition) + " AndAlso " + Grouped(m_condition);
            else
                m_combinedCondition = Grouped(m_outerCondition) + " && " + Grouped(m_condition);
        }

        /// <summary>
        /// A single symbol such as DEBUG stays bare, while "A || B" becomes "(A || B)".
        /// </summary>
        private static string Grouped(string condition)
        {
            return condition.IndexOf(' ') > -1 ? "(" + condition + ")" : condition;
        }

        internal ConditionFrame Clone
        {
            get
            {
                // MemberwiseClone leaves both frames pointing at one else-if list, so the copy's
                // list is reassigned from CollectionExtensions.Copy before the copy is returned.
                // The string fields are immutable and can stay shared.
                ConditionFrame copy = (ConditionFrame)MemberwiseClone();
                copy.m_elseIfConditions = CollectionExtensions.Copy<string>(m_elseIfConditions, null);
                return copy;
            }
        }

        internal string CombinedCondition
        {
            get
            {
                return m_combinedCondition;
            }
        }

        /// <summary>
        /// In C# with no outer condition, #if A followed by #elif B gives "! A &amp;&amp; B", and a
        /// further #elif C || D gives "! A &amp;&amp; ! B &amp;&amp; (C || D)".
        /// </summary>
        internal void AddElseIf(string condition)
        {
            string andOperator = App.TargetLanguageDescription == CodeLanguage.VBCode ? "AndAlso" : "&&";
            string conditionText = condition.IndexOf(' ') > -1 ? "(" + condition + ")" : condition;

            if (m_outerCondition.Length == 0)
                m_combinedCondition = NegatedConditions + " " + andOperator + " " + conditionText;
            else
                m_combinedCondition = Grouped(m_outerCondition) + " " + andOperator + " " + NegatedConditions + " " + andOperator + " " + conditionText;

            // The condition is added only after the combined text is built, so the branch does not
            // negate its own condition.
            m_elseIfConditions.Add(condition);
        }

        /// <summary>
        /// The else branch holds when no earlier branch did: after #if A and #elif B it becomes "!
        /// A &amp;&amp; ! B", with the grouped outer condition in front when there is one.
        /// </summary>
        internal void SwitchToElse()
        {
            if (m_outerCondition.Length == 0)
                m_combinedCondition = NegatedConditions;
            else if (App.TargetLanguageDescription == CodeLanguage.VBCode)
                m_combinedCondition = Grouped(m_outerCondition) + " AndAlso " + NegatedConditions;
            else
                m_combinedCondition = Grouped(m_outerCondition) + " && " + NegatedConditions;
        }

        /// <summary>
        /// In VB a condition containing a space is negated as a whole, so "A Or B" gives "Not (A Or
        /// B)".
        /// </summary>
        private string NegatedConditions
        {
            get
            {
                string andOperator, notOperator;
                if (App.TargetLanguageDescription == CodeLanguage.VBCode)
                {
                    andOperator = "AndAlso";
                    notOperator = "Not";
                }
                else
                {
                    andOperator = "&&";
                    notOperator = "!";
                }

                string negated;
                if (m_condition.IndexOf(' ') > -1)
                    negated = notOperator + " (" + m_condition + ")";
                else
                    negated = notOperator + " " + m_condition;

                foreach (string elseIfCondition in m_elseIfConditions)
                {
                    if (elseIfCondition.IndexOf(' ') > -1)
                        negated = negated + " " + andOperator + " " + notOperator + " (" + elseIfCondition + ")";
                    else
                        negated = negated + " " + andOperator + " " + notOperator + " " + elseIfCondition;
                }
                return negated;
            }
        }
    }

    private Stack<ConditionFrame> m_conditions = new Stack<ConditionFrame>();

    internal string CurrentCondition
    {
        get
        {
            // Outside any conditional block this is ""; otherwise the top frame's text already
            // includes every enclosing condition.
            if (m_conditions.Count == 0)
                return "";
            return m_conditions.Peek().CombinedCondition;
        }
    }

    internal PreprocessDirectiveManager Clone
    {
        get
        {
            PreprocessDirectiveManager copy = (PreprocessDirectiveManager)MemberwiseClone();
            copy.m_conditions = CollectionExtensions.Copy<ConditionFrame>(m_conditions, frame => frame.Clone);
            return copy;
        }
    }

    internal void ProcessDirective(string line)
    {
        bool isVB = App.TargetLanguageDescription == CodeLanguage.VBCode;
        string trimmedLine = line.TrimStart();

        if ((!isVB && Extensions.StartsWithOrdinal(trimmedLine, "#if ")) || (isVB && Extensions.StartsWithOrdinal(trimmedLine, "#If ")))
        {
            // "#if " and "#If " have the same length, so one substring serves both spellings. "#If
            // DEBUG Then" becomes "DEBUG".
            string condition = trimmedLine.Substring("#if ".Length).Trim();
            if (isVB && Extensions.EndsWithOrdinal(condition, " Then"))
                condition = condition.Substring(0, condition.Length - " Then".Length);

            // A nested block carries every outer condition: "#if A" followed by "#if B" gives "A
            // && B".
            string outerCondition = m_conditions.Count == 0 ? "" : m_conditions.Peek().m_combinedCondition;
            m_conditions.Push(new ConditionFrame(condition, outerCondition));
        }
        else if (!isVB && Extensions.StartsWithOrdinal(trimmedLine, "#elif "))
        {
            string condition = trimmedLine.Substring("#elif ".Length).Trim();
            // An else-if, else or end directive with no open block is ignored and does not fail.
            if (m_conditions.Count > 0)
                m_conditions.Peek().AddElseIf(condition);
        }
        else if (isVB && Extensions.StartsWithOrdinal(trimmedLine, "#ElseIf "))
        {
            string condition = trimmedLine.Substring("#ElseIf ".Length).Trim();
            if (Extensions.EndsWithOrdinal(condition, " Then"))
                condition = condition.Substring(0, condition.Length - " Then".Length);
            if (m_conditions.Count > 0)
                m_conditions.Peek().AddElseIf(condition);
        }
        else if ((!isVB && line.Trim() == "#else") || (isVB && line.Trim() == "#Else"))
        {
            // This branch is reached only when the trimmed line is exactly the else directive, so
            // an #else with text after it falls through.
            if (m_conditions.Count > 0)
                m_conditions.Peek().SwitchToElse();
        }
        else if ((!isVB && line.Trim() == "#endif") || (isVB && line.Trim() == "#End If"))
        {
            if (m_conditions.Count > 0)
                m_conditions.Pop();
        }
    }
}
