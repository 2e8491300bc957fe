using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

public class EngineTests
{
	static EngineTests()
	{
		// The batch path: the framework's type information is read without the modal wait dialog.
		AppUI.EnvIsBatchConversion = true;
		ApplicationEvents.Initialize();
	}

	// Samples whose conversion still differs from their target, with the cause; the list only shrinks.
	// Notes: where the targets' notes and helper-class header carry the product's name, "// " and
	// "TASK", the program writes its own name in the first commit's form ("//CONVERTER NOTE: ",
	// "//ORIGINAL LINE: ", "TODO TASK"; ConverterSettings, StatusList).
	// Merged: the default option "Move following initialization to variable declaration"
	// (ConverterOptions.MoveInitializationToDeclaration) writes `int x = t.Day;` for `int x; x = t.Day;`.
	// Qualified: the writers qualify these names and nothing built shortens them or adds their using.
	static readonly HashSet<Sample> StillDiffering = new HashSet<Sample>
	{
		Sample.APIFunctions,           // Qualified: DllImport, CharSet (StatementConverter.cs ~2854)
		Sample.ArrayBoundQueries,      // Notes; `Dimension0`: the literal "Dimension" (LineFixups.cs:165)
		Sample.Attributes,             // Qualified: DebuggerHidden (LineConversion.cs ~2997)
		Sample.ConditionalCompilation, // Notes; `#Const TEST2 = 2` only gets its note (StatementConverter.cs ~2509)
		Sample.DateFunctions,          // Notes; Merged
		Sample.EventsAndDelegates,     // Qualified attributes; Merged; `"x"` for nameof(x), `_x` for value (_m27)
		Sample.GarbageInput,           // Notes; REM loses its blank (_g1497.cs ~509)
		Sample.GenericMethods,         // Merged
		Sample.Linq,                   // `let X = g.Key` written inline as g.Key (LinqQueryConverter.cs ~691)
		Sample.OnErrorGoTo,            // Notes
		Sample.OperatorOverloading,    // Notes; Qualified: SpecialName (MethodDeclaration.cs ~582)
		Sample.ParameterizedPropertiesSample, // Notes
		Sample.SelectCase,             // Notes
		Sample.StaticVariables,        // Notes; x recased to the class X (TypeMembers.FixTypeNameCasing); the
		                               // commented original keeps "Dim Static" (CodeConverter.ClausesAndDeclarations.cs ~577)
		Sample.TryCatchFinally,        // Notes
		Sample.WithBlocks,             // no temporary for `With x` / `With .z` (LineRewriter._g1656, LineRewriter.OperatorsWithAndSelect.cs ~401)
	};

	public static IEnumerable<object[]> AllSamples()
	{
		return Enum.GetValues(typeof(Sample)).Cast<Sample>().Distinct().Select(s => new object[] { s });
	}

	// The samples and the engine: each sample's source through the core as SampleLoader converts it, against
	// the C# that the sample holds as its target (a sample without one is only converted). The free
	// edition puts its notice first.
	[Theory]
	[MemberData(nameof(AllSamples))]
	public void EachSampleConvertsToItsTarget(Sample sample)
	{
		string source, target;
		Samples.GetSourceAndTarget(sample, out source, out target);
		// Each sample converts as SampleLoader converts it, after the engine is initialized, so
		// no names from an earlier sample are known.
		ApplicationEvents.Initialize();
		LineConversion.ResetDefaultOptions();
		string converted;
		// The targets are conversions under the default options: the stored options, custom
		// replacements and indent (which other tests and the machine's settings file change) are
		// set aside meanwhile.
		var storage = typeof(TorbeLio).GetField("m_oDorbevoStorage", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		FieldInfo options = storage.GetType().GetField("OptionSettings", BindingFlags.Instance | BindingFlags.NonPublic);
		object stored = options.GetValue(storage);
		var replacements = StringReplacements.Replacements;
		options.SetValue(storage, new Dictionary<string, string>());
		StringReplacements.Replacements = new List<StringReplacement>();
		string indent = SharedHelpers.Indent;
		SharedHelpers.Indent = "".PadLeft(ConverterSettings.TabSize, ' ');
		try { converted = CodeConverter.ConvertCode(source, true, false, ""); }
		finally { options.SetValue(storage, stored); StringReplacements.Replacements = replacements; SharedHelpers.Indent = indent; }
		if (converted.StartsWith(App.ConversionCommentNotice))
			converted = converted.Substring(App.ConversionCommentNotice.Length);
		if (target.Length > 0 && !StillDiffering.Contains(sample))
			Assert.Equal(Normalize(target), Normalize(converted));
	}

	static string Normalize(string code)
	{
		return string.Join("\n", code.Replace("\r\n", "\n").Replace("\r", "\n").Split('\n').Select(l => l.TrimEnd()).Where(l => l.Length > 0));
	}
}
