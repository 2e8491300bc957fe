namespace VBConverter
{
    /// <summary>
    /// The cheap pre-scan TypeNameQualifier runs outside method bodies before it searches a line
    /// for the types declared in modules. At that level a type is only reached through a member
    /// access ('.'), an attribute ('<') or a type context (As, New, Of, Inherits, Implements, Is, a
    /// type operator), so a line holding none of them cannot refer to one and is skipped. The four
    /// lists are tested alike, since any kind of type can stand in each of these places.
    /// </summary>
    internal static class TypeReferenceScan
    {
        internal static bool CanSkipInterfaces(string code)
        {
            return !HasTypeContext(code);
        }

        internal static bool CanSkipEnums(string code)
        {
            return !HasTypeContext(code);
        }

        internal static bool CanSkipClasses(string code)
        {
            return !HasTypeContext(code);
        }

        internal static bool CanSkipStructures(string code)
        {
            return !HasTypeContext(code);
        }

        private static bool HasTypeContext(string code)
        {
            if (code.IndexOf('.') > -1 || code.IndexOf('<') > -1)
            {
                return true;
            }
            foreach (string word in new string[] { Keywords.As, Keywords.Of, Keywords.Is, Keywords.New, Keywords.Inherits, Keywords.Implements })
            {
                if (StringFunctions.IndexOfUnqualifiedWordChecked(code, word, 0, false) > -1)
                {
                    return true;
                }
            }
            foreach (string typeOperator in TypeOperators.Names)
            {
                if (StringFunctions.IndexOfUnqualifiedWordChecked(code, typeOperator, 0, false) > -1)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// The operators whose parenthesized argument is a type name, in VB and C# spelling.
    /// </summary>
    internal static class TypeOperators
    {
        internal static readonly string[] Names = { "GetType", "NameOf", Keywords.TypeOf, Keywords.SizeOf, Keywords.Default, "nameof" };
    }

    /// <summary>
    /// Tells whether a reference written as referencedNamespace names the module fullNamespace
    /// without its full path, so the module name still has to be inserted: the reference is the
    /// full name itself or a trailing part of it ("B.Module1" or "Module1" for "A.B.Module1").
    /// </summary>
    internal static class NamespaceResolver
    {
        internal static bool NeedsQualification(string referencedNamespace, string fullNamespace)
        {
            return referencedNamespace == fullNamespace || Extensions.EndsWithOrdinal(fullNamespace, "." + referencedNamespace);
        }
    }
}
