using System.Collections.Generic;

/// <summary>
/// Symbol for a type declared in the converted program; Types_to_Add_To_Program is the set handed
/// in by the caller, not a copy.
/// </summary>
internal class Business_Symbol : ISymbol
{
	internal string Name;

	internal int Number_of_Type_Parameters;

	/// <summary>
	/// Null when this symbol does not take its type parameters from an enclosing symbol.
	/// </summary>
	internal Business_Symbol Type_Parameter_Owner;

	internal HashSet<StringBuilderWrapper> Types_to_Add_To_Program;

	internal List<TriviaDataWithSource> Data_Members = new List<TriviaDataWithSource>();

	internal List<string> Data_Members_Names = new List<string>();

	internal Business_Symbol(string name, int number_of_type_parameters, Business_Symbol type_parameter_owner, HashSet<StringBuilderWrapper> types_to_add)
	{
		Name = name;
		Number_of_Type_Parameters = number_of_type_parameters;
		Type_Parameter_Owner = type_parameter_owner;
		Types_to_Add_To_Program = types_to_add;
	}

	int ISymbol.TypeParams
	{
		get
		{
			return Number_of_Type_Parameters;
		}
	}

	/// <summary>
	/// Name is reported as the fully qualified name, so it must already be qualified when the
	/// symbol is constructed.
	/// </summary>
	string ISymbol.FullyQualifiedName
	{
		get
		{
			return Name;
		}
	}
}

/// <summary>
/// Symbol for a referenced type outside the converted program; it has only a name and a
/// type-parameter count.
/// </summary>
internal class External_Symbol : ISymbol
{
	internal string Name;

	internal int Number_of_Type_Parameters;

	internal External_Symbol(string name, int number_of_type_parameters)
	{
		Name = name;
		Number_of_Type_Parameters = number_of_type_parameters;
	}

	int ISymbol.TypeParams
	{
		get
		{
			return Number_of_Type_Parameters;
		}
	}

	string ISymbol.FullyQualifiedName
	{
		get
		{
			return Name;
		}
	}
}
