/// <summary>
/// This class stores a file name with the name of the C# namespace that will be added to the file during the conversion process.
/// </summary>
internal class FileNamespaceEntry
{
	public string NamespaceName;
	public string FileName;

	/// <summary>
	/// Argument order is namespace first, then file name; neither value is checked for null or
	/// empty.
	/// </summary>
	public FileNamespaceEntry(string namespaceName, string fileName)
	{
		this.NamespaceName = namespaceName;
		this.FileName = fileName;
	}
}
