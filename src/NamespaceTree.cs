using System.Collections.Generic;

/// <summary>
/// Root and project-specific tables of namespace entries.
/// </summary>
internal static class NamespaceTree
{
	#region Fields

	/// <summary>
	/// Root table.
	/// </summary>
	private static Dictionary<string, List<_g851>>  _rootTable = new Dictionary<string, List<
		_g851>>();

	/// <summary>
	/// Holds project-specific tables
	/// </summary>
	private static Dictionary<string, Dictionary<string, List<_g851>>> _projectTables = new Dictionary<string, Dictionary<string, List<_g851>>>();

	#endregion
	#region GoodNamespaces Tree
	#region Reset Method

	/// <summary>
	/// Clears the root and project-specific tables.
	/// </summary>
	internal static void Reset()
	{
		_rootTable.Clear();
		_projectTables.Clear();
	}

	#endregion
	#region Add Methods

	/// <summary>
	/// Copies the entries of another namespace into the table with the given key.
	/// </summary>
	internal static void AddNamespaces(string key, string otherNamespace)
	{
		// Copying only happens into a root table that already exists; an empty or unknown key is
		// ignored.
		if (key.Length > 0 && _rootTable.ContainsKey(key))
		{
			List<_g851> _namespaceItem = null;

			// Must always check for exact match first
			if (_rootTable.ContainsKey(otherNamespace))
			{
				_namespaceItem = _rootTable[otherNamespace];
			}
			else
			{
				// Unable to find an exact match; so, search for an overloaded key (e.g. "System.Web" overloads "System")
				foreach (string _firstPart in _rootTable.Keys)
				{
					if (NamespaceHelper.StartsWithNamespace(otherNamespace, _firstPart))
					{
						_namespaceItem = _rootTable[_firstPart];
						break;
					}
				}
			}

			// A table found for the key itself already holds its own entries, and adding to it
			// while it is read would fail.
			if (_namespaceItem != null && _namespaceItem.Count > 0 && _namespaceItem != _rootTable[key])
			{
				foreach (_g851 _item in _namespaceItem)
				{
					// Entries are copied, so changes to the new table do not affect the source
					// table.
					if (!_item.IsPrivate)
						_rootTable[key].Add(new _g851(
							_item._g267, _item._g852, _item.Copyright_LorriVik_g580,
							_item._g578, _item._g853, _item._g854, _item._g269,
							_item.IsPrivate, _item.Copyright_LorriVik_g855));
				}
			}
		}
	}

	#endregion
	#region AddTable Method

	/// <summary>
	/// Creates an empty table for the key, in the current project's tables or in the root table.
	/// </summary>
	internal static void AddTable(string key, bool projectSpecific)
	{
		// Project tables are keyed by the current project id, so the same key can hold different
		// lists per project.
		if (projectSpecific)
		{
			string _currentProject = ProjectContext.CurrentProjectId;

			// Add main part key if it does not exist
			if (!_projectTables.ContainsKey(_currentProject))
				_projectTables.Add(_currentProject, new Dictionary<string, List<_g851>>());

			// Add 1st-time key if it does not exist
			if (!_projectTables[_currentProject].ContainsKey(key))
			{
				_projectTables[_currentProject].Add(key, new List<_g851>());
			}
		}
		else if (!_rootTable.ContainsKey(key))
		{
			_rootTable.Add(key, new List<_g851>());
		}
	}

	#endregion
	#region AddEntry Method

	/// <summary>
	/// Adds an entry to the table with the given key, in the current project's tables
	/// if they exist, otherwise in the root table.
	/// </summary>
	internal static void AddEntry(string identifier,
		string key, bool typeNamespacesLegal, bool isClassList, bool isNamespaceList,
		int keyIndex, int filterIndex, bool isLocalOnly, bool hasCollisions)
	{
		string _currentProject = ProjectContext.CurrentProjectId;

		// Once the current project has any table, entries never reach the root table, even when
		// that project lacks this key; they are then dropped.
		if (_projectTables.ContainsKey(_currentProject))
		{
			if (_projectTables[_currentProject].ContainsKey(key))
				_projectTables[_currentProject][key].Add(new _g851(identifier,
						typeNamespacesLegal, isClassList, isNamespaceList, keyIndex > 0, keyIndex,
						filterIndex, isLocalOnly, hasCollisions));
		}
		else if (_rootTable.ContainsKey(key))
		{
			_rootTable[key].Add(new _g851(identifier,
				typeNamespacesLegal, isClassList, isNamespaceList, keyIndex > 0, keyIndex,
				filterIndex, isLocalOnly, hasCollisions));
		}
	}

	#endregion
	#region FindNamespaces Method

	/// <summary>
	/// Finds the entries related to a relative namespace.
	/// </summary>
	internal static List<_g851> FindNamespaces(string parentNamespace, int position, string name)
	{
		// Any exception in the lookups is swallowed and reported as null, the same as not found.
		try
		{
			List<_g851> _results;
			// For example parent "A.B" and name "C" give "A.B.C"; an empty parent gives just the
			// name.
			string _relativeName = (parentNamespace.Length > 0 ? parentNamespace + "." : "") + name;

			// 1. Project-specific and root tables
			if (TryGetNamespaces(_relativeName, out _results))
				return _results;

			// 2. Potentially owned - find namespaces related to the relative namespace
			if (OwnedNamespaces.PotentiallyOwned.TryGetNamespaces(_relativeName, position, out _results))
				return _results;

			// 3. Other types of owned namespaces - find namespaces related to the relative namespace
			if (OwnedNamespaces.OtherOwned.TryGetNamespaces(_relativeName, position, out _results))
				return _results;

			return null;
		}
		catch
		{
		}
		return null;
	}

	#endregion
	#region TryGetNamespaces Method

	/// <summary>
	/// Looks in the current project's tables, then in the root table.
	/// </summary>
	internal static bool TryGetNamespaces(string name, out List<_g851> entries)
	{
		// Search project-specific tables

		if (_projectTables.Count > 0)
		{
			string _currentProject = ProjectContext.CurrentProjectId;

			if (_projectTables.ContainsKey(_currentProject))
			{
				if (_projectTables[_currentProject].ContainsKey(name)) // Look for exact match
				{
					entries = _projectTables[_currentProject][name];
					return true;
				}

				// Look for overloaded part
				foreach (string _firstPart in _projectTables[_currentProject].Keys)
				{
					if (NamespaceHelper.StartsWithNamespace(name, _firstPart))
					{
						entries = _projectTables[_currentProject][_firstPart];
						return true;
					}
				}
			}
		}

		// Search root tables

		if (_rootTable.ContainsKey(name)) // Look for exact match
		{
			entries = _rootTable[name];
			return true;
		}

		// Look for overloaded part
		foreach (string _firstPart in _rootTable.Keys)
		{
			if (NamespaceHelper.StartsWithNamespace(name, _firstPart))
			{
				entries = _rootTable[_firstPart];
				return true;
			}
		}

		// A miss in both tables returns false with null, which callers go on to test against the
		// owned namespace lists.
		entries = null;
		return false;
	}

	#endregion
	#endregion
}
