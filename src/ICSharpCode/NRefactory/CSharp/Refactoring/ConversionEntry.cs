/*
 * Holds a mutable marked flag and two text strings, defaulting to unmarked and empty.
 */
namespace ICSharpCode.NRefactory.CSharp.Refactoring
{
	internal class ConversionEntry
	{
		internal bool IsMarked = false;
		internal string Text = "";
		internal string ExtraText = "";
	}
}
