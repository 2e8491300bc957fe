/*
 * Holds type-level conversion options and the members found in a type's code, and rewrites a code
 * string so that bare member references go through the current-instance keyword and then through
 * Tokens.ModifyToken. The constructor fills Members from TypeParser.GetMemberNames only when the
 * code is non-empty; otherwise Members stays null and ApplyModification returns at once.
 * ApplyModification handles one member at a time on the same string passed by ref, so each
 * member's rewrites see the text the earlier members left.
 */
using System.Collections.Generic;

public class TypeModifications
{
	public string Code = "";
	private string sMessage = "";
	private string sCategory = "";

	public bool AddCodeRegionDirectives, IncludeComments, MigrateMemberToStaticIndexer, AddParentheses;
	public bool IncludeNamespaceDeclaration;
	public List<MemberModification> Members;

	public TypeModifications(string sCode, bool bAddCodeRegionDirectives, bool bIncludeComments, bool bMigrateMemberToStaticIndexer, string sCategory)
	{
		Code = sCode;
		AddCodeRegionDirectives = bAddCodeRegionDirectives;
		IncludeComments = bIncludeComments;
		MigrateMemberToStaticIndexer = bMigrateMemberToStaticIndexer;
		this.sCategory = sCategory;
		if (Code.Length > 0)
		{
			Members = TypeParser.GetMemberNames(Code, Code);
		}
	}

	public TypeModifications _Copy
	{
		get
		{
			TypeModifications copy = (TypeModifications)MemberwiseClone();
			// MemberwiseClone would leave the copy sharing the same Members list, so the copy gets
			// its list through ListHelperClass.CopyList.
			copy.Members = ListHelperClass.CopyList<MemberModification>(Members, null);
			return copy;
		}
	}
	public string CategoryModified
	{
		get
		{
			return sMessage;
		}
		set
		{
			sMessage = value;
		}
	}
	/// <summary>
	/// OriginalCode reads and writes the field that the constructor fills from its sCategory
	/// argument, while CategoryModified is backed by sMessage, which keeps its empty default until
	/// set.
	/// </summary>
	public string OriginalCode
	{
		get
		{
			return sCategory;
		}
		set
		{
			sCategory = value;
		}
	}

	public void ApplyModification(ref string s, bool bVBPlugin)
	{
		if (Members == null)
		{
			return;
		}

		foreach (MemberModification member in Members)
		{
			// Members with a blank name are not prefixed, nor is any member whose name follows
			// "select " somewhere in the text. After every whole-word occurrence gets This and a
			// dot in front, the next two calls remove that prefix inside angle brackets and after
			// the Base keyword plus a space.
			if (!StringHelper.isNullOrEmptyOrAllSpaces(member.Name) && TextHelper.IndexOfWholeText(s, "select " + member.Name, 0) == -1)
			{
				TextHelper.ReplaceWholeWord(ref s, member.Name, Keyword.This + "." + member.Name, true, false, true);
				TextHelper.ReplaceWithExactCase(ref s, "<" + Keyword.This + "." + member.Name + ">", "<" + member.Name + ">", true, false, true);
				TextHelper.ReplaceWholeWord(ref s, Keyword.Base + " " + Keyword.This + "." + member.Name, Keyword.Base + " " + member.Name, true, false, true);
			}

			int nIndex = -1;
			// Searching from nIndex + 1 starts the first pass at 0 (from -1) and starts each later
			// pass past the previous hit. ModifyToken gets nIndex by ref and may move it.
			while ((nIndex = TextHelper.IndexOfWholeText(s, Keyword.This, nIndex + 1, false, true)) > -1)
			{
				int nStart = nIndex + Keyword.This.Length;
				Tokens.ModifyToken(ref s, Keyword.This, ref nIndex, ref nStart, member.Code, member.OriginalCode, member.Name, false, bVBPlugin, member.MigratePropertiesToShortForm, member.MigrateIndexersToShortForm);
			}

			// Java output scans for "super"; any other target scans for the Me keyword followed by
			// ".Item".
			if (Configuration.ConvertTo == EnumLanguages.JavaCode)
			{
				int nIndexLoc = -1;
				while ((nIndexLoc = TextHelper.IndexOfWholeText(s, "super", nIndexLoc + 1, false, true)) > -1)
				{
					int nEnd = nIndexLoc + "super".Length;
					Tokens.ModifyToken(ref s, "super", ref nIndexLoc, ref nEnd, member.Code, member.OriginalCode, member.Name, false, bVBPlugin, member.MigratePropertiesToShortForm, member.MigrateIndexersToShortForm);
				}
			}
			else
			{
				nIndex = -1;
				while ((nIndex = TextHelper.IndexOfWholeText(s, Keyword.Me + ".Item", nIndex + 1, false, true)) > -1)
				{
					// nEnd marks the end of the Me keyword alone, not of ".Item", matching the
					// token passed to ModifyToken.
					int nEnd = nIndex + Keyword.Me.Length;
					Tokens.ModifyToken(ref s, Keyword.Me, ref nIndex, ref nEnd, member.Code, member.OriginalCode, member.Name, false, bVBPlugin, member.MigratePropertiesToShortForm, member.MigrateIndexersToShortForm);
				}
			}
		}
	}
}
