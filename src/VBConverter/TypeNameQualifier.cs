/*
 * Rewrites converted code text so that references to declared types carry their namespace.
 * QualifyTypeNames works on a whole code string. It handles interfaces, enums, classes and
 * structures in that order, and passes a list on unless TypeReferenceScan says it can be skipped
 * or qualification is forced. QualifyDeclaredTypes then prefixes each accepted occurrence of a
 * name not declared in the containing namespace. QualifyTypeNamesInLine works on a single line for
 * classes and then enums, applying more filters and sometimes anchoring with global::, and
 * normalizes parenthesis spacing only if the line changed. Both paths share CheckQualifier to
 * recognise a name already preceded by its namespace.
 */
using System;
using System.Collections.Generic;
using Copyright_LorriVik;

namespace VBConverter
{
    internal static class TypeNameQualifier
    {
        /// <summary>
        /// The code string is edited in place through ref, so each later pass searches text that
        /// already holds the qualifications made by earlier passes.
        /// </summary>
        internal static void QualifyTypeNames( List<DeclarationInfo> classes, List<DeclarationInfo> enums, List<DeclarationInfo> structures, List<DeclarationInfo> interfaces, ref string cs, string containingNamespace, bool bInInstantiationCall, bool bForceQualification )
        {
            if (interfaces.Count > 0)
            {
                if (bForceQualification || !TypeReferenceScan.CanSkipInterfaces(cs))
                {
                    QualifyDeclaredTypes(interfaces, classes, enums, structures, interfaces, ref cs, containingNamespace);
                }
            }
            if (enums.Count > 0)
            {
                if (bForceQualification || !TypeReferenceScan.CanSkipEnums(cs))
                {
                    QualifyDeclaredTypes(enums, classes, enums, structures, interfaces, ref cs, containingNamespace);
                }
            }
            if (classes.Count > 0)
            {
                if (bForceQualification || !TypeReferenceScan.CanSkipClasses(cs))
                {
                    QualifyDeclaredTypes(classes, classes, enums, structures, interfaces, ref cs, containingNamespace);
                }
            }
            if (structures.Count > 0)
            {
                if (bForceQualification || !TypeReferenceScan.CanSkipStructures(cs))
                {
                    QualifyDeclaredTypes(structures, classes, enums, structures, interfaces, ref cs, containingNamespace);
                }
            }
        }

