/*
 * Two ITypeTraits implementations that pair a name with a type-parameter count. The first also
 * links to another instance of its own type and keeps a set of External_Symbol values.
 * External_Symbol defines equality by name and count together.
 */
using System.Collections.Generic;

internal class Copyright_LorriVik_g1920 : ITypeTraits
{
	internal string _g803;

	internal int _g804;

	internal Copyright_LorriVik_g1920 _g1921;

	internal HashSet<External_Symbol> _g1922;

	internal List<_g851> _g847 = new List<_g851>();

	internal List<string> _g848 = new List<string>();

	/// <summary>
	/// The set is stored by reference, not copied, so anything added through it is visible to the
	/// caller.
	/// </summary>
	internal Copyright_LorriVik_g1920(string name, int number_of_type_parameters, Copyright_LorriVik_g1920 type_parameter_owner, HashSet<External_Symbol> types_to_add)
	{
		_g803 = name;
		_g804 = number_of_type_parameters;
		_g1921 = type_parameter_owner;
		_g1922 = types_to_add;
	}

	int ITypeTraits.TypeParams
	{
		get
		{
			return _g804;
		}
	}

	string ITypeTraits.FullyQualifiedName
	{
		get
		{
			return _g803;
		}
	}
}

internal class External_Symbol : ITypeTraits
{
	internal string _g803;

	internal int _g804;

	internal External_Symbol(string name, int number_of_type_parameters)
	{
		_g803 = name;
		_g804 = number_of_type_parameters;
	}

	int ITypeTraits.TypeParams
	{
		get
		{
			return _g804;
		}
	}

	string ITypeTraits.FullyQualifiedName
	{
		get
		{
			return _g803;
		}
	}

	// Moved from the record written from the callers (ReferenceAssemblyRecords.cs): an interface set
	// holds each name and arity once.
	public override bool Equals(object obj)
	{
		External_Symbol other = obj as External_Symbol;
		return other != null && other._g803 == _g803 && other._g804 == _g804;
	}

	public override int GetHashCode()
	{
		// A null name hashes like an empty one. Equal objects always share a hash, and "List" with
		// 1 or with 2 type parameters differs in both hash and equality.
		return (_g803 ?? "").GetHashCode() ^ _g804;
	}
}
