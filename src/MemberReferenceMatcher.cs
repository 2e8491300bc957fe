/*
 * Decides whether an occurrence of a member name in a line of source text is a real reference to a
 * given field, property, method or constructor, and finds where that reference starts and ends.
 * FindMethodReference and FindFieldReference scan the text and pass each occurrence to
 * MatchMethodReference or MatchFieldReference. Those methods take the qualifier, run the
 * occurrence through IsExcludedMatch and compute the span. At class or global scope they also
 * reject a qualifier that IsUnrelatedType or IsKnownTypeCall says points elsewhere.
 * IsExcludedMatch and IsUnrelatedType store their answers in two static dictionaries, shared by
 * every call until ClearCaches empties them. ParseMemberExpression and ArgumentsMatch each work on
 * a single expression: they split it into qualifier and member name, or check its trailing
 * argument or index list against an argument range.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// Every method is static, and the only state is the two memo dictionaries at the end of the class,
/// so results depend on the arguments plus whatever ConversionSettings, LocalSymbols and
/// TypeRegistry report.
/// </summary>
internal static class MemberReferenceMatcher
{
    /// <summary>
    /// Tests the single occurrence at position. On success startIndex is where the qualifier text
    /// begins, or position when there is none. endIndex is one past the name, or one past its
    /// closing parenthesis, so the text from startIndex to endIndex covers the whole reference. For
    /// example, if the qualifier found for Run in obj.Run(1) is obj, startIndex is 0 and endIndex
    /// is 10 when matchInvocation is set and the signature takes arguments.
    /// </summary>
    internal static bool MatchMethodReference(string code, string memberName, int position, ScopeLevel scope, 
         bool isStatic, string className, bool classIsGeneric, string baseTypes, bool matchInvocation, out string qualifier, 
         out string declarationText, string imports, out int startIndex, out int endIndex, MemberSignature signature, 
        bool parenthesesAllowed, bool checkAssignment, CodeOrigin origin)
    {
        // These defaults are what an early false exit returns, but endIndex and declarationText
        // may already be overwritten when a later check rejects the occurrence.
        declarationText = "";
        startIndex = -1;
        endIndex = -1;
        bool goOn;
        // goOn records whether the name is reached through member access; it later decides whether
        // the qualifier is compared with the class and where startIndex begins.
        if (IdentifierHelper.IsMemberAccess(code, position))
        {
             //Get object text that this method is being called upon.
             qualifier = ExpressionHelper.GetQualifier(code, position);
            goOn = true;
            // For a constructor the qualifier can start with the new keyword; dropping it and the
            // following space leaves the type text, which is what is later searched for to set
            // startIndex.
            if (signature != null && signature.IsConstructor && StringHelper.StartsWithOrdinal(qualifier, Keywords.New + " "))
            {
                qualifier = qualifier.Substring(Keywords.New.Length + 1);
            }
        }
        else if (scope == ScopeLevel.Global)
        {
             // An unqualified name at global scope is never accepted as a method reference.
             qualifier = "";
            return false;
        }
        else
        {
             qualifier = "";
            goOn = false;
        }
        // All syntactic rejections are made by IsExcludedMatch, which runs before any bracket
        // matching for the span.
        if (IsExcludedMatch(code, position, memberName, qualifier, false, parenthesesAllowed, checkAssignment, origin, scope, signature, isStatic))
        {
            return false;
        }
        // With matchInvocation the span extends over the argument list; otherwise
        // DeclarationParser finds the end of the name and also fills declarationText.
        if (matchInvocation)
        {
             //Find end of field name or property name or method name.
            if (position + memberName.Length < code.Length && CodeText.NextNonSpaceChar(code, position + memberName.Length) == '(')
            {
                 //Find parenthesis of method and return index after close parenthesis.
                int openParen = StringHelper.IndexOfChar(code, '(', position + memberName.Length);
                // A method with no arguments absorbs only an empty pair of parentheses; if
                // anything is inside them, endIndex stops right after the name and the parentheses
                // stay outside the span.
                if (signature != null && signature.MaxArguments == 0)
                {
                    if (CodeText.NextNonSpaceChar(code, openParen + 1) == ')')
                    {
                         endIndex = 1 + StringHelper.IndexOfChar(code, ')', openParen + 1);
                    }
                    else
                    {
                         endIndex = position + memberName.Length;
                    }
                }
                else
                {
                     // When no closing parenthesis is found FindClosing gives -1, so endIndex
                     // becomes 0, which is never greater than position, and the next test rejects
                     // the match.
                     endIndex = 1 + BracketMatcher.FindClosing(code, openParen, BracketKind.Round);
                    if (endIndex <= position)
                    {
                        return false;
                    }
                }
            }
            else
            {
                 endIndex = position + memberName.Length;
            }
        }
        else
        {
             // FindNameEnd must report an end past position; any other value means no name was
             // found there.
             endIndex = DeclarationParser.FindNameEnd(code, memberName, position, false, out declarationText);
            if (endIndex <= position)
            {
                return false;
            }
        }
        if (goOn)
        {
            // Constructors skip the class comparison entirely, and at method level any qualified
            // occurrence that passed the exclusions is accepted.
            if (signature == null || !signature.IsConstructor)
            {
                if (scope == ScopeLevel.ClassLevel || scope == ScopeLevel.Global)
                {
                    // An empty qualifier here means member access was detected but no qualifier
                    // text was obtained, and the occurrence is rejected.
                    if (qualifier.Length == 0)
                    {
                        return false;
                    }
                    // With no class name, the only check is IsKnownTypeCall; otherwise
                    // IsUnrelatedType compares the qualifier with the class, its base types and
                    // the signature's type arguments.
                    if (className.Length == 0)
                    {
                        if (IsKnownTypeCall(code, qualifier, memberName, position))
                        {
                            return false;
                        }
                    }
                    else if (IsUnrelatedType(scope, className, classIsGeneric, baseTypes, 
                        isStatic, qualifier, imports, origin, signature == null ? "" : signature.TypeArguments))
                    {
                        return false;
                    }
                }
            }
            // Searching backwards from just before the name finds the copy of the qualifier
            // nearest the name, not an earlier copy of the same text.
            startIndex = StringHelper.LastIndexOfText(code, qualifier, position - 1);
        }
        else
        {
            startIndex = position;
        }
        return true;
    }

    /// <summary>
    /// Field counterpart of MatchMethodReference. A qualified field at MethodLevel scope is
    /// rejected at once, there is no constructor or invocation handling, and the span always ends
    /// right after the name. For count in this.count at position 5, endIndex is 10 and startIndex
    /// is where the qualifier text starts.
    /// </summary>
    internal static bool MatchFieldReference(string code, string memberName, int position, ScopeLevel scope,
        bool isStatic, string className, bool classIsGeneric, string baseTypes, 
        out string qualifier, string imports, out int startIndex, out int endIndex, bool parenthesesAllowed, bool checkAssignment, CodeOrigin origin)
    {
        startIndex = -1;
        endIndex = -1;
        bool goOn;
        if (IdentifierHelper.IsMemberAccess(code, position))
        {
            // Member access at MethodLevel scope is refused for fields, so only unqualified field
            // names can match at that scope.
            if (scope == ScopeLevel.MethodLevel)
            {
                 qualifier = "";
                return false;
            }
            //Get object text that this field is being accessed upon.
             qualifier = ExpressionHelper.GetQualifier(code, position);
            goOn = true;
        }
        else
        {
            if (scope == ScopeLevel.Global)
            {
                qualifier = "";
                return false;
            }
            qualifier = "";
            goOn = false;
        }
        // Passing a null signature means IsExcludedMatch applies only its general and field rules.
        if (IsExcludedMatch(code, position, memberName, qualifier, true, parenthesesAllowed, checkAssignment, origin, scope, null, isStatic))
        {
            return false;
        }
        if (goOn)
        {
            if (scope == ScopeLevel.ClassLevel || scope == ScopeLevel.Global)
            {
                if (qualifier.Length == 0)
                {
                    return false;
                }
                // IsUnrelatedType gets an empty typeArguments string for fields, so its rules that
                // depend on type arguments treat the reference as having none.
                if (className.Length == 0)
                {
                    if (IsKnownTypeCall(code, qualifier, memberName, position))
                    {
                        return false;
                    }
                }
                else if (IsUnrelatedType(scope, className, classIsGeneric, baseTypes, 
                    isStatic, qualifier, imports, origin, ""))
                {
                    return false;
                }
            }
            startIndex = StringHelper.LastIndexOfText(code, qualifier, position - 1);
        }
        else
        {
            startIndex = position;
        }
        // The span never includes brackets or parentheses that follow a field name.
        endIndex = position + memberName.Length;
        return true;
    }

    /// <summary>
    /// Scans forward for occurrences of memberName and returns the position of the first one
    /// MatchMethodReference accepts, or -1. The search begins at startPosition + 1, so passing a
    /// previous result continues after it, and -1 covers offset 0. The out values come from the
    /// last MatchMethodReference call, so after -1 they can hold a rejected occurrence's qualifier
    /// and offsets instead of the initial defaults.
    /// </summary>
    internal static int FindMethodReference(string code, string memberName, ScopeLevel scope, int startPosition,
        bool isStatic, string className, bool classIsGeneric, string baseTypes, bool matchInvocation, out string qualifier, 
        out string declarationText, string imports, out int startIndex, out int endIndex, MemberSignature signature, bool parenthesesAllowed, bool checkAssignment,
        CodeOrigin origin)
    {
        qualifier = "";
        declarationText = "";
        startIndex = -1;
        endIndex = -1;
        // NameRules decides from the name itself whether the search requires word boundaries.
        bool wholeWord = NameRules.IsWholeWordName(memberName);
        int index = startPosition;
        while ((index = CodeText.IndexOfCode(code, memberName, index + 1, false, wholeWord)) > -1)
        {
            if (MatchMethodReference(code, memberName, index, scope, isStatic, className, classIsGeneric,
                baseTypes, matchInvocation, out qualifier, out declarationText, imports, out startIndex, out endIndex, signature, parenthesesAllowed, checkAssignment, origin))
            {
                return index;
            }
        }
        return -1;
    }

    /// <summary>
    /// Same scan as FindMethodReference, using MatchFieldReference; the same start offset and
    /// out-value behaviour apply.
    /// </summary>
    internal static int FindFieldReference(string code, string memberName, ScopeLevel scope, int startPosition,
        bool isStatic, string className, bool classIsGeneric, string baseTypes, 
        out string qualifier, string imports, out int startIndex, out int endIndex, bool parenthesesAllowed, bool checkAssignment, 
        CodeOrigin origin)
    {
        qualifier = "";
        startIndex = -1;
        endIndex = -1;
        bool wholeWord = NameRules.IsWholeWordName(memberName);
        int index = startPosition;
        while ((index = CodeText.IndexOfCode(code, memberName, index + 1, false, wholeWord)) > -1)
        {
            if (MatchFieldReference(code, memberName, index, scope, isStatic,
                className, classIsGeneric, baseTypes, out qualifier,
                imports, out startIndex, out endIndex, parenthesesAllowed, checkAssignment, origin))
            {
                return index;
            }
        }
        return -1;
    }

    /// <summary>
    /// Empties both memo tables; cached answers are keyed only on the arguments passed in and stay
    /// in use until this is called.
    /// </summary>
    internal static void ClearCaches()
    {
        exclusionCache.Clear();
        typeCheckCache.Clear();
    }

    /// <summary>
    /// Returns true when the occurrence at position must not count as a reference. Examples are a
    /// declaration, a type operand or type argument, a name in the wrong place relative to an
    /// assignment, a call whose shape or argument count does not fit the signature, and a name that
    /// LocalSymbols knows as a local. The checks run in order and the first rejection wins. The
    /// code is a local copy that may lose type arguments after the name, which leaves every index
    /// up to the end of the name valid.
    /// </summary>
    internal static bool IsExcludedMatch(string code, int position, string memberName, string qualifier, bool isField,
        bool parenthesesAllowed, bool checkAssignment, CodeOrigin origin, ScopeLevel scope, MemberSignature signature, bool isStatic)
    {
        // The key joins the text, name, position and the flags the rules read, plus the signature
        // fields when there is a signature; each different combination gets its own entry.
        string key = "" + code + memberName + position + isField + (int)origin + (int)scope + isStatic;
        key += parenthesesAllowed.ToString() + checkAssignment;
        if (signature != null)
        {
            key = key + signature.IsAccessor.ToString() + signature.ReturnsValue + signature.IsConstructor + signature.MaxArguments + signature.MinArguments;
        }
        bool cached;
        if (exclusionCache.TryGetValue(key, out cached))
        {
            return cached;
        }

        char nextChar;
        // nextChar is the first non-space character after the name, or '\0' when the name reaches
        // the end of the text.
        if (position + memberName.Length < code.Length)
        {
            nextChar = CodeText.NextNonSpaceChar(code, position + memberName.Length);
            // Generic arguments after the name: a field or accessor followed by a closed <...> is
            // excluded. For a method they are cut from the local copy, so Foo<int>(x) is examined
            // as Foo(x) and nextChar becomes '('.
            if (nextChar == '<')
            {
                int angleStart = StringHelper.IndexOfChar(code, '<', position + memberName.Length);
                int angleEnd = BracketMatcher.FindClosingAngle(code, angleStart);
                if (angleEnd > -1)
                {
                    if (signature == null || signature.IsAccessor)
                    {
                        exclusionCache.Add(key, true);
                        return true;
                    }
                    //Remove type argument(s) after the name:
                    code = code.Remove(angleStart, 1 + angleEnd - angleStart);
                    nextChar = CodeText.NextNonSpaceChar(code, position + memberName.Length);
                }
            }
            else if (nextChar == '(' && CodeText.StartsWithText(code.Substring(position + memberName.Length).TrimStart(), "(Of ", false, false))
            {
                if (signature == null || signature.IsAccessor)
                {
                    exclusionCache.Add(key, true);
                    return true;
                }
                int typeListStart = StringHelper.IndexOfChar(code, '(', position + memberName.Length);
                int typeListEnd = BracketMatcher.FindClosing(code, typeListStart, BracketKind.Round);
                if (typeListEnd > -1)
                {
                    code = code.Remove(typeListStart, 1 + typeListEnd - typeListStart);
                    nextChar = CodeText.NextNonSpaceChar(code, position + memberName.Length);
                }
            }
        }
        else
        {
            nextChar = '\0';
        }

        // Assignment mode. For fields, when the source is not VB, a name left of the first '='
        // must be followed directly by '=' or ','; with no '=' in the text it must be followed by
        // nothing, ';' or ','. Members other than fields must stand right of the first '=': in x =
        // Foo() the name at 4 passes because the '=' is at 2.
        if (checkAssignment)
        {
            int equalsIndex = CodeText.IndexOfCode(code, '=', 0);
            if (isField)
            {
                if (ConversionSettings.SourceLanguage != CodeLanguage.VBCode)
                {
                    if (equalsIndex > -1)
                    {
                        if (position < equalsIndex && nextChar != '=' && nextChar != ',')
                        {
                            exclusionCache.Add(key, true);
                            return true;
                        }
                    }
                    else if (nextChar != '\0' && nextChar != ';' && nextChar != ',')
                    {
                        exclusionCache.Add(key, true);
                        return true;
                    }
                }
            }
            else if (equalsIndex == -1 || position < equalsIndex)
            {
                exclusionCache.Add(key, true);
                return true;
            }
        }

        // previousWord is the word before the name, or before the qualifier for a constructor; it
        // stays empty for other qualified names and for names at offset 0 or 1.
        bool isQualified;
        string previousWord;
        int qualifierStart;
        if (position > 1)
        {
            isQualified = qualifier.Length > 0;
            if (isQualified)
            {
                // qualifierStart marks where the qualified reference begins; later rules read the
                // text before it.
                qualifierStart = StringHelper.LastIndexOfText(code, qualifier, position - 1);
                if (signature != null && signature.IsConstructor)
                {
                    previousWord = IdentifierHelper.LastWord(code.Substring(0, qualifierStart));
                }
                else
                {
                    previousWord = "";
                }
                // Members reached through System are rejected, and so are members reached through
                // a qualifier starting with System. unless the origin is SystemAssemblyCode; both
                // tests run only when the qualifier starts with 'S'.
                if (qualifier[0] == 'S')
                {
                    if (qualifier == "System")
                    {
                        exclusionCache.Add(key, true);
                        return true;
                    }
                    if (origin != CodeOrigin.SystemAssemblyCode && StringHelper.IndexOfChar(qualifier, '.') > -1 && StringHelper.StartsWithOrdinal(qualifier, "System."))
                    {
                        exclusionCache.Add(key, true);
                        return true;
                    }
                }
            }
            else
            {
                isQualified = false;
                previousWord = IdentifierHelper.LastWord(code.Substring(0, position));
                qualifierStart = position;
            }
        }
        else
        {
            isQualified = false;
            previousWord = "";
            qualifierStart = position;
        }

        // A constructor occurrence needs the new keyword right before it; the one exception is a
        // this, super or base call that starts the trimmed text, as in base(x).
        if (signature != null && signature.IsConstructor)
        {
            if (previousWord.Length == 0)
            {
                bool isSelfCall = memberName == "this" || memberName == "super" || memberName == "base";
                if (!isSelfCall || !StringHelper.StartsWithOrdinal(code.TrimStart(), memberName))
                {
                    exclusionCache.Add(key, true);
                    return true;
                }
            }
            else if (previousWord != Keywords.New)
            {
                exclusionCache.Add(key, true);
                return true;
            }
        }

        // For an unqualified name, a preceding new (for anything but a constructor), a modifier
        // such as private, static, const or readonly, or the word as excludes the name.
        if (previousWord.Length > 0 && !isQualified)
        {
            if (KeywordTable.IsKeyword(previousWord))
            {
                if (signature == null || !signature.IsConstructor)
                {
                    if (previousWord == Keywords.New)
                    {
                        exclusionCache.Add(key, true);
                        return true;
                    }
                }
                if (previousWord == "private" || previousWord == "public" || previousWord == "protected" || previousWord == "static" || previousWord == "const" || previousWord == "abstract")
                {
                    exclusionCache.Add(key, true);
                    return true;
                }
                if (previousWord == "internal" || previousWord == "readonly" || previousWord == "as" || previousWord == "sealed" || previousWord == "override")
                {
                    exclusionCache.Add(key, true);
                    return true;
                }
            }
            // The words AddressOf and Of, compared without regard to case, also exclude the name
            // that follows them.
            if (CodeText.EqualsIgnoreCase(previousWord, "addressof"))
            {
                exclusionCache.Add(key, true);
                return true;
            }
            if (CodeText.EqualsIgnoreCase(previousWord, "of"))
            {
                exclusionCache.Add(key, true);
                return true;
            }
            // After Is or IsNot, a name whose spelling in the text differs from memberName is
            // excluded when the TypeOf keyword appears earlier in the text.
            if (CodeText.EqualsIgnoreCase(previousWord, "is") || CodeText.EqualsIgnoreCase(previousWord, "isnot"))
            {
                string actualName = code.Substring(position, memberName.Length);
                if (actualName != memberName)
                {
                    int typeOfIndex = CodeText.IndexOfKeyword(code, Keywords.TypeOf, 0);
                    if (typeOfIndex > -1 && typeOfIndex < position)
                    {
                        exclusionCache.Add(key, true);
                        return true;
                    }
                }
            }
        }

        // Unqualified fields, accessors and methods that can be called without arguments get
        // further shape checks; other methods go straight to the field and signature rules.
        if (!isQualified)
        {
            if (isField || (signature != null && signature.IsAccessor || signature != null && signature.MinArguments == 0))
            {
                // DeclarationDetector rejects a name that is being declared; it is not consulted
                // at offsets 0 and 1.
                if (position > 1 && DeclarationDetector.IsDeclaration(code, memberName, position))
                {
                    exclusionCache.Add(key, true);
                    return true;
                }
                if (position > 2)
                {
                    char previousChar = CodeText.PreviousNonSpaceChar(code, position - 1);
                    // A name right after == or != is excluded when the left side is the TypeOf
                    // keyword followed by a single identifier. operatorIndex is the index of the
                    // first character of the two-character operator, so leftSide is everything
                    // before it.
                    if (previousChar == '=')
                    {
                        string before = code.Substring(0, position).TrimEnd();
                        if (StringHelper.EndsWithOrdinal(before, "==") || StringHelper.EndsWithOrdinal(before, "!="))
                        {
                            int typeOfIndex = CodeText.IndexOfKeyword(before, Keywords.TypeOf, 0);
                            if (typeOfIndex > -1)
                            {
                                int operatorIndex = StringHelper.LastIndexOfChar(before, '=') - 1;
                                string leftSide = before.Substring(0, operatorIndex).TrimEnd();
                                if (IdentifierHelper.IsIdentifier(leftSide.Substring(typeOfIndex + Keywords.TypeOf.Length).Trim()))
                                {
                                    exclusionCache.Add(key, true);
                                    return true;
                                }
                            }
                        }
                    }
                    else if (isField && previousChar == '(')
                    {
                        // A field directly after the For keyword and '(' or after foreach ( is
                        // excluded.
                        string before = code.Substring(0, position).TrimEnd();
                        if (CodeText.EndsWithIgnoreCase(before, Keywords.For + "("))
                        {
                            exclusionCache.Add(key, true);
                            return true;
                        }
                        if (CodeText.EndsWithIgnoreCase(before, "foreach ("))
                        {
                            exclusionCache.Add(key, true);
                            return true;
                        }
                    }
                }
                // A name inside angle brackets, preceded by '<' or ',' and followed by '>', ',' or
                // '<', is a type argument, like Name in List<Name>, and is excluded.
                if (position + memberName.Length < code.Length)
                {
                    if (nextChar == '>' || nextChar == ',' || nextChar == '<')
                    {
                        if (StringHelper.IndexOfChar(code, '<') > -1 && BracketMatcher.IsInside(code, position, BracketKind.Angle))
                        {
                            char charBefore = CodeText.PreviousNonSpaceChar(code, position - 1);
                            if (charBefore == '<' || charBefore == ',')
                            {
                                exclusionCache.Add(key, true);
                                return true;
                            }
                        }
                    }
                }
                if (position > 1)
                {
                    // Type operands are excluded when the source or target language uses them:
                    // typeof(Name) for C#, GetType(Name) for VB, Name::typeid for C++ and
                    // Name.class for Java. A member call such as x.typeof( or x.GetType( does not
                    // count as a type operand.
                    if (ConversionSettings.TargetLanguage == CodeLanguage.CSharpCode || ConversionSettings.SourceLanguage == CodeLanguage.CSharpCode)
                    {
                        if (CodeText.PreviousNonSpaceChar(code, position - 1) == '(' && StringHelper.EndsWithOrdinal(code.Substring(0, position), "typeof(") && !StringHelper.EndsWithOrdinal(code.Substring(0, position), ".typeof("))
                        {
                            exclusionCache.Add(key, true);
                            return true;
                        }
                    }
                    if (ConversionSettings.TargetLanguage == CodeLanguage.VBCode || ConversionSettings.SourceLanguage == CodeLanguage.VBCode)
                    {
                        if (CodeText.PreviousNonSpaceChar(code, position - 1) == '(' && StringHelper.EndsWithOrdinal(code.Substring(0, position), "GetType(") && !StringHelper.EndsWithOrdinal(code.Substring(0, position), ".GetType("))
                        {
                            exclusionCache.Add(key, true);
                            return true;
                        }
                    }
                    if (ConversionSettings.TargetLanguage == CodeLanguage.CPlusCode || ConversionSettings.SourceLanguage == CodeLanguage.CPlusCode)
                    {
                        if (position + memberName.Length < code.Length && code[position + memberName.Length] == ':' && StringHelper.StartsWithOrdinal(code.Substring(position + memberName.Length), "::typeid"))
                        {
                            exclusionCache.Add(key, true);
                            return true;
                        }
                    }
                    if (ConversionSettings.TargetLanguage == CodeLanguage.JavaCode || ConversionSettings.SourceLanguage == CodeLanguage.JavaCode)
                    {
                        if (position + memberName.Length < code.Length && code[position + memberName.Length] == '.' && StringHelper.StartsWithOrdinal(code.Substring(position + memberName.Length), ".class"))
                        {
                            exclusionCache.Add(key, true);
                            return true;
                        }
                    }
                    // When there is no previous word and nextChar passes IsWhiteSpace, the word
                    // after the name decides. If no word follows, the name is excluded. If one
                    // follows, it must be an operator word of the source language, or Is or IsNot
                    // when the target is VB. So in C# source x is y keeps x, while Name value
                    // excludes Name.
                    if (previousWord.Length == 0 && IdentifierHelper.IsWhiteSpace(nextChar))
                    {
                        string followingWord = IdentifierHelper.FirstWord(code.Substring(position + memberName.Length));
                        if (followingWord.Length == 0)
                        {
                            return true;
                        }
                        bool isOperatorWord = false;
                        if (ConversionSettings.SourceLanguage == CodeLanguage.CSharpCode)
                        {
                            if (followingWord == "is" || followingWord == "as" || followingWord == "in")
                            {
                                isOperatorWord = true;
                            }
                        }
                        else if (ConversionSettings.SourceLanguage == CodeLanguage.VBCode)
                        {
                            switch (followingWord)
                            {
                                case "Is":
                                case "IsNot":
                                case "Or":
                                case "OrElse":
                                case "And":
                                case "AndAlso":
                                case "Then":
                                case "In":
                                case "As":
                                    isOperatorWord = true;
                                    break;
                            }
                        }
                        else if (ConversionSettings.SourceLanguage == CodeLanguage.JavaCode)
                        {
                            if (followingWord == "instanceof" || followingWord == "is")
                            {
                                isOperatorWord = true;
                            }
                        }
                        else if (ConversionSettings.SourceLanguage == CodeLanguage.CPlusCode && followingWord == "in")
                        {
                            isOperatorWord = true;
                        }
                        if (!isOperatorWord && ConversionSettings.TargetLanguage == CodeLanguage.VBCode)
                        {
                            if (followingWord == "Is" || followingWord == "IsNot")
                            {
                                isOperatorWord = true;
                            }
                        }
                        if (!isOperatorWord)
                        {
                            exclusionCache.Add(key, true);
                            return true;
                        }
                    }
                }
            }
        }

        if (isField)
        {
            // A field followed by '(' is excluded unless parenthesesAllowed; at class level, an
            // unqualified name that LocalSymbols lists as a local variable is excluded.
            if (nextChar == '(' && !parenthesesAllowed)
            {
                exclusionCache.Add(key, true);
                return true;
            }
            if (!isQualified && scope == ScopeLevel.ClassLevel && LocalSymbols.IsLocalVariable(memberName))
            {
                exclusionCache.Add(key, true);
                return true;
            }
        }

        if (signature != null)
        {
            // A method that is not an accessor, returns no value and is not a constructor must
            // begin the statement. Any text before it excludes the match unless that text, with
            // spaces removed, is exactly for(. So x = DoIt() is rejected for such a method.
            if (qualifierStart > 0 && !signature.IsAccessor && !signature.ReturnsValue && !signature.IsConstructor)
            {
                string precedingText = code.Substring(0, qualifierStart).Trim();
                if (precedingText.Length > 0)
                {
                    if (StringHelper.IndexOfChar(precedingText, '(') == -1 || StringHelper.RemoveWhiteSpace(precedingText) != "for(")
                    {
                        exclusionCache.Add(key, true);
                        return true;
                    }
                }
            }
            // For members that take no arguments, non-empty parentheses exclude the match either
            // always, when parentheses are not allowed, or when the reference and its parentheses
            // fill the whole text. Otherwise a qualified text, or a name, that LocalSymbols knows
            // as a local expression, local variable or parameter is excluded.
            if (!signature.AllowsArguments)
            {
                if (nextChar == '(')
                {
                    if (parenthesesAllowed)
                    {
                        int openParen = StringHelper.IndexOfChar(code, '(', position);
                        int closeParen = BracketMatcher.FindClosing(code, openParen, BracketKind.Round);
                        if (closeParen > -1 && BracketMatcher.GetContents(code, openParen, closeParen).Trim().Length > 0)
                        {
                            int lastClose = BracketMatcher.FindLastClosing(code, openParen, BracketKind.Round);
                            // The lengths are equal when the text from qualifierStart through the
                            // last closing parenthesis spans the whole trimmed text.
                            if (code.Substring(qualifierStart, 1 + lastClose - qualifierStart).Length == code.Trim().Length)
                            {
                                exclusionCache.Add(key, true);
                                return true;
                            }
                        }
                    }
                }
                if (nextChar == '(' && !parenthesesAllowed)
                {
                    int openParen = StringHelper.IndexOfChar(code, '(', position);
                    if (BracketMatcher.GetContents(code, openParen, BracketKind.Round).Trim().Length > 0)
                    {
                        exclusionCache.Add(key, true);
                        return true;
                    }
                }
                else if (isQualified)
                {
                    string qualifiedText = code.Substring(qualifierStart, position + memberName.Length - qualifierStart);
                    if (LocalSymbols.IsLocalExpression(qualifiedText))
                    {
                        exclusionCache.Add(key, true);
                        return true;
                    }
                }
                else
                {
                    if (LocalSymbols.IsLocalVariable(memberName))
                    {
                        exclusionCache.Add(key, true);
                        return true;
                    }
                    bool isByRef;
                    if (LocalSymbols.IsParameter(memberName, out isByRef))
                    {
                        exclusionCache.Add(key, true);
                        return true;
                    }
                }
            }
            // The remaining rules apply to members that are not accessors and to accessors that
            // take arguments.
            bool accessorWithArguments = signature.IsAccessor && signature.AllowsArguments;
            if (!signature.IsAccessor || accessorWithArguments)
            {
                if (code.Length > position + memberName.Length)
                {
                    // following starts at the first non-space character after the name. A
                    // two-character operator ending in '=' other than ==, !=, <= or >= excludes
                    // the match, as does a single '='; for Foo += 1, following is += 1. The four
                    // comparisons exclude only members with no return value.
                    string following = code.Substring(position + memberName.Length).Trim();
                    if (following.Length >= 2)
                    {
                        if (following[1] == '=')
                        {
                            if (following[0] == '=' || following[0] == '!' || following[0] == '<' || following[0] == '>')
                            {
                                if (!signature.ReturnsValue && !accessorWithArguments)
                                {
                                    exclusionCache.Add(key, true);
                                    return true;
                                }
                            }
                            else
                            {
                                exclusionCache.Add(key, true);
                                return true;
                            }
                        }
                        else if (following[0] == '=')
                        {
                            exclusionCache.Add(key, true);
                            return true;
                        }
                    }
                    string argumentText;
                    // When an argument list follows and MaxArguments is above zero, the
                    // comma-separated pieces are counted, with empty parentheses counting as zero.
                    // A param array needs at least MinArguments - 1 and has no upper bound.
                    // Otherwise the count must lie between MinArguments and MaxArguments, so
                    // Foo(a, b, c) fails a signature of 1 to 2.
                    int argumentStart = ExpressionHelper.FindArgumentListStart(code, position, memberName, out argumentText);
                    if (argumentStart > -1)
                    {
                        if (signature.MaxArguments > 0)
                        {
                            int argumentEnd = BracketMatcher.FindClosing(code, argumentStart, BracketKind.Round);
                            string arguments = BracketMatcher.GetContents(code, argumentStart, argumentEnd).Trim();
                            int argumentCount;
                            if (arguments.Length == 0)
                            {
                                argumentCount = 0;
                            }
                            else
                            {
                                argumentCount = CodeText.SplitCode(arguments, ',', false).Length;
                            }
                            if (signature.HasParamArray)
                            {
                                if (argumentCount < signature.MinArguments - 1)
                                {
                                    exclusionCache.Add(key, true);
                                    return true;
                                }
                            }
                            else if (argumentCount > signature.MaxArguments || argumentCount < signature.MinArguments)
                            {
                                exclusionCache.Add(key, true);
                                return true;
                            }
                        }
                        // A member with no return value, other than an accessor with arguments, is
                        // excluded when a '.' follows its closing parenthesis directly, since the
                        // text then accesses a member of its result.
                        if (!signature.ReturnsValue && !accessorWithArguments)
                        {
                            int closeIndex = BracketMatcher.FindClosing(code, argumentStart, BracketKind.Round);
                            if (closeIndex > -1 && closeIndex + 1 < code.Length && code[closeIndex + 1] == '.')
                            {
                                exclusionCache.Add(key, true);
                                return true;
                            }
                        }
                    }
                    else
                    {
                        // Without an argument list, a signature that needs arguments fails, and so
                        // does any non-accessor with no return value.
                        if (signature.MinArguments > 0)
                        {
                            exclusionCache.Add(key, true);
                            return true;
                        }
                        if (!signature.ReturnsValue && !signature.IsAccessor)
                        {
                            exclusionCache.Add(key, true);
                            return true;
                        }
                    }
                }
                else if (signature.AllowsArguments && signature.MinArguments > 0)
                {
                    exclusionCache.Add(key, true);
                    return true;
                }
            }
        }
        // Every rule passed, and the negative answer is cached as well.
        exclusionCache.Add(key, false);
        return false;
    }

    /// <summary>
    /// Splits an expression into qualifier and final member name after removing a trailing
    /// ElementAt call, index brackets, one argument list and type arguments. expression itself
    /// comes back trimmed, without the ElementAt call. For a.b.Items[0] the text becomes a.b.Items,
    /// and when GetQualifierBefore returns a.b, memberName is Items and isQualified is true. The
    /// outputs stay empty or false when parsing stops early, but removedElementAt still reports the
    /// removal.
    /// </summary>
    internal static void ParseMemberExpression(ref string expression, out string memberName, out string qualifier, out bool isQualified, out bool removedElementAt)
    {
        memberName = "";
        qualifier = "";
        isQualified = false;
        removedElementAt = false;
        expression = expression.Trim();
        if (expression.Length == 0)
        {
            return;
        }
        removedElementAt = RemoveElementAtCall(ref expression);
        char firstChar = expression[0];
        if (!IdentifierHelper.IsIdentifierStart(firstChar) && firstChar != '(')
        {
            return;
        }
        // A parenthesized group followed by a character that can start a name, such as (Foo)bar,
        // is not parsed further.
        if (firstChar == '(')
        {
            int closeParen = BracketMatcher.FindClosing(expression, 0, BracketKind.Round);
            if (closeParen > -1 && closeParen < expression.Length - 1)
            {
                char nextChar = CodeText.NextNonSpaceChar(expression, closeParen + 1);
                if (IdentifierHelper.IsIdentifierStart(nextChar))
                {
                    return;
                }
            }
        }
        string text = expression;
        // Trailing index brackets are cut; TrimEnd with an empty array trims white space. If the
        // bracket chain starts at offset 0, nothing precedes it and parsing stops.
        if (text[text.Length - 1] == ']')
        {
            int bracketStart = BracketMatcher.FindChainStart(text, text.Length - 1, BracketKind.Square);
            if (bracketStart > 0)
            {
                //Remove array accessor(s) from the end:
                text = text.Substring(0, bracketStart).TrimEnd(new char[] { });
            }
            else
            {
                return;
            }
        }
        // A single trailing argument list is cut the same way, so Foo(x) becomes Foo; text that is
        // only a parenthesized group stops parsing.
        if (text[text.Length - 1] == ')')
        {
            int openParen = BracketMatcher.FindOpening(text, text.Length - 1, BracketKind.Round);
            if (openParen > 0)
            {
                //Remove method parameters from the end:
                text = text.Substring(0, openParen).TrimEnd(new char[] { });
            }
            else
            {
                return;
            }
        }
        if (text.Length > 0)
        {
            // Type arguments are removed next: List<int> leaves List, and Foo(Of T), left over
            // from Foo(Of T)(x), leaves Foo.
            if (text[text.Length - 1] == '>')
            {
                //Remove type argument(s) from the end:
                int angleStart = BracketMatcher.FindOpeningAngle(text, text.Length - 1);
                if (angleStart > -1)
                {
                    text = text.Substring(0, angleStart).TrimEnd(new char[] { });
                }
            }
            else if (text[text.Length - 1] == ')')
            {
                int typeListStart = BracketMatcher.FindOpening(text, text.Length - 1, BracketKind.Round);
                if (typeListStart > -1 && StringHelper.StartsWithOrdinal(text.Substring(typeListStart), "(Of "))
                {
                    text = text.Substring(0, typeListStart).TrimEnd(new char[] { });
                }
            }
        }
        // The last dot splits qualifier and name only when the text after it is exactly one name
        // as GetNameAfter reads it. If the qualifier found is shorter than the text before the
        // dot, that text is not one qualifier, and memberName is cleared.
        int dotIndex = CodeText.LastIndexOfCode(text, '.', text.Length - 1);
        if (dotIndex > -1)
        {
            if (ExpressionHelper.GetNameAfter(text, dotIndex, ExpressionOptions.None) == text.Substring(
                dotIndex + 1))
            {
                memberName = IdentifierHelper.CleanName(text.Substring(dotIndex + 1));
                qualifier = ExpressionHelper.GetQualifierBefore(text, dotIndex, ExpressionOptions.None);
                if (qualifier.Length > 0)
                {
                    if (qualifier.Length < text.Substring(0, dotIndex).Length)
                    {
                        memberName = "";
                        return;
                    }
                    isQualified = true;
                    // A leading parenthesized group in the qualifier that closes before the
                    // qualifier's end is dropped, and the text after it becomes the qualifier.
                    if (qualifier[0] == '(' && CodeText.NextNonSpaceChar(qualifier, 0) != '(')
                    {
                        int closeParen = BracketMatcher.FindClosing(qualifier, 0, BracketKind.Round);
                        if (closeParen > -1 && closeParen != qualifier.Length - 1 && closeParen + 1 < qualifier.Length)
                        {
                            //Remove cast from extension method:
                            qualifier = qualifier.Substring(closeParen + 1).Trim();
                        }
                    }
                }
            }
        }
        else if (ExpressionHelper.GetNameAfter(text, -1, ExpressionOptions.None) == text)
        {
            // Without a dot, the whole text must be one name to become memberName, and the
            // qualifier stays empty.
            memberName = IdentifierHelper.CleanName(text);
        }
    }

    /// <summary>
    /// Cuts a trailing .ElementAt(...) or .ElementAtOrDefault(...) call, so list.ElementAt(2)
    /// becomes list and true is returned; anything else is left unchanged and false is returned.
    /// The first test cannot catch the longer form, because text ending in OrDefault does not end
    /// in .ElementAt.
    /// </summary>
    private static bool RemoveElementAtCall(ref string expression)
    {
        if (expression.Length > 0 && expression[expression.Length - 1] == ')')
        {
            int openParen = BracketMatcher.FindOpening(expression, expression.Length - 1, BracketKind.Round);
            if (openParen > -1)
            {
                //Remove ElementAt or ElementAtOrDefault from end:
                if (StringHelper.EndsWithOrdinal(expression.Substring(0, openParen), ".ElementAt"))
                {
                    // Searching back from the parenthesis finds the dot of this call, not an
                    // earlier ElementAt in the same chain.
                    int callStart = StringHelper.LastIndexOfText(expression, ".ElementAt", openParen);
                    expression = expression.Substring(0, callStart);
                    return true;
                }
                if (StringHelper.EndsWithOrdinal(expression.Substring(0, openParen), ".ElementAtOrDefault"))
                {
                    int callStart = StringHelper.LastIndexOfText(expression, ".ElementAtOrDefault", openParen);
                    expression = expression.Substring(0, callStart);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Checks whether the trailing brackets of expression fit a member of the given kind that takes
    /// minArguments to maxArguments arguments, and sets isIndexed when the expression is indexed.
    /// An empty expression never matches.
    /// </summary>
    internal static bool ArgumentsMatch(string expression, MemberKind kind, string memberName,
        int maxArguments,  int minArguments, bool strict, out bool isIndexed)
    {
        isIndexed = false;
        if (expression.Length == 0)
        {
            return false;
        }
        // A trailing [...] chain marks the expression as indexed and is removed, unless it starts
        // at offset 0, in which case only the flag is set.
        if (expression[expression.Length - 1] == ']')
        {
            int bracketStart = BracketMatcher.FindChainStart(expression, expression.Length - 1, BracketKind.Square);
            if (bracketStart > 0)
            {
                //Remove any trailing array accessors:
                expression = expression.Substring(0, bracketStart).TrimEnd(new char[] { });
            }
            isIndexed = true;
        }
        bool endsWithParenthesis = expression[expression.Length - 1] == ')';
        // A field or property ending in non-empty parentheses, such as Items(2), is accepted at
        // once as indexed. Empty parentheses reject a field, and a property goes on to the count
        // check below.
        if (endsWithParenthesis)
        {
            if (kind == MemberKind.Fields || kind == MemberKind.Properties)
            {
                int openParen = BracketMatcher.FindOpening(expression, expression.Length - 1, BracketKind.Round);
                if (openParen == -1)
                {
                    return false;
                }
                if (BracketMatcher.GetContents(expression, openParen, expression.Length - 1).Trim().Length > 0)
                {
                    isIndexed = true;
                    return true;
                }
                if (kind == MemberKind.Fields)
                {
                    return false;
                }
            }
        }
        if (kind == MemberKind.Methods || kind == MemberKind.Properties)
        {
            if (endsWithParenthesis)
            {
                // lastOpen is where the final round group opens and firstOpen where the chain of
                // adjacent groups starts. When they differ, as in Foo(Of T)(x) or Foo(1)(2), an
                // (Of ...) group is skipped and the text is cut after the group at firstOpen, so
                // only that argument list is counted.
                int lastOpen = BracketMatcher.FindOpening(expression, expression.Length - 1, BracketKind.Round);
                if (lastOpen == -1)
                {
                    return false;
                }

                int firstOpen = BracketMatcher.FindChainStart(expression, expression.Length - 1, BracketKind.Round);
                if (lastOpen != firstOpen)
                {
                    if (StringHelper.StartsWithOrdinal(expression.Substring(firstOpen), "(Of "))
                    {
                        //Move past type arguments:
                        int typeListEnd = BracketMatcher.FindClosing(expression, firstOpen, BracketKind.Round);
                        if (typeListEnd > -1 && CodeText.NextNonSpaceChar(expression, typeListEnd + 1) == '(')
                        {
                            firstOpen = StringHelper.IndexOfChar(expression, '(', typeListEnd + 1);
                        }
                    }
                    int argumentsEnd = BracketMatcher.FindClosing(expression, firstOpen, BracketKind.Round);
                    if (argumentsEnd > -1)
                    {
                        //Remove any trailing array accessors:
                        expression = expression.Substring(0, argumentsEnd + 1).TrimEnd(new char[] { });
                    }
                    else
                    {
                        return false;
                    }
                }

                // Empty parentheses fail only when arguments are required. Arguments given to a
                // member with maxArguments 0 pass only for an indexed property. Otherwise the
                // comma-separated count must fit the range, so Sum(a, b) passes with a range of 1
                // to 2.
                string arguments = BracketMatcher.GetContents(expression, firstOpen, BracketKind.Round).Trim();
                if (arguments.Length == 0)
                {
                    if (minArguments > 0)
                    {
                        return false;
                    }
                }
                else if (maxArguments == 0)
                {
                    if (!isIndexed || kind != MemberKind.Properties)
                    {
                        return false;
                    }
                }
                else
                {
                    string[] argumentList = CodeText.SplitCode(arguments, ',', false);
                    if (argumentList.Length < minArguments || argumentList.Length > maxArguments)
                    {
                        return false;
                    }
                }
            }
            else if (kind == MemberKind.Methods && minArguments > 0)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Returns true when the qualifier is a type name ConversionSettings knows and the name is not
    /// followed by '(' or '='. The name must also sit past offset 1, the character two places
    /// before it must not be ')', and it must not be ToString or GetEnumerator. The match methods
    /// reject the occurrence when this is true.
    /// </summary>
    private static bool IsKnownTypeCall(string code, string qualifier, string memberName, int position)
    {
        char nextChar;
        if (position + memberName.Length < code.Length)
        {
            nextChar = CodeText.NextNonSpaceChar(code, position + memberName.Length);
        }
        else
        {
            nextChar = '\0';
        }

        switch (nextChar)
        {
            case '(':
            case '=':
                break;
            default:
                if (position > 1)
                {
                    if (code[position - 2] != ')' && memberName != "ToString" && memberName != "GetEnumerator")
                    {
                        if (ConversionSettings.IsKnownTypeName(qualifier))
                        {
                            return true;
                        }
                    }
                }
                break;
        }

        return false;
    }

    /// <summary>
    /// Returns true to reject a qualified reference, false when the qualifier is judged to reach
    /// the class: the class itself, the This or Base keyword, a listed base type or a type
    /// TypeRegistry knows, depending on scope and isStatic. An empty qualifier always counts as
    /// unrelated, and is not cached.
    /// </summary>
    internal static bool IsUnrelatedType(ScopeLevel scope, string className, bool classIsGeneric,
        string baseTypes, bool isStatic, string qualifier, string imports,
        CodeOrigin origin, string typeArguments)
    {
        if (qualifier.Length == 0)
        {
            return true;
        }

        // The key covers every argument, with a '|' separating the type arguments from the
        // imports.
        string key = "" + qualifier + className + classIsGeneric + baseTypes + (int)origin + (int)scope + isStatic;
        key += typeArguments + "|" + imports;
        bool cached;
        if (typeCheckCache.TryGetValue(key, out cached))
        {
            return cached;
        }

        if (scope == ScopeLevel.ClassLevel)
        {
            // Class-level static members are related when the qualifier matches the class, is This
            // or Base, or matches one entry of the ';'-separated base type list after its outer
            // ';' are trimmed; with baseTypes Shape;IDrawable, the qualifier IDrawable is related.
            if (isStatic)
            {
                if (TypeNameHelper.NamesMatch(qualifier, className))
                {
                    typeCheckCache.Add(key, false);
                    return false;
                }
                if (qualifier == Keywords.This || qualifier == Keywords.Base)
                {
                    typeCheckCache.Add(key, false);
                    return false;
                }
                if (baseTypes.Length > 0)
                {
                    string[] baseTypeList = CodeText.SplitCode(baseTypes.Trim(new char[] { ';' }), ';', false);
                    for (int index = 0; index < baseTypeList.Length; index++)
                    {
                        if (TypeNameHelper.NamesMatch(qualifier, baseTypeList[index]))
                        {
                            //Name is part of an Inherits or Implements or Interface
                            typeCheckCache.Add(key, false);
                            return false;
                        }
                    }
                }
                typeCheckCache.Add(key, true);
                return true;
            }
            else
            {
                // Class-level instance members: This and Base are related. Otherwise the qualifier
                // is split into prefix, name and suffix. A prefix matching the object type is
                // related, and so is one that TypeRegistry knows for the type-argument count in
                // name and the imports. A qualifier that cannot be split is unrelated.
                if (qualifier == Keywords.This || qualifier == Keywords.Base)
                {
                    typeCheckCache.Add(key, false);
                    return false;
                }
                string prefix, name, suffix;
                if (TypeNameHelper.SplitTypeName(qualifier, false, out prefix, out name, out suffix))
                {
                    if (TypeNameHelper.NamesMatch(prefix, KnownTypes.ObjectType))
                    {
                        typeCheckCache.Add(key, false);
                        return false;
                    }
                    int typeArgumentCount = GenericHelper.CountTypeArguments(name);
                    if (TypeRegistry.IsKnownType(prefix, typeArgumentCount, name.Length > 0, imports, classIsGeneric))
                    {
                        typeCheckCache.Add(key, false);
                        return false;
                    }
                    typeCheckCache.Add(key, true);
                    return true;
                }
                else
                {
                    typeCheckCache.Add(key, true);
                    return true;
                }
            }
        }
        else
        {
            // At other scopes a static member is related when the qualifier matches the class or
            // TypeRegistry knows it, with the class name passed in the imports position.
            if (isStatic)
            {
                if (TypeNameHelper.NamesMatch(qualifier, className))
                {
                    typeCheckCache.Add(key, false);
                    return false;
                }
                if (TypeRegistry.IsKnownType(qualifier, 0, false, className, classIsGeneric))
                {
                    typeCheckCache.Add(key, false);
                    return false;
                }
            }
            string prefix, name, suffix;
            // The second argument is true for code from system or custom assemblies. With a
            // prefix, a suffix without type arguments is unrelated unless the class is
            // System.Array, as are type arguments without a suffix and a mismatch between the
            // class being generic and name being non-empty. Only a prefix matching className is
            // related, and no prefix means unrelated.
            TypeNameHelper.SplitTypeName(qualifier, origin == CodeOrigin.SystemAssemblyCode ||
                origin == CodeOrigin.CustomAssemblyCode, out prefix, out name, out suffix);
            if (prefix.Length > 0)
            {
                if (suffix.Length > 0 && typeArguments.Length == 0)
                {
                    if (className == "System.Array")
                    {
                        typeCheckCache.Add(key, false);
                        return false;
                    }
                    typeCheckCache.Add(key, true);
                    return true;
                }
                if (suffix.Length == 0 && typeArguments.Length > 0)
                {
                    typeCheckCache.Add(key, true);
                    return true;
                }
                if (classIsGeneric != (name.Length > 0))
                {
                    typeCheckCache.Add(key, true);
                    return true;
                }
                if (TypeNameHelper.NamesMatch(prefix, className))
                {
                    typeCheckCache.Add(key, false);
                    return false;
                }
            }
            typeCheckCache.Add(key, true);
            return true;
        }
    }

    /// <summary>
    /// Memo for IsExcludedMatch, keyed by text, name, position and flags; it grows until
    /// ClearCaches runs.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, bool> exclusionCache = new Dictionary<string,bool>();
    /// <summary>
    /// Memo for IsUnrelatedType, keyed by qualifier, class data, scope, type arguments and imports;
    /// also emptied by ClearCaches.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, bool> typeCheckCache = new Dictionary<string,bool>();
}
