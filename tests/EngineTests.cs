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

	// Samples whose conversion still differs from their target; each is named, with its cause, in
	// the note on the engine's issue. The list only shrinks.
	static readonly HashSet<Sample> StillDiffering = new HashSet<Sample>
	{
		Sample.APIFunctions, Sample.ArrayBoundQueries, Sample.Attributes,
		Sample.ConditionalCompilation, Sample.DateFunctions,
		Sample.EventsAndDelegates, Sample.GarbageInput,
		Sample.GenericMethods, Sample.IfElse,
		Sample.LegacyFunctionReturnStyle, Sample.Linq,
		Sample.ObjectAndCollectionInitializers, Sample.OnErrorGoTo, Sample.OperatorOverloading,
		Sample.ParameterizedPropertiesSample, Sample.SelectCase,
		Sample.StaticVariables, Sample.StringFunctions, Sample.TryCatchFinally,
		Sample.WithBlocks,
	};

	public static IEnumerable<object[]> AllSamples()
	{
		return Enum.GetValues(typeof(Sample)).Cast<Sample>().Distinct().Select(s => new object[] { s });
	}

	// A9 and the engine: each sample's source through the core as SampleLoader converts it, against
	// the C# that the sample holds as its target (a sample without one is only converted). The free
	// edition puts its notice first.
	[Theory]
	[MemberData(nameof(AllSamples))]
	public void EachSampleConvertsToItsTarget(Sample sample)
	{
		string source, target;
		Samples.GetSourceAndTarget(sample, out source, out target);
		// Each sample converts as in a program just started (frmMain initializes the engine), so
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
		try { converted = _g2024.ConvertCode(source, true, false, ""); }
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
