/*
 * Collects names of types and members and rewrites single lines of VB code so that bare references
 * to them are prefixed with their containing type or module. Each entry records the name, its
 * containing type (the placeholder argument) and the root namespace in effect when it was added.
 * Start clears the shared static lists. The Add and Discover methods then fill them, and
 * ReplaceImportedMembers and ReplaceImportedMethodsAndFields rewrite a line in place through a ref
 * string. Both rewriters walk every occurrence of each name and leave occurrences that are already
 * qualified or assigned to.
 */
#region Using Directives
using System;
using System.Collections.Generic;
#endregion

// This class tracks imported methods, properties, events, classes and field constants to know when references
// to them have to be fully qualified with their entire namespace and static class hierachy.

namespace Copyright_LorriVik.Instant_C_Sharp
{
    using System.Reflection;

    /// <summary>
    /// All state is static and shared, so the class holds one set of registrations at a time for
    /// every caller.
    /// </summary>
    internal static class TrackImportedDllMembers
    {
        /// <summary>
        /// These lists are filled between Start and the Replace calls. The four VB standard lists
        /// hold nested types of standard modules found by DiscoverVBStandardModuleMethods, and
        /// ContainingType holds the project passed to discovery.
        /// </summary>
        static List<ImportedMember> VBStandardMethods = new List<ImportedMember>();
        static List<ImportedMember> VBStandardEnums = new List<ImportedMember>();
        static List<ImportedMember> VBStandardStructures = new List<ImportedMember>();
        static List<ImportedMember> VBStandardClasses = new List<ImportedMember>();
        /// <summary>
        /// ImportedMethods keeps parameter counts so that calls can be matched by argument count.
        /// ImportedFields entries come from the three-argument constructor, so both of their counts
        /// are zero.
        /// </summary>
        static List<ImportedMember> ImportedMethods = new List<ImportedMember>();
        static List<ImportedMember> ImportedFields = new List<ImportedMember>();

        /// <summary>
        /// Empties every list; without this, entries from an earlier run would stay registered and
        /// keep being qualified.
        /// </summary>
        internal static void Start()
        {
            VBStandardMethods.Clear();
            VBStandardEnums.Clear();
            VBStandardStructures.Clear();
            VBStandardClasses.Clear();
            ImportedMethods.Clear();
            ImportedFields.Clear();
        }

        /// <summary>
        /// The placeholder becomes the member's ContainingType, and the root namespace is read now,
        /// so a later change to HelperFunctions.RootNamespace leaves entries already added
        /// unchanged. paramCount and requiredParamCount later form the accepted argument range,
        /// requiredParamCount &lt;= arguments &lt;= paramCount.
        /// </summary>
        internal static void AddImportedMethod(string name, string placeholder, int paramCount, int requiredParamCount)
        {
            ImportedMethods.Add(new ImportedMember(name, placeholder, HelperFunctions.RootNamespace, paramCount, requiredParamCount));
        }

        internal static void AddImportedField(string name, string placeholder)
        {
            ImportedFields.Add(new ImportedMember(name, placeholder, HelperFunctions.RootNamespace));
        }

        internal static void AddVBStandardMethod(string name, string placeholder)
        {
            VBStandardMethods.Add(new ImportedMember(name, placeholder, HelperFunctions.RootNamespace));
        }

        internal static void AddVBStandardClass(string name, string placeholder)
        {
            VBStandardClasses.Add(new ImportedMember(name, placeholder, HelperFunctions.RootNamespace));
        }

        internal static void AddVBStandardStructure(string name, string placeholder)
        {
            VBStandardStructures.Add(new ImportedMember(name, placeholder, HelperFunctions.RootNamespace));
        }

        internal static void AddVBStandardEnum(string name, string placeholder)
        {
            VBStandardEnums.Add(new ImportedMember(name, placeholder, HelperFunctions.RootNamespace));
        }

