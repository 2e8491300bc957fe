/// <summary>
/// Holds one rename record with its key, old and new names, category and origin. IsApplied starts
/// false.
/// </summary>
internal class MappingEntry
{
	internal string Key;
	internal string OldName;
	internal string NewName;
	internal string Category;
	internal string Origin;
	internal bool IsApplied;

	internal MappingEntry(string key, string oldName, string newName, string category, string origin)
	{
		this.Key = key;
		this.OldName = oldName;
		this.NewName = newName;
		this.Category = category;
		this.Origin = origin;
		this.IsApplied = false;
	}
}
