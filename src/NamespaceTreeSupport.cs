using System.Collections.Generic;

// The names NamespaceTree reads that no file of the first commit holds, written from its calls:
// the namespace-prefix test, the key of the current project's tables and the two lists of owned
// namespaces that FindNamespaces falls back on.

/// <summary>
/// Namespace-name tests of the namespace tables.
/// </summary>
internal static class NamespaceHelper
{
	/// <summary>
	/// The name is the namespace itself or lies inside it ("System.Web" starts with "System",
	/// "SystemX" does not).
	/// </summary>
	internal static bool StartsWithNamespace(string name, string namespaceName)
	{
		if (namespaceName.Length == 0 || !name.StartsWith(namespaceName, System.StringComparison.Ordinal))
			return false;
		return name.Length == namespaceName.Length || name[namespaceName.Length] == '.';
	}
}

/// <summary>
/// The project whose tables NamespaceTree fills: the one being converted, told apart by its root
/// namespace (empty for a snippet or a folder).
/// </summary>
internal static class ProjectContext
{
	internal static string CurrentProjectId
	{
		get
		{
			return ProjectConvertor.RootNamespace;
		}
	}
}

/// <summary>
/// The owned namespaces (those the converted code declares or imports) that a relative name may
/// belong to: the potentially owned ones and the other owned ones.
/// </summary>
internal static class OwnedNamespaces
{
	internal static readonly OwnedNamespaceTable PotentiallyOwned = new OwnedNamespaceTable();
	internal static readonly OwnedNamespaceTable OtherOwned = new OwnedNamespaceTable();
}

/// <summary>
/// One list of owned namespaces with the member entries of each.
/// </summary>
internal class OwnedNamespaceTable
{
	private readonly Dictionary<string, List<_g851>> _tables = new Dictionary<string, List<_g851>>();

	/// <summary>
	/// The entries of the namespace that the name is, or lies inside; position is where the name
	/// stands in the line, which an exact match does not need.
	/// </summary>
	internal bool TryGetNamespaces(string name, int position, out List<_g851> entries)
	{
		if (_tables.TryGetValue(name, out entries))
			return true;
		foreach (KeyValuePair<string, List<_g851>> table in _tables)
		{
			if (NamespaceHelper.StartsWithNamespace(name, table.Key))
			{
				entries = table.Value;
				return true;
			}
		}
		entries = null;
		return false;
	}
}
