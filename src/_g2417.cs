using System.Collections.Generic;

// A delegate type declared in the code being converted, recorded by the code-details pass so
// later references to it can be recognised and qualified.

internal class _g2417 : _g1408
{
	internal string Name;
	/// <summary>
	/// The name qualified by the types and namespaces it is declared in.
	/// </summary>
	internal string _g803;
	internal int TypeParameterCount;
	/// <summary>
	/// Declared with Function (it returns a value) rather than Sub.
	/// </summary>
	internal bool IsFunction;
	internal string TypeParameters;
	internal int RequiredParameterCount;
	internal int ParameterCount;
	internal List<_g1529> Parameters;

	internal _g2417(string name, int typeParameterCount, bool isFunction, string typeParameters, int requiredParameterCount, int parameterCount, List<_g1529> parameters)
	{
		Name = name;
		string scope = PreprocessDirectiveStack.TypeAndNamespaceNesting;
		_g803 = scope.Length == 0 ? name : scope + "." + name;
		TypeParameterCount = typeParameterCount;
		IsFunction = isFunction;
		TypeParameters = typeParameters;
		RequiredParameterCount = requiredParameterCount;
		ParameterCount = parameterCount;
		Parameters = parameters;
	}

	int _g1408.TypeParams
	{
		get
		{
			return TypeParameterCount;
		}
	}

	string _g1408.FullyQualifiedName
	{
		get
		{
			return _g803;
		}
	}
}
