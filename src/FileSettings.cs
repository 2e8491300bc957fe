/// <summary>
/// Exposes each converter option as a static property whose value lives in a string store reached
/// through TorbeLio.GetOptionValue and TorbeLio.SetOptionValue, keyed by the private constant text
/// declared for it. Boolean getters pass a default string and parse the returned text with
/// System.Convert.ToBoolean, and boolean setters write the value as lowercase "true" or "false".
/// Convert_vbCrLf keeps raw text, and Warning_Level is parsed by MainForm.ConvertToIntegerSafe.
/// Nothing is cached in this class, so every get calls GetOptionValue again and every set calls
/// SetOptionValue at once. Paired options such as the comment and remove variants are separate
/// entries, and nothing here stops both from being true.
/// </summary>
internal static class FileSettings
{
/// <summary>
/// Internal, unlike the key constants below, so code outside this class can use the same text when
/// it reads or assigns Convert_vbCrLf.
/// </summary>
internal const string BackslashRBackslashN = "BackslashRBackslashN";

/// <summary>
/// Passed by the Convert_vbCrLf getter as its default text, so this string and the property's
/// initial value share one spelling.
/// </summary>
internal const string NewLine = "NewLine";

/// <summary>
/// Each *_Key constant is the text handed to TorbeLio for one property; changing a constant's text
/// changes which stored entry that property reads and writes, while renaming the constant itself
/// does not.
/// </summary>
private const string Overloaded_methods_Key = "Overloaded methods";

/// <summary>
/// This key and the next belong to one choice but are stored as two entries, so the store can hold
/// both as true; only the radio pair in frmEnhancementOptions keeps them apart when saving.
/// </summary>
private const string Comment_unnecessary_assignments_to_nothing_Key = "Comment unnecessary assignments to nothing";

private const string Remove_unnecessary_assignments_to_nothing_Key = "Remove unnecessary assignments to nothing";

private const string Move_following_initialization_to_variable_declaration_Key = "Move following initialization to variable declaration";

private const string Change_ByRef_params_to_ByVal_Key = "Change ByRef params to ByVal";

private const string Comment_unused_local_variables_Key = "Comment unused local variables";

/// <summary>
/// Partner of Comment_unused_local_variables_Key; the two are written together by
/// frmEnhancementOptions and read independently here.
/// </summary>
private const string Remove_unused_local_variables_Key = "Remove unused local variables";

private const string Convert_initialized_local_object_variables_to_actual_type_Key = "Convert initialized local object variables to actual type";

/// <summary>
/// Partner of the actual-type key above, with the same two-entry arrangement as the other
/// comment/remove pairs.
/// </summary>
private const string Convert_initialized_local_object_variables_to_var_Key = "Convert initialized local object variables to var";

private const string Use_static_using_Key = "Use static using";

private const string Use_exception_filters_Key = "Use exception filters";

private const string Use_2015_auto_property_enhancements_Key = "Use 2015 auto property enhancements";

private const string Include_VB_Project_Reference_Key = "Include VB Project Reference";

private const string Include_MyComputer_Helper_File_Key = "Include MyComputer Helper File";

private const string Fully_qualify_System_types_added_by_converter_Key = "Fully qualify System types added by converter";

private const string Convert_vbCrLf_Key = "Convert vbCrLf";

private const string Convert_ASP_NET_Key = "Convert ASP.NET";

private const string Start_LINQ_Queries_on_New_Line_Key = "Start LINQ Queries on New Line";

private const string Suppress_Case_Adjustments_Key = "Suppress Case Adjustments";

private const string Suppress_Casting_Key = "Suppress Casting";

private const string Explicit_Interface_Implementation_Key = "Explicit Interface Implementation";

private const string Convert_Handles_Strictly_Key = "Convert Handles Strictly";

private const string Apply_Convert_Handles_Strictly_to_Designer_Files_Key = "Apply Convert Handles Strictly to Designer Files";

private const string Convert_VB_Numeric_Casts_Strictly_Key = "Convert VB Numeric Casts Strictly";

private const string Convert_String_Functions_Key = "Convert String Functions";

private const string Strict_Conversion_of_String_Function_Calls_Key = "Strict Conversion of String Function Calls";

private const string Strict_Conversion_of_String_Comparisons_Key = "Strict Conversion of String Comparisons";

private const string Convert_Date_Functions_Key = "Convert Date Functions";

private const string Convert_Val_Function_Key = "Convert Val Function";

private const string Convert_IsNumeric_Function_Key = "Convert IsNumeric Function";

private const string Convert_IsDate_Function_Key = "Convert IsDate Function";

private const string Convert_DateDiff_Function_Key = "Convert DateDiff Function";

/// <summary>
/// Key of the only integer setting; every other key except Convert_vbCrLf_Key holds "true" or
/// "false" text.
/// </summary>
private const string Warning_Level_Key = "Warning Level";

private const string Nullable_Short_Syntax_Key = "Nullable Short Syntax";

/// <summary>
/// Template for the boolean properties below: the getter supplies a default text and parses, the
/// setter formats; they differ only in key and default.
/// </summary>
internal static bool Overloaded_methods
{
get
	{
	// ToBoolean accepts "true" or "false" in any case with surrounding white space, and throws
	// FormatException for any other text, so an unexpected stored value surfaces as an exception
	// from this getter rather than as false.
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Overloaded_methods_Key, "false"));
	}

