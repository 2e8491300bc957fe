/*
 * Holds one type-mapping record (a name, a target name, a namespace and a note), set by the
 * constructor and publicly writable afterwards.
 */
using System;

internal class InstantCSharpTypeMappingEntry
{
	public String Name;
	public String TargetName;
	public String Namespace;
	public String Note;

	public InstantCSharpTypeMappingEntry(String sName, String sTargetName, String sNamespace, String sNote)
	{
		Name = sName;
		TargetName = sTargetName;
		Namespace = sNamespace;
		Note = sNote;
	}
}
