/*
 * Holds what one scanned code item carries: its kind, name, modifiers, parameters and return type.
 * The constructor derives the parameter counts, a MethodSignature for methods only, whether a name
 * reference is tracked, and Is_Named. Name_Value_Reference then builds that reference on first
 * read and reuses it afterwards.
 */
using System.Collections.Generic;

internal class SearchFileCode
{
	internal CodeWorkType Code;

	internal string Partial_Type_Name;

	internal bool Has_Namespace_Or_Type;

	internal bool Contains_Directives;

	internal string Accessor;

	internal bool Is_Partial;

	internal bool Is_Override;

	internal int Number_of_Parameters;

	internal int Number_of_Optional_Parameters;

	internal List<ParamInfo> Method_Parameters;

	internal string Return_Type;

	internal bool Is_Named;

	internal ExpressionTreeData Expression_Tree_Data;

	internal MethodSignature Method_Signature;

	private bool reference_Created;

	private bool embedded_Lambda;

	internal string Name_Value;

	private string text_Value_Notations;

	internal string Related_Symbol;

	private bool tracks_Reference;

	private NameValueReference reference;

	internal SearchFileCode(CodeWorkType code, string partial_type_name, string name_value, bool has_namespace_or_type, bool contains_directives, string accessor, bool is_partial, bool is_override, string text_value_notations, string related_symbol, string return_type, List<ParamInfo> method_parameters, int number_of_optional_parameters, ExpressionTreeData expression_tree_data, bool is_variable, bool embedded_lambda)
	{
		Code = code;
		Partial_Type_Name = partial_type_name;
		Has_Namespace_Or_Type = has_namespace_or_type;
		Contains_Directives = contains_directives;
		Accessor = accessor;
		Is_Partial = is_partial;
		Is_Override = is_override;
		Method_Parameters = method_parameters;
		// With null parameters, both counts stay 0 and number_of_optional_parameters is ignored.
		if (Method_Parameters != null)
		{
			Number_of_Parameters = Method_Parameters.Count;
			Number_of_Optional_Parameters = number_of_optional_parameters;
		}
		Return_Type = return_type;
		Expression_Tree_Data = expression_tree_data;
		if (Code == CodeWorkType.Methods)
		{
			// Only methods get a signature; for other kinds it stays null. With 3 parameters, the
			// arguments here become true, 3, 3.
			Method_Signature = new MethodSignature(is_variable, false, false, Number_of_Parameters > 0, Number_of_Parameters, Number_of_Parameters, false);
		}
		Name_Value = name_value;
		embedded_Lambda = embedded_lambda;
		text_Value_Notations = text_value_notations;
		Related_Symbol = related_symbol;
		// Only variables, fields and properties get a NameValueReference; for every other kind the
		// property below returns null.
		tracks_Reference = is_variable || Code == CodeWorkType.Fields || Code == CodeWorkType.Properties;
		// related_symbol must not be null, since its Length is read. When it is empty, the result
		// rests on NameHelper.IsQualified alone.
		Is_Named = Related_Symbol.Length > 0 || NameHelper.IsQualified(name_value);
	}

	internal NameValueReference Name_Value_Reference
	{
		get
		{
			// A flag, not a null check, guards creation, so the reference is built at most once,
			// from the field values as they stand at that first read.
			if (tracks_Reference && !reference_Created)
			{
				reference = new NameValueReference(Name_Value, text_Value_Notations, Related_Symbol, false, Expression_Tree_Data, embedded_Lambda);
				reference_Created = true;
			}
			return reference;
		}
	}
}
