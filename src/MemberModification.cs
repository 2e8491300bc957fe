/*
 * Holds the per-member settings used when rewriting references to one member: its converted code,
 * original code and name, two short-form migration flags, and parameter name and type lists. Both
 * the constructor and _Copy pass the two lists through CollectionExtensions.Copy instead of
 * keeping the references they were given.
 */
using System.Collections.Generic;

public class MemberModification
{
	public string Code = "";
	private string sOriginalCode = "";
	private string sName = "";

	public bool MigratePropertiesToShortForm, MigrateIndexersToShortForm;
	public List<string> Parameters;
	public List<string> ParameterTypes;

	public MemberModification(string sCode, bool bMigratePropertiesToShortForm, bool bMigrateIndexersToShortForm, List<string> oParameters, List<string> oParameterTypes, string sMemberOriginalCode, string sMemberName)
	{
		Code = sCode;
		sOriginalCode = sMemberOriginalCode;
		sName = sMemberName;
		MigratePropertiesToShortForm = bMigratePropertiesToShortForm;
		MigrateIndexersToShortForm = bMigrateIndexersToShortForm;
		Parameters = CollectionExtensions.Copy(oParameters, null);
		ParameterTypes = CollectionExtensions.Copy(oParameterTypes, null);
	}

	public MemberModification _Copy
	{
		get
		{
			// MemberwiseClone leaves the copy sharing both list references with this instance, so
			// both lists are reassigned. The strings and flags need no such step because strings
			// are immutable and bools are values.
			MemberModification copy = (MemberModification)MemberwiseClone();
			copy.Parameters = CollectionExtensions.Copy(Parameters, null);
			copy.ParameterTypes = CollectionExtensions.Copy(ParameterTypes, null);
			return copy;
		}
	}
	public string OriginalCode
	{
		get
		{
			return sOriginalCode;
		}
		set
		{
			sOriginalCode = value;
		}
	}
	public string Name
	{
		get
		{
			return sName;
		}
		set
		{
			sName = value;
		}
	}
}
