/*
 * Answers the converter's type and member questions by asking each TypeCatalog in the protected
 * catalogs list in turn and taking the first one that answers. Several queries are memoised in
 * per-kind dictionaries keyed by the string passed in. Name lookups record in catalogByName which
 * catalog answered, so later calls for that name ask only that catalog. The rewriting methods walk
 * the code by dots or opening parentheses and offer each identifier to the catalogs, passing the
 * code by ref. The caches are not tied to the catalog list: _g67 and _g68 clear some of them, and
 * nothing here clears catalogByName.
 */
using System;
using System.Collections.Generic;


/// <summary>
/// Holds the active catalogs and the caches built from their answers. The derived manager replaces
/// the list's contents but keeps these caches.
/// </summary>
class ObjectManagerBase
{
    /// <summary>
    /// Order matters. Almost every query loop below stops at the first catalog that answers, so an
    /// earlier catalog shadows a later one.
    /// </summary>
    protected List<TypeCatalog> catalogs = new List<TypeCatalog>();
    /// <summary>
    /// Keyed by type name only, not arity. The first IsKnownType call for a name fixes the cached
    /// answer for every arity and for both overloads.
    /// </summary>
    private Dictionary<string, bool> knownTypeCache = new Dictionary<string, bool>();
    /// <summary>
    /// Shared by IsStructureType and IsStructureName, each keyed on the exact string passed in.
    /// Whichever of the two first sees a string decides the cached answer for both.
    /// </summary>
    private Dictionary<string, bool> structureCache = new Dictionary<string, bool>();
    /// <summary>
    /// Shared by IsClassType and IsClassName in the same way, keyed on the exact string passed in.
    /// </summary>
    private Dictionary<string, bool> classCache = new Dictionary<string, bool>();
    /// <summary>
    /// Keys combine position and code, as "position:code". An empty string records that no catalog
    /// had a name.
    /// </summary>
    private Dictionary<string, string> parameterNameCache = new Dictionary<string, string>();
    private Dictionary<string, bool> enumCache = new Dictionary<string, bool>();
    /// <summary>
    /// A null value records a failed resolution, so a repeated call for that code returns false
    /// without asking the catalogs again.
    /// </summary>
    private Dictionary<string, ResolvedMember> memberCache = new Dictionary<string, ResolvedMember>();
    /// <summary>
    /// Maps a name to the first catalog that answered a name lookup for it. Entries are added once
    /// and never replaced, and once a name is here only that catalog is asked.
    /// </summary>
    private Dictionary<string, TypeCatalog> catalogByName = new Dictionary<string, TypeCatalog>();

    /// <summary>
    /// Clears only the resolved-member cache. The boolean and parameter-name caches, and
    /// catalogByName, are kept.
    /// </summary>
    internal void _g67()
    {
        memberCache.Clear();
    }

    /// <summary>
    /// Clears the five type and parameter-name caches. memberCache and catalogByName are kept.
    /// </summary>
    internal void _g68()
    {
        knownTypeCache.Clear();
        structureCache.Clear();
        classCache.Clear();
        parameterNameCache.Clear();
        enumCache.Clear();
    }

    /// <summary>
    /// Returns null when no catalog has been remembered for the name. Callers then fall back to
    /// scanning every catalog.
    /// </summary>
    private TypeCatalog FindCatalog(string name)
    {
        TypeCatalog catalog;
        if (catalogByName.TryGetValue(name, out catalog))
            return catalog;
        return null;
    }

    /// <summary>
    /// The first catalog recorded for a name is kept, and later calls for the same name do nothing.
    /// </summary>
    private void RememberCatalog(string name, TypeCatalog catalog)
    {
        if (!catalogByName.ContainsKey(name))
            catalogByName.Add(name, catalog);
    }

