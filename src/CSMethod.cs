/*
 * Describes one method by its name, return type, modifiers and raw parameter text. At construction
 * it also takes context from static state: the containing type from _g642._g682, imports from
 * ElvaLin_g1705._g1721 and type parameters from _g642._g669.
 */
using System.Collections.Generic;

internal class CSMethod
{
	internal string Name;
	internal string ReturnType;
	internal string Modifiers;
	internal string Parameters;
	internal bool HasParameters;
	internal int ParameterCount;
	internal string ContainingType;
	internal List<string> Imports;
	internal List<string> TypeParameters;

	internal CSMethod(string name, string returnType, string modifiers, string parameters)
	{
        Name = name;
		ReturnType = returnType;
		Modifiers = modifiers;
		// Any non-empty parameter text counts as having parameters, independent of the count that
		// _g404._g414 computes.
		HasParameters = (parameters.Length > 0);
		ParameterCount = _g404._g414(parameters);
		Parameters = parameters;
		ContainingType = _g642._g682;
		Imports = ElvaLin_g1705._g1721;

		// The type parameters are copied into a new list, so later changes to _g642._g669 do not
		// reach this method; a null source stays null.
		if (_g642._g669 == null)
			TypeParameters = null;
		else
            TypeParameters = new List<string>(_g642._g669);
	}
}
