using System;
using System.Linq;
using Xunit;

// Rules of the conversion engine, each through the core (_g2024.ConvertCode) with a short VB input.
public class EngineRules2Tests
{
	static EngineRules2Tests()
	{
		AppUI.EnvIsBatchConversion = true;
		ApplicationEvents.Initialize();
	}

	static string[] Convert(string vb)
	{
		LineConversion.ResetDefaultOptions();
		return _g2024.ConvertCode(vb, true, false, "").Replace("\r", "").Split('\n').Select(l => l.Trim()).ToArray();
	}

	// String literals: doubled quotes become escaped quotes and a backslash is escaped; an
	// apostrophe inside a string is no comment.
	[Fact]
	public void StringLiteralsAreEscapedAndKeepTheirApostrophes()
	{
		string[] cs = Convert("s = \"a\"\"b\"\r\ns = \"c:\\dir\"\r\ns = \"it's\" ' note");
		Assert.Contains("s = \"a\\\"b\";", cs);
		Assert.Contains("s = \"c:\\\\dir\";", cs);
		Assert.Contains("s = \"it's\"; // note", cs);
	}

	// Declarations: a type without a modifier at the top level is internal, and the lines after
	// an End Enum are members of the enclosing type again.
	[Fact]
	public void TopLevelModuleIsInternalAndMembersFollowItsEnum()
	{
		string[] cs = Convert("Module M\r\nEnum E\r\nA\r\nEnd Enum\r\nPublic Sub S()\r\nEnd Sub\r\nEnd Module");
		Assert.Contains("internal static class M", cs);
		Assert.Contains("public static void S()", cs);
	}

	// Try blocks: Exit Try has no C# form and jumps to a label after the block.
	[Fact]
	public void ExitTryJumpsToALabelAfterTheTry()
	{
		string[] cs = Convert("Sub T()\r\nTry\r\nExit Try\r\nCatch\r\nEnd Try\r\nEnd Sub");
		Assert.Contains("goto ExitLabel1;", cs);
		Assert.Contains("ExitLabel1: ;", cs);
	}
}