set
	{
	// bool.ToString gives "True" or "False"; lowercasing stores "true" or "false", matching the
	// literal defaults, e.g. setting true writes "true", which the getter parses back to true.
	TorbeLio.SetOptionValue(Overloaded_methods_Key, value.ToString().ToLower());
	}
}

internal static bool Comment_unnecessary_assignments_to_nothing
{
get
	{
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Comment_unnecessary_assignments_to_nothing_Key, "false"));
	}

set
	{
	TorbeLio.SetOptionValue(Comment_unnecessary_assignments_to_nothing_Key, value.ToString().ToLower());
	}
}

internal static bool Remove_unnecessary_assignments_to_nothing
{
get
	{
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Remove_unnecessary_assignments_to_nothing_Key, "false"));
	}

set
	{
	TorbeLio.SetOptionValue(Remove_unnecessary_assignments_to_nothing_Key, value.ToString().ToLower());
	}
}

internal static bool Move_following_initialization_to_variable_declaration
{
get
	{
	// Defaults to "true", unlike the options above it, so this option is on until it has been set
	// to false.
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Move_following_initialization_to_variable_declaration_Key, "true"));
	}

set
	{
	TorbeLio.SetOptionValue(Move_following_initialization_to_variable_declaration_Key, value.ToString().ToLower());
	}
}

internal static bool Change_ByRef_params_to_ByVal
{
get
	{
	// Defaults to "false"; frmEnhancementOptions reads and writes it through a single checkbox
	// with no gating radio pair.
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Change_ByRef_params_to_ByVal_Key, "false"));
	}

set
	{
	TorbeLio.SetOptionValue(Change_ByRef_params_to_ByVal_Key, value.ToString().ToLower());
	}
}

internal static bool Comment_unused_local_variables
{
get
	{
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Comment_unused_local_variables_Key, "false"));
	}

set
	{
	TorbeLio.SetOptionValue(Comment_unused_local_variables_Key, value.ToString().ToLower());
	}
}

internal static bool Remove_unused_local_variables
{
get
	{
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Remove_unused_local_variables_Key, "false"));
	}

set
	{
	TorbeLio.SetOptionValue(Remove_unused_local_variables_Key, value.ToString().ToLower());
	}
}

internal static bool Convert_initialized_local_object_variables_to_actual_type
{
get
	{
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Convert_initialized_local_object_variables_to_actual_type_Key, "false"));
	}

set
	{
	TorbeLio.SetOptionValue(Convert_initialized_local_object_variables_to_actual_type_Key, value.ToString().ToLower());
	}
}

internal static bool Convert_initialized_local_object_variables_to_var
{
get
	{
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Convert_initialized_local_object_variables_to_var_Key, "false"));
	}

set
	{
	TorbeLio.SetOptionValue(Convert_initialized_local_object_variables_to_var_Key, value.ToString().ToLower());
	}
}

