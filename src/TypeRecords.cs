using System.Collections.Generic;

/// <summary>
/// A reference from one declared type to another (its base class or an implemented interface), as
/// written in the Inherits or Implements clause.
/// </summary>
internal class TypeReference
{
	/// <summary>
	/// The last member name of the reference, without qualifier or type arguments.
	/// </summary>
	internal string SimpleName;
	/// <summary>
	/// The name as written, without type arguments.
	/// </summary>
	internal string Name;
	/// <summary>
	/// The name qualified by the namespace and type it was resolved in.
	/// </summary>
	internal string QualifiedName;
	internal string TypeArguments;
	internal int TypeParameterCount;
	internal bool IsModule;
	/// <summary>
	/// The namespace, imports and base classes in force where the reference was written, used to
	/// resolve it again from another place.
	/// </summary>
	internal string QualificationAtDeclaration = "";
	internal List<string> ImportsList = new List<string>();
	internal List<string> BaseClasses = new List<string>();

	internal TypeReference(string simpleName, string name, string qualifiedName, string typeArguments)
	{
		SimpleName = simpleName;
		Name = name;
		QualifiedName = qualifiedName;
		TypeArguments = typeArguments;
		TypeParameterCount = InstantCSharp.StaticVars.GetTypeArgumentCount(typeArguments);
	}

	/// <summary>
	/// Two references are equal when they name the same qualified type with the same number of
	/// type parameters, so a set of interfaces holds each interface once.
	/// </summary>
	public override bool Equals(object obj)
	{
		TypeReference other = obj as TypeReference;
		return other != null && other.QualifiedName == QualifiedName && other.TypeParameterCount == TypeParameterCount;
	}

	public override int GetHashCode()
	{
		return (QualifiedName ?? "").GetHashCode() ^ TypeParameterCount;
	}
}

/// <summary>
/// A type declared in the code being converted (class, structure, interface, enum or delegate),
/// recorded by the code-details pass and read by TypeMembers and the converter.
/// </summary>
internal class TypeDefinition : ITypeTraits
{
	/// <summary>
	/// The full name, qualified by the enclosing namespaces and types.
	/// </summary>
	internal string Name;
	/// <summary>
	/// The declared name only.
	/// </summary>
	internal string ClassName;
	internal TypeReference BaseClass;
	internal List<TypeReference> Interfaces = new List<TypeReference>();
	internal TypeCategory Kind;
	internal bool IsPartial;
	/// <summary>
	/// The modifiers of the declaration, such as "Public" or "Friend".
	/// </summary>
	internal string Access;
	internal bool HasInitializeComponent;
	/// <summary>
	/// Lower-case names of the designer components created in InitializeComponent, including those
	/// inherited from a designer base type.
	/// </summary>
	internal List<string> DesignerComponents = new List<string>();
	internal bool HasPageInit;
	internal bool HasParameterlessConstructor;
	internal int ConstructorCount;
	internal bool HasSharedConstructor;
	internal bool IsMarked;
	internal bool IsModule;
	internal List<string> TypeParameters;

	internal TypeDefinition(string className, string name, TypeCategory kind, bool isPartial, string access, List<string> typeParameters)
	{
		ClassName = className;
		Name = name;
		Kind = kind;
		IsPartial = isPartial;
		Access = access;
		TypeParameters = typeParameters;
	}

	internal int TypeParameterCount
	{
		get
		{
			return TypeParameters == null ? 0 : TypeParameters.Count;
		}
	}

	int ITypeTraits.TypeParams
	{
		get
		{
			return TypeParameterCount;
		}
	}

	string ITypeTraits.FullyQualifiedName
	{
		get
		{
			return Name;
		}
	}
}

/// <summary>
/// A member name whose call gives a known primitive type, such as "Count" or "IndexOf" giving int.
/// A member marked QualifiedOnly is recognised only after a qualifier ("x.Count"); the others also
/// as a plain call ("Len(x)").
/// </summary>
internal class MethodReturnType
{
	internal string Name;
	internal PrimitiveType ReturnType;
	internal bool QualifiedOnly;

	internal MethodReturnType(string name, PrimitiveType returnType, bool qualifiedOnly)
	{
		Name = name;
		ReturnType = returnType;
		QualifiedOnly = qualifiedOnly;
	}
}

/// <summary>
/// A type split into its name, its generic part and its array part, as cached by TypeInference for
/// an expression.
/// </summary>
internal class ExpressionTypeParts
{
	internal string TypeName;
	internal string GenericPart;
	internal string ArrayPart;

	internal ExpressionTypeParts(string typeName, string genericPart, string arrayPart)
	{
		TypeName = typeName;
		GenericPart = genericPart;
		ArrayPart = arrayPart;
	}
}

/// <summary>
/// An indexer of a type: the member name the usage is looked up by, the number of arguments it
/// takes and the type it returns.
/// </summary>
internal class IndexerRecord
{
	internal string LookFor;
	internal int MinArguments;
	internal int MaxArguments;
	internal string ReturnType;
	internal string DeclaringType;
	internal bool IsDefault;
	internal bool IsStatic;
	/// <summary>
	/// True when the converted usage is written with square brackets instead of a call.
	/// </summary>
	internal bool UsesBrackets;

	internal IndexerRecord(string lookFor, int minArguments, int maxArguments, string returnType, string declaringType, bool isDefault, bool isStatic)
	{
		LookFor = lookFor;
		MinArguments = minArguments;
		MaxArguments = maxArguments;
		ReturnType = returnType;
		DeclaringType = declaringType;
		IsDefault = isDefault;
		IsStatic = isStatic;
	}
}

/// <summary>
/// A variable declared by a Catch clause, with the parts of its declared type, so the converted
/// catch block can declare it.
/// </summary>
internal class CatchVariable
{
	internal string Name;
	internal string TypeName;
	internal string GenericPart;
	internal string ArrayPart;
}

/// <summary>
/// A loop variable declared in a For Each header, with its type, generic part and array rank.
/// KeepDeclaration is set when the variable is used after the loop, so its declaration stays where
/// it is.
/// </summary>
internal class ForEachVariable
{
	internal string Name;
	internal string TypeName;
	internal bool KeepDeclaration;
	internal string GenericPart;
	internal string RankSpecifier;
}
