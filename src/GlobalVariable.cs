/*
 * Holds one variable's name, position, type name, scope and shared/read-only flags. The
 * constructor sets IsObjectType when TypeInference maps the type name to PrimitiveType.Object.
 */
using System;

internal class GlobalVariable
{
	internal string Name;
	internal int Line;
	internal int Column;
	internal bool IsShared;
	internal bool IsObjectType;
	internal string TypeName;
	internal int Scope;
	internal bool IsReadOnly;

	internal GlobalVariable(string name, int line, int column, string typeName, int scope, bool isShared, bool isReadOnly) 
	{
		Name = name;
		Line = line;
		Column = column;
		TypeName = typeName;
		IsObjectType = TypeInference.GetDataType(TypeName) == PrimitiveType.Object;
		Scope = scope;
		IsShared = isShared;
		IsReadOnly = isReadOnly;
	}
}
