/*
 * Turns parameter lists into lists of ConvertedParameter objects, either from source text or from
 * reflection metadata. GetParameterList finds the parenthesized list and splits it at top-level
 * commas. It hands the pieces to ParseParameters, which calls ParseParameter on each piece to get
 * the modifier, name, type, array suffix and Optional/ParamArray flags. It then builds the
 * parameter objects and counts the required ones. GetParametersFromMetadata produces the same kind
 * of list from ParameterInfo values. MarkOverloadedCalls compares a signature's parsed parameters
 * with those of same-named signatures under the current nesting key and sets ElvaLin_g800 on both
 * sides when they differ.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using InstantCSharp;
using LorriVik;
#region Using Directives
#endregion

internal static class ParameterListParser
{
    #region Methods
    /// <summary>
    /// "parameterStatements" is all the statements inside the signature statement's parentheses.
    /// Each of the statements in "parameterStatements" can indicate the type of the param
    /// and also if it's an array, and separate the type and name by whitespace.
    /// </summary>
    private static List<ConvertedParameter> ParseParameters(string[] parameterStatements, out int requiredCount, out bool hasParamArray)
    {
        // The out values start at zero and false so that an empty array yields an empty list, no
        // required parameters and no ParamArray.
        requiredCount = 0;
        hasParamArray = false;
        List<ConvertedParameter> parameters = new List<ConvertedParameter>();
        
        for (int index = 0; index < parameterStatements.Length; index++)
        {
            string attributes = "";
            // A leading '<' marks an attribute block. Its text is passed to ParseParameter, where
            // an out attribute turns the modifier into "out".
            if (Extensions.StartsWith(parameterStatements[index].TrimStart(), '<'))
            {
                // The element is passed by ref, so any rewrite of the attribute block is visible
                // to the parsing below and to the '=' lookup for defaults.
                LineConversion.ConvertAttributeBlock(ref parameterStatements[index], out attributes);
            }

            string modifier, name, convertedType, typeDetail, arraySuffix;
            bool isOptional, isParamArray, typeFromSuffix;
            string originalType;
            // isLambda is false, so ParseParameter prefixes ByVal when no ByVal/ByRef is present.
            // This keeps the name at the second word.
            ParseParameter(parameterStatements[index], false, out modifier, out name, out convertedType, out arraySuffix, out isOptional, out isParamArray, out typeDetail, out typeFromSuffix, attributes, out originalType);
            IndexPairs typeInfo = new IndexPairs(convertedType, typeDetail);
            if (isParamArray)
            {
                hasParamArray = true;
            }
            bool isByRef = false;
            bool isOut = false;
            if (modifier == Keywords.Ref)
            {
                isByRef = true;
            }
            else if (modifier == Keywords.Out)
            {
                isOut = true;
            }
            string defaultValue = "";
            if (isOptional)
            {
                // ParseParameter trimmed its own copy of the text at '=', but the array element
                // still holds the default. For example, "Optional ByVal x As Integer = 5" gives
                // defaultValue "5".
                int equalsIndex = parameterStatements[index].IndexOf('=');
                defaultValue = parameterStatements[index].Substring(equalsIndex + 1).Trim();
            }

            // The parameter is built with the raw default text first, because its type object
            // (_g1541) is only available from the constructed parameter.
            ConvertedParameter parameter = new ConvertedParameter(name, isByRef, isOut, defaultValue, convertedType, arraySuffix, typeDetail, typeInfo, isParamArray);
            if (isOptional)
            {
                // Only non-array optional parameters have their default coerced to the parameter
                // type and converted; array defaults keep the raw text given to the constructor.
                if (arraySuffix.Length == 0)
                {
                    // When no type object can be obtained, coercion is skipped, but the constant
                    // conversion below still runs.
                    ConversionTarget parameterType = parameter._g1541();
                    if (parameterType != null)
                    {
                        parameterType.TryCoerce(ref defaultValue, "", false);
                    }
                    // The flag passed is true only when the ConvertVbCrLf option is exactly
                    // "NewLine".
                    VisualBasic.ConvertVBConstantsToCSharpConstants(ref defaultValue, ConverterOptions.ConvertVbCrLf == "NewLine");
                    // The converted default overwrites the raw text the constructor received.
                    parameter._g1533 = defaultValue;
                }
            }
            else if (!isParamArray)
            {
                // A parameter counts as required only if it is neither optional nor a ParamArray.
                // For "a As Integer, Optional b As Integer = 1, ParamArray c() As Object",
                // requiredCount ends at 1.
                requiredCount++;
            }

            parameters.Add(parameter);
        }

        return parameters;
    }

    /// <summary>
    /// This is used for checking if any calls to overloaded
    /// functions need to be changed to a different function name.
    /// If any calls need to be changed, it marks them.
    /// </summary>
    internal static void MarkOverloadedCalls(VariableDefinition signature, Dictionary<string, List<VariableDefinition>> signaturesByName)
    {
        // Only signatures registered under the current type and namespace nesting are compared, so
        // same-named members in other types are never matched.
        string key = PreprocessDirectiveStack.TypeAndNamespaceNesting;
        // Signatures without parsed parameters are skipped entirely, as are candidates without
        // them (checked below).
        if (signature._g799 != null && signature._g799.Count > 0 && signaturesByName.ContainsKey(key))
        {
            foreach (VariableDefinition candidate in signaturesByName[key])
            {
                if (candidate._g799 != null && candidate._g799.Count > 0)
                {
                    bool countsOverlap = candidate._g582 >= signature.Copyright_LorriVik_g2400 && !(candidate.Copyright_LorriVik_g2400 > signature._g582);
                    if (countsOverlap && candidate.Name == signature.Name)
                    {
                        // Parameters are compared position by position, only up to the shorter of
                        // the two lists.
                        for (int index = 0; index < signature._g799.Count; index++)
                        {
                            // The candidate has fewer parameters than the signature, so there is
                            // nothing left to compare at this position.
                            if (index == candidate._g799.Count)
                            {
                                break;
                            }
                            if (candidate._g799[index].Copyright_LorriVik_g1530 != signature._g799[index].Copyright_LorriVik_g1530)
                            {
                                candidate.ElvaLin_g800 = true;
                                signature.ElvaLin_g800 = true;
                            }
                            if (candidate._g799[index]._g1531 != signature._g799[index]._g1531)
                            {
                                candidate.ElvaLin_g800 = true;
                                signature.ElvaLin_g800 = true;
                            }
                            ConversionTarget signatureType = signature._g799[index]._g1541();
                            if (signatureType == null)
                            {
                                // This return exits the whole method, not just this candidate, so
                                // any remaining candidates are left unexamined.
                                return;
                            }
                            ConversionTarget candidateType = candidate._g799[index]._g1541();
                            if (candidateType == null)
                            {
                                return;
                            }
                            // When the type kinds differ, each side records the other's kind in
                            // its _g1539 list at this position. Comparison of this candidate then
                            // stops.
                            if (signatureType.TypeKind != candidateType.TypeKind)
                            {
                                candidate.ElvaLin_g800 = true;
                                signature.ElvaLin_g800 = true;
                                candidate._g799[index]._g1539.Add(signatureType.TypeKind);
                                signature._g799[index]._g1539.Add(candidateType.TypeKind);
                                break;
                            }
                            // Each of the following category checks marks both signatures and
                            // stops at the first mismatch. All of them only set the same flag, so
                            // their order does not change the outcome.
                            if (candidateType.IsIntegral != signatureType.IsIntegral)
                            {
                                candidate.ElvaLin_g800 = true;
                                signature.ElvaLin_g800 = true;
                                break;
                            }
                            if (candidateType.IsBoolean != signatureType.IsBoolean)
                            {
                                candidate.ElvaLin_g800 = true;
                                signature.ElvaLin_g800 = true;
                                break;
                            }
                            if (candidateType.IsObject != signatureType.IsObject)
                            {
                                candidate.ElvaLin_g800 = true;
                                signature.ElvaLin_g800 = true;
                                break;
                            }
                            if (candidateType.IsDouble != signatureType.IsDouble)
                            {
                                candidate.ElvaLin_g800 = true;
                                signature.ElvaLin_g800 = true;
                                break;
                            }
                            if (candidateType.IsFloat != signatureType.IsFloat)
                            {
                                candidate.ElvaLin_g800 = true;
                                signature.ElvaLin_g800 = true;
                                break;
                            }
                            if (candidateType.IsString != signatureType.IsString)
                            {
                                candidate.ElvaLin_g800 = true;
                                signature.ElvaLin_g800 = true;
                                break;
                            }
                            if (candidateType.IsEnum != signatureType.IsEnum)
                            {
                                candidate.ElvaLin_g800 = true;
                                signature.ElvaLin_g800 = true;
                                break;
                            }
                            if (candidateType.IsChar != signatureType.IsChar)
                            {
                                candidate.ElvaLin_g800 = true;
                                signature.ElvaLin_g800 = true;
                                break;
                            }
                            if (candidateType.IsDecimal != signatureType.IsDecimal)
                            {
                                candidate.ElvaLin_g800 = true;
                                signature.ElvaLin_g800 = true;
                                break;
                            }
                            if (candidateType.IsIntPtr != signatureType.IsIntPtr)
                            {
                                candidate.ElvaLin_g800 = true;
                                signature.ElvaLin_g800 = true;
                                break;
                            }
                            if (candidateType.IsUIntPtr != signatureType.IsUIntPtr)
                            {
                                candidate.ElvaLin_g800 = true;
                                signature.ElvaLin_g800 = true;
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// This is used when source code declaration is not available.
    /// </summary>
    internal static List<ConvertedParameter> GetParametersFromMetadata(ParameterInfo[] parameterInfos, Type[] genericArguments, Type[] methodGenericArguments, out int requiredCount, out List<bool> typeFlags, out List<string> flaggedTypeNames, out bool anyTypeFlagged, out bool hasParamArray)
    {
        // The early return leaves requiredCount at zero. The returned list and both output lists
        // are null rather than empty, so callers must check for null.
        requiredCount = 0;
        if (parameterInfos == null || parameterInfos.Length == 0)
        {
            typeFlags = null;
            flaggedTypeNames = null;
            anyTypeFlagged = false;
            hasParamArray = false;
            return null;
        }
        typeFlags = new List<bool>();
        flaggedTypeNames = new List<string>();
        anyTypeFlagged = false;
        hasParamArray = false;

        List<ConvertedParameter> parameters = new List<ConvertedParameter>();

        foreach (ParameterInfo parameterInfo in parameterInfos)
        {
            // Every non-optional parameter is counted here. A ParamArray parameter is uncounted
            // again below.
            if (!parameterInfo.IsOptional)
            {
                requiredCount++;
            }
            string typeName, typeDetail, arraySuffix;
            // The reflected type is split into a base name, a detail part and an array suffix.
            // These three values are then matched against the generic arguments.
            FrameworkTypeInfo.GetTypeNameParts(parameterInfo.ParameterType, out typeName, out typeDetail, out arraySuffix);
            int typeInfo0, typeInfo1, typeInfo2, typeInfo3;
            // The four integers come from matching this parameter against the method's and the
            // declaring type's generic arguments. They are packed into one IndexPairs value.
            StaticVars.MethodParameterMatches(parameterInfo, typeName, typeDetail, arraySuffix, methodGenericArguments, genericArguments, out typeInfo0, out typeInfo1, out typeInfo2, out typeInfo3);
            IndexPairs typeInfo = new IndexPairs(typeInfo0, typeInfo1, typeInfo2, typeInfo3);
            bool isOut, isByRef;
            FrameworkTypeInfo.GetParameterDirection(parameterInfo, out isByRef, out isOut);
            string defaultValue;
            if (parameterInfo.IsOptional)
            {
                // Only optional parameters get a default initializer; all others get an empty
                // default.
                defaultValue = FrameworkTypeInfo.GetDefaultValueInitializer(parameterInfo);
            }
            else
            {
                defaultValue = "";
            }
            bool isParamArray = false;
            foreach (Attribute attribute in parameterInfo.GetCustomAttributes(true))
            {
                if (attribute is ParamArrayAttribute)
                {
                    isParamArray = true;
                    hasParamArray = true;
                    // This offsets the increment made above for a non-optional parameter. For (int
                    // a, params object[] b), both parameters are counted and then one is removed,
                    // leaving 1.
                    requiredCount--;
                    break;
                }
            }
            // The reflected type name is converted to a valid C# identifier expression, in the
            // same way the source-text path does.
            string convertedType = CommonConverter.ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression(typeName);

            ConvertedParameter parameter = new ConvertedParameter(parameterInfo.Name, isByRef, isOut, defaultValue, convertedType, arraySuffix, typeDetail, typeInfo, isParamArray);

            // For a flagged parameter, the type name with its array suffix is recorded and
            // anyTypeFlagged is raised. Otherwise an empty string keeps the lists aligned.
            bool isFlagged = parameter._g1543;
            string flaggedTypeName;
            if (isFlagged)
            {
                flaggedTypeName = typeName + arraySuffix;
                anyTypeFlagged = true;
            }
            else
            {
                flaggedTypeName = "";
            }

            // typeFlags and flaggedTypeNames get exactly one entry per parameter, so their indexes
            // line up with the returned list.
            typeFlags.Add(isFlagged);
            flaggedTypeNames.Add(flaggedTypeName);

            parameters.Add(parameter);
        }

        return parameters;
    }

    /// <summary>
    /// Get any list of "arguments" or "parameters" of a signature or function call, in parentheses.
    /// If "isLambda" is true, then this is for lambda parameter lists.
    /// </summary>
    internal static void GetParameterList(string statement, bool isLambda, out bool needsParentheses, out string parameterText, out int parameterCount, out int requiredCount, out List<ConvertedParameter> parameters, out bool hasParamArray)
    {
        // Every early return below leaves empty text, zero counts and a null parameter list.
        needsParentheses = false;
        parameterText = "";
        parameterCount = 0;
        requiredCount = 0;
        parameters = null;
        hasParamArray = false;

        // Without any '(' there is no parameter list at all.
        int openIndex = statement.IndexOf('(');
        if (openIndex == -1)
        {
            return;
        }
        int closeIndex;
        // When the first parentheses hold a generic "(Of ...)" list, the real parameter list must
        // come right after it. For "Sub F(Of T)(x As T)", closeIndex lands on the ')' after T, the
        // next non-blank character is '(', and openIndex moves there.
        if (StringFunctions.StartsWithWord(statement.Substring(openIndex), "(Of "))
        {
            closeIndex = BracketHelper.FindMatchingClose(statement, openIndex, BracketType.Round);
            // No matching close, or no '(' right after it (as with a following As clause), means
            // there is no parameter list.
            if (closeIndex == -1 || StringFunctions.NextNonWhitespaceChar(statement, closeIndex + 1) != '(')
            {
                return;
            }
            openIndex = statement.IndexOf('(', closeIndex + 1);
        }
        string inside = BracketHelper.GetBracketContents(statement, openIndex, BracketType.Round);

        // parameterText is set even when the contents are then found to hold no parameters.
        parameterText = inside;
        // Contents that are empty or made only of commas produce no parameters, so "()" gives a
        // count of zero and a null list.
        if (inside.Length > 0 && StringFunctions.ContainsCharNotIn(inside, ","))
        {
            // Commas inside nested brackets do not split, so "d As Dictionary(Of K, V)" stays one
            // parameter.
            string[] parts = StringFunctions.SplitOutsideBrackets(inside, ',', false);
            parameterCount = parts.Length;

            // needsParentheses is set only for lambda lists, and only when
            // cGeneral2.LineContainsDefault returns false for the statement.
            if (isLambda && !cGeneral2.LineContainsDefault(statement))
            {
                needsParentheses = true;
            }

            parameters = ParseParameters(parts, out requiredCount, out hasParamArray);
		}
	}

    /// <summary>
    /// This gets the type of the parameter and the name of its variable.
    /// If "isLambda" is true, "statement" may not have a type in it.
    /// </summary>
    internal static void ParseParameter(string statement, bool isLambda, out string modifier, out string name, out string convertedType, out string arraySuffix, out bool isOptional, out bool isParamArray, out string typeDetail, out bool typeFromSuffix, string attributes, out string originalType)
    {
        typeFromSuffix = false;
        convertedType = "";
        statement = statement.Trim();
        // This rewrites the statement in place and yields typeDetail, before any keywords are
        // removed.
        LineRewriter.Copyright_LorriVik_g1625(ref statement, out typeDetail, true, -1, -1);

        string firstWord;
        int equalsIndex;
        // The Optional keyword is removed and everything from '=' on is cut away, so the default
        // never reaches the word split. "Optional ByVal x As Integer = 5" becomes "ByVal x As
        // Integer".
        if (StringFunctions.IndexOfUnqualifiedWord(statement, Keywords.Optional + " ", 0, false, false, false) > -1)
        {
            isOptional = true;
            StringFunctions.ReplaceWord(ref statement, Keywords.Optional + " ", "", false);
            equalsIndex = statement.IndexOf('=');
            if (equalsIndex > 0)
            {
                statement = statement.Substring(0, equalsIndex).Trim();
            }
        }
        else
        {
            isOptional = false;
        }
        if (StringFunctions.IndexOfUnqualifiedWord(statement, Keywords.ParamArray, 0) > -1)
        {
            isParamArray = true;
            StringFunctions.ReplaceWord(ref statement, Keywords.ParamArray + " ", "", false);
        }
        else
        {
            isParamArray = false;
        }

        if (!isLambda && !StringFunctions.StartsWithWord(statement, Keywords.ByRef) && !StringFunctions.StartsWithWord(statement, Keywords.ByVal))
        {
            // Prefixing ByVal fixes the word positions: modifier, name, As, type. Lambda
            // parameters are left unprefixed, so their name is the first word.
            statement = Keywords.ByVal + " " + statement;
        }

        // Array bounds are moved out of the statement into arraySuffix, so "ByVal x() As Integer"
        // yields the name x plus a suffix.
        LineConversion.ExtractArrayBounds(ref statement, out arraySuffix, "");
        string[] words = StringFunctions.SplitOutsideBrackets(statement, ' ', false);
        firstWord = words[0];
        // An out attribute takes priority over ByRef. ByRef is matched case-insensitively and
        // gives "ref", while ByVal gives an empty modifier.
        if (cGeneral2.IsOutAttribute(attributes))
        {
            modifier = "out";
        }
        else if (StringFunctions.EqualsIgnoreCase(firstWord, Keywords.ByRef))
        {
            modifier = "ref";
        }
        else
        {
            modifier = "";
        }

        // Four words mean "modifier name As type". The third word is not checked, only the count.
        if (words.Length == 4)
        {
            name = words[1].Trim();
            originalType = words[3].Trim();
            convertedType = CommonConverter.ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression(originalType);
            return;
        }
        if (words.Length == 3)
        {
            // A lambda parameter with three words is "name As type" without a modifier.
            if (isLambda)
            {
                name = words[0].Trim();
                originalType = words[2].Trim();
                convertedType = CommonConverter.ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression(originalType);
                return;
            }
        }
        if (words.Length == 1)
        {
            // A lone word in a lambda list is taken as the type, with an empty name.
            if (isLambda)
            {
                name = "";
                originalType = words[0].Trim();
                convertedType = CommonConverter.ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression(originalType);
                return;
            }
        }

        // The remaining cases, such as "ByVal x", have no As clause. The type then comes from a
        // type character on the name, or from the target language's object type.
        name = words[1].Trim();
        string suffixType;
        if (cGeneral2.TryGetTypeFromTypeCharacter(name, out suffixType))
        {
            // A type character on the name supplies the type, and typeFromSuffix tells callers
            // that the type was not written out.
            convertedType = CommonConverter.ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression(suffixType);
            originalType = suffixType;
            typeFromSuffix = true;
        }
        else if (App.TargetLanguage == CodeLanguage.CSharpCode)
        {
            // For C#, the converted type is the object keyword as-is, while originalType gets it
            // with a capital first letter. C++ and Java use the capitalized form for both, and any
            // other target leaves both empty.
            convertedType = Keywords.Object;
            originalType = StringFunctions.CapitalizeFirst(Keywords.Object);
        }
        else if (App.TargetLanguage == CodeLanguage.CPlusCode)
        {
            convertedType = StringFunctions.CapitalizeFirst(Keywords.Object);
            originalType = convertedType;
        }
        else if (App.TargetLanguage == CodeLanguage.JavaCode)
        {
            convertedType = StringFunctions.CapitalizeFirst(Keywords.Object);
            originalType = convertedType;
        }
        else
        {
            convertedType = "";
            originalType = "";
        }
    }
    #endregion
}