internal static bool Use_static_using
{
get
	{
	// The default is App.DefaultToCSharp6 turned into text rather than a literal, so this flag's
	// initial state follows that value, and its ToString must produce text ToBoolean accepts, such
	// as "True" or "False".
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Use_static_using_Key, App.DefaultToCSharp6.ToString()));
	}

set
	{
	TorbeLio.SetOptionValue(Use_static_using_Key, value.ToString().ToLower());
	}
}

internal static bool Use_exception_filters
{
get
	{
	// Shares the App.DefaultToCSharp6 default with Use_static_using and
	// Use_2015_auto_property_enhancements, so all three start in the same state.
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Use_exception_filters_Key, App.DefaultToCSharp6.ToString()));
	}

set
	{
	TorbeLio.SetOptionValue(Use_exception_filters_Key, value.ToString().ToLower());
	}
}

internal static bool Use_2015_auto_property_enhancements
{
get
	{
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Use_2015_auto_property_enhancements_Key, App.DefaultToCSharp6.ToString()));
	}

set
	{
	TorbeLio.SetOptionValue(Use_2015_auto_property_enhancements_Key, value.ToString().ToLower());
	}
}

internal static bool Include_VB_Project_Reference
{
get
	{
	// Defaults to "true", as does Include_MyComputer_Helper_File below.
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Include_VB_Project_Reference_Key, "true"));
	}

set
	{
	TorbeLio.SetOptionValue(Include_VB_Project_Reference_Key, value.ToString().ToLower());
	}
}

internal static bool Include_MyComputer_Helper_File
{
get
	{
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Include_MyComputer_Helper_File_Key, "true"));
	}

set
	{
	TorbeLio.SetOptionValue(Include_MyComputer_Helper_File_Key, value.ToString().ToLower());
	}
}

internal static bool Fully_qualify_System_types_added_by_converter
{
get
	{
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Fully_qualify_System_types_added_by_converter_Key, "false"));
	}

set
	{
	TorbeLio.SetOptionValue(Fully_qualify_System_types_added_by_converter_Key, value.ToString().ToLower());
	}
}

internal static string Convert_vbCrLf
{
get
	{
	// No ToBoolean here: the stored text is returned as it is, with the NewLine constant's text
	// passed as the default.
	return TorbeLio.GetOptionValue(Convert_vbCrLf_Key, NewLine);
	}

set
	{
	// Stored verbatim and not lowercased, unlike the boolean setters, so the getter returns
	// exactly the spelling that was set.
	TorbeLio.SetOptionValue(Convert_vbCrLf_Key, value);
	}
}

internal static bool Convert_ASP_NET
{
get
	{
	// Defaults to "true".
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Convert_ASP_NET_Key, "true"));
	}

set
	{
	TorbeLio.SetOptionValue(Convert_ASP_NET_Key, value.ToString().ToLower());
	}
}

internal static bool Start_LINQ_Queries_on_New_Line
{
get
	{
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Start_LINQ_Queries_on_New_Line_Key, "false"));
	}

set
	{
	TorbeLio.SetOptionValue(Start_LINQ_Queries_on_New_Line_Key, value.ToString().ToLower());
	}
}

internal static bool Suppress_Case_Adjustments
{
get
	{
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Suppress_Case_Adjustments_Key, "false"));
	}

set
	{
	TorbeLio.SetOptionValue(Suppress_Case_Adjustments_Key, value.ToString().ToLower());
	}
}

internal static bool Suppress_Casting
{
get
	{
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Suppress_Casting_Key, "false"));
	}

set
	{
	TorbeLio.SetOptionValue(Suppress_Casting_Key, value.ToString().ToLower());
	}
}

internal static bool Explicit_Interface_Implementation
{
get
	{
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Explicit_Interface_Implementation_Key, "false"));
	}

set
	{
	TorbeLio.SetOptionValue(Explicit_Interface_Implementation_Key, value.ToString().ToLower());
	}
}

internal static bool Convert_Handles_Strictly
{
get
	{
	// Read independently of Apply_Convert_Handles_Strictly_to_Designer_Files; nothing in this
	// class ties the two flags together, and both default to "false".
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Convert_Handles_Strictly_Key, "false"));
	}