        /// <summary>
        /// A declared name is searched only when the code contains some word of the same length and
        /// the name is not declared in containingNamespace. The four full lists are passed through
        /// only for that namespace check.
        /// </summary>
        private static void QualifyDeclaredTypes( List<DeclarationInfo> declared, List<DeclarationInfo> classes, List<DeclarationInfo> enums, List<DeclarationInfo> structures, List<DeclarationInfo> interfaces, ref string cs, string containingNamespace )
        {
            for (int d = 0; d < declared.Count; d++)
            {
                string name = declared[d].Name;
                if (StringFunctions.HasWordOfLength(cs, name.Length) && !IsDeclaredInNamespace(classes, enums, structures, interfaces, name, containingNamespace))
                {
                    int index = -1;
                    // index starts at -1 so the first search begins at 0. After a replacement it
                    // is moved to the last inserted character: replacing Foo at 10 with Ns.Foo (6
                    // characters) sets index to 15, so the next search starts at 16.
                    while ((index = StringFunctions.IndexOfUnqualifiedWord(cs, name, index + 1)) > -1)
                    {
                        bool isGeneric;
                        // Only occurrences accepted by this check are rewritten, and the bare name
                        // is passed for both name arguments.
                        if (DorbevoObjectConversionAssistant.IsConvertibleOperation(cs, index, name, name, out isGeneric))
                        {
                            bool isQualified, alreadyQualified;
                            string qualifier;
                            // Only alreadyQualified is used here; the qualifier details are
                            // ignored.
                            CheckQualifier(cs, index, declared[d].Namespace, out isQualified, out qualifier, out alreadyQualified);
                            if (!alreadyQualified)
                            {
                                string qualifiedName = declared[d].Namespace + "." + name;
                                StringFunctions.ReplaceAt(ref cs, index, name.Length, qualifiedName);
                                index += qualifiedName.Length - 1;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports whether the word at index follows a dot, taking the text from
        /// GlobalMembers.GetIncrementOperand as the qualifier. alreadyQualified is set when that
        /// qualifier equals typeNamespace or ends with a dot plus it: qualifier A.B with namespace
        /// B matches, while qualifier XB does not.
        /// </summary>
        private static void CheckQualifier( string code, int index, string typeNamespace, out bool isQualified, out string qualifier, out bool alreadyQualified )
        {
            alreadyQualified = false;
            int qualifierStart;
            isQualified = IdentifierHelper.IsPrecededByDot(code, index, out qualifierStart);
            if (isQualified)
            {
                qualifier = GlobalMembers.GetIncrementOperand(code, index);
                if (qualifier == typeNamespace || Extensions.EndsWithOrdinal(qualifier, "." + typeNamespace))
                {
                    alreadyQualified = true;
                    return;
                }
            }
            else
            {
                // On this path qualifier is empty rather than null, so callers can read its
                // Length.
                qualifier = "";
            }
        }

        private static bool IsDeclaredInNamespace( List<DeclarationInfo> classes, List<DeclarationInfo> enums, List<DeclarationInfo> structures, List<DeclarationInfo> interfaces, string name, string containingNamespace )
        {
            // An empty containingNamespace always yields false, so every declared name counts as
            // outside it.
            if (containingNamespace.Length > 0)
            {
                if (IsDeclaredIn(interfaces, name, containingNamespace))
                {
                    return true;
                }
                if (IsDeclaredIn(enums, name, containingNamespace))
                {
                    return true;
                }
                if (IsDeclaredIn(classes, name, containingNamespace))
                {
                    return true;
                }
                if (IsDeclaredIn(structures, name, containingNamespace))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool IsDeclaredIn( List<DeclarationInfo> declared, string name, string containingNamespace )
        {
            // Both name and namespace must match exactly, using ordinal string equality.
            for (int d = 0; d < declared.Count; d++)
            {
                if (name == declared[d].Name && containingNamespace == declared[d].Namespace)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The line is left untouched when it is skipped, when it is a declaration without an
        /// initializer, when both lists are empty, or when it contains the Imports or Namespace
        /// keyword.
        /// </summary>
        internal static void QualifyTypeNamesInLine( List<DeclarationInfo> classes, List<DeclarationInfo> enums, ref string line, string currentNamespace, bool isDeclaration, bool hasInitializer, bool skipLine )
        {
            if (skipLine)
            {
                return;
            }
            if (isDeclaration && !hasInitializer)
            {
                return;
            }
            if (classes.Count == 0 && enums.Count == 0)
            {
                return;
            }

            int searchStart;
            // With an initializer, only the text after the first '=' is searched. searchStart is
            // the position of the '=' because searching begins at searchStart + 1, while -1 starts
            // the search at 0.
            if (hasInitializer)
            {
                int equalsIndex = line.IndexOf('=');
                if (equalsIndex == -1)
                {
                    return;
                }
                searchStart = equalsIndex;
            }
            else
            {
                searchStart = -1;
            }

            if (StringFunctions.IndexOfUnqualifiedWordChecked(line, Keywords.Imports, 0, false) > -1 || StringFunctions.IndexOfUnqualifiedWordChecked(line, Keywords.Namespace, 0, false) > -1)
            {
                return;
            }

            bool qualified = false;
            // Classes are qualified before enums on the same line, so the enum pass sees the class
            // rewrites. Parenthesis spacing is normalized only if either pass changed something.
            if (QualifyInLine(classes, true, ref line, searchStart, currentNamespace, hasInitializer))
            {
                qualified = true;
            }
            if (QualifyInLine(enums, false, ref line, searchStart, currentNamespace, hasInitializer))
            {
                qualified = true;
            }
            if (qualified)
            {
                LineConversion.NormalizeParenthesisSpacing(ref line);
            }
        }

        /// <summary>
        /// Returns true when any occurrence of any listed type was rewritten. Types declared in
        /// currentNamespace are skipped outright. For every other type, each occurrence runs
        /// through a chain of filters, any of which can move on to the next occurrence before the
        /// name is replaced.
        /// </summary>
        private static bool QualifyInLine( List<DeclarationInfo> declared, bool isClassList, ref string line, int searchStart, string currentNamespace, bool hasInitializer )
        {
            bool qualified = false;
            bool hasCurrentNamespace = currentNamespace.Length > 0;
            for (int t = 0; t < declared.Count; t++)
            {
                DeclarationInfo type = declared[t];
                if (hasCurrentNamespace && currentNamespace == type.Namespace)
                {
                    continue;
                }

                string name = type.Name;
                // The keyword and primitive-name test runs once per type, on its first unqualified
                // occurrence, and a match ends the search for that type.
                bool reservedNameChecked = false;
                int index = searchStart;
                while ((index = StringFunctions.IndexOfUnqualifiedWordChecked(line, name, index + 1, false)) > -1)
                {
                    bool isQualified, alreadyQualified;
                    string qualifier;
                    CheckQualifier(line, index, type.Namespace, out isQualified, out qualifier, out alreadyQualified);
                    if (alreadyQualified)
                    {
                        continue;
                    }

                    // When the existing qualifier is exactly the root namespace, only the
                    // namespace is inserted, so R.Foo becomes R.N.Foo. index then points at Foo,
                    // and the next search starts one character later.
                    if (isQualified && qualifier.Length > 0 && qualifier == type.RootNamespace)
                    {
                        line = line.Insert(index, type.Namespace + ".");
                        index += (type.Namespace + ".").Length;
                        qualified = true;
                        continue;
                    }

                    if (!isQualified && !reservedNameChecked)
                    {
                        reservedNameChecked = true;
                        if (C_Sharp_Keywords.IsCSharpKeyword(name) || C_Sharp_Keywords.IsVisualBasicKeyword(name) || TypeInference.IsPrimitiveTypeName(name))
                        {
                            break;
                        }
                    }

                    // An occurrence followed by the word As or Handles is left as it is.
                    int afterName = index + name.Length;
                    if (afterName < line.Length)
                    {
                        string rest = line.Substring(afterName).TrimStart();
                        if (StringFunctions.StartsWithWord(rest, Keywords.As) || StringFunctions.StartsWithWord(rest, Keywords.Handles))
                        {
                            continue;
                        }
                        // When the name is the last thing before a closing parenthesis, and the
                        // matching opening parenthesis follows a word from TypeOperators.Names,
                        // the occurrence is an operator argument and is skipped. openingIndex > 0
                        // excludes a parenthesis at position 0.
                        if (StringFunctions.NextNonWhitespaceChar(line, afterName) == ')')
                        {
                            int closingIndex = line.IndexOf(')', afterName);
                            int openingIndex = BracketHelper.FindMatchingOpen(line, closingIndex, BracketType.Round);
                            if (openingIndex > 0)
                            {
                                string beforeParenthesis = line.Substring(0, openingIndex).TrimEnd();
                                bool isOperatorArgument = false;
                                foreach (string typeOperator in TypeOperators.Names)
                                {
                                    if (StringFunctions.EndsWithWord(beforeParenthesis, typeOperator))
                                    {
                                        isOperatorArgument = true;
                                        break;
                                    }
                                }
                                if (isOperatorArgument)
                                {
                                    continue;
                                }
                            }
                        }
                    }

                    string fullNamespace;
                    // Root R and namespace N give R.N, and occurrences inside that same type and
                    // namespace nesting are skipped.
                    if (type.RootNamespace.Length > 0)
                    {
                        fullNamespace = type.RootNamespace + "." + type.Namespace;
                    }
                    else
                    {
                        fullNamespace = type.Namespace;
                    }
                    if (PreprocessDirectiveStack.TypeAndNamespaceNesting == fullNamespace)
                    {
                        continue;
                    }

                    string referencedNamespace;
                    // An already qualified name is checked as qualifier plus namespace: qualifier
                    // X with namespace N gives X.N, which NamespaceResolver compares with the full
                    // namespace.
                    if (isQualified)
                    {
                        referencedNamespace = qualifier + "." + type.Namespace;
                    }
                    else
                    {
                        referencedNamespace = type.Namespace;
                    }
                    if (!NamespaceResolver.NeedsQualification(referencedNamespace, fullNamespace))
                    {
                        continue;
                    }

                    // The rewrite is first tried on a copy, with candidateIndex pointing at the
                    // name inside it. The occurrence is skipped when
                    // MemberReferenceMatcher.ElvaLin_g590 returns true for that copy.
                    // referenceInfo is built only for the class list.
                    string candidate = line;
                    StringFunctions.ReplaceAt(ref candidate, index, name.Length, type.Namespace + "." + name);
                    int candidateIndex = index + (type.Namespace + ".").Length;
                    LanguageMapTable referenceInfo = null;
                    if (isClassList)
                    {
                        referenceInfo = new LanguageMapTable(type.Kind, false, type.IsNested, (type.GenericParameterCount > 0), type.GenericParameterCount, type.ArrayRank, false);
                    }
                    if (MemberReferenceMatcher.ElvaLin_g590(candidate, candidateIndex, name, type.Namespace, !isClassList, false, hasInitializer, CodeOrigin.UserCode, DimConversionTypes.ClassLevel, referenceInfo, true, false))
                    {
                        continue;
                    }

                    // For non-array classes, LineConversion.AddEmptyParentheses is applied at the
                    // name before it is replaced, with the generic flag set when the type has
                    // generic parameters.
                    if (isClassList && type.ArrayRank == 0)
                    {
                        bool typeArgumentsAdded;
                        LineConversion.AddEmptyParentheses(ref line, out typeArgumentsAdded, name, index, false, false, type.GenericParameterCount > 0 && type.ArrayRank == 0);
                    }

                    string qualifiedName;
                    // A single-segment namespace could be captured by a root namespace, the
                    // current type, a keyword, an intrinsic name or a shadowing name. It is then
                    // anchored to the global namespace, through the namespace that holds the module.
                    if (type.Namespace.IndexOf('.') == -1 && (ProjectConvertor.RootNamespace.Length > 0 || PreprocessDirectiveStack.GetTypeName() == type.Namespace || C_Sharp_Keywords.IsCSharpKeyword(type.Namespace) || C_Sharp_Keywords.IsVisualBasicKeyword(type.Namespace) || TypeInference.IsPrimitiveTypeName(type.Namespace) || GlobalVars.IsLocal(type.Namespace)))
                    {
                        // With root R and namespace N, Foo becomes global::R.N.Foo; without a root
                        // namespace it becomes global::N.Foo.
                        if (type.RootNamespace.Length > 0)
                        {
                            qualifiedName = "global::" + type.RootNamespace + "." + type.Namespace + "." + name;
                        }
                        else
                        {
                            qualifiedName = "global::" + type.Namespace + "." + name;
                        }
                    }
                    else
                    {
                        // Multi-segment namespaces, and single ones that meet none of those
                        // conditions, get a plain prefix such as N.Foo.
                        qualifiedName = type.Namespace + "." + name;
                    }

                    StringFunctions.ReplaceAt(ref line, index, name.Length, qualifiedName);
                    // index lands on the last inserted character, so the next search resumes just
                    // after the replacement.
                    index += qualifiedName.Length - 1;
                    qualified = true;
                }
            }
            return qualified;
        }
    }
}