    /// <summary>
    /// Built new on every read by merging each catalog's IndexersByType in list order. For a type
    /// key found in several catalogs, the earliest catalog's list is the one kept.
    /// </summary>
    internal Dictionary<string, List<IndexerInfo>> MembersByName
    {
        get
        {
            var result = new Dictionary<string, List<IndexerInfo>>();
            foreach (TypeCatalog item in catalogs)
            {
                foreach (string key in item.IndexersByType.Keys)
                {
                    if (!result.ContainsKey(key))
                        result.Add(key, item.IndexersByType[key]);
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Walks each dot found by StringFunctions.IndexOfInCode and offers the identifier after it,
    /// together with its start index, to the catalogs in order. The first catalog that returns true
    /// stops the offers for that dot. Because code is passed by ref, a catalog may rewrite it, and
    /// the next search runs on the rewritten string.
    /// </summary>
    internal void Copyright_LorriVik_g75(ref string code, bool option, string scope)
    {
        // Code without a dot has no member access to offer, so it returns unchanged.
        if (code.IndexOf('.') == -1)
            return;

        // Computed once, before any catalog can rewrite the code, and passed to every dot search.
        bool noQuotes = code.IndexOf('"') == -1;

        int nextPos = -1;
        while ((nextPos = StringFunctions.IndexOfInCode(code, '.', nextPos + 1, noQuotes)) > -1)
        {
            // A dot as the last character has nothing after it, so the scan ends there.
            if (nextPos == code.Length - 1)
                return;

            string identifier = IdentifierHelper.GetLeadingIdentifier(code.Substring(nextPos + 1));
            // No identifier follows this dot, as in "a.(b)". The next search starts one past it.
            if (identifier.Length == 0)
                continue;

            foreach (TypeCatalog item in catalogs)
            {
                if (item.Copyright_LorriVik_g75(ref code, option, scope, identifier, nextPos + 1))
                    break;
            }

            // The next search starts at the identifier's last character plus one. In "a.bc.d", the
            // dot at 1 is followed by "bc", nextPos becomes 2, and the search from 3 finds the dot
            // at 3.
            nextPos += identifier.Length - 1;
        }
    }

    /// <summary>
    /// The first catalog that reports true ends the search. There is no cache, so every call asks
    /// the catalogs again.
    /// </summary>
    internal bool ContainsMember(string code, string memberName)
    {
        foreach (TypeCatalog item in catalogs)
        {
            if (item._g76(code, memberName))
                return true;
        }
        return false;
    }

    /// <summary>
    /// The first non-null list wins. Null means no catalog had members under that code and member
    /// name.
    /// </summary>
    internal List<IndexerInfo> GetMembers(string code, string memberName)
    {
        foreach (TypeCatalog item in catalogs)
        {
            List<IndexerInfo> value = item._g77(code, memberName);
            if (value is not null)
                return value;
        }

        return null;
    }

    /// <summary>
    /// When a catalog is remembered for the name, only that catalog is asked. A null from it
    /// returns null without trying the others.
    /// </summary>
    internal List<IndexerInfo> GetMembersOf(string name)
    {
        TypeCatalog catalog = FindCatalog(name);
        if (catalog is not null)
        {
            List<IndexerInfo> value = catalog._g78(name);
            if (value is not null)
                return value;
        }
        else
        {
            foreach (TypeCatalog item in catalogs)
            {
                // On a miss from every catalog nothing is remembered, so the next call scans them
                // all again.
                List<IndexerInfo> value = item._g78(name);
                if (value is not null)
                {
                    RememberCatalog(name, item);
                    return value;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// True when the first expression in the code is a member access and the last member name of
    /// its qualifier is a type some catalog defines. For "Color.Red" the period is at 5 and "Color"
    /// is the qualifier passed on.
    /// </summary>
    internal bool IsQualifiedTypeAccess(string code)
    {
        if (code.IndexOf('.') == -1)
            return false;

        // GlobalMembers.GetNextExpression reads from the start of the code, and the result is
        // trimmed. An empty expression means there is nothing to test.
        string expression = GlobalMembers.GetNextExpression(code, -1, OperatorPrecedence.None).Trim();
        if (expression.Length == 0)
            return false;
        // When text follows the expression, only a following '|', '&' or '^' lets the test
        // continue. "A.B | A.C" goes on, while "A.B + 1" returns false.
        if (expression.Length < code.Length)
        {
            int len = expression.Length;
            char next = StringFunctions.NextNonWhitespaceChar(code, len);
            if (next is not '|' and not ('&') and not ('^'))
                return false;
        }

        // The last period splits the expression, so for "A.B.C" the qualifier is "A.B" before
        // GlobalMembers.GetLastMemberName is applied.
        int period = expression.LastIndexOf('.');
        if (period == -1)
            return false;
        string typeName = GlobalMembers.GetLastMemberName(expression.Substring(0, period));
        if (typeName.Length == 0)
            return false;

        if (IsDefinedType(typeName))
            return true;

        return false;
    }

    /// <summary>
    /// Not cached, unlike the structure, class and enum checks, so every call asks the catalogs.
    /// </summary>
    internal bool IsDefinedType(string code)
    {
        foreach (TypeCatalog item in catalogs)
        {
            if (item.Copyright_LorriVik_g85(code))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Answers are cached on a first sight of the code, including false. A catalog that becomes
    /// active later does not change an answer already cached until _g68 clears it.
    /// </summary>
    internal bool IsStructureType(string code)
    {
        bool cached;
        if (structureCache.TryGetValue(code, out cached))
            return cached;

        // The last member name is computed once and passed with the full code to each catalog.
        string normalizedName = GlobalMembers.GetLastMemberName(code);

        foreach (TypeCatalog item in catalogs)
        {
            if (item._g89(code, normalizedName))
            {
                structureCache.Add(code, true);
                return true;
            }
        }

        structureCache.Add(code, false);

        return false;
    }

    /// <summary>
    /// Checks the shared structure cache first, then the remembered catalog for this name, then
    /// every catalog. A hit in the scan also records the catalog for later name lookups.
    /// </summary>
    internal bool IsStructureName(string name)
    {
        bool cached;
        if (structureCache.TryGetValue(name, out cached))
            return cached;

        TypeCatalog catalog = FindCatalog(name);
        if (catalog is not null)
        {
            // When the remembered catalog says no, false is cached without asking the other
            // catalogs.
            if (catalog.Copyright_LorriVik_g90(name))
            {
                structureCache.Add(name, true);
                return true;
            }
        }
        else
        {
            foreach (TypeCatalog item in catalogs)
            {
                if (item.Copyright_LorriVik_g90(name))
                {
                    structureCache.Add(name, true);
                    RememberCatalog(name, item);
                    return true;
                }
            }
        }

        structureCache.Add(name, false);

        return false;
    }

    /// <summary>
    /// Uses classCache with the same flow as IsStructureType: cache, last member name, then
    /// catalogs in order.
    /// </summary>
    internal bool IsClassType(string code)
    {
        bool cached;
        if (classCache.TryGetValue(code, out cached))
            return cached;

        string normalizedName = GlobalMembers.GetLastMemberName(code);

        foreach (TypeCatalog item in catalogs)
        {
            if (item._g89(code, normalizedName))
            {
                classCache.Add(code, true);
                return true;
            }
        }

        classCache.Add(code, false);

        return false;
    }

    /// <summary>
    /// Same flow as IsStructureName, but with classCache. A negative answer from a remembered
    /// catalog is cached without trying the others.
    /// </summary>
    internal bool IsClassName(string name)
    {
        bool cached;
        if (classCache.TryGetValue(name, out cached))
            return cached;

        TypeCatalog catalog = FindCatalog(name);
        if (catalog is not null)
        {
            if (catalog.Copyright_LorriVik_g90(name))
            {
                classCache.Add(name, true);
                return true;
            }
        }
        else
        {
            foreach (TypeCatalog item in catalogs)
            {
                if (item.Copyright_LorriVik_g90(name))
                {
                    classCache.Add(name, true);
                    RememberCatalog(name, item);
                    return true;
                }
            }
        }

        classCache.Add(name, false);

        return false;
    }

    /// <summary>
    /// The first non-null set wins. Null means no catalog returned a set for this code and argument
    /// count.
    /// </summary>
    internal HashSet<External_Symbol> GetOverloads(string code, int argumentCount)
    {
        foreach (TypeCatalog item in catalogs)
        {
            HashSet<External_Symbol> hashset = item._g91(code, argumentCount);
            if (hashset is not null)
                return hashset;
        }

        return null;
    }

    /// <summary>
    /// Caches true and false by the exact code string, and passes the last member name along with
    /// it to each catalog.
    /// </summary>
    internal bool IsEnumType(string code)
    {
        bool cached;
        if (enumCache.TryGetValue(code, out cached))
            return cached;

        string normalizedName = GlobalMembers.GetLastMemberName(code);

        foreach (TypeCatalog item in catalogs)
        {
            if (item._g86(code, normalizedName))
            {
                enumCache.Add(code, true);
                return true;
            }
        }

        enumCache.Add(code, false);

        return false;
    }

    /// <summary>
    /// The first non-null result from a catalog wins. Null is returned when none has one.
    /// </summary>
    internal _g1923 GetInterface(string code, int argumentCount)
    {
        foreach (TypeCatalog item in catalogs)
        {
            _g1923 interfaceObject = item._g93(code, argumentCount);
            if (interfaceObject is not null)
                return interfaceObject;
        }

        return null;
    }

    /// <summary>
    /// Stops at the first catalog that reports true, without caching.
    /// </summary>
    internal bool HasMethod(string code, int argumentCount)
    {
        foreach (TypeCatalog item in catalogs)
        {
            if (item._g94(code, argumentCount))
                return true;
        }
        return false;
    }

    /// <summary>
    /// An empty string, not null, means no catalog returned a type. Any non-empty answer ends the
    /// search.
    /// </summary>
    internal string GetEventDelegateType(string code, string memberName)
    {
        foreach (TypeCatalog item in catalogs)
        {
            string memberType = item.Copyright_LorriVik_g95(code, memberName);
            if (memberType.Length > 0)
                return memberType;
        }

        return "";
    }

    /// <summary>
    /// Both '(' and '.' must be present. Unlike the dot scans, every catalog is given the code in
    /// turn, each one seeing the previous one's rewrite, and nothing stops the loop early.
    /// </summary>
    internal void _g103(ref string code, bool option, string scope)
    {
        if (code.IndexOf('(') == -1)
            return;
        if (code.IndexOf('.') == -1)
            return;

        foreach (TypeCatalog item in catalogs)
            item._g103(ref code, option, scope);
    }

    /// <summary>
    /// There is no precheck and no early stop. Each catalog receives the code as the previous one
    /// left it.
    /// </summary>
    internal void _g104(ref string code, bool inExpression, bool isLeftSide, bool isStatement)
    {
        foreach (TypeCatalog item in catalogs)
        {
            item._g104(ref code, inExpression, isLeftSide, isStatement);
        }
    }

    /// <summary>
    /// Same as the method above: every catalog is applied in list order, passing the code along by
    /// ref.
    /// </summary>
    internal void Copyright_LorriVik_g105(ref string code, string scope, bool inExpression, bool isStatement)
    {
        foreach (TypeCatalog item in catalogs)
        {
            item.Copyright_LorriVik_g105(ref code, scope, inExpression, isStatement);
        }
    }

    /// <summary>
    /// MemberReferenceMatcher._g591 splits the code into a member name and qualifier, and may
    /// rewrite the code through ref. An invocation is rejected before any catalog is asked.
    /// </summary>
    internal bool IsPropertyAccess(string code)
    {
        MemberReferenceMatcher._g591(ref code, out string memberName, out string qualifier, out bool parsed, out bool isInvocation);
        if (parsed == false)
            return false;
        if (memberName.Length == 0)
            return false;
        if (isInvocation)
            return false;

        // The replacement starts as null and is passed by ref from catalog to catalog, so a value
        // set by one catalog is what the next one receives.
        string replacement = null;

        foreach (TypeCatalog item in catalogs)
        {
            if (item.Copyright_LorriVik_g110(code, qualifier, ref replacement, memberName))
                return true;
        }

        return false;
    }

    /// <summary>
    /// isIndexed is false on every early return. When catalogs are asked and none reports true, it
    /// holds the value the last catalog assigned.
    /// </summary>
    internal bool IsIndexedPropertyAccess(string code, out bool isIndexed)
    {
        isIndexed = false;

        MemberReferenceMatcher._g591(ref code, out string memberName, out string qualifier, out bool parsed, out bool isInvocation);
        if (parsed == false)
            return false;
        if (memberName.Length == 0)
            return false;
        if (isInvocation)
            return false;

        string replacement = null;

        foreach (TypeCatalog item in catalogs)
        {
            if (item._g111(code, qualifier, ref replacement, memberName, out isIndexed))
                return true;
        }

        return false;
    }

    /// <summary>
    /// The cache is keyed on both position and code, so each position of a given code is looked up
    /// and cached separately.
    /// </summary>
    internal string GetParameterName(string code, int position)
    {
        // Position 2 with code "Foo.Bar" gives the key "2:Foo.Bar", so each position is cached
        // separately.
        string cacheKey = position.ToString() + ":" + code;
        if (parameterNameCache.TryGetValue(cacheKey, out string cached))
            return cached;

        foreach (TypeCatalog item in catalogs)
        {
            string parameterName = item._g113(code, position);
            if (parameterName.Length > 0)
            {
                parameterNameCache.Add(cacheKey, parameterName);

                return parameterName;
            }
        }

        // A miss is cached as an empty string, so later calls return "" without asking the
        // catalogs.
        parameterNameCache.Add(cacheKey, "");
        return "";
    }

    /// <summary>
    /// Follows the remembered-catalog path: once a catalog is recorded for the name, only it is
    /// asked. On false, parameterNames is always reset to null.
    /// </summary>
    internal bool TryGetParameterNames(string name, int argumentCount, out List<string> parameterNames)
    {
        TypeCatalog catalog = FindCatalog(name);
        if (catalog is not null)
        {
            if (catalog._g114(name, argumentCount, out parameterNames))
                return true;
        }
        else
        {
            foreach (TypeCatalog item in catalogs)
            {
                if (item._g114(name, argumentCount, out parameterNames))
                {
                    RememberCatalog(name, item);
                    return true;
                }
            }
        }

        parameterNames = null;
        return false;
    }

    /// <summary>
    /// Same lookup order as TryGetParameterNames. parameters is null whenever false is returned.
    /// </summary>
    internal bool TryGetParameters(string name, int argumentCount, out List<_g851> parameters)
    {
        TypeCatalog catalog = FindCatalog(name);
        if (catalog is not null)
        {
            if (catalog.Copyright_LorriVik_g115(name, argumentCount, out parameters))
                return true;
        }
        else
        {
            foreach (TypeCatalog item in catalogs)
            {
                if (item.Copyright_LorriVik_g115(name, argumentCount, out parameters))
                {
                    RememberCatalog(name, item);
                    return true;
                }
            }
        }
        parameters = null;
        return false;
    }

    /// <summary>
    /// Uses the same dot scan as the first dot-walking method above, offering each identifier after
    /// a dot until a catalog handles it.
    /// </summary>
    internal void _g117(ref string code, bool option, string scope)
    {
        if (code.IndexOf('.') == -1)
            return;

        bool noQuotes = code.IndexOf('"') == -1;

        int nextPos = -1;
        while ((nextPos = StringFunctions.IndexOfInCode(code, '.', nextPos + 1, noQuotes)) > -1)
        {
            if (nextPos == code.Length - 1)
                return;

            string identifier = IdentifierHelper.GetLeadingIdentifier(code.Substring(nextPos + 1));
            if (identifier.Length == 0)
                continue;

            foreach (TypeCatalog item in catalogs)
            {
                if (item._g117(ref code, option, scope, identifier, nextPos + 1))
                    break;
            }

            nextPos += identifier.Length - 1;
        }
    }

    /// <summary>
    /// Runs three scans, and each uses the code as the previous scan left it. Before each '(' and
    /// then before each '.', the trailing identifier is offered at its start position. Last, the
    /// identifier after each dot is offered.
    /// </summary>
    internal void _g118(ref string code, bool option, string scope)
    {
        if (code.IndexOf('(') > -1)
        {
            int curPos = -1;
            // This scan passes false to IndexOfInCode instead of a precomputed quote flag.
            while ((curPos = StringFunctions.IndexOfInCode(code, '(', curPos + 1, false)) > -1)
            {
                string identifier = IdentifierHelper.GetTrailingIdentifier(code.Substring(0, curPos));
                if (identifier.Length == 0)
                    continue;

                // The identifier's start is found by searching back from the '(' position. For
                // "obj.Run(1)", the '(' is at 7, and an identifier "Run" starts at 4.
                int nextPos = StringFunctions.LastIndexOfInCode(code, identifier, curPos);

                // In this first scan, only an identifier preceded by a dot is offered. A bare call
                // such as "Run(1)" is skipped.
                if (!IdentifierHelper.IsPrecededByDot(code, nextPos))
                {
                    continue;
                }

                foreach (TypeCatalog item in catalogs)
                {
                    if (item.Copyright_LorriVik_g1935(ref code, scope, option, identifier, nextPos))
                        break;
                }

            }

            // The second scan restarts at the front of the possibly rewritten code and has no
            // dot-before check, so a qualifier such as "obj" in "obj.Run" is offered too.
            curPos = -1;
            while ((curPos = StringFunctions.IndexOfInCode(code, '.', curPos + 1, false)) > -1)
            {
                string identifier = IdentifierHelper.GetTrailingIdentifier(code.Substring(0, curPos));
                if (identifier.Length == 0)
                    continue;

                int nextPos = StringFunctions.LastIndexOfInCode(code, identifier, curPos);

                foreach (TypeCatalog item in catalogs)
                {
                    if (item.Copyright_LorriVik_g1935(ref code, scope, option, identifier, nextPos))
                        break;
                }
            }
        }

        // The third scan runs whether or not the code contains '('. It re-tests for a dot because
        // the earlier scans may have changed the code.
        if (code.IndexOf('.') > -1)
        {
            bool noQuotes = code.IndexOf('"') == -1;

            int nextPos = -1;
            while ((nextPos = StringFunctions.IndexOfInCode(code, '.', nextPos + 1, noQuotes)) > -1)
            {
                if (nextPos == code.Length - 1)
                    return;

                string identifier = IdentifierHelper.GetLeadingIdentifier(code.Substring(nextPos + 1));
                if (identifier.Length == 0)
                    continue;

                foreach (TypeCatalog item in catalogs)
                {
                    if (item._g118(ref code, option, scope, identifier, nextPos + 1))
                        break;
                }
                // Same advance as the other dot scans: the next search starts after the
                // identifier's last character.
                nextPos += identifier.Length - 1;
            }
        }
    }

    /// <summary>
    /// Applies the same dot scan with the catalogs' _g119 handler. Code without a dot is left
    /// unchanged.
    /// </summary>
    internal void _g119(ref string code, bool option, string scope)
    {
        if (code.IndexOf('.') > -1)
        {
            bool noQuotes = code.IndexOf('"') == -1;

            int nextPos = -1;
            while ((nextPos = StringFunctions.IndexOfInCode(code, '.', nextPos + 1, noQuotes)) > -1)
            {
                if (nextPos == code.Length - 1)
                    return;

                string identifier = IdentifierHelper.GetLeadingIdentifier(code.Substring(nextPos + 1));
                if (identifier.Length == 0)
                    continue;

                foreach (TypeCatalog item in catalogs)
                {
                    if (item._g119(ref code, option, scope, identifier, nextPos + 1))
                        break;
                }
                nextPos += identifier.Length - 1;
            }
        }
    }

    /// <summary>
    /// Needs both '(' and '.'. It runs the standard dot scan, passing the output builder, the
    /// lines, lineIndex and the changed flag through to each catalog.
    /// </summary>
    internal void Copyright_LorriVik_g120(ref string code, System.Text.StringBuilder output, List<string> lines, int lineIndex, bool inExpression, string scope, ref bool changed, bool isStatement)
    {
        if (code.IndexOf('(') == -1 || code.IndexOf('.') == -1)
            return;

        bool noQuotes = code.IndexOf('"') == -1;

        int nextPos = -1;
        while ((nextPos = StringFunctions.IndexOfInCode(code, '.', nextPos + 1, noQuotes)) > -1)
        {
            if (nextPos == code.Length - 1)
                return;

            string identifier = IdentifierHelper.GetLeadingIdentifier(code.Substring(nextPos + 1));
            if (identifier.Length == 0)
                continue;

            foreach (TypeCatalog item in catalogs)
            {
                if (item.Copyright_LorriVik_g120(ref code, output, lines, lineIndex, inExpression, scope, identifier, nextPos + 1, ref changed, isStatement))
                    break;
            }
            nextPos += identifier.Length - 1;
        }
    }

    /// <summary>
    /// Walks each '(' and offers the identifier just before it to the catalogs until one handles
    /// it. The dot precheck uses the two-argument IndexOfInCode.
    /// </summary>
    internal void _g121(ref string code, System.Text.StringBuilder output, List<string> lines, int lineIndex, bool inExpression, string scope, ref bool changed, bool isStatement)
    {
        if (code.IndexOf('(') == -1)
            return;
        if (StringFunctions.IndexOfInCode(code, '.') == -1)
            return;

        int curPos = -1;
        while ((curPos = StringFunctions.IndexOfInCode(code, '(', curPos + 1, false)) > -1)
        {
            string identifier = IdentifierHelper.GetTrailingIdentifier(code.Substring(0, curPos));
            if (identifier.Length == 0)
                continue;

            int nextPos = StringFunctions.LastIndexOfInCode(code, identifier, curPos);

            // An identifier at index 0 is never offered. In "Foo(1).Bar", "Foo" is skipped.
            if (nextPos == 0)
                continue;

            // A C# keyword with no dot before it, alone at the start of the code, is skipped only
            // when it is one of the seven listed. "  if (a.b)" is skipped, but "x = typeof(a.b)"
            // still reaches the catalogs because text precedes the keyword.
            if (!IdentifierHelper.IsPrecededByDot(code, nextPos))
            {
                if (Copyright_LorriVik.C_Sharp_Keywords.IsCSharpKeyword(identifier))
                {
                    if (code.Substring(0, nextPos).Trim().Length == 0)
                    {
                        switch (identifier)
                        {
                            case "if":
                            case "while":
                            case "for":
                            case "foreach":
                                continue;
                            case "typeof":
                            case "await":
                            case "using":
                                continue;
                        }
                    }
                }
            }

            // The search starts again from curPos + 1. Unlike the dot scans, there is no advance
            // past the identifier here.
            foreach (TypeCatalog item in catalogs)
            {
                if (item._g121(ref code, output, lines, lineIndex, inExpression, scope, identifier, nextPos, ref changed, isStatement))
                    break;
            }
        }
    }

    /// <summary>
    /// Unlike IsPropertyAccess, an invocation is not rejected. The flag is passed to each catalog,
    /// together with a cached type string shared across them.
    /// </summary>
    internal bool IsMethodAccess(string code)
    {
        if (code.Length == 0)
            return false;
        if (code.IndexOf('.') == -1)
            return false;

        MemberReferenceMatcher._g591(ref code, out string memberName, out string qualifier, out bool parsed, out bool isInvocation);
        if (parsed == false)
            return false;
        if (memberName.Length == 0)
            return false;

        string cachedType = null;

        foreach (TypeCatalog item in catalogs)
        {
            if (item._g123(code, qualifier, memberName, ref cachedType, isInvocation))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Stops at the first catalog that reports true. Nothing is returned, so callers cannot tell
    /// whether any catalog acted.
    /// </summary>
    internal void _g124(string code, string typeName, string memberName, int kind)
    {
        foreach (TypeCatalog item in catalogs)
        {
            if (item._g124(code, typeName, memberName, kind))
                return;
        }
    }

    /// <summary>
    /// The cache key is the code as passed in, taken before MemberReferenceMatcher._g591 may
    /// rewrite it through ref. A parse failure or empty member name is not cached, so such code is
    /// parsed again on each call.
    /// </summary>
    internal bool TryResolveMember(string code, out string declaringType, out string resolvedName, out string resolvedType)
    {
        declaringType = "";
        resolvedName = "";
        resolvedType = "";

        string key = code;

        if (memberCache.TryGetValue(key, out ResolvedMember storedValue))
        {
            // A null entry is a cached failure. All three outputs stay empty and the catalogs are
            // not asked.
            if (storedValue is null)
            {
                declaringType = "";
                resolvedName = "";
                resolvedType = "";
                return false;
            }
            declaringType = storedValue.DeclaringType;
            resolvedName = storedValue.ResolvedName;
            resolvedType = storedValue.ResolvedType;
            return true;
        }

        MemberReferenceMatcher._g591(ref code, out string memberName, out string qualifier, out bool parsed, out bool isInvocation);
        if (parsed == false)
            return false;
        if (memberName.Length == 0)
            return false;

        string cachedType = null;

        foreach (TypeCatalog item in catalogs)
        {
            if (item.Copyright_LorriVik_g125(code, qualifier, ref cachedType, memberName, out declaringType, out resolvedName, out resolvedType, isInvocation))
            {
                // The success is stored under the original key, so the next call returns these
                // three strings straight from the cache.
                memberCache.Add(key, new ResolvedMember(declaringType, resolvedName, resolvedType));
                return true;
            }
        }

        memberCache.Add(key, null);

        return false;
    }

    /// <summary>
    /// All flags start as false, and they stay false on an early return. When catalogs are asked
    /// and none reports true, the flags hold what the last catalog assigned.
    /// </summary>
    internal bool TryGetMemberInfo(string code, out bool isStatic, out bool isReadOnly, out bool isWriteOnly, out bool isDefault, out bool isEvent)
    {
        isStatic = false;
        isReadOnly = false;
        isWriteOnly = false;
        isDefault = false;
        isEvent = false;

        if (code.IndexOf('.') == -1)
            return false;

        MemberReferenceMatcher._g591(ref code, out string memberName, out string qualifier, out bool parsed, out bool isInvocation);
        if (parsed == false)
            return false;
        if (memberName.Length == 0)
            return false;

        string cachedType = null;

        foreach (TypeCatalog item in catalogs)
        {
            if (item._g126(code, qualifier, ref cachedType, memberName, isInvocation, out isStatic, out isReadOnly, out isWriteOnly, out isDefault, out isEvent))
                return true;
        }

        return false;
    }

    /// <summary>
    /// The cache is checked for the given name first, then for the name from
    /// TypeInference.GetSystemTypeName. When that name is non-empty, both the catalog lookup and
    /// the cache entry use it, so the original name is never cached and is translated again on
    /// every call.
    /// </summary>
    internal bool IsKnownType(string code, int argumentCount)
    {
        bool cached;
        if (knownTypeCache.TryGetValue(code, out cached))
            return cached;

        string newName = TypeInference.GetSystemTypeName(code);
        if (newName.Length > 0)
        {
            if (knownTypeCache.TryGetValue(newName, out cached))
                return cached;
            code = newName;
        }

        GlobalMembers.GetLastMemberName(code);

        foreach (TypeCatalog item in catalogs)
        {
            // The arity is passed to the catalogs but is not part of the cache key.
            if (item._g127(code, argumentCount))
            {
                knownTypeCache.Add(code, true);
                return true;
            }
        }

        knownTypeCache.Add(code, false);

        return false;
    }

    /// <summary>
    /// On a cache hit, resolvedName is the key that was found, not a name taken from a catalog.
    /// After a catalog match it is whatever that catalog returned, and on a miss it is empty.
    /// </summary>
    internal bool IsKnownType(string code, int argumentCount, out string resolvedName)
    {
        bool cached;
        if (knownTypeCache.TryGetValue(code, out cached))
        {
            resolvedName = code;
            return cached;
        }

        string newName = TypeInference.GetSystemTypeName(code);
        if (newName.Length > 0)
        {
            if (knownTypeCache.TryGetValue(newName, out cached))
            {
                resolvedName = newName;
                return cached;
            }
            code = newName;
        }

        foreach (TypeCatalog item in catalogs)
        {
            if (item._g127(code, argumentCount, out resolvedName))
            {
                knownTypeCache.Add(code, true);
                return true;
            }
        }

        // A false result is cached under the translated or original name, and it is shared with
        // the other overload.
        knownTypeCache.Add(code, false);

        resolvedName = "";

        return false;
    }

    /// <summary>
    /// The first catalog that returns a non-null class for this name and argument count wins. There
    /// is no cache.
    /// </summary>
    internal Copyright_LorriVik_g1920 GetClass(string code, int argumentCount)
    {
        foreach (TypeCatalog item in catalogs)
        {
            Copyright_LorriVik_g1920 c = item._g128(code, argumentCount);
            if (c is not null)
                return c;
        }

        return null;
    }
}
