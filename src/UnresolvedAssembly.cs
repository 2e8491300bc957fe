/// <summary>
/// A reference of the project being converted that could not be resolved: an assembly by name, or
/// a referenced project. ProjectFileUtilities fills the list, frmAssemblyResolution offers the
/// entries to the user, and FrameworkTypeInfo reports them in console mode.
/// </summary>
internal class UnresolvedAssembly
{
	internal string AssemblyName = "";
	internal string ProjectName = "";
	internal bool IsComReference;
}
