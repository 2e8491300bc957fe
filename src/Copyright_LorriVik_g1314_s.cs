/*
 * Holds one custom find-and-replace rule in public fields that its constructor sets, plus one
 * static list of such rules shared across the program, which the settings form clears and refills.
 */
using System.Collections.Generic;

/*
 * Stores the information about a custom string replacement.
 */
internal class CustomStringReplacement
{
	public bool Active;
	public bool PostConversion;
	public bool MatchCase;
	public bool MatchWholeWord;
	public bool IncludeComments;
	public bool IncludeStringLiterals;
	public bool IsRegex;

	public string FindTerm;


	public string ReplacementTerm;

	/// <summary>
	/// The argument order differs from the field order: isRegex comes last.
	/// </summary>
	public CustomStringReplacement(string findTerm, string replacementTerm, bool active, bool postConversion, bool matchCase, bool matchWholeWord, bool includeComments, bool includeStringLiterals, bool isRegex)
	{
		FindTerm = findTerm;
		ReplacementTerm = replacementTerm;
		Active = active;
		PostConversion = postConversion;
		MatchCase = matchCase;
		MatchWholeWord = matchWholeWord;
		IncludeComments = includeComments;
		IncludeStringLiterals = includeStringLiterals;
		IsRegex = isRegex;
	}
}

internal class CustomStringReplacements
{

	/// <summary>
	/// This list is shared and static, and the settings form keeps its rules in display order.
	/// </summary>
	public static List<CustomStringReplacement> Replacements = new List<CustomStringReplacement>();

}
