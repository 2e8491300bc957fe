/*
 * Keeps, in static fields, the stacks of types and namespaces that enclose the code being
 * converted, along with the generic type parameters of the current method and of the enclosing
 * types. Push, Pop, PushNamespace and PopNamespace change a stack and then rebuild cached strings
 * such as the dotted type path and the namespace-qualified paths. The properties only read those
 * caches, so the rebuild order inside each mutator matters. Method-level parameters are set by
 * SetStackGenericTypeParameters and cleared on their own. ClearAll resets every field except the
 * three option flags. Helper classes at the end look up converted generic parameters and join
 * namespace names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using static Extensions;
using InstantCSharp;

static class PreprocessDirectiveStack
{
    /// <summary>
    /// One entry on the type stack: the type's name, its generic parameters and constraints, and
    /// the method-level parameters and access modifier recorded while inside it.
    /// </summary>
    private class StackFrame
    {
        internal string sContainingType;
        internal List<string> m_GenericTypeParameters;
        internal List<string> m_convertedGenericTypeParameters;
        /// <summary>
        /// Maps each type parameter to its constraint names; GetConvertedGenericTypeParameter uses
        /// the first name in a list.
        /// </summary>
        internal Dictionary<string, List<string>> m_typeParameterConstraintsClause;
        internal List<string> m_GenericMethodParameters;
        internal string sAccessModifier = "";
        internal StackFrame(string container, List<string> genericParams)
        {
            sContainingType = container;
            m_GenericTypeParameters = genericParams;
            // The flag is read when the frame is built, so turning it on later does not register
            // the parameters of frames already stacked.
            if (PreprocessDirectiveStack.useGenericTypeParametersInConversion && m_GenericTypeParameters != null)
            {
                foreach (string genericParam in m_GenericTypeParameters)
                    SharedHelpers.AddUsedItem(genericParam);
            }
        }
    }
    /// <summary>
    /// The innermost type is on top, and every Peek-based member below describes that innermost
    /// frame.
    /// </summary>
    static Stack<StackFrame> m_TypeStack = new Stack<StackFrame>();
    static Stack<string> m_Namespace = new Stack<string>();
    static string m_namespaceNesting = "";
    /// <summary>
    /// Names of all stacked types joined with '.', from outermost to innermost, with empty names
    /// skipped; ContainersNestingWasUpdated rebuilds it.
    /// </summary>
    static string m_typeNesting = "";
    static string m_typeAndNamespaceNesting = "";
    /// <summary>
    /// Path down to the type directly around the innermost one; it is "" when fewer than two types
    /// are stacked.
    /// </summary>
    static string m_outerType = "";
    /// <summary>
    /// Generic parameters of that surrounding type, not of the innermost one.
    /// </summary>
    static List<string> m_genericTypeParameters = new List<string>();
    static string m_outerTypeAndNamespaceNesting = "";

    internal static bool useSpecializations
    {
        get
        {
            return m_bUseSpecializations;
        }
        set
        {
            m_bUseSpecializations = value;
        }
    }
    static bool m_bUseSpecializations = false;

    internal static bool useGenericTypeParametersInConversion
    {
        get
        {
            return m_bUseGenericTypeParametersInConversion;
        }
        set
        {
            m_bUseGenericTypeParametersInConversion = value;
        }
    }
    static bool m_bUseGenericTypeParametersInConversion = false;

    /// <summary>
    /// The modifier is stored per frame, so a value set inside a nested type is gone once that type
    /// is popped. With no frame the setter does nothing and the getter gives "".
    /// </summary>
    internal static string AccessModifier
    {
        get
        {
            if (m_TypeStack != null && m_TypeStack.Count > 0)
                return m_TypeStack.Peek().sAccessModifier;
            return "";
        }
        set
        {
            if (m_TypeStack != null && m_TypeStack.Count > 0)
                m_TypeStack.Peek().sAccessModifier = value;
        }
    }

    internal static List<string> ConvertedGenericTypeParameters
    {
        get
        {
            if (m_TypeStack != null && m_TypeStack.Count > 0)
                return m_TypeStack.Peek().m_convertedGenericTypeParameters;
            return null;
        }
        set
        {
            if (m_TypeStack != null && m_TypeStack.Count > 0)
                m_TypeStack.Peek().m_convertedGenericTypeParameters = value;
        }
    }

    /// <summary>
    /// Gives "" when there is no frame, when the frame has no converted list, or when the index is
    /// past the end of that list.
    /// </summary>
    internal static string GetGenericTypeParameterConverted(int index)
    {
        if (m_TypeStack != null && m_TypeStack.Count > 0)
        {
            List<string> genericTypeParameters = m_TypeStack.Peek().m_convertedGenericTypeParameters;
            if (genericTypeParameters != null && genericTypeParameters.Count > index)
                return genericTypeParameters[index];
        }
        return "";
    }

    internal static bool isCSharpOutputLanguage
    {
        get
        {
            return m_bIsCSharpOutputLanguage;
        }
        set
        {
            m_bIsCSharpOutputLanguage = value;
        }
    }

    static bool m_bIsCSharpOutputLanguage = false;

    internal static void ClearAll()
    {
        m_namespaceNesting = "";
        m_outerType = "";
        m_genericTypeParameters.Clear();
        m_outerTypeAndNamespaceNesting = "";

        m_typeNesting = "";
        m_typeAndNamespaceNesting = "";

        m_Namespace.Clear();
        m_TypeStack.Clear();

        m_stackGenericTypeParameters = null;
        m_dictionaryGenericTypeParameters = null;
    }

    internal static List<string> stackGenericTypeParameters
    {
        get
        {
            return m_stackGenericTypeParameters;
        }
    }

    /// <summary>
    /// Parses the text into the method-level list and a constraint map. Only the first constraint
    /// of each parameter is kept, so every constraint list must hold at least one entry. With no
    /// constraints the map is null, and GetConvertedGenericTypeParameter then falls back to the
    /// type frame.
    /// </summary>
    internal static void SetStackGenericTypeParameters(string genericTypeParameters)
    {
        Dictionary<string, List<string>> constraints;
        StaticVars.GetVarMethodTypeParameters(genericTypeParameters, out m_stackGenericTypeParameters, out constraints);
        if (constraints == null)
            m_dictionaryGenericTypeParameters = null;
        else
        {
            m_dictionaryGenericTypeParameters = new Dictionary<string, string>();
            foreach (string typeParameter in constraints.Keys)
                m_dictionaryGenericTypeParameters.Add(typeParameter, constraints[typeParameter][0]);
        }

        if (useGenericTypeParametersInConversion && m_stackGenericTypeParameters != null)
        {
            foreach (string genericTypeParameter in m_stackGenericTypeParameters)
                SharedHelpers.AddUsedItem(genericTypeParameter);
        }
    }

    internal static void ClearStackGenericTypeParameters()
    {
        m_stackGenericTypeParameters = null;
        m_dictionaryGenericTypeParameters = null;
    }

    internal static int GenericTypeParametersCount
    {
        get
        {
            if (m_stackGenericTypeParameters != null)
                return m_stackGenericTypeParameters.Count;
            return 0;
        }
    }

    internal static bool HasGenericTypeParameters
    {
        get { return (m_stackGenericTypeParameters != null && m_stackGenericTypeParameters.Count > 0); }
    }

    internal static bool DoesGenericTypeParameterExist(string typeParameter)
    {
        return (m_stackGenericTypeParameters != null && m_stackGenericTypeParameters.Contains(typeParameter));
    }

    /// <summary>
    /// Searches text for any method-level parameter and reports where it was found, instead of
    /// testing a single name.
    /// </summary>
    internal static bool DoesGenericTypeParameterExist(string textToFind, string endChars, out int position, out int length)
    {
        if (StaticVars.FindTypeParameter(m_stackGenericTypeParameters, textToFind, endChars, out position, out length))
            return true;
        return false;
    }

    internal static bool DoesOuterTypeGenericTypeParameterExist(string typeParameter)
    {
        if (m_TypeStack != null && m_TypeStack.Count > 0 && m_TypeStack.Peek().m_GenericTypeParameters != null
                && m_TypeStack.Peek().m_GenericTypeParameters.Contains(typeParameter))
            return true;
        return false;
    }

    internal static bool DoesOuterTypeGenericTypeParameterExist(string textToFind, string endChars, out int position, out int length)
    {
        // The out values are set first because the short-circuit below may skip the call that sets
        // them. They stay -1 when there is no frame or the frame has no parameter list.
        position = -1;
        length = -1;
        if (m_TypeStack != null && m_TypeStack.Count > 0 && m_TypeStack.Peek().m_GenericTypeParameters != null
                && StaticVars.FindTypeParameter(m_TypeStack.Peek().m_GenericTypeParameters, textToFind, endChars, out position, out length))
            return true;
        return false;
    }

    internal static bool OuterTypeHasGenericTypeParameters
    {
        get
        {
            if (m_TypeStack != null && m_TypeStack.Count > 0 && m_TypeStack.Peek().m_GenericTypeParameters != null
                    && m_TypeStack.Peek().m_GenericTypeParameters.Count > 0)
                return true;
            return false;
        }
    }

    internal static List<string> OuterTypeGenericTypeParameters
    {
        get
        {
            // Peek reads the innermost frame, so this is the current type's own list and not the
            // list of the type around it. It is null when there is no list.
            if (m_TypeStack != null && m_TypeStack.Count > 0 && m_TypeStack.Peek().m_GenericTypeParameters != null)
                return m_TypeStack.Peek().m_GenericTypeParameters;
            return null;
        }
    }

    internal static int OuterTypeGenericTypeParametersCount
    {
        get
        {
            if (m_TypeStack != null && m_TypeStack.Count > 0)
            {
                List<string> outerTypeGenericTypeParameters = m_TypeStack.Peek().m_GenericTypeParameters;
                if (outerTypeGenericTypeParameters != null)
                    return outerTypeGenericTypeParameters.Count;
            }
            return 0;
        }
    }

    internal static string OuterTypeGenericTypeParametersText
    {
        get
        {
            // Parameters T and U give "<T, U>"; a type with none gives "".
            string sTypeParams = "";
            List<string> outerTypeGenericTypeParameters = OuterTypeGenericTypeParameters;
            if (outerTypeGenericTypeParameters != null && outerTypeGenericTypeParameters.Count > 0)
            {
                foreach (string sParam in outerTypeGenericTypeParameters)
                {
                    if (sTypeParams.Length > 0)
                        sTypeParams += ", ";
                    sTypeParams += sParam;
                }
            }

            if (sTypeParams.Length > 0)
                return "<" + sTypeParams + ">";
            return "";
        }
    }

    internal static string NestedOuterTypeGenericTypeParametersText
    {
        get
        {
            string sGenericTypeParameters = "";
            if (m_genericTypeParameters.Count > 0)
            {
                foreach (string sTypeParam in m_genericTypeParameters)
                {
                    if (sGenericTypeParameters.Length > 0)
                        sGenericTypeParameters += ", ";
                    sGenericTypeParameters += sTypeParam;
                }
            }

            if (sGenericTypeParameters.Length > 0)
                return "<" + sGenericTypeParameters + ">";
            return "";
        }
    }

    internal static string OuterTypeGenericTypeParametersConverted
    {
        get
        {
            // This is the VB form of the surrounding type's parameters: T and U give "(Of T, U)".
            string sGenericTypeParameters = "";
            if (m_genericTypeParameters.Count > 0)
            {
                foreach (string sTypeParam in m_genericTypeParameters)
                {
                    if (sGenericTypeParameters.Length > 0)
                        sGenericTypeParameters += ", ";
                    sGenericTypeParameters += sTypeParam;
                }
            }

            if (sGenericTypeParameters.Length > 0)
                return "(Of " + sGenericTypeParameters + ")";
            return "";
        }
    }

    internal static int CodeNestingLevel
    {
        get
        {
            // Counts stacked types only, so a repeated name that Push skips adds no level.
            return m_TypeStack.Count;
        }
    }

    internal static void Push(string sContainer, List<string> genericParams, Dictionary<string, List<string>> paramsConstraintsClause)
    {
        // Only a repeat of the top name is skipped; the same name under a different type is pushed
        // again.
        if (m_TypeStack.Count > 0 && m_TypeStack.Peek().sContainingType == sContainer)
            return; // since VB allows partial classes to be declared multiple times (once per partial).

        m_TypeStack.Push(new StackFrame(sContainer, genericParams));
        m_TypeStack.Peek().m_typeParameterConstraintsClause = paramsConstraintsClause;
        // The caches must be rebuilt in this order, because CalculateTypeAndNamespaceNesting reads
        // m_typeNesting and m_outerType.
        ContainersNestingWasUpdated();
        CalculateTypeAndNamespaceNesting();
    }

    internal static void AppendGenericMethodParameters(string genericParameters, int indexOfGenericParams)
    {
        // Without a frame or parameter text nothing happens. The innermost frame's list is created
        // on first use and then extended with the names from TypeMembers.GetTypeHierarchy.
        if (m_TypeStack.Count > 0 && genericParameters.Length > 0)
        {
            if (m_TypeStack.Peek().m_GenericMethodParameters == null)
                m_TypeStack.Peek().m_GenericMethodParameters = new List<string>();

            List<string> genericMethodParameters = TypeMembers.GetTypeHierarchy(genericParameters, indexOfGenericParams);
            m_TypeStack.Peek().m_GenericMethodParameters.AddRange(genericMethodParameters);
        }
    }

    internal static void AppendConvertedGenericMethodParameters(List<string> convertedGenericParameters)
    {
        if (m_TypeStack.Count > 0 && convertedGenericParameters != null && convertedGenericParameters.Count > 0)
        {
            if (m_TypeStack.Peek().m_GenericMethodParameters == null)
                m_TypeStack.Peek().m_GenericMethodParameters = new List<string>();

            // A parameter the type table knows adds its converted name, followed by those of its
            // hierarchy names not already listed. An unknown parameter adds its bare name. The
            // converted name itself is added without a duplicate check.
            foreach (string genericParameter in convertedGenericParameters)
            {
                string name, type;
                StaticVars.SplitTypeNameAndKey(genericParameter, out name, out type);
                int typeLength = StaticVars.GetTypeArgumentCount(type);

                string convertedParameter;
                GenericParameterInfo parameterInfo = GenericConstraintsHandling.ConvertGenericParameter(name, typeLength, out convertedParameter);
                if (parameterInfo != null)
                {
                    m_TypeStack.Peek().m_GenericMethodParameters.Add(convertedParameter);
                    GenericConstraintsHandling.AddTypeParameters(parameterInfo.TypeParameters, m_TypeStack.Peek().m_GenericMethodParameters);
                }
                else
                    m_TypeStack.Peek().m_GenericMethodParameters.Add(name);
            }
        }
    }

    internal static List<string> GenericMethodParameters
    {
        get
        {
            // Gives null when there are no frames, but an empty list when frames exist and none
            // has method parameters.
            if (m_TypeStack.Count > 0)
            {
                List<string> genericMethodParameters = new List<string>();
                // ToArray lists the top of the stack first, so the innermost frame's parameters
                // come first.
                foreach (StackFrame frame in m_TypeStack.ToArray())
                {
                    if (frame.m_GenericMethodParameters != null)
                        genericMethodParameters.AddRange(frame.m_GenericMethodParameters);
                }
                return genericMethodParameters;
            }
            return null;
        }
    }

    internal static bool GenericTypeParameterHasConstraint(string typeParameter, string constraint)
    {
        // Only the innermost type's clause is checked; an exact string match is tried before
        // TypeInference.TypeNamesMatch.
        if (m_TypeStack.Count > 0 && m_TypeStack.Peek().m_typeParameterConstraintsClause != null
                && m_TypeStack.Peek().m_typeParameterConstraintsClause.ContainsKey(typeParameter))
        {
            foreach (string clause in m_TypeStack.Peek().m_typeParameterConstraintsClause[typeParameter])
            {
                if (clause == constraint)
                    return true;
                if (TypeInference.TypeNamesMatch(clause, constraint))
                    return true;
            }
        }
        return false;
    }

    internal static void Pop()
    {
        if (m_TypeStack.Count > 0)
            m_TypeStack.Pop();
        // The caches are rebuilt even when the stack was already empty.
        ContainersNestingWasUpdated();
        CalculateTypeAndNamespaceNesting();
    }

    internal static int NamespaceNestingLevel
    {
        get
        {
            return m_Namespace.Count;
        }
    }

    internal static void PushNamespace(string sNamespace)
    {
        // Pushing the name already on top is ignored. The unnamed namespace is the exception: it
        // stacks again so that each push keeps its own pop.
        if (m_Namespace.Count > 0 && m_Namespace.Peek() == sNamespace)
        {
            if (sNamespace == ConversionConstants.NativePreProcessorType)
                m_Namespace.Push(sNamespace);
            else
                return;
        }
        else
        {
            // For Java source a new name replaces the whole stack instead of nesting inside it.
            if (App.SourceLanguage == CodeLanguage.JavaCode)
                m_Namespace.Clear();
            m_Namespace.Push(sNamespace);
        }
        // NamespacesWereUpdated must run first, since the combined nesting reads
        // m_namespaceNesting.
        NamespacesWereUpdated();
        CalculateTypeAndNamespaceNesting();
    }

    internal static string PopNamespace()
    {
        if (m_Namespace.Count > 0)
        {
            string sNamespace = m_Namespace.Pop();
            NamespacesWereUpdated();
            CalculateTypeAndNamespaceNesting();
            return sNamespace;
        }
        // An empty stack gives "", the same value that popping the unnamed namespace returns.
        return "";
    }

    internal static string GetTypeName()
    {
        if (m_TypeStack == null || m_TypeStack.Count == 0)
            return "";
        return m_TypeStack.Peek().sContainingType;
    }

    internal static string TypeNesting
    {
        get
        {
            return m_typeNesting;
        }
    }

    internal static string OuterType
    {
        get
        {
            return m_outerType;
        }
    }

    static void ContainersNestingWasUpdated()
    {
        m_typeNesting = "";
        m_outerType = "";
        m_genericTypeParameters.Clear();
        if (m_TypeStack != null && m_TypeStack.Count > 0)
        {
            // CopyTo puts the top at index 0, so walking backwards builds the path from the
            // outermost type. Take Outer, Middle and Inner with Inner on top. The walk first gives
            // "Outer", then "Outer.Middle", which is saved as m_outerType together with Middle's
            // generic parameters, then "Outer.Middle.Inner". With only one frame, index 1 is never
            // reached, so m_outerType stays "" and the parameter list stays empty.
            StackFrame[] types = new StackFrame[m_TypeStack.Count];
            m_TypeStack.CopyTo(types, 0);
            for (int i = types.Length - 1; i > -1; i--)
            {
                if (types[i].sContainingType.Length > 0)
                {
                    if (m_typeNesting.Length == 0)
                        m_typeNesting = types[i].sContainingType;
                    else
                        m_typeNesting = m_typeNesting + "." + types[i].sContainingType;
                }

                if (i == 1)
                {
                    m_outerType = m_typeNesting;
                    if (types[i].m_GenericTypeParameters != null)
                    {
                        foreach (string param in types[i].m_GenericTypeParameters)
                            m_genericTypeParameters.Add(param);
                    }
                }
            }
        }
    }

    internal static string PeekNamespace()
    {
        if (m_Namespace.Count > 0)
            return m_Namespace.Peek();
        return "";
    }

    internal static string OutermostNamespace
    {
        get
        {
            // ToArray puts the top first, so the last element is the bottom of the stack, which is
            // the outermost namespace.
            if (m_Namespace.Count > 0)
                return m_Namespace.ToArray()[m_Namespace.Count - 1];
            return "";
        }
    }

    internal static string NamespaceNesting
    {
        get
        {
            return m_namespaceNesting;
        }
    }

    static void NamespacesWereUpdated()
    {
        if (m_Namespace == null || m_Namespace.Count == 0)
        {
            m_namespaceNesting = "";
            return;
        }
        m_namespaceNesting = SharedVariables.Concatenation(m_Namespace);
    }

    /// <summary>
    /// Yields the surrounding-type path qualified by the namespace, then each shorter prefix. With
    /// namespace N and m_outerType "A.B.C" it gives "N.A.B.C", "N.A.B" and "N.A". Nothing is
    /// yielded when m_outerType is empty. Being an iterator, it reads the static fields only when
    /// enumerated, so a push or pop made before enumeration changes the results.
    /// </summary>
    internal static IEnumerable<string> GetTypeNamesRelativeToContainingNamespace()
    {
        if (m_outerType.Length > 0)
        {
            string sOuterType = m_outerType;
            if (m_namespaceNesting.Length > 0)
                yield return m_namespaceNesting + "." + sOuterType;
            else
                yield return sOuterType;

            int iDot = sOuterType.Length;
            // Searching back from iDot - 1 finds the dot before the previous cut; at -1 no shorter
            // prefix remains.
            while ((iDot = sOuterType.LastIndexOf('.', iDot - 1)) > -1)
            {
                if (m_namespaceNesting.Length > 0)
                    yield return m_namespaceNesting + "." + sOuterType.Substring(0, iDot);
                else
                    yield return sOuterType.Substring(0, iDot);
            }
        }
    }

    internal static string TypeAndNamespaceNesting
    {
        get
        {
            return m_typeAndNamespaceNesting;
        }
    }

    internal static string OuterTypeAndNamespaceNesting
    {
        get
        {
            return m_outerTypeAndNamespaceNesting;
        }
    }

    static void CalculateTypeAndNamespaceNesting()
    {
        // With namespace "N1.N2", type nesting "A.B" and outer type "A", the full path is
        // "N1.N2.A.B" and the outer path is "N1.N2.A". With no types, both equal the namespace
        // nesting.
        string namespacePrefix = m_namespaceNesting.Length > 0 ? m_namespaceNesting + "." : "";

        if (m_typeNesting.Length > 0)
            m_typeAndNamespaceNesting = namespacePrefix + m_typeNesting;
        else
            m_typeAndNamespaceNesting = m_namespaceNesting;

        if (m_outerType.Length > 0)
            m_outerTypeAndNamespaceNesting = namespacePrefix + m_outerType;
        else
            m_outerTypeAndNamespaceNesting = m_namespaceNesting;
    }

    internal static bool InGenericMethod(int nField)
    {
        // With conversion of generic parameters on, only field 1 counts as generic; with it off,
        // only field 0 does.
        if (m_bUseGenericTypeParametersInConversion)
        {
            if (nField == 1)
                return true;
        }
        else if (nField == 0)
            return true;
        return false;
    }

    internal static string GetConvertedGenericTypeParameter(string name)
    {
        string sConvertedTypeParam;
        // The method-level map wins over the type's clause, and either way the first constraint
        // named is returned. The type clause is consulted only when the innermost type has generic
        // parameters. "" means neither source holds the name.
        if (GenericTypeParametersCount > 0 && m_dictionaryGenericTypeParameters != null
                && m_dictionaryGenericTypeParameters.TryGetValue(name, out sConvertedTypeParam))
            return sConvertedTypeParam;

        if (m_TypeStack.Count > 0 && OuterTypeGenericTypeParametersCount > 0)
        {
            Dictionary<string, List<string>> paramedConstraintsClause = m_TypeStack.Peek().m_typeParameterConstraintsClause;
            List<string> rhsClause;
            if (paramedConstraintsClause != null && paramedConstraintsClause.TryGetValue(name, out rhsClause))
                return rhsClause[0];
        }

        return "";
    }

    /// <summary>
    /// First constraint of each method-level parameter; null when the current parameters have none.
    /// </summary>
    static Dictionary<string, string> m_dictionaryGenericTypeParameters = null;
    /// <summary>
    /// Generic parameters of the method being converted; null when none are set.
    /// </summary>
    static List<string> m_stackGenericTypeParameters = null;
}

/// <summary>
/// A type named in an Implements list, as the type table knows it: its declared name and the
/// names it brings along (its interfaces, or its external base chain).
/// </summary>
internal class GenericParameterInfo
{
    internal string Name;
    internal List<string> TypeParameters;

    internal GenericParameterInfo(string name, List<string> typeParameters)
    {
        Name = name;
        TypeParameters = typeParameters;
    }
}

internal static class GenericConstraintsHandling
{
    /// <summary>
    /// Looks the type up through TypeMembers.GetTypeHierarchy. The first name of the hierarchy is
    /// the converted name; the rest are returned as the info's type parameters. Null when nothing is
    /// known of the name.
    /// </summary>
    internal static GenericParameterInfo ConvertGenericParameter(string name, int typeParameterCount, out string convertedParameter)
    {
        // Set before the lookup, so an unknown name hands the caller back its own input.
        convertedParameter = name;
        List<string> hierarchy = TypeMembers.GetTypeHierarchy(name, typeParameterCount);
        if (hierarchy == null || hierarchy.Count == 0)
            return null;

        convertedParameter = hierarchy[0];
        // A hierarchy of X, I1 and I2 gives a converted name X, with I1 and I2 as its type
        // parameters. A one-name hierarchy gives an empty list.
        return new GenericParameterInfo(hierarchy[0], hierarchy.GetRange(1, hierarchy.Count - 1));
    }

    /// <summary>
    /// Adds each name not already in the list, in order.
    /// </summary>
    internal static void AddTypeParameters(List<string> typeParameters, List<string> target)
    {
        if (typeParameters == null)
            return;

        foreach (string typeParameter in typeParameters)
        {
            if (!target.Contains(typeParameter))
                target.Add(typeParameter);
        }
    }
}

internal static class SharedVariables
{
    /// <summary>
    /// Joins the namespaces of the stack from the outermost to the innermost with '.'; the unnamed
    /// namespace adds no segment. For example a stack holding N1 under N2 gives "N1.N2".
    /// </summary>
    internal static string Concatenation(Stack<string> namespaces)
    {
        // ToArray gives the innermost namespace first, hence the backward loop.
        string[] inner = namespaces.ToArray();
        string nesting = "";
        for (int i = inner.Length - 1; i > -1; i--)
        {
            if (inner[i].Length == 0)
                continue;
            nesting = nesting.Length == 0 ? inner[i] : nesting + "." + inner[i];
        }
        return nesting;
    }
}

internal static class ConversionConstants
{
    /// <summary>
    /// The unnamed namespace: it may be pushed again on top of itself, so that each of its pushes
    /// has its own pop.
    /// </summary>
    internal const string NativePreProcessorType = "";
}