        /// <summary>
        /// Registers the public nested types of a VB standard module. A type counts as one only
        /// when the call is not project-wide, the type is sealed, and one of its custom attributes,
        /// inherited ones included, has a ToString equal to the StandardModuleAttribute full name.
        /// isStandardModule reports that result and is false in every other case.
        /// </summary>
        internal static void DiscoverVBStandardModuleMethods(System.Type t, string currentProject, bool isProjectWide, out bool isStandardModule)
        {
            isStandardModule = false;

            if (!isProjectWide)
            {
                if (t.IsSealed)
                {
                    foreach (Object attribute in t.GetCustomAttributes(true))
                    {
                        // Attributes are matched by their ToString text, which for an attribute
                        // that does not override it is the full type name.
                        if (attribute.ToString() == "Microsoft.VisualBasic.CompilerServices.StandardModuleAttribute")
                        {
                            isStandardModule = true;

                            System.Type[] nestedTypes = t.GetNestedTypes(BindingFlags.Public);
                            foreach (System.Type nestedType in nestedTypes)	// nested types could be Enum, Structure, Delegate, Interface, or Class
                            {
                                // Order matters. Enums are value types, so they are tested before
                                // the structure check. A nested type accepted by IsProjectDelegate
                                // is recorded as a method before the IsClass test is reached.
                                if (nestedType.IsEnum)
                                    TrackImportedDllMembers.AddVBStandardEnum(nestedType.Name, currentProject);
                                else if (nestedType.IsValueType && !nestedType.IsPrimitive)
                                    TrackImportedDllMembers.AddVBStandardStructure(nestedType.Name, currentProject);
                                else if (Conversion.IsProjectDelegate(nestedType, currentProject))
                                    TrackImportedDllMembers.AddVBStandardMethod(nestedType.Name, currentProject);
                                else if (nestedType.IsClass)
                                    TrackImportedDllMembers.AddVBStandardClass(nestedType.Name, currentProject);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites bare references to VB standard module members in one line by putting
        /// ContainingType and a dot in front of them. Four blocks handle methods, structures,
        /// classes and enums in that order. Each block is skipped for a line that declares that
        /// kind of item, unless forILConversion is set. Names the current project defines itself
        /// are left alone through SkipPlaceHolderReplacement.
        /// </summary>
        internal static void ReplaceImportedMembers(ref string code, string currentProject, bool isExecutableCode, bool forILConversion)
        {
            if (VBStandardMethods.Count > 0 && (forILConversion || !Statements.IsDelegateStatement(code)))
                for (int m = 0; m < VBStandardMethods.Count; m++)
                {
                    string key = VBStandardMethods[m].Name;
                    if (SkipPlaceHolderReplacement(key, currentProject))
                        continue;

                    // Method names are only qualified in executable code, Event lines or Dim
                    // lines; other declaration lines keep them as written.
                    if (isExecutableCode || Helper.StartsWith(code.TrimStart(), "event", false, false) || Helper.StartsWith(code.TrimStart(), VB.Dim, false, false))
                    {
                        int pos = -1;
                        // Each search resumes one past pos, and after a replacement pos moves to
                        // the last character of the inserted text. Example: key Foo at 10 with
                        // ContainingType Module1 gives Module1.Foo (11 characters), so pos becomes
                        // 20 and the next search starts at 21. The Foo inside the inserted text is
                        // therefore not found again.
                        while ((pos = Helper.IndexOf(code, key, (pos + 1))) > -1)
                        {
                            // A name followed by an equal sign, or a reserved name (VB reserved
                            // names only for IL conversion), ends the scan of this key, later
                            // occurrences on the line included.
                            if (((pos + key.Length) < code.Length && Helper.StartsWith(code.Substring(pos + key.Length).TrimStart(), VB.EqualSign)) || ReservedNames.IsReservedName(key) || (forILConversion && ReservedNames.IsVBReservedName(key)))
                                break;

                            // An occurrence qualified only by the root namespace recorded at
                            // registration still gets the containing type inserted, so Root.Foo
                            // becomes Root.Module1.Foo. The qualifier is read from the text before
                            // the character preceding pos.
                            if (!Qualifiers.IsQualified(code, pos) || (VBStandardMethods[m].RootNamespace.Length > 0 && Qualifiers.GetLastQualifier(code.Substring(0, pos - 1)) == VBStandardMethods[m].RootNamespace))
                            {
                                string replacementString = VBStandardMethods[m].ContainingType + "." + key;
                                Helper.Replace(ref code, pos, key.Length, replacementString);
                                pos += (replacementString.Length) - 1;
                            }
                        }
                    }
                }

            if (VBStandardStructures.Count > 0 && (forILConversion || !Statements.IsStructureStatement(code)))
                for (int m = 0; m < VBStandardStructures.Count; m++)
                {
                    string key = VBStandardStructures[m].Name;
                    if (SkipPlaceHolderReplacement(key, currentProject))
                        continue;

                    // Structure and class names are also accepted on any line that has an As
                    // keyword after its start, where they stand as types.
                    if (isExecutableCode || Helper.IndexOfKeyword(code, VB.As, 0) > 0 || Helper.StartsWith(code.TrimStart(), VB.Dim, false, false))
                    {
                        int pos = -1;
                        while ((pos = Helper.IndexOf(code, key, (pos + 1))) > -1)
                        {
                            if (((pos + key.Length) < code.Length && Helper.StartsWith(code.Substring(pos + key.Length).TrimStart(), VB.EqualSign)) || ReservedNames.IsReservedName(key) || (forILConversion && ReservedNames.IsVBReservedName(key)))
                                break;

                            if (!Qualifiers.IsQualified(code, pos) || (VBStandardStructures[m].RootNamespace.Length > 0 && Qualifiers.GetLastQualifier(code.Substring(0, pos - 1)) == VBStandardStructures[m].RootNamespace))
                            {
                                string replacementString = VBStandardStructures[m].ContainingType + "." + key;
                                Helper.Replace(ref code, pos, key.Length, replacementString);
                                pos += (replacementString.Length) - 1;
                            }
                        }
                    }
                }

            if (VBStandardClasses.Count > 0 && (forILConversion || !Statements.IsClassStatement(code)))
                for (int m = 0; m < VBStandardClasses.Count; m++)
                {
                    string key = VBStandardClasses[m].Name;
                    if (SkipPlaceHolderReplacement(key, currentProject))
                        continue;

                    if (isExecutableCode || Helper.IndexOfKeyword(code, VB.As, 0) > 0 || Helper.StartsWith(code.TrimStart(), VB.Dim, false, false))
                    {
                        int pos = -1;
                        while ((pos = Helper.IndexOf(code, key, (pos + 1))) > -1)
                        {
                            if (((pos + key.Length) < code.Length && Helper.StartsWith(code.Substring(pos + key.Length).TrimStart(), VB.EqualSign)) || ReservedNames.IsReservedName(key) || (forILConversion && ReservedNames.IsVBReservedName(key)))
                                break;

                            if (!Qualifiers.IsQualified(code, pos) || (VBStandardClasses[m].RootNamespace.Length > 0 && Qualifiers.GetLastQualifier(code.Substring(0, pos - 1)) == VBStandardClasses[m].RootNamespace))
                            {
                                string replacementString = VBStandardClasses[m].ContainingType + "." + key;
                                Helper.Replace(ref code, pos, key.Length, replacementString);
                                pos += (replacementString.Length) - 1;
                            }
                        }
                    }
                }

            if (VBStandardEnums.Count > 0 && (forILConversion || !Statements.IsEnumStatement(code)))
                for (int m = 0; m < VBStandardEnums.Count; m++)
                {
                    string key = VBStandardEnums[m].Name;
                    if (SkipPlaceHolderReplacement(key, currentProject))
                        continue;

                    // Enum names are qualified on any line that does not declare an enum, with no
                    // test for executable code, As or Dim.
                    int pos = -1;
                    while ((pos = Helper.IndexOf(code, key, (pos + 1))) > -1)
                    {
                        if (((pos + key.Length) < code.Length && Helper.StartsWith(code.Substring(pos + key.Length).TrimStart(), VB.EqualSign)) || ReservedNames.IsReservedName(key) || (forILConversion && ReservedNames.IsVBReservedName(key)))
                            break;

                        if (!Qualifiers.IsQualified(code, pos) || (VBStandardEnums[m].RootNamespace.Length > 0 && Qualifiers.GetLastQualifier(code.Substring(0, pos - 1)) == VBStandardEnums[m].RootNamespace))
                        {
                            string replacementString = VBStandardEnums[m].ContainingType + "." + key;
                            Helper.Replace(ref code, pos, key.Length, replacementString);
                            pos += (replacementString.Length) - 1;
                        }
                    }
                }
        }

        /// <summary>
        /// Returns true when any of the four VB standard lists holds an entry with this name whose
        /// ContainingType equals currentProject. With an empty currentProject it returns false. The
        /// check ignores which list the caller is processing, so a name matches even when it was
        /// registered under a different kind.
        /// </summary>
        private static bool SkipPlaceHolderReplacement(string name, string currentProject)
        {
            if (currentProject.Length > 0)
            {
                for (int m = 0; m < VBStandardMethods.Count; m++)
                {
                    if (name == VBStandardMethods[m].Name && currentProject == VBStandardMethods[m].ContainingType)
                        return true;
                }
                for (int m = 0; m < VBStandardStructures.Count; m++)
                {
                    if (name == VBStandardStructures[m].Name && currentProject == VBStandardStructures[m].ContainingType)
                        return true;
                }
                for (int m = 0; m < VBStandardClasses.Count; m++)
                {
                    if (name == VBStandardClasses[m].Name && currentProject == VBStandardClasses[m].ContainingType)
                        return true;
                }
                for (int m = 0; m < VBStandardEnums.Count; m++)
                {
                    if (name == VBStandardEnums[m].Name && currentProject == VBStandardEnums[m].ContainingType)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Qualifies references to registered imported methods and fields in one line using
        /// GetQualifiedName. Excluded lines, declarations without an initializer, and Declare or
        /// Imports lines return unchanged. With an initializer, only text after the first '=' is
        /// searched, so the declared name on the left is never replaced. A line flagged
        /// hasInitializer that has no '=' is left as is.
        /// </summary>
        internal static void ReplaceImportedMethodsAndFields(ref string code, string currentProject, bool isDeclaration, bool hasInitializer, bool isExcluded)
        {
            if (isExcluded)
                return;

            if (isDeclaration && !hasInitializer)
                return;

            if (Helper.IndexOfKeyword(code, VB.Declare, 0) > -1 || Helper.IndexOfKeyword(code, VB.Imports, 0) > -1)
                return;

            if (ImportedMethods.Count > 0 || ImportedFields.Count > 0)
            {
                int startPos;
                if (hasInitializer)
                {
                    int assignmentPos = StringFunctions.IndexOf(code, '=');
                    if (assignmentPos == -1)
                        return;
                    startPos = assignmentPos;
                }
                else
                    startPos = -1;

                for (int m = 0; m < ImportedMethods.Count; m++)
                {
                    // A member whose ContainingType is the current project is not qualified inside
                    // that project.
                    if (currentProject == ImportedMethods[m].ContainingType)
                        continue;

                    string key = ImportedMethods[m].Name;

                    int pos = startPos;
                    while ((pos = Helper.IndexOf(code, key, (pos + 1))) > -1)
                    {
                        // Reserved, VB reserved and system type names end the scan of this key
                        // outright.
                        if (ReservedNames.IsReservedName(key) || ReservedNames.IsVBReservedName(key) || ReservedNames.IsSystemTypeName(key))
                            break;

                        int afterKeyPos = pos + key.Length;
                        // From here on, a rejected occurrence only skips that occurrence and the
                        // scan goes on. Rejected are a following equal sign, a following ':=' for
                        // methods without parameters, and a preceding As or ")." (member access on
                        // a call result).
                        if (afterKeyPos < code.Length && Helper.StartsWith(code.Substring(afterKeyPos).TrimStart(), VB.EqualSign))
                            continue;

                        if (ImportedMethods[m].ParamCount == 0 && StringFunctions.StartsWith(code.Substring(afterKeyPos).TrimStart(), ":="))
                            continue;

                        if (Helper.EndsWith(code.Substring(0, pos).TrimEnd(), VB.As) || StringFunctions.EndsWith(code.Substring(0, pos).TrimEnd(), ")."))
                            continue;

                        char nextChar = Helper.GetNextNonWhitespaceChar(code, pos + key.Length);

                        // A method with no parameters matches only bare use or empty parentheses.
                        // Otherwise the argument count, split on commas outside nested brackets,
                        // must lie between RequiredParamCount and ParamCount. Example with
                        // ParamCount 3 and RequiredParamCount 1: Foo(a, b) gives 2 and matches,
                        // Foo(a, b, c, d) gives 4 and is skipped, and Foo() or bare Foo is
                        // skipped. When no closing bracket is found the occurrence counts as
                        // matching.
                        bool argumentsMatch = true;
                        if (nextChar == '(')
                        {
                            int openPos = StringFunctions.IndexOf(code, '(', pos + key.Length);
                            int closePos = Brackets.GetClosingBracketPosition(code, openPos, BracketType.Round);
                            if (closePos > -1)
                            {
                                string arguments = Brackets.GetContents(code, openPos, closePos).Trim();
                                if (ImportedMethods[m].ParamCount == 0)
                                    argumentsMatch = arguments.Length == 0;
                                else if (arguments.Length > 0)
                                {
                                    int argumentCount = Helper.SplitOutsideBrackets(arguments, ',', false).Length;
                                    argumentsMatch = argumentCount >= ImportedMethods[m].RequiredParamCount && argumentCount <= ImportedMethods[m].ParamCount;
                                }
                                else
                                    argumentsMatch = ImportedMethods[m].RequiredParamCount <= 0;
                            }
                        }
                        else if (ImportedMethods[m].ParamCount != 0)
                            argumentsMatch = ImportedMethods[m].RequiredParamCount <= 0;

                        if (!argumentsMatch)
                            continue;

                        // A name directly before a closing parenthesis is skipped when that
                        // parenthesis closes the argument list of a function named in
                        // KeywordFunctions.Names.
                        if (nextChar == ')' && IsKeywordFunctionArgument(code, pos + key.Length))
                            continue;

                        int qualifierEnd;
                        // This overload also returns qualifierEnd, and the root-namespace test
                        // reads the qualifier from the text before it; the field loop below uses
                        // pos - 1 instead.
                        if (!Qualifiers.IsQualified(code, pos, out qualifierEnd) || (ImportedMethods[m].RootNamespace.Length > 0 && Qualifiers.GetLastQualifier(code.Substring(0, qualifierEnd)) == ImportedMethods[m].RootNamespace))
                        {
                            // For methods needing no arguments, AddMissingParentheses runs on the
                            // bare name while pos still points at it, before the name is replaced.
                            if (ImportedMethods[m].RequiredParamCount == 0)
                            {
                                bool parenthesesAdded;
                                MethodCalls.AddMissingParentheses(ref code, out parenthesesAdded, key, pos, false, false);
                            }

                            string fullyQualifiedNameString = GetQualifiedName(ImportedMethods[m].ContainingType, key);
                            Helper.Replace(ref code, pos, key.Length, fullyQualifiedNameString);
                            // pos lands on the last character of the inserted name, so the next
                            // search begins right after it.
                            pos += fullyQualifiedNameString.Length - 1;
                        }
                    }
                }

                // Fields use the same search and skip rules without argument matching, and they
                // skip a following ':=' for every field.
                for (int m = 0; m < ImportedFields.Count; m++)
                {
                    if (currentProject == ImportedFields[m].ContainingType)
                        continue;

                    string key = ImportedFields[m].Name;

                    int pos = startPos;
                    while ((pos = Helper.IndexOf(code, key, (pos + 1))) > -1)
                    {
                        if (ReservedNames.IsReservedName(key) || ReservedNames.IsVBReservedName(key) || ReservedNames.IsSystemTypeName(key))
                            break;

                        int afterKeyPos = pos + key.Length;
                        if (afterKeyPos < code.Length && Helper.StartsWith(code.Substring(afterKeyPos).TrimStart(), VB.EqualSign))
                            continue;

                        if (StringFunctions.StartsWith(code.Substring(afterKeyPos).TrimStart(), ":=") || Helper.EndsWith(code.Substring(0, pos).TrimEnd(), VB.As) || StringFunctions.EndsWith(code.Substring(0, pos).TrimEnd(), ")."))
                            continue;

                        if (Helper.GetNextNonWhitespaceChar(code, pos + key.Length) == ')' && IsKeywordFunctionArgument(code, pos + key.Length))
                            continue;

                        if (!Qualifiers.IsQualified(code, pos) || (ImportedFields[m].RootNamespace.Length > 0 && Qualifiers.GetLastQualifier(code.Substring(0, pos - 1)) == ImportedFields[m].RootNamespace))
                        {
                            string fullyQualifiedNameString = GetQualifiedName(ImportedFields[m].ContainingType, key);
                            Helper.Replace(ref code, pos, key.Length, fullyQualifiedNameString);
                            pos += fullyQualifiedNameString.Length - 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes the first ')' found from startPos and its matching '(' and checks whether the
        /// trimmed text before that '(' ends with any name in KeywordFunctions.Names. Returns false
        /// when no opening bracket is found.
        /// </summary>
        private static bool IsKeywordFunctionArgument(string code, int startPos)
        {
            int closePos = StringFunctions.IndexOf(code, ')', startPos);
            int openPos = Brackets.GetOpeningBracketPosition(code, closePos, BracketType.Round);
            if (openPos > -1)
            {
                string precedingText = code.Substring(0, openPos).TrimEnd();
                foreach (string keywordFunction in KeywordFunctions.Names)
                {
                    if (StringFunctions.EndsWith(precedingText, keywordFunction))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds the replacement text. A containing type without a dot is anchored with
        /// OutputOptions.DefaultNamespace, or with global:: when that is empty. This happens if
        /// HelperFunctions.Namespace is non-empty, or the type equals the project name or a
        /// reserved, system or internal type name. Example: Module1 and Foo give App.Module1.Foo
        /// with default namespace App, global::Module1.Foo with none, or plain Module1.Foo when no
        /// condition holds.
        /// </summary>
        private static string GetQualifiedName(string containingType, string key)
        {
            if (StringFunctions.IndexOf(containingType, '.') == -1 && (HelperFunctions.Namespace.Length > 0 || HelperFunctions.GetProjectName() == containingType || ReservedNames.IsReservedName(containingType) || ReservedNames.IsVBReservedName(containingType) || ReservedNames.IsSystemTypeName(containingType) || TypeNames.IsInternalTypeName(containingType)))
            {
                if (OutputOptions.DefaultNamespace.Length > 0)
                    return OutputOptions.DefaultNamespace + "." + containingType + "." + key;
                else
                    return "global::" + containingType + "." + key;
            }
            return containingType + "." + key;
        }

        /// <summary>
        /// One registered name. ContainingType is the text put before the name when qualifying,
        /// RootNamespace is compared against an existing qualifier, and the counts matter only for
        /// ImportedMethods.
        /// </summary>
        private class ImportedMember
        {
            internal string Name;
            internal string ContainingType;
            internal string RootNamespace;
            internal int ParamCount;
            internal int RequiredParamCount;

            /// <summary>
            /// Used for fields and VB standard entries; ParamCount and RequiredParamCount stay at
            /// 0.
            /// </summary>
            internal ImportedMember(string name, string containingType, string rootNamespace)
            {
                Name = name;
                ContainingType = containingType;
                RootNamespace = rootNamespace;
            }

            internal ImportedMember(string name, string containingType, string rootNamespace, int paramCount, int requiredParamCount)
            {
                Name = name;
                ContainingType = containingType;
                RootNamespace = rootNamespace;
                ParamCount = paramCount;
                RequiredParamCount = requiredParamCount;
            }
        }
    }
}
