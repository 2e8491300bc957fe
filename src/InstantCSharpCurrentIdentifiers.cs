/*
 * Tracks, in static state shared across the conversion, a stack of entered classes and a stack of
 * namespace names, and caches names derived from them. enterClass and exitClass push and pop class
 * roles, while StackPush and StackPop manage namespace names. Each of these recomputes the cached
 * values that depend on it, so the cached properties are current only after those calls. Most
 * queries read only the innermost class role and return an empty string, zero, false or null when
 * no class has been entered. Cleanup empties both stacks and the cached names.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// This class keeps track of the identifier roles in the code - such as the current namespace, the current class, etc.
/// </summary>
internal static class InstantCSharpCurrentIdentifiers
{
	/// <summary>
	/// Class roles with the innermost class on top; type parameters, bounds, tag and generic
	/// arguments are read only from the top entry.
	/// </summary>
	private static Stack<InstantCSharpIdentifierRole> oStack = new Stack<InstantCSharpIdentifierRole>();

	/// <summary>
	/// Namespace names pushed by StackPush, with the innermost on top.
	/// </summary>
	private static Stack<String> oBraceStack = new Stack<String>();
	private static string msClassName = "";
	private static string msParentClassName = "";
	private static string msCurrentNamespace = "";

	private static bool bSemicolonOnNamespace = false;
	private static bool mbHasEnclosingNamespace = false;
	private static bool mbTypeContextFlag = false;


	internal static bool InstantCSharpUpdateTypeNameOnGenNew
	{
		get
		{
			return bSemicolonOnNamespace;
		}
		set
		{
			bSemicolonOnNamespace = value;
		}
	}

	internal static bool HasEnclosingNamespace
	{
		get
		{
			return mbHasEnclosingNamespace;
		}
		set
		{
			mbHasEnclosingNamespace = value;
		}
	}

	internal static String CurrentClassTag
	{
		get
		{
			if (oStack.Count > 0)
			{
				return oStack.Peek().Tag;
			}
			return "";
		}
		set
		{
			// With no class entered, the assigned tag is dropped.
			if (oStack.Count > 0)
			{
				oStack.Peek().Tag = value;
			}
		}
	}

	internal static List<String> CurrentClassGenericArguments
	{
		get
		{
			if (oStack.Count > 0)
			{
				return oStack.Peek().GenericArguments;
			}
			return null;
		}
		set
		{
			if (oStack.Count > 0)
			{
				oStack.Peek().GenericArguments = value;
			}
		}
	}

	internal static String GetCurrentClassGenericArgument(int index)
	{
		if (oStack.Count > 0)
		{
			List<String> oGenericArguments = oStack.Peek().GenericArguments;
			// Returns an empty string when there is no class, no argument list, or the index is
			// past the end, e.g. index 2 of a two-item list.
			if (oGenericArguments != null && oGenericArguments.Count > index)
			{
				return oGenericArguments[index];
			}
		}

		return "";
	}

	internal static bool TypeContextFlag
	{
		get
		{
			return mbTypeContextFlag;
		}
		set
		{
			mbTypeContextFlag = value;
		}
	}

	/// <summary>
	/// HasEnclosingNamespace, TypeContextFlag and InstantCSharpUpdateTypeNameOnGenNew are not reset
	/// here.
	/// </summary>
	internal static void Cleanup()
	{
		msClassName = "";
		msParentClassName = "";
		msTypes.Clear();
		msCurrentNamespace = "";
		msFullClassName = "";
		msFullEnclosedClassName = "";
		oBraceStack.Clear();
		oStack.Clear();
	}

	internal static bool IsCurrentClassTypeParameter(String sName)
	{
		if (oStack.Count > 0 && oStack.Peek().TypeParameters != null && oStack.Peek().TypeParameters.Contains(sName))
		{
			return true;
		}
		return false;
	}

	internal static bool GetTypeParameterPositions(String sFirstType, String sSecondType, out int iFirstIndex, out int iSecondIndex)
	{
		iFirstIndex = -1;
		iSecondIndex = -1;
		// Both indexes start at -1 and stay so when there is no class or no type-parameter list;
		// otherwise TranslateCode searches the innermost class's parameters.
		if (oStack.Count > 0 && oStack.Peek().TypeParameters != null && TranslateCode.GetTypeParameterPositions(oStack.Peek().TypeParameters, sFirstType, sSecondType, out iFirstIndex, out iSecondIndex))
		{
			return true;
		}
		return false;
	}

	internal static bool CurrentClassHasTypeParameter
	{
		get
		{
			return oStack != null && oStack.Count > 0 && oStack.Peek().TypeParameters != null && oStack.Peek().TypeParameters.Count > 0;
		}
	}

	internal static int CurrentClassNumberOfTypeParameters
	{
		get
		{
			if (oStack != null && oStack.Count > 0 && oStack.Peek().TypeParameters != null)
			{
				return oStack.Peek().TypeParameters.Count;
			}

			return 0;
		}
	}

	internal static List<String> ClassTypeParameters
	{
		get
		{
		    if (oStack != null && oStack.Count > 0 && oStack.Peek().TypeParameters != null)
		    {
		        return oStack.Peek().TypeParameters;
		    }

		    // A new empty list is returned when nothing applies, so callers can iterate without a
		    // null check, but adding to it changes no state.
		    return new List<String>();
        }
	}

	internal static String CurrentClassTypeParametersString
	{
		get
		{
			String sConcatClassParameters = "";
		    List<String> oClassTypeParameters = ClassTypeParameters;
		    // Parameters T and U give "<T, U>"; no parameters give an empty string.
		    if (oClassTypeParameters.Count > 0)
		    {
		    	foreach (String sParameter in oClassTypeParameters)
		    	{
		    		if (sConcatClassParameters.Length > 0)
		    		{
		    			sConcatClassParameters += ", ";
		    		}
		    		sConcatClassParameters += sParameter;
		    	}
		    }

		    if (sConcatClassParameters.Length > 0)
		    {
		    	return "<" + sConcatClassParameters + ">";
		    }
		    
		    return "";
		}
	}

	internal static String MethodTypeParametersString
	{
		get
		{
			String sConcatMethodParameters = "";
			// msTypes holds the type parameters of the role just outside the innermost one, as
			// filled by updateIdentifiersForClassName.
			if (msTypes.Count > 0)
			{
				foreach (String sParameter in msTypes)
				{
					if (sConcatMethodParameters.Length > 0)
					{
						sConcatMethodParameters += ", ";
					}
					sConcatMethodParameters += sParameter;
				}
			}
			if (sConcatMethodParameters.Length > 0)
			{
				return "<" + sConcatMethodParameters + ">";
			}

			return "";
		}
	}

	internal static String MethodTypeParametersStringForVB
	{
		get
		{
			String sConcatMethodParameters = "";
			if (msTypes.Count > 0)
			{
				foreach (String sParameter in msTypes)
				{
					if (sConcatMethodParameters.Length > 0)
					{
						sConcatMethodParameters += ", ";
					}
					sConcatMethodParameters += sParameter;
				}
			}
			if (sConcatMethodParameters.Length > 0)
			{
				// Same join in Visual Basic syntax, so T and U give "(Of T, U)".
				return "(Of " + sConcatMethodParameters + ")";
			}

			return "";
		}
	}

	internal static int CurrentCount
	{
		get
		{
			return oStack.Count;
		}
	}

	internal static void enterClass(String sClassName, List<String> oTypeParameters, Dictionary<string, List<string>> tTypeParameterTypeBounds)
	{
		// Entering a class with the same name as the innermost one does nothing: no role is pushed
		// and no names are recomputed.
		if (oStack.Count > 0 && oStack.Peek().ClassName == sClassName)
		{
			return;
		}
		oStack.Push(new InstantCSharpIdentifierRole(sClassName, oTypeParameters));
		// Bounds are attached after the push so they belong to the new role.
		oStack.Peek().TypeParameterTypeBounds = tTypeParameterTypeBounds;

		// Class names must be rebuilt first, because updateFullClassNames reads ClassName and
		// ParentClassName.
		updateIdentifiersForClassName();

		updateFullClassNames();
	}

	internal static void AddMethodTypeParameters(string sMethodName, int iTypeParameters)
	{
		// Ignored when no class is entered or the method name is empty. Parameters added here
		// accumulate on the current role until it is popped.
		if (oStack.Count > 0 && sMethodName.Length > 0)
		{
			if (oStack.Peek().MethodTypeParameters == null)
			{
				oStack.Peek().MethodTypeParameters = new List<string>();
			}
			List<string> oTypeParameters = TypesMappingsFunctions.VbStyleListOfTypeParameters(sMethodName, iTypeParameters);
			oStack.Peek().MethodTypeParameters.AddRange(oTypeParameters);
		}
	}

	internal static void AddCastMethodTypeParameters(List<String> oMethodTypeParameters)
	{
		if (oStack.Count > 0 && oMethodTypeParameters != null && oMethodTypeParameters.Count > 0)
		{
			if (oStack.Peek().MethodTypeParameters == null)
			{
				oStack.Peek().MethodTypeParameters = new List<string>();
			}
			foreach (string oMethodTypeParameter in oMethodTypeParameters)
			{
				string sClassName;
				string sTypeParameters;
				// Each entry is split into a base name and type-argument text so its arity can be
				// passed to the translation.
				TranslateCode.GetClassNameAndTypeParameters(oMethodTypeParameter, out sClassName, out sTypeParameters);
				int iNumberOfTypeParameters = TranslateCode.GetNumberOfTypeParameters(sTypeParameters);

				string sTranslatedName;
				JavaTypeInfo oJavaTypeInfo = TypesMappingsFunctions.TranslateType(sClassName, iNumberOfTypeParameters, out sTranslatedName);
				// When a translation exists, the translated name is added and the whole
				// accumulated list is registered under the type's original name; otherwise the
				// untranslated base name is kept.
				if (oJavaTypeInfo != null)
				{
					oStack.Peek().MethodTypeParameters.Add(sTranslatedName);
					TypesMappingsFunctions.AddMethodTypeParametersToTypesMap(oJavaTypeInfo.OriginalName, oStack.Peek().MethodTypeParameters);
				}
				else
				{
					oStack.Peek().MethodTypeParameters.Add(sClassName);
				}
			}
		}
	}

	internal static List<String> AllMethodTypeParameters
	{
		get
		{
			if (oStack.Count > 0)
			{
				List<String> oAllMethodTypeParameters = new List<String>();
				// ToArray lists the top first, so the innermost role's method type parameters come
				// first. The result is null with no class entered and empty when no role has any.
				InstantCSharpIdentifierRole[] oStackArray = oStack.ToArray();
				foreach (InstantCSharpIdentifierRole oRole in oStackArray)
				{
					if (oRole.MethodTypeParameters != null)
					{
						oAllMethodTypeParameters.AddRange(oRole.MethodTypeParameters);
					}
				}
				return oAllMethodTypeParameters;
			}
			return null;
		}
	}

	internal static bool TypeParameterHasBound(String sTypeParameter, String sType)
	{
		// Only the innermost class's bounds are checked. An exact string match returns before the
		// broader IsSameType comparison.
		if (oStack.Count > 0 && oStack.Peek().TypeParameterTypeBounds != null && oStack.Peek().TypeParameterTypeBounds.ContainsKey(sTypeParameter))
		{
			foreach (String sBound in oStack.Peek().TypeParameterTypeBounds[sTypeParameter])
			{
				if (sBound == sType)
				{
					return true;
				}
				if (TypeFunctions.IsSameType(sBound, sType))
				{
					return true;
				}
			}
		}
		return false;
	}

	internal static void exitClass()
	{
		if (oStack.Count > 0)
		{
			oStack.Pop();
		}
		// Popping is skipped on an empty stack, but the cached names are recomputed either way.
		updateIdentifiersForClassName();
		updateFullClassNames();
	}

	internal static int NamespaceCount
	{
		get
		{
			return oBraceStack.Count;
		}
	}

	internal static void StackPush(String sNamespace)
	{
		if (oBraceStack.Count > 0)
		{
			// A name equal to the innermost one is ignored without recomputing, except the
			// unnamed-namespace marker, which is pushed again so each unnamed level gets its own
			// entry.
			if (oBraceStack.Peek() == sNamespace)
			{
				if (sNamespace == InstantCSharpConstants.UnnamedNamespace)
				{
					oBraceStack.Push(sNamespace);
				}
				else
				{
					return;
				}
			}
			else if (ConversionSettings.SourceLanguage == CodeLanguage.JavaCode)
			{
				// For Java source a different name replaces the whole stack, leaving only the new
				// name.
				oBraceStack.Clear();
				oBraceStack.Push(sNamespace);
			}
			else
			{
				oBraceStack.Push(sNamespace);
			}
		}
		else
		{
			oBraceStack.Push(sNamespace);
		}
		updateNamespace();
		updateFullClassNames();
	}

	internal static String StackPop()
	{
		if (oBraceStack.Count > 0)
		{
			// Returns the removed name; an empty stack gives an empty string and nothing is
			// recomputed.
			String ret = oBraceStack.Pop();
			updateNamespace();
			updateFullClassNames();
			return ret;
		}
		return "";
	}

	internal static String getCurrentClassName()
	{
		if (oStack == null || oStack.Count == 0)
		{
			return "";
		}
		return oStack.Peek().ClassName;
	}

	internal static String ClassName
	{
		get
		{
			return msClassName;
		}
	}

	internal static String ParentClassName
	{
		get
		{
			return msParentClassName;
		}
	}

	private static void updateIdentifiersForClassName()
	{
		msClassName = "";
		msParentClassName = "";
		msTypes.Clear();
		// ToArray puts the innermost role at index 0, so walking from the end builds the dotted
		// chain from outermost to innermost; roles with empty names are skipped.
		InstantCSharpIdentifierRole[] oStackArray = oStack.ToArray();
		for (int i = oStackArray.Length - 1; i > -1; i--)
		{
			if (oStackArray[i].ClassName.Length > 0)
			{
				if (msClassName.Length == 0)
				{
					msClassName = oStackArray[i].ClassName;
				}
				else
				{
					msClassName = msClassName + "." + oStackArray[i].ClassName;
				}
			}
			// At index 1, the second-innermost role, the chain built so far becomes the parent
			// name and that role's type parameters fill msTypes. For example, entering Outer, Mid
			// and Inner gives ClassName Outer.Mid.Inner, ParentClassName Outer.Mid and Mid's
			// parameters. With one class entered, the parent stays empty.
			if (i == 1)
			{
				msParentClassName = msClassName;
				if (oStackArray[i].TypeParameters != null)
				{
					foreach (String sTypeParameter in oStackArray[i].TypeParameters)
					{
						msTypes.Add(sTypeParameter);
					}
				}
			}
		}
	}

	internal static String getCurrentType()
	{
		// Returns the innermost namespace name, or an empty string.
		if (oBraceStack.Count > 0)
		{
			return oBraceStack.Peek();
		}
		return "";
	}

	internal static String OutermostNamespace
	{
		get
		{
			if (oBraceStack.Count > 0)
			{
				// The last array element is the bottom of the stack, the earliest namespace still
				// on it.
				return oBraceStack.ToArray()[oBraceStack.Count - 1];
			}
			return "";
		}
	}

	internal static String CurrentNamespace
	{
		get
		{
			return msCurrentNamespace;
		}
	}

	private static void updateNamespace()
	{
		if (oBraceStack == null || oBraceStack.Count == 0)
		{
			msCurrentNamespace = "";
			return;
		}
		msCurrentNamespace = _namespaceFunctions.concatenateNamespaces(oBraceStack);
	}

	internal static IEnumerable<String> GetOuterTypes()
	{
		// Yields the parent chain, then each shorter prefix cut at a dot, each prefixed by the
		// current namespace when there is one. For example, parent A.B.C in namespace N yields
		// N.A.B.C, N.A.B and N.A. Nothing is yielded without a parent.
		if (ParentClassName.Length > 0)
		{
			String sOuterType = ParentClassName;

			if (CurrentNamespace.Length > 0)
			{
				yield return CurrentNamespace + "." + sOuterType;
			}
			else
			{
				yield return sOuterType;
			}

			int iDot = sOuterType.Length;
			while ((iDot = _formatFunctions.LastIndexOfChar(sOuterType, '.', iDot - 1)) > -1)
			{
				if (CurrentNamespace.Length > 0)
				{
					yield return CurrentNamespace + "." + sOuterType.Substring(0, iDot);
				}
				else
				{
					yield return sOuterType.Substring(0, iDot);
				}
			}
		}
	}

	internal static string FullClassName
	{
		get
		{
			return msFullClassName;
		}
	}

	internal static String FullEnclosedClassName
	{
		get
		{
			return msFullEnclosedClassName;
		}
	}

	private static void updateFullClassNames()
	{
		// FullClassName joins the namespace and the class chain, and FullEnclosedClassName joins
		// the namespace and the parent chain; when a chain is empty, the value falls back to the
		// bare namespace.
		String sNamespace = CurrentNamespace;
		String sClassName = ClassName;
		if (sClassName.Length > 0)
		{
			if (sNamespace.Length > 0)
			{
				msFullClassName = sNamespace + "." + sClassName;
			}
			else
			{
				msFullClassName = sClassName;
			}
		}
		else
		{
			msFullClassName = sNamespace;
		}

		String sOuterClassName = ParentClassName;

		if (sOuterClassName.Length > 0)
		{
			if (sNamespace.Length > 0)
			{
				msFullEnclosedClassName = sNamespace + "." + sOuterClassName;
			}
			else
			{
				msFullEnclosedClassName = sOuterClassName;
			}
		}
		else
		{
			msFullEnclosedClassName = sNamespace;
		}
	}

	internal static bool IsTopLevel(int iLevel)
	{
		// Level 1 is top level inside an enclosing namespace and level 0 otherwise, so level 0
		// with HasEnclosingNamespace set returns false.
		if (HasEnclosingNamespace)
		{
			if (iLevel == 1)
			{
				return true;
			}
		}
		else if (iLevel == 0)
		{
			return true;
		}
		return false;
	}

	private static String msFullClassName = "";
	private static String msFullEnclosedClassName = "";

	/// <summary>
	/// Rebuilt on every class enter or exit from the second-innermost role's type parameters.
	/// </summary>
	private static List<String> msTypes = new List<String>();

	/// <summary>
	/// One role per entered class: its name, its type parameters, bounds keyed by parameter name,
	/// method type parameters gathered while inside it, generic arguments and a free-form tag.
	/// </summary>
	private class InstantCSharpIdentifierRole
	{
		internal String ClassName;
		internal List<String> TypeParameters;
		internal List<String> GenericArguments;
		internal Dictionary<string, List<string>> TypeParameterTypeBounds;
		internal List<String> MethodTypeParameters;
		internal String Tag = "";

		internal InstantCSharpIdentifierRole(String sClassName, List<String> oTypeParameters)
		{
			ClassName = sClassName;
			TypeParameters = oTypeParameters;
		}
	}
}
