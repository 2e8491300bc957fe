internal static partial class ConverterOptions
{
	/// <summary>
	/// These strings are the keys under which the values are stored; renaming one leaves the saved
	/// value behind, and the getter falls back to its default.
	/// </summary>
	private const string IncludeProjectLevelImportsKey = "Include project-level imports";
	private const string SelfAssignmentPostfixKey = "Self Assignment Postfix";
	private const string InsertForLoopEndingConditionVariableKey = "Insert For Loop Ending Condition Variable";
	private const string ShortCircuitLogicalOperatorsKey = "Short Circuit Logical Operators";
	internal static bool IncludeProjectLevelImports
	{
		get
		{
			// System.Convert.ToBoolean accepts "true" or "false" in any letter case; the second
			// argument is the default text used when nothing is stored under the key.
			return System.Convert.ToBoolean(TorbeLio.GetOptionValue(IncludeProjectLevelImportsKey, "true"));
		}
		set
		{
			// The value is stored in lower case: ToString gives "True", which is saved as "true",
			// the same form as the defaults.
			TorbeLio.SetOptionValue(IncludeProjectLevelImportsKey, value.ToString().ToLower());
		}
	}
	internal static bool SelfAssignmentPostfix
	{
		get
		{
			// Unlike the other three options above, this one is off by default.
			return System.Convert.ToBoolean(TorbeLio.GetOptionValue(SelfAssignmentPostfixKey, "false"));
		}
		set
		{
			TorbeLio.SetOptionValue(SelfAssignmentPostfixKey, value.ToString().ToLower());
		}
	}
	internal static bool InsertForLoopEndingConditionVariable
	{
		get
		{
			return System.Convert.ToBoolean(TorbeLio.GetOptionValue(InsertForLoopEndingConditionVariableKey, "true"));
		}
		set
		{
			TorbeLio.SetOptionValue(InsertForLoopEndingConditionVariableKey, value.ToString().ToLower());
		}
	}
	internal static bool ShortCircuitLogicalOperators
	{
		get
		{
			return System.Convert.ToBoolean(TorbeLio.GetOptionValue(ShortCircuitLogicalOperatorsKey, "true"));
		}
		set
		{
			TorbeLio.SetOptionValue(ShortCircuitLogicalOperatorsKey, value.ToString().ToLower());
		}
	}

	// The options of the older conversion options page (frmOptions). Its notes are kept under the
	// keys of the conversion messages they switch (Status.LabelText), which StatusList reads; the
	// other flags under the keys its registry-based version used. Each flag is on when nothing is
	// stored.
	private const string DefaultVbProjectDirKey = "Default VB Project Dir";
	private const string DefaultCSharpProjectDirKey = "Default CSharp Project Dir";
	internal static string DefaultVBProjectDirectory
	{
		// The default root depends on the platform's separator: where it is a backslash the
		// default is c:\, otherwise it is /.
		get { return TorbeLio.GetOptionValue(DefaultVbProjectDirKey, System.IO.Path.DirectorySeparatorChar == '\\' ? "c:\\" : "/"); }
		set { TorbeLio.SetOptionValue(DefaultVbProjectDirKey, value); }
	}
	internal static string DefaultCSharpProjectDirectory
	{
		get { return TorbeLio.GetOptionValue(DefaultCSharpProjectDirKey, System.IO.Path.DirectorySeparatorChar == '\\' ? "c:\\" : "/"); }
		set { TorbeLio.SetOptionValue(DefaultCSharpProjectDirKey, value); }
	}
	/// <summary>
	/// Shared by all flags below: a missing value reads as on, and SetFlag stores the same
	/// lower-case text that the getter parses.
	/// </summary>
	private static bool GetFlag(string key) { return System.Convert.ToBoolean(TorbeLio.GetOptionValue(key, "true")); }
	private static void SetFlag(string key, bool value) { TorbeLio.SetOptionValue(key, value.ToString().ToLower()); }
	internal static bool ConvertIIf { get { return GetFlag("Convert IIf Statements"); } set { SetFlag("Convert IIf Statements", value); } }
	internal static bool ConvertMsgBox { get { return GetFlag("Convert MsgBox Statements"); } set { SetFlag("Convert MsgBox Statements", value); } }
	/// <summary>
	/// The key is recomputed by Status.LabelText on each access, so if that label text changes, the
	/// stored choice is no longer found and the flag reads as on again.
	/// </summary>
	internal static bool InsertNoteForReDimPreserve { get { return GetFlag(Status.LabelText(ConversionNote.BlockReproducesReDimPreserve)); } set { SetFlag(Status.LabelText(ConversionNote.BlockReproducesReDimPreserve), value); } }
	internal static bool InsertNoteForDynamicForLoopEnds { get { return GetFlag(Status.LabelText(ConversionNote.ForLoopEndingConditionTempVarCreated)); } set { SetFlag(Status.LabelText(ConversionNote.ForLoopEndingConditionTempVarCreated), value); } }
	internal static bool InsertNoteForDynamicSelectCases { get { return GetFlag(Status.LabelText(ConversionNote.SelectCase)); } set { SetFlag(Status.LabelText(ConversionNote.SelectCase), value); } }
	internal static bool InsertNoteForEventHandlers { get { return GetFlag(Status.LabelText(ConversionNote.ConvertedEventHandlerWireups)); } set { SetFlag(Status.LabelText(ConversionNote.ConvertedEventHandlerWireups), value); } }
	internal static bool InsertNoteForInterfaceImplementingMethods { get { return GetFlag("Insert Interface Implementing Method Notes"); } set { SetFlag("Insert Interface Implementing Method Notes", value); } }
	internal static bool InsertNoteForIIf { get { return GetFlag("Insert IIF Notes"); } set { SetFlag("Insert IIF Notes", value); } }
}
