/*
 * Works on the text of generic type arguments in two spellings: angle-bracket keys such as "<K,
 * V>" and "(Of K, V)" keys. It converts between the two, extracts, counts, indexes and removes
 * such keys, and splits declarations into a name and a key. It also matches reflected parameter
 * types against generic parameter lists. Those match positions, carried as IndexPairs, drive two
 * later steps: ResolveGenericParameterType substitutes a concrete type argument into a type name,
 * and GetInferredTypeArguments builds an explicit "<...>" list from call arguments. Apart from
 * App.SourceLanguage, which the key-removal and key-conversion methods read, no state is shared
 * between calls.
 */
namespace InstantCSharp
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal static class StaticVars
    {
        /// <summary>
        /// Rewrites each matched round-bracket group whose text does not contain ", " (comma
        /// followed by space) into square brackets, in place. For example "Integer(,)" becomes
        /// "Integer[,]", while "Foo(a, b)" is left as it is. An unmatched '(' is skipped.
        /// </summary>
        internal static void ConvertUndefinedTypesKeyToBrackets(ref string p_line)
        {
            int startIndex = -1;
            // Each search resumes one past the last '(' found. Converted groups keep their length,
            // so later positions stay valid.
            while ((startIndex = StringFunctions.IndexOfInCode(p_line, '(', startIndex + 1, false)) > -1)
            {
                int endIndex = BracketHelper.FindMatchingClose(p_line, startIndex, BracketType.Round);
                if (endIndex > -1)
                {
                    // enclosedType includes both brackets, so the ", " test covers the whole
                    // group.
                    string enclosedType = p_line.Substring(startIndex, 1 + endIndex - startIndex).Trim();
                    if (!enclosedType.Contains(", "))
                    {
                        // Swapping one character for one keeps the string length unchanged, so
                        // endIndex, found before the first swap, still points at the closing
                        // bracket.
                        p_line = p_line.Remove(startIndex, 1).Insert(startIndex, "[");
                        p_line = p_line.Remove(endIndex, 1).Insert(endIndex, "]");
                    }
                }
            }
        }

        /// <summary>
        /// Owner type parameters are searched first. The method's own type parameters are searched
        /// only when neither owner index was found, so at most one of the two pairs can hold hits.
        /// Any index left at -1 means no match at that slot.
        /// </summary>
        internal static IndexPairs GetGenericParameterMatch(Type[] method_type_params, Type[] owner_type_params,
            string param_type_name, string generics_key, string array_suffix)
        {
            int typeParamIndex1 = -1;
            int typeParamIndex2 = -1;
            FindGenericParameterIndex(owner_type_params, param_type_name, generics_key, array_suffix, out typeParamIndex1,
                out typeParamIndex2);

            int methodParamIndex1 = -1;
            int methodParamIndex2 = -1;
            if (typeParamIndex1 == -1 && typeParamIndex2 == -1)
                FindGenericParameterIndex(method_type_params, param_type_name, generics_key, array_suffix,
                    out methodParamIndex1, out methodParamIndex2);

            return new IndexPairs(typeParamIndex1, typeParamIndex2, methodParamIndex1, methodParamIndex2);
        }

        /// <summary>
        /// Walks the array in order and stops at the first hit. index1 is set when a name matches
        /// directly. index2 is set when the base type name from a non-empty generics key matches an
        /// entry's Name. Both stay -1 on a null array or when nothing matches.
        /// </summary>
        private static bool FindGenericParameterIndex(Type[] params_array, string param_type_name, string generics_key,
            string array_suffix, out int index1, out int index2)
        {
            index1 = -1;
            index2 = -1;

            if (params_array == null)
                return false;

            for (int i = 0; i < params_array.Length; i++)
            {
                // A direct name match counts only when no generics key is given. An entry that is
                // itself a generic parameter but fails this test still reaches the
                // ContainsGenericParameters branch below, because a generic parameter also reports
                // that property as true.
                if (params_array[i].IsGenericParameter && generics_key.Length == 0 &&
                    param_type_name == params_array[i].Name)
                {
                    index1 = i;
                    return true;
                }

                if (params_array[i].ContainsGenericParameters)
                {
                    if (generics_key.Length > 0)
                    {
                        // For example, the key "<T>" yields "T", and the key "<K, V>" yields "V",
                        // so for a two-part key only the second argument's name is compared.
                        string baseTypeName = GetBaseTypeNameFromKey(generics_key);
                        if (baseTypeName == params_array[i].Name)
                        {
                            index2 = i;
                            return true;
                        }
                    }
                    else if (array_suffix.Length > 0 && param_type_name == params_array[i].Name)
                    {
                        index1 = i;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// endIndex is treated as one past the call's closing ')'. The argument text is taken
        /// between the first '(' at or after startIndex and that ')'. The method returns "" when
        /// the character before endIndex is not ')', when no '(' is found, or when the arguments
        /// are blank.
        /// </summary>
        internal static string GetInferredTypeArguments(string p_line, int startIndex, int endIndex,
            List<ConvertedParameter> parameters)
        {
            if (p_line[endIndex - 1] == ')')
            {
                int openIndex = p_line.IndexOf('(', startIndex);
                if (openIndex > -1)
                {
                    string arguments = BracketHelper.GetBracketContents(p_line, openIndex, endIndex - 1).Trim();
                    if (arguments.Length > 0)
                        return GetInferredTypeArguments(arguments, parameters);
                }
            }

            return "";
        }

        /// <summary>
        /// Builds an explicit "&lt;A, B&gt;" type-argument list by inferring each generic position
        /// from the positional call argument bound to it. The result is "" unless every position
        /// from 0 up to the highest one seen gets a value.
        /// </summary>
        internal static string GetInferredTypeArguments(string arguments, List<ConvertedParameter> parameters)
        {
            bool hasTypeParamMatch = false;
            // Exit early when no parameter is tied to a generic position, since there is nothing
            // to infer.
            foreach (ConvertedParameter parameter in parameters)
            {
                if (parameter._g1538.HasSecondary)
                {
                    hasTypeParamMatch = true;
                    break;
                }
            }

            if (!hasTypeParamMatch)
                return "";

            var typeArguments = new Dictionary<int, string>();
            // Splitting only at commas outside brackets keeps an argument such as "New List(Of
            // Integer)(a, b)" whole.
            string[] argumentList = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
            int maxIndex = -1;

            // Parameters and arguments are paired by position, so a parameter beyond the argument
            // count contributes nothing.
            for (int i = 0; i < parameters.Count; i++)
            {
                IndexPairs match = parameters[i]._g1538;

                if (match.SecondaryStart > -1 || match.SecondaryEnd > -1)
                {
                    if (i < argumentList.Length)
                    {
                        string argument = argumentList[i].Trim();
                        string baseName, genericsKey, arraySuffix;

                        // When the argument's type cannot be inferred, the parameter is skipped
                        // and its position may stay empty, which makes the final result "".
                        if (TypeInference.TryGetExpressionType(argument, true, out baseName, out genericsKey, out arraySuffix))
                        {
                            if (arraySuffix.Length > 0)
                                arraySuffix = GlobalMembers.ParenthesesToBrackets(arraySuffix);

                            string innerTypeName;
                            if (genericsKey.Length > 0)
                            {
                                // innerTypeName is the argument's own type argument. For a key
                                // "(Of String)" it is "String", and for "<K, V>" it is "V". It is
                                // used when the parameter maps to a nested position.
                                innerTypeName = GetBaseTypeNameFromKey(genericsKey);
                                innerTypeName = ConvertOfKeyToAngleBrackets(innerTypeName);
                            }
                            else
                                innerTypeName = "";

                            // A start match means the whole argument type becomes the type
                            // argument. An end match means only the argument's inner type argument
                            // does. An earlier parameter already bound to the same position wins.
                            if (match.SecondaryStart > -1)
                            {
                                if (match.SecondaryStart > maxIndex)
                                    maxIndex = match.SecondaryStart;

                                if (!typeArguments.ContainsKey(match.SecondaryStart))
                                {
                                    string typeArgument;
                                    if (genericsKey.Length > 0)
                                        typeArgument = baseName + "<" + string.Join(", ", GetTypeArguments(genericsKey)
                                            .Select(t => ConvertOfKeyToAngleBrackets(t.TrimEnd('^', ' ')))) + ">";
                                    else
                                        typeArgument = baseName;

                                    // When the parameter itself already declares an array suffix,
                                    // the argument's array suffix belongs to that parameter, not
                                    // to the type argument. It is therefore not appended. For
                                    // example, a T[] parameter given a String[] argument yields T
                                    // = String.
                                    if (parameters[i].ArraySuffix.Length == 0)
                                        typeArgument += arraySuffix;

                                    typeArguments.Add(match.SecondaryStart, typeArgument);
                                }
                            }
                            else if (match.SecondaryEnd > -1)
                            {
                                if (match.SecondaryEnd > maxIndex)
                                    maxIndex = match.SecondaryEnd;

                                if (!typeArguments.ContainsKey(match.SecondaryEnd))
                                    typeArguments.Add(match.SecondaryEnd, innerTypeName);
                            }
                        }
                    }
                }
            }

            // Trace: typeArguments {0: "Integer", 1: "String"} with maxIndex 1 gives "<Integer,
            // String>". If only {1: "String"} was found, index 0 is missing and the method returns
            // "".
            if (maxIndex > -1)
            {
                bool allFound = true;
                string result = "<";
                for (int index = 0; index <= maxIndex; index++)
                {
                    if (!typeArguments.ContainsKey(index))
                    {
                        allFound = false;
                        break;
                    }

                    if (index > 0)
                        result += ", ";
                    result += typeArguments[index];
                }

                if (allFound)
                {
                    result += ">";
                    return result;
                }
            }

            return "";
        }

        /// <summary>
        /// Substitutes a concrete type argument into type_name, generics_key and suffix, and
        /// rewrites all three on success. Secondary matches read the argument from owner_key and
        /// take priority. Primary matches read it from method_key and are tried only when there is
        /// no secondary match. The method returns false on a null match, a missing key, or when
        /// nothing could be resolved.
        /// </summary>
        internal static bool ResolveGenericParameterType(string owner_key, IndexPairs match, string method_key,
            ref string type_name, ref string generics_key, ref string suffix)
        {
            if (match == null)
                return false;

            string resolvedType = "";

            // A secondary match with an empty owner_key returns false immediately; the method key
            // is not tried as a fallback.
            if (match.HasSecondary)
            {
                if (owner_key.Length > 0)
                {
                    if (match.SecondaryStart > -1)
                    {
                        // A start position means the parameter is the type argument itself. For
                        // example, owner_key "<String, Integer>" with SecondaryStart 1 resolves to
                        // "Integer".
                        resolvedType = GetTypeArgumentAt(owner_key, match.SecondaryStart);
                    }
                    else if (match.SecondaryEnd > -1)
                    {
                        // An end position means the parameter is nested inside type_name's own
                        // generic argument. Trace: type_name "List", generics_key "<T[]>",
                        // owner_key "<String>", SecondaryEnd 0. keyTypeName is "T[]", arrayPart is
                        // "[]", so the result is "List<String[]>".
                        string typeArgument = GetTypeArgumentAt(owner_key, match.SecondaryEnd);
                        string keyTypeName = GetBaseTypeNameFromKey(generics_key);
                        typeArgument = ConvertOfKeyToAngleBrackets(typeArgument);

                        if (generics_key.Length > 0 && Extensions.EndsWith(keyTypeName, ']'))
                        {
                            int arrayStart = BracketHelper.FindMatchingOpen(keyTypeName, keyTypeName.Length - 1,
                                BracketType.Square);
                            string arrayPart = keyTypeName.Substring(arrayStart);
                            resolvedType = type_name + "<" + typeArgument + arrayPart + ">";
                        }
                        else if (generics_key.Length > 0 && Extensions.EndsWith(keyTypeName, ')'))
                        {
                            int arrayStart = BracketHelper.FindMatchingOpen(keyTypeName, keyTypeName.Length - 1,
                                BracketType.Round);
                            string arrayPart = keyTypeName.Substring(arrayStart);
                            // A round-bracket array part such as "(,)" is rewritten to "[,]"
                            // before it is embedded.
                            ConvertUndefinedTypesKeyToBrackets(ref arrayPart);
                            resolvedType = type_name + "<" + typeArgument + arrayPart + ">";
                        }
                        else
                            resolvedType = type_name + "<" + typeArgument + ">";
                    }

                    if (resolvedType.Length > 0)
                    {
                        // suffix is normalized to square brackets before being appended. The split
                        // at the end then overwrites it.
                        ConvertUndefinedTypesKeyToBrackets(ref suffix);
                        resolvedType += suffix;
                    }
                }
                else
                    return false;
            }
            else if (method_key.Length > 0 && match.HasPrimary)
            {
                // Mirrors the owner-key logic, but reads from the method's type-argument key. An
                // empty argument at that position leaves resolvedType blank, so the method falls
                // through and returns false.
                if (match.PrimaryStart > -1)
                {
                    resolvedType = GetTypeArgumentAt(method_key, match.PrimaryStart);
                    if (resolvedType.Length > 0)
                    {
                        ConvertUndefinedTypesKeyToBrackets(ref suffix);
                        resolvedType += suffix;
                    }
                }
                else if (match.PrimaryEnd > -1)
                {
                    string typeArgument = GetTypeArgumentAt(method_key, match.PrimaryEnd);
                    if (typeArgument.Length > 0)
                    {
                        typeArgument = ConvertOfKeyToAngleBrackets(typeArgument);

                        if (generics_key.Length > 0)
                        {
                            string keyTypeName = GetBaseTypeNameFromKey(generics_key);
                            if (Extensions.EndsWith(keyTypeName, ']'))
                            {
                                int arrayStart = BracketHelper.FindMatchingOpen(keyTypeName,
                                    keyTypeName.Length - 1, BracketType.Square);
                                string arrayPart = keyTypeName.Substring(arrayStart);
                                resolvedType = type_name + "<" + typeArgument + arrayPart + ">";
                            }
                            else if (Extensions.EndsWith(keyTypeName, ')'))
                            {
                                int arrayStart = BracketHelper.FindMatchingOpen(keyTypeName,
                                    keyTypeName.Length - 1, BracketType.Round);
                                string arrayPart = keyTypeName.Substring(arrayStart);
                                ConvertUndefinedTypesKeyToBrackets(ref arrayPart);
                                resolvedType = type_name + "<" + typeArgument + arrayPart + ">";
                            }
                            else
                                resolvedType = type_name + "<" + typeArgument + ">";
                        }
                        else
                            resolvedType = type_name + "<" + typeArgument + ">";

                        if (resolvedType.Length > 0)
                        {
                            ConvertUndefinedTypesKeyToBrackets(ref suffix);
                            resolvedType += suffix;
                        }
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return false;

            // The resolved text is split back into name, key and suffix. If any '(' survived
            // conversion, the splitter that understands round-bracket syntax is used; otherwise
            // the plain splitter is used. Both results are then normalized together.
            if (resolvedType.Length > 0)
            {
                if (resolvedType.IndexOf('(') > -1)
                    GlobalMembers.SplitVbTypeName(resolvedType, out type_name, out generics_key, out suffix);
                else
                    GlobalMembers.SplitTypeName(resolvedType, out type_name, out generics_key, out suffix);

                VariableTypeInfo.NormalizeTypeParts(ref generics_key, ref suffix);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Searches type_def_params first, then type_owner_params, and stops at the first hit. Hits
        /// in the first array go to the definingTypeParamIndex outputs, and hits in the second go
        /// to the definingMethodParamIndex outputs. Outputs ending in 1 record direct name matches,
        /// and outputs ending in 2 record matches through key_type_set1. All four outputs stay -1
        /// when false is returned.
        /// </summary>
        internal static bool MethodParameterMatches(System.Reflection.ParameterInfo methodParam, string param_type_name,
            string key_type_set1, string key_type_set2, Type[] type_def_params, Type[] type_owner_params,
            out int definingTypeParamIndex1, out int definingTypeParamIndex2, out int definingMethodParamIndex1,
            out int definingMethodParamIndex2)
        {
            definingTypeParamIndex1 = -1;
            definingTypeParamIndex2 = -1;
            definingMethodParamIndex1 = -1;
            definingMethodParamIndex2 = -1;

            var type_def_params_list = new List<Type[]> { type_def_params, type_owner_params };
            for (int i = 0; i < type_def_params_list.Count; i++)
            {
                Type[] params_array = type_def_params_list[i];

                if (params_array != null)
                {
                    for (int j = 0; j < params_array.Length; j++)
                    {
                        // Unlike FindGenericParameterIndex, this tests the reflected parameter's
                        // own type rather than the array entry. A direct name match needs that
                        // type to be a bare generic parameter and key_type_set1 to be empty.
                        if (methodParam.ParameterType.IsGenericParameter && key_type_set1.Length == 0 &&
                            param_type_name == params_array[j].Name)
                        {
                            if (i == 0)
                                definingTypeParamIndex1 = j;
                            else
                                definingMethodParamIndex1 = j;
                            return true;
                        }

                        else if (methodParam.ParameterType.ContainsGenericParameters)
                        {
                            if (key_type_set1.Length > 0)
                            {
                                string keyStr1 = StaticVars.GetBaseTypeNameFromKey(key_type_set1);
                                // Trailing ',', '[' and ']' are stripped before comparing. For
                                // example, key_type_set1 "<T[]>" gives base name "T[]", which is
                                // trimmed to "T" and can then match an entry named T.
                                if (keyStr1.TrimEnd(new char[] { ',', '[', ']' }) == params_array[j].Name)
                                {
                                    if (i == 0)
                                        definingTypeParamIndex2 = j;
                                    else
                                        definingMethodParamIndex2 = j;
                                    return true;
                                }
                            }

                            else if (key_type_set2.Length > 0)
                            {
                                if (param_type_name == params_array[j].Name)
                                {
                                    if (i == 0)
                                        definingTypeParamIndex1 = j;
                                    else
                                        definingMethodParamIndex1 = j;
                                    return true;
                                }
                            }

                            else
                            {
                                // With no key at all, a name match is accepted only for ref or out
                                // parameters.
                                bool isRef, isOut;
                                FrameworkTypeInfo.GetParameterDirection(methodParam, out isRef, out isOut);

                                if (isRef || isOut)
                                {
                                    if (param_type_name == params_array[j].Name)
                                    {
                                        if (i == 0)
                                            definingTypeParamIndex1 = j;
                                        else
                                            definingMethodParamIndex1 = j;
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the type-argument group of a type string, brackets included, or "" if there is
        /// none. A "(Of ...)" group is used only when the first '(' opens it, so "Dictionary(Of
        /// String, Integer)" gives "(Of String, Integer)". Otherwise the first "&lt;...&gt;" group
        /// is used when the first '(' is preceded by '&gt;', as in "Foo&lt;T&gt;(x)" giving
        /// "&lt;T&gt;". It is also used when there is no '(' and the string ends with '&gt;'.
        /// </summary>
        internal static string GetUndefinedTypesKey(string str)
        {
            int start = str.IndexOf('(');

            if (start > -1 && str.Substring(start).TrimStart(new char[0]).StartsWith("(Of "))
            {
                // If that "(Of" group has no matching close, the angle-bracket check below still
                // runs.
                int end = BracketHelper.FindMatchingClose(str, start, BracketType.Round);

                if (end > -1)
                    return str.Substring(start, 1 + end - start);
            }

            if ((start > 0 && StringFunctions.PreviousNonWhitespaceChar(str, start - 1) == '>') || (start == -1 && str.EndsWith(">")))
            {
                start = str.IndexOf('<');
                if (start > -1)
                {
                    int end = BracketHelper.FindClosingAngleBracket(str, start);
                    if (end > -1)
                        return str.Substring(start, 1 + end - start);
                }
            }

            return "";
        }

        /// <summary>
        /// Returns the trimmed type argument at a zero-based position from either key form, or ""
        /// for an empty key, a negative or out-of-range index, or a malformed key. For example,
        /// "(Of String, List(Of Integer))" at index 1 gives "List(Of Integer)", because commas
        /// inside nested brackets do not split.
        /// </summary>
        internal static string GetTypeArgumentAt(string generics_key, int index)
        {
            if (generics_key.Length == 0)
                return "";

            if (index < 0)
                return "";

            string withinBrackets = GetGenericsKey(generics_key);
            if (withinBrackets.Length == 0)
                return "";

            string[] parts = StringFunctions.SplitOutsideBrackets(withinBrackets, ',', false);
            if (index < parts.Length)
                return parts[index].Trim();

            return "";
        }

        /// <summary>
        /// Name-list counterpart of FindGenericParameterIndex. Without a generics key, type_name
        /// must equal an entry, which sets index1. With a key, the key's base type name must equal
        /// an entry, which sets index2. The first match wins.
        /// </summary>
        internal static bool FindTypeParameter(List<string> parameters, string type_name, string generics_key,
            out int index1, out int index2)
        {
            index1 = -1;
            index2 = -1;

            if (parameters != null)
            {
                for (int i = 0; i < parameters.Count; i++)
                {
                    if (generics_key.Length == 0 && type_name == parameters[i])
                    {
                        index1 = i;
                        return true;
                    }

                    if (generics_key.Length > 0)
                    {
                        string baseTypeName = GetBaseTypeNameFromKey(generics_key);
                        if (baseTypeName == parameters[i])
                        {
                            index2 = i;
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Lists a key's type arguments in order. A leading "Of " is removed from each part, so
        /// "(Of K, V)" and "&lt;K, V&gt;" give the same list.
        /// </summary>
        internal static List<string> GetTypeArguments(string generics_key)
        {
            var typeArguments = new List<string>();
            string withinBrackets = GetGenericsKey(generics_key);

            foreach (string part in StringFunctions.SplitOutsideBrackets(withinBrackets, ',', false))
            {
                string typeArgument = part.Trim();
                if (Extensions.StartsWithOrdinal(typeArgument, "Of "))
                    typeArgument = typeArgument.Substring("Of ".Length);

                typeArguments.Add(typeArgument);
            }

            return typeArguments;
        }

        /// <summary>
        /// Counts top-level arguments between the first and last characters of the trimmed key. For
        /// "(Of A, B(Of C))" the inner text "Of A, B(Of C)" splits into 2 parts. The leftover "Of"
        /// does not change the count. A null, empty or unrecognized key gives 0.
        /// </summary>
        internal static int GetTypeArgumentCount(string p_key)
        {
            if (p_key != null && p_key.Length > 0)
            {
                if (Extensions.StartsWith(p_key, '<') || Extensions.StartsWithOrdinal(p_key, "(Of "))
                {
                    string withinBrackets = p_key.Substring(1, p_key.Trim().Length - 2).Trim();
                    return StringFunctions.SplitOutsideBrackets(withinBrackets, ',', false).Length;
                }
            }

            return 0;
        }

        /// <summary>
        /// Cuts the line at its first '&lt;', wherever it is, so "List&lt;int&gt; x" becomes
        /// "List".
        /// </summary>
        internal static void TruncateAtAngleBracketKey(ref string p_line)
        {
            int startIndex = p_line.IndexOf('<');
            if (startIndex > -1)
                p_line = p_line.Substring(0, startIndex).TrimEnd(new char[0]);
        }

        /// <summary>
        /// Deletes every angle-bracket group found in code. A '&lt;' with no closing match is left
        /// in place, and the search moves past it.
        /// </summary>
        internal static void RemoveAngleBracketKeys(ref string p_line)
        {
            int startIndex = -1;
            while (startIndex < p_line.Length - 1 && (startIndex = StringFunctions.IndexOfInCode(p_line, '<', startIndex + 1, false)) > -1)
            {
                int endIndex = BracketHelper.FindClosingAngleBracket(p_line, startIndex);
                if (endIndex > -1)
                {
                    // When the group is followed directly by another token, a space is inserted
                    // first so that, for example, "List<int>x" ends as "List x" rather than
                    // "Listx". This does not happen before '.' or a space. In C++ source it also
                    // does not happen before '-' or ':', so "->" and "::" stay attached.
                    if (endIndex + 1 < p_line.Length && p_line[endIndex + 1] != ' ' && p_line[endIndex + 1] != '.')
                    {
                        if (App.SourceLanguage != CodeLanguage.CPlusCode ||
                            (p_line[endIndex + 1] != '-' && p_line[endIndex + 1] != ':'))
                            p_line = p_line.Insert(endIndex + 1, " ");
                    }

                    // The inserted space lies after endIndex, so it survives the removal.
                    // Collapsing then reduces any double space.
                    p_line = p_line.Remove(startIndex, 1 + endIndex - startIndex);
                    StringFunctions.CollapseSpaces(ref p_line);
                }
            }
        }

        /// <summary>
        /// Removes only the first angle-bracket group found in code and returns its text, brackets
        /// included but without the separating space that may be inserted. removed_key stays ""
        /// when no complete group is found.
        /// </summary>
        internal static void RemoveAngleBracketKeys(ref string p_line, out string removed_key)
        {
            removed_key = "";

            int startIndex = StringFunctions.IndexOfInCode(p_line, '<', 0, false);
            if (startIndex > -1)
            {
                int endIndex = BracketHelper.FindClosingAngleBracket(p_line, startIndex);
                if (endIndex > -1)
                {
                    if (endIndex + 1 < p_line.Length && p_line[endIndex + 1] != ' ' && p_line[endIndex + 1] != '.')
                    {
                        if (App.SourceLanguage != CodeLanguage.CPlusCode ||
                            (p_line[endIndex + 1] != '-' && p_line[endIndex + 1] != ':'))
                            p_line = p_line.Insert(endIndex + 1, " ");
                    }

                    int length = 1 + endIndex - startIndex;
                    removed_key = p_line.Substring(startIndex, length);
                    p_line = p_line.Remove(startIndex, length);
                    StringFunctions.CollapseSpaces(ref p_line);
                }
            }
        }

        /// <summary>
        /// Same removal as the angle-bracket version, applied to every "(Of ...)" group. A line
        /// with no '(' is returned untouched without searching.
        /// </summary>
        internal static void RemoveOfKeys(ref string p_line)
        {
            if (p_line.IndexOf('(') > -1)
            {
                int startIndex = -1;
                while (startIndex < p_line.Length - 1 &&
                       (startIndex = StringFunctions.IndexOfInCode(p_line, "(Of ", startIndex + 1, false, true, false)) > -1)
                {
                    int endIndex = BracketHelper.FindMatchingClose(p_line, startIndex, BracketType.Round);
                    if (endIndex > -1)
                    {
                        if (endIndex + 1 < p_line.Length && p_line[endIndex + 1] != ' ' && p_line[endIndex + 1] != '.')
                        {
                            if (App.SourceLanguage != CodeLanguage.CPlusCode ||
                                (p_line[endIndex + 1] != '-' && p_line[endIndex + 1] != ':'))
                                p_line = p_line.Insert(endIndex + 1, " ");
                        }

                        p_line = p_line.Remove(startIndex, 1 + endIndex - startIndex);
                        StringFunctions.CollapseSpaces(ref p_line);
                    }
                }
            }
        }

        /// <summary>
        /// Removes only the first "(Of ...)" group and returns it, brackets included, in
        /// removed_key. removed_key is "" when there is no '(' or no complete group.
        /// </summary>
        internal static void RemoveOfKeys(ref string p_line, out string removed_key)
        {
            removed_key = "";

            if (p_line.IndexOf('(') > -1)
            {
                int startIndex = StringFunctions.IndexOfInCode(p_line, "(Of ", 0, false, true, false);
                if (startIndex > -1)
                {
                    int endIndex = BracketHelper.FindMatchingClose(p_line, startIndex, BracketType.Round);
                    if (endIndex > -1)
                    {
                        if (endIndex + 1 < p_line.Length && p_line[endIndex + 1] != ' ' && p_line[endIndex + 1] != '.')
                        {
                            if (App.SourceLanguage != CodeLanguage.CPlusCode ||
                                (p_line[endIndex + 1] != '-' && p_line[endIndex + 1] != ':'))
                                p_line = p_line.Insert(endIndex + 1, " ");
                        }

                        int length = 1 + endIndex - startIndex;
                        removed_key = p_line.Substring(startIndex, length);
                        p_line = p_line.Remove(startIndex, length);
                        StringFunctions.CollapseSpaces(ref p_line);
                    }
                }
            }
        }

        /// <summary>
        /// Splits a declaration at the first '&lt;' when it ends with '&gt;', or at the first '('
        /// when it ends with ')'; otherwise the key is "". For example "Dictionary&lt;K, V&gt;"
        /// gives ("Dictionary", "&lt;K, V&gt;"). A trailing array group is split the same way, so
        /// "Integer()" gives ("Integer", "()").
        /// </summary>
        internal static void SplitTypeNameAndKey(string type_declaration, out string type_name, out string generics_key)
        {
            if (Extensions.EndsWith(type_declaration, '>'))
            {
                int startIndex = type_declaration.IndexOf('<');
                if (startIndex == -1)
                {
                    type_name = type_declaration;
                    generics_key = "";
                    return;
                }

                type_name = type_declaration.Substring(0, startIndex).TrimEnd(new char[0]);
                generics_key = type_declaration.Substring(startIndex);
                return;
            }

            if (Extensions.EndsWith(type_declaration, ')'))
            {
                int startIndex = type_declaration.IndexOf('(');
                if (startIndex == -1)
                {
                    type_name = type_declaration;
                    generics_key = "";
                    return;
                }

                type_name = type_declaration.Substring(0, startIndex).TrimEnd(new char[0]);
                generics_key = type_declaration.Substring(startIndex);
                return;
            }

            type_name = type_declaration;
            generics_key = "";
        }

        /// <summary>
        /// Plain character replacement with no bracket matching. Every '&lt;' becomes "(Of ", and
        /// both kinds of bracket close become ')'. For example "&lt;String,
        /// List&lt;Integer&gt;&gt;" gives "(Of String, List(Of Integer))", and "&lt;int[]&gt;"
        /// gives "(Of int())".
        /// </summary>
        internal static string ConvertAngleBracketsToOfKey(string p_key)
        {
            if (p_key.Length > 0)
                return p_key.Replace("<", "(Of ").Replace('>', ')').Replace('[', '(').Replace(']', ')');

            return p_key;
        }

        /// <summary>
        /// Turns every "(Of ...)" group into "&lt;...&gt;". It then turns the remaining round
        /// groups without ", " into square brackets, so "List(Of Integer())" becomes
        /// "List&lt;Integer[]&gt;". If any "(Of" has no matching close, the untouched input is
        /// returned.
        /// </summary>
        internal static string ConvertOfKeyToAngleBrackets(string p_key)
        {
            if (p_key.Length > 0)
            {
                string converted = p_key;
                int startIndex = -1;
                while ((startIndex = StringFunctions.IndexOfInCode(converted, "(Of ", startIndex + 1, false,
                           !(App.SourceLanguage == CodeLanguage.VBCode), false)) > -1)
                {
                    int endIndex = BracketHelper.FindMatchingClose(converted, startIndex, BracketType.Round);
                    if (endIndex > -1)
                    {
                        // The closing bracket is replaced first. Shrinking "(Of " to "<" shortens
                        // the string by three characters, which would leave endIndex pointing at
                        // the wrong place if done first.
                        StringFunctions.ReplaceAt(ref converted, endIndex, 1, ">");
                        StringFunctions.ReplaceAt(ref converted, startIndex, "(Of ".Length, "<");
                    }
                    else
                        return p_key;
                }

                ConvertUndefinedTypesKeyToBrackets(ref converted);
                return converted;
            }

            return p_key;
        }

        /// <summary>
        /// Returns the last type argument of a one- or two-argument key, or "" otherwise. For
        /// example "&lt;K, V&gt;" gives "V", "&lt;String^&gt;" gives "String", and "(Of T)" gives
        /// "T". Three or more arguments, an empty key, or a key whose last character is not the
        /// matching close all give "".
        /// </summary>
        internal static string GetBaseTypeNameFromKey(string p_key)
        {
            if (p_key.Length > 0 && p_key[0] == '<')
            {
                if (p_key[p_key.Length - 1] != '>')
                    return "";

                string within_brackets = BracketHelper.GetBracketContents(p_key, 0, BracketType.Angle).Trim();

                if (within_brackets.Length > 0)
                {
                    string[] parts = StringFunctions.SplitOutsideBrackets(within_brackets, ',', false);

                    // Trailing '^' characters are trimmed only in the angle-bracket form; the
                    // "(Of" form returns the part as written.
                    if (parts.Length == 1)
                        return parts[0].Trim().TrimEnd(new char[2] { '^', ' ' });

                    else if (parts.Length == 2)
                        return parts[1].Trim().TrimEnd(new char[2] { '^', ' ' });
                }
            }
            else if (StringFunctions.StartsWithWord(p_key, "(Of ", false, false))
            {
                if (p_key[p_key.Length - 1] != ')')
                    return "";

                string within_brackets = BracketHelper.GetBracketContents(p_key, 0, BracketType.Round).Trim();

                if (within_brackets.Length > 0)
                {
                    string[] parts = StringFunctions.SplitOutsideBrackets(within_brackets, ',', false);
                    
                    if (parts.Length == 1)
                    {
                        if (StringFunctions.StartsWithWord(parts[0].TrimStart(new char[0]), "Of ", false, false))
                            return parts[0].Trim().Substring("Of ".Length);
                        else
                            return parts[0].Trim();
                    }

                    else if (parts.Length == 2)
                        return parts[1].Trim();
                }
            }
            return "";
        }

        /// <summary>
        /// Returns the key's contents without brackets and without a leading "Of ", so "&lt;K,
        /// V&gt;" and "(Of K, V)" both give "K, V". A malformed or unrecognized key gives "".
        /// </summary>
        internal static string GetGenericsKey(string p_key)
        {
            if (p_key.Length > 0 && p_key[0] == '<')
            {
                if (p_key[p_key.Length - 1] != '>')
                    return "";

                return BracketHelper.GetBracketContents(p_key, 0, BracketType.Angle).Trim();
            }
            else if (StringFunctions.StartsWithWord(p_key, "(Of ", false, false))
            {
                if (p_key[p_key.Length - 1] != ')')
                    return "";

                return BracketHelper.GetBracketContents(p_key, 0, BracketType.Round).Trim().Substring("Of ".Length).Trim();
            }
            return "";
        }

        /// <summary>
        /// Returns the first group in code that opens with '(' followed by Keywords.Of, from that
        /// '(' through its matching ')', or "" when there is none or it is unclosed.
        /// </summary>
        internal static string GetInstantCSharpCommentFromLine(string p_line)
        {
            int startIndex = StringFunctions.IndexOfInCode(p_line, "(" + Keywords.Of, 0);

            if (startIndex > -1)
            {
                int endIndex = BracketHelper.FindMatchingClose(p_line, startIndex, BracketType.Round);
                if (endIndex > -1)
                    return p_line.Substring(startIndex, (1 + endIndex - startIndex));
            }

            return "";
        }

        /// <summary>
        /// Parses the names in a declaration's type-parameter group. It returns null when there is
        /// no such group, when another '(' comes before it (for example an ordinary parameter
        /// list), or when it is unclosed. Each name is stripped of Keywords.Of words, of everything
        /// from the Keywords.As word onward, and of a leading "Out " or "In ".
        /// </summary>
        internal static List<string> ParseParameterStr(string str)
        {
            int startIndex = StringFunctions.IndexOfInCode(str, "(" + Keywords.Of, 0, false, false, false);

            if (startIndex == -1)
                return null;

            // Only the first bracket group on the line can be the type-parameter list.
            if (startIndex > str.IndexOf('('))
                return null;

            int endIndex = BracketHelper.FindMatchingClose(str, startIndex, BracketType.Round);

            if (endIndex == -1)
                return null;

            var retParams = new List<string>();

            string str_within_bracket = BracketHelper.GetBracketContents(str, startIndex, endIndex);
            StringFunctions.ReplaceWord(ref str_within_bracket, Keywords.Of + " ", "", false, false, false);

            foreach (string str_param in StringFunctions.SplitOutsideBrackets(str_within_bracket, ',', false))
            {
                string formatedParam = str_param.Trim();

                int c = StringFunctions.IndexOfUnqualifiedWord(formatedParam, Keywords.As, 0, false, false, false);
                if (c > -1)
                    formatedParam = formatedParam.Substring(0, c).TrimEnd(new char[0]);

                if (StringFunctions.StartsWithWord(formatedParam, "Out ", false, false))
                    StringFunctions.ReplaceWord(ref formatedParam, "Out ", "", false, false, false);
                else if (StringFunctions.StartsWithWord(formatedParam, "In ", false, false))
                    StringFunctions.ReplaceWord(ref formatedParam, "In ", "", false, false, false);

                retParams.Add(formatedParam);
            }

            return retParams;
        }
        /// <summary>
        /// Collects each type parameter's listed constraints, keyed by name. Both outputs are null
        /// exactly when ParseParameterStr finds no type-parameter group. A parameter with no
        /// constraint text, or with only excluded constraints, gets no dictionary entry.
        /// </summary>
        internal static void GetVarMethodTypeParameters(string str, out List<string> parameters, out Dictionary<string, List<string>> parametersConstraints)
        {
            parameters = StaticVars.ParseParameterStr(str);

            if (parameters == null)
            {
                parametersConstraints = null;
            }
            else
            {
                parametersConstraints = new Dictionary<string, List<string>>();
                foreach (string param in parameters)
                {
                    int thisStartIndex = StringFunctions.IndexOfUnqualifiedWord(str, param + " " + Keywords.As, 0, false, false, false);
                    if (thisStartIndex > -1)
                    {
                        string basesStr = "";
                        // paramIndex points at the keyword that follows the name, and
                        // parenthesesIndex points just past it, where the constraint text starts.
                        int paramIndex = thisStartIndex + param.Length + 1;
                        int parenthesesIndex = paramIndex + Keywords.As.Length;
                        // A braced group holds several constraints, which are taken from inside
                        // the braces. Otherwise only the single next expression is read.
                        if (StringFunctions.NextNonWhitespaceChar(str, parenthesesIndex) == '{')
                        {
                            int curlyIndex = str.IndexOf('{', parenthesesIndex);
                            basesStr = BracketHelper.GetBracketContents(str, curlyIndex, BracketType.Curly).Trim();
                        }
                        else
                            basesStr = GlobalMembers.GetNextExpression(str, parenthesesIndex, OperatorPrecedence.None).Trim();

                        if (basesStr.Length > 0)
                        {
                            foreach (string baseStr in StringFunctions.SplitOutsideBrackets(basesStr, ',', false))
                            {
                                string baseStrTrimmed = baseStr.Trim();
                                // Only the exact strings "Class", "new" and "Structure" are
                                // excluded; every other constraint text, such as "IComparable", is
                                // kept in order.
                                if (baseStrTrimmed != "Class" && baseStrTrimmed != "new" && baseStrTrimmed != "Structure")
                                {
                                    if (!parametersConstraints.ContainsKey(param))
                                        parametersConstraints.Add(param, new List<string>());
                                    parametersConstraints[param].Add(baseStrTrimmed);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
