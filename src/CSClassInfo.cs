/// <summary>
/// Holds a class name, its namespace name and a signature string, all set once by the constructor.
/// </summary>
internal class CSClassInfo
{
	internal string ClassName;
	internal string NamespaceName;
	internal string Signature;

	internal CSClassInfo(string className, string namespaceName, string signature)
	{
		ClassName = className;
		NamespaceName = namespaceName;
		Signature = signature;
	}
}
