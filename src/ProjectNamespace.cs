using System.Collections.Generic;

/// <summary>
/// Project-specific relative namespace.
/// </summary>
internal class BaseTypeMatch
{
	#region Fields

	/// <summary>
	/// The rule entity with the type details.
	/// </summary>
	internal TypeDefinition Type;

	/// <summary>
	/// The project-specific relative namespace.
	/// </summary>
	internal string RelativeName;

	/// <summary>
	/// The project-specific fully-qualified namespace.
	/// </summary>
	internal string QualifiedName;

	/// <summary>
	/// The project's unique identifier.
	/// </summary>
	internal string ProjectId;

	/// <summary>
	/// List of filtered namespaces.
	/// </summary>
	internal List<string> FilteredNamespaces;

	/// <summary>
	/// Additional namespaces.
	/// </summary>
	internal List<string> AdditionalNamespaces;
	#endregion

	#region Constructors

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="rule">The rule entity.</param>
	/// <param name="relativeName">The relative namespace.</param>
	/// <param name="qualifiedName">The fully-qualified namespace.</param>
	/// <param name="projectId">The unique project id.</param>
	/// <param name="filteredNamespaces">The list of filtered namespaces.</param>
	/// <param name="additionalNamespaces">The list of additional namespaces.</param>
	internal BaseTypeMatch(TypeDefinition rule, string relativeName, string qualifiedName, string projectId,
		List<string> filteredNamespaces, List<string> additionalNamespaces)
	{
		// The lists are stored as given, not copied, so the caller and this object share them.
		Type = rule;
		RelativeName = relativeName;
		QualifiedName = qualifiedName;
		ProjectId = projectId;
		FilteredNamespaces = filteredNamespaces;
		AdditionalNamespaces = additionalNamespaces;
	}

	#endregion
}
