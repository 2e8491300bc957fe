/// <summary>
/// Each option is stored as a string under a fixed key and read back through
/// System.Convert.ToBoolean, so the stored text must stay a form that Convert parses. Renaming a
/// key makes saved values unreadable and the default applies.
/// </summary>
internal static partial class ConverterOptions
{
	private const string IncludeProjectLevelImportsKey = "Include project-level imports";
	private const string SelfAssignmentPostfixKey = "Self Assignment Postfix";
	private const string InsertForLoopEndingConditionVariableKey = "Insert For Loop Ending Condition Variable";
	private const string ShortCircuitLogicalOperatorsKey = "Short Circuit Logical Operators";
	internal static bool IncludeProjectLevelImports
	{
		get
		{
			return System.Convert.ToBoolean(TorbeLio.GetOptionValue(IncludeProjectLevelImportsKey, "true"));
		}
		set
		{
			// Lower-casing keeps the stored text as "true" or "false", the same form as the
			// defaults passed to GetOptionValue.
			TorbeLio.SetOptionValue(IncludeProjectLevelImportsKey, value.ToString().ToLower());
		}
	}
	internal static bool SelfAssignmentPostfix
	{
		get
		{
			// Unlike the other options, this one is off when no value is stored.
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
}