set
	{
	TorbeLio.SetOptionValue(Convert_Handles_Strictly_Key, value.ToString().ToLower());
	}
}

internal static bool Apply_Convert_Handles_Strictly_to_Designer_Files
{
get
	{
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Apply_Convert_Handles_Strictly_to_Designer_Files_Key, "false"));
	}

set
	{
	TorbeLio.SetOptionValue(Apply_Convert_Handles_Strictly_to_Designer_Files_Key, value.ToString().ToLower());
	}
}

internal static bool Convert_VB_Numeric_Casts_Strictly
{
get
	{
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Convert_VB_Numeric_Casts_Strictly_Key, "false"));
	}

set
	{
	TorbeLio.SetOptionValue(Convert_VB_Numeric_Casts_Strictly_Key, value.ToString().ToLower());
	}
}

internal static bool Convert_String_Functions
{
get
	{
	// Defaults to "true", while the two Strict_Conversion flags below default to "false" and are
	// stored as separate entries.
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Convert_String_Functions_Key, "true"));
	}

set
	{
	TorbeLio.SetOptionValue(Convert_String_Functions_Key, value.ToString().ToLower());
	}
}

internal static bool Strict_Conversion_of_String_Function_Calls
{
get
	{
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Strict_Conversion_of_String_Function_Calls_Key, "false"));
	}

set
	{
	TorbeLio.SetOptionValue(Strict_Conversion_of_String_Function_Calls_Key, value.ToString().ToLower());
	}
}

internal static bool Strict_Conversion_of_String_Comparisons
{
get
	{
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Strict_Conversion_of_String_Comparisons_Key, "false"));
	}

set
	{
	TorbeLio.SetOptionValue(Strict_Conversion_of_String_Comparisons_Key, value.ToString().ToLower());
	}
}

internal static bool Convert_Date_Functions
{
get
	{
	// This and the Val, IsNumeric, IsDate and DateDiff function options below all default to
	// "true".
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Convert_Date_Functions_Key, "true"));
	}

set
	{
	TorbeLio.SetOptionValue(Convert_Date_Functions_Key, value.ToString().ToLower());
	}
}

internal static bool Convert_Val_Function
{
get
	{
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Convert_Val_Function_Key, "true"));
	}

set
	{
	TorbeLio.SetOptionValue(Convert_Val_Function_Key, value.ToString().ToLower());
	}
}

internal static bool Convert_IsNumeric_Function
{
get
	{
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Convert_IsNumeric_Function_Key, "true"));
	}

set
	{
	TorbeLio.SetOptionValue(Convert_IsNumeric_Function_Key, value.ToString().ToLower());
	}
}

internal static bool Convert_IsDate_Function
{
get
	{
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Convert_IsDate_Function_Key, "true"));
	}

set
	{
	TorbeLio.SetOptionValue(Convert_IsDate_Function_Key, value.ToString().ToLower());
	}
}

internal static bool Convert_DateDiff_Function
{
get
	{
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Convert_DateDiff_Function_Key, "true"));
	}

set
	{
	TorbeLio.SetOptionValue(Convert_DateDiff_Function_Key, value.ToString().ToLower());
	}
}

internal static int Warning_Level
{
get
	{
	// Parsed by MainForm.ConvertToIntegerSafe instead of int.Parse, with the text "1" passed as
	// the default.
	return MainForm.ConvertToIntegerSafe(TorbeLio.GetOptionValue(Warning_Level_Key, "1"));
	}

set
	{
	// An int needs no lowercasing; it is written as its decimal text, e.g. 3 becomes "3", which
	// the getter parses back.
	TorbeLio.SetOptionValue(Warning_Level_Key, value.ToString());
	}
}

internal static bool Nullable_Short_Syntax
{
get
	{
	// Defaults to "true", like the ASP.NET and function-conversion options.
	return System.Convert.ToBoolean(TorbeLio.GetOptionValue(Nullable_Short_Syntax_Key, "true"));
	}

set
	{
	TorbeLio.SetOptionValue(Nullable_Short_Syntax_Key, value.ToString().ToLower());
	}
}
}
