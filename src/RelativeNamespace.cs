using System.Collections.Generic;

/// <summary>
/// Holds a relative namespace together with the namespace it was written in
/// and its possible fully-qualified alternates.
/// </summary>
internal class RelativeNamespace
{
	/// <summary>
	/// The relative name written in the parent namespace.
	/// </summary>
	internal string RelativeName;

	/// <summary>
	/// The namespace the relative name was written in.
	/// </summary>
	internal string ParentNamespace;

	/// <summary>
	/// The fully-qualified alternates to the relative namespace.
	/// </summary>
	internal List<NamespaceEntry> Qualifications = new List<NamespaceEntry>();

	/// <summary>
	/// The namespace trees related to the relative namespace.
	/// </summary>
	internal List<string> NamespaceTrees = new List<string>();

	/// <summary>
	/// Indicates the relative namespace is safe.
	/// </summary>
	internal bool IsSafe;

	/// <summary>
	/// Indicates the relative namespace is safe simply because it is a VB .NET
	/// type conversion function.
	/// </summary>
	internal bool IsTypeConversionFunction;

	/// <summary>
	/// The relative name to test for qualification and reserved keywords.
	/// </summary>
	internal string NameToTest;

	/// <summary>
	/// Constructor sets values and checks for type conversion functions.
	/// </summary>
	internal RelativeNamespace(string relativeName, string parentNamespace, bool isSafe,
		List<NamespaceEntry> qualifications, List<string> namespaceTrees, string nameToTest)
	{
		// The lists are stored by reference, so later changes by the caller show up here.
		RelativeName = relativeName;
		ParentNamespace = parentNamespace;
		Qualifications = qualifications;
		NameToTest = nameToTest;
		NamespaceTrees = namespaceTrees;
		IsSafe = isSafe;

		// Check for VB .NET type conversion functions
		if (Extensions.StartsWithOrdinal(NameToTest, "System.") || NameToTest == "System")
		{
			IsTypeConversionFunction = true;
		}
	}

}
