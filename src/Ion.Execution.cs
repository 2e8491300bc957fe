/*
 * Scans the lines of one Visual Basic-style source file and gathers declaration details (types,
 * delegates, events, enums, methods, fields, base types and implemented interfaces) for later
 * conversion steps. AcquireCodeDetails runs once per ReferenceLoadStage and walks the lines in
 * order. It tracks scope with PreprocessDirectiveStack and its own block stack, and for each pass
 * it either fills the static tables in this class or forwards details to TypeMembers, GlobalVars,
 * NamespaceTree and DefaultInstanceConverter. The query methods read those tables keyed by
 * PreprocessDirectiveStack.TypeAndNamespaceNesting, so their answers depend on the scope stack
 * describing the line being converted when they are called. Reset empties every table and global
 * constructor flag here; nothing else removes entries, so data from earlier passes stays available
 * to later ones until Reset runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using InstantCSharp;
using LorriVik;

/// <summary>
/// All state is static and shared by every caller. AcquireCodeDetails only adds to the tables, and
/// Reset is the only method that clears them.
/// </summary>
internal static class CodeDetailsPass
{
    /// <summary>
    /// Used in place of a TypeDefinition when a constructor is declared while
    /// TypeAndNamespaceNesting is empty. The ConstructorCount, HasParameterlessConstructor and
    /// HasSharedConstructor properties fall back to these three fields when
    /// TypeMembers.CurrentTypeDefinition is null.
    /// </summary>
    private static bool globalHasParameterlessConstructor;
    private static bool globalHasSharedConstructor;
    private static int globalConstructorCount;
    /// <summary>
    /// Keys are the TypeAndNamespaceNesting in force when a nested type was declared, so each key
    /// is the parent's scope. Values are the simple names of the classes, structures, interfaces
    /// and enums declared directly inside it. The list is filled by AddNestedType and read by
    /// GetNestedTypes.
    /// </summary>
    private static Dictionary<string, List<string>> nestedTypesByParent = new Dictionary<string, List<string>>();
    /// <summary>
    /// Maps an interface's scope to the full name of its inherited type. Only the first Inherits
    /// seen for a scope is kept, because later ones are skipped once the key exists.
    /// </summary>
    private static Dictionary<string, string> interfaceBaseTypes = new Dictionary<string, string>();
    /// <summary>
    /// Names of non-private members and fields declared in a module whose containing type name is
    /// exactly Resources. Exposed live through ResourceMembers.
    /// </summary>
    private static HashSet<string> resourceMembers = new HashSet<string>();
    /// <summary>
    /// The six module lists hold non-private declarations made directly inside a Module block. The
    /// delegate, enum, structure and class lists feed AdjustModuleTypeReferences. The method and
    /// field lists feed AdjustModuleMemberReferences.
    /// </summary>
    private static List<DeclarationInfo> moduleDelegates = new List<DeclarationInfo>();
    private static List<DeclarationInfo> moduleEnums = new List<DeclarationInfo>();
    private static List<DeclarationInfo> moduleStructures = new List<DeclarationInfo>();
    private static List<DeclarationInfo> moduleClasses = new List<DeclarationInfo>();
    private static List<DeclarationInfo> moduleMethods = new List<DeclarationInfo>();
    private static List<DeclarationInfo> moduleFields = new List<DeclarationInfo>();
    /// <summary>
    /// Keyed by a delegate's simple name. The list allows several delegates with the same name in
    /// different scopes or with different type parameter counts, and TypeInference.FindType picks
    /// among them. The map holds non-private delegates and the implicit delegates of non-private
    /// events.
    /// </summary>
    private static Dictionary<string, List<EnumTypeInfo>> delegatesByName = new Dictionary<string, List<EnumTypeInfo>>();
    /// <summary>
    /// Keyed by the scope where the delegate was declared. It holds private delegates, plus every
    /// implicit event delegate that has an owner name, whatever the event's access. An entry is
    /// only consulted while that exact scope is current.
    /// </summary>
    private static Dictionary<string, List<EnumTypeInfo>> privateDelegatesByScope = new Dictionary<string, List<EnumTypeInfo>>();
    /// <summary>
    /// Non-empty scopes that contain at least one non-private delegate or non-private implicit
    /// event delegate. ScopeHasDelegates tests membership here.
    /// </summary>
    private static HashSet<string> delegateScopes = new HashSet<string>();
    /// <summary>
    /// Every event recorded in the Members pass, private or not, keyed by the scope current at
    /// declaration. Lookups here match only the current scope.
    /// </summary>
    private static Dictionary<string, List<MemberDefinition>> eventsByScope = new Dictionary<string, List<MemberDefinition>>();
    /// <summary>
    /// Events whose modifiers are not Private. They are searched regardless of scope, matched by
    /// name and, in GetEventHandlerType, also by owner.
    /// </summary>
    private static List<MemberDefinition> nonPrivateEvents = new List<MemberDefinition>();
    /// <summary>
    /// Scope-qualified names of non-private enums, for example NS.Outer.Color for an enum Color
    /// declared while the nesting is NS.Outer. A top-level enum is stored by its bare name.
    /// </summary>
    private static HashSet<string> enumFullNames = new HashSet<string>();
    /// <summary>
    /// Simple names of private enums, keyed by the scope of declaration. Duplicates are not
    /// filtered.
    /// </summary>
    private static Dictionary<string, List<string>> privateEnumsByScope = new Dictionary<string, List<string>>();
    /// <summary>
    /// Must run before starting a new set of passes, because every AcquireCodeDetails pass adds to
    /// these tables and never removes anything. It does not touch data held in TypeMembers,
    /// GlobalVars or NamespaceTree.
    /// </summary>
    internal static void Reset()
    {
        globalHasSharedConstructor = false;
        globalHasParameterlessConstructor = false;
        globalConstructorCount = 0;
        nestedTypesByParent.Clear();
        interfaceBaseTypes.Clear();
        delegatesByName.Clear();
        delegateScopes.Clear();
        privateDelegatesByScope.Clear();
        resourceMembers.Clear();
        moduleDelegates.Clear();
        moduleEnums.Clear();
        moduleStructures.Clear();
        moduleClasses.Clear();
        moduleMethods.Clear();
        moduleFields.Clear();
        nonPrivateEvents.Clear();
        eventsByScope.Clear();
        enumFullNames.Clear();
        privateEnumsByScope.Clear();
    }
    /// <summary>
    /// One entry is pushed for each open Class, Module, Structure or Interface header and popped at
    /// the matching End line. The flags decide how members are treated: IsModule enables the module
    /// lists, IsStructure affects access modifier insertion and which Dim fields count as hidden,
    /// and IsInterface skips nested types and treats members as interface members.
    /// </summary>
    private class BlockInfo
    {
        public string Name;
        public bool IsStructure;
        public bool IsModule;
        public bool IsInterface;
        public BlockInfo(string name, bool isStructure, bool isModule, bool isInterface)
        {
            Name = name;
            IsStructure = isStructure;
            IsModule = isModule;
            IsInterface = isInterface;
        }
    }
    /// <summary>
    /// True if the scope holds private delegates while it is also the current scope, or holds
    /// non-private delegates, or matches one by TypeInference.TypeNamesMatch.
    /// </summary>
    internal static bool ScopeHasDelegates(string scope)
    {
        string currentScope;
        // This check is skipped entirely while no private delegates exist, which avoids reading
        // the scope stack. Private delegates count only when the asked-about scope is also the
        // current scope.
        if (privateDelegatesByScope.Count > 0)
        {
            currentScope = PreprocessDirectiveStack.TypeAndNamespaceNesting;
            if (currentScope == scope && privateDelegatesByScope.ContainsKey(currentScope)) return true;
        }
        // Exact membership is tried first. The loop below then accepts any recorded scope that
        // TypeInference.TypeNamesMatch considers equal, which costs one comparison per recorded
        // scope.
        if (delegateScopes.Contains(scope)) return true;
        foreach (string delegateScope in delegateScopes)
        {
            if (TypeInference.TypeNamesMatch(scope, delegateScope))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Resolution order matters: a private delegate in the current scope wins over any same-named
    /// delegate elsewhere. The global table is searched only when the private search fails. Returns
    /// null when neither finds a match.
    /// </summary>
    private static EnumTypeInfo FindDelegate(string name, int typeParameterCount)
    {
        // The key is whatever GlobalMembers.GetLastMemberName yields for the name. It must equal
        // the simple names used as keys when delegates are registered, or the global bucket is
        // never found.
        string nameKey = GlobalMembers.GetLastMemberName(name);
        if (privateDelegatesByScope.Count > 0)
        {
            string currentScope = PreprocessDirectiveStack.TypeAndNamespaceNesting;
            if (privateDelegatesByScope.ContainsKey(currentScope))
            {
                // The private list is searched with the full name as given and the type parameter
                // count, so TypeInference.FindType can tell apart same-named delegates that differ
                // by arity.
                EnumTypeInfo found = TypeInference.FindType<EnumTypeInfo>(name, typeParameterCount, privateDelegatesByScope[currentScope]);
                if (found != null)
                {
                    return found;
                }
            }
        }
        if (delegatesByName.ContainsKey(nameKey))
        {
            // The bucket can hold delegates from several scopes. The full name and count passed to
            // TypeInference.FindType choose among them, and a null result means none fits even
            // though the simple name exists.
            EnumTypeInfo found = TypeInference.FindType<EnumTypeInfo>(name, typeParameterCount, delegatesByName[nameKey]);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
    internal static bool IsDelegate(string name, int typeParameterCount)
    {
        string fullName;
        return IsDelegate(name, typeParameterCount, out fullName);
    }
    /// <summary>
    /// On success fullName is the found entry's _g803 value. On failure it is the empty string, so
    /// callers can use it without a null check.
    /// </summary>
    internal static bool IsDelegate(string name, int typeParameterCount, out string fullName)
    {
        EnumTypeInfo found = FindDelegate(name, typeParameterCount);
        if (found != null)
        {
            fullName = found._g803;
            return true;
        }
        else
        {
            fullName = "";
            return false;
        }
    }
    internal static EnumTypeInfo GetDelegate(string name, int typeParameterCount)
    {
        return FindDelegate(name, typeParameterCount);
    }
    /// <summary>
    /// Removes the Inherits keyword and splits off a generic argument list that starts with (Of.
    /// For a line such as Inherits Base(Of T), it returns Base and sets typeArguments to (Of T).
    /// Without (Of, typeArguments is empty and the whole remaining text is returned.
    /// </summary>
    internal static string GetInheritedTypeName(string line, out string typeArguments)
    {
        string typeName = StringFunctions.GetReplacedWord(line.Trim(), Keywords.Inherits + " ", "", false, false, false).Trim();
        int ofPos = StringFunctions.IndexOfInCode(typeName, "(Of ", 0, false, true, false);
        if (ofPos > -1)
        {
            typeArguments = typeName.Substring(ofPos);
            return typeName.Substring(0, ofPos).TrimEnd();
        }
        else
        {
            typeArguments = "";
            return typeName;
        }
    }
    /// <summary>
    /// Works out a return type and parameter counts for a method header and adds them to
    /// Dir.AddRecursiveCacheEntry. The closing parenthesis matched to the first opening one marks
    /// the end of the parameter list.
    /// </summary>
    private static void RecordMethodSignature(string line, string methodName, string containerName)
    {
        int openParen = line.IndexOf('(');
        int closeParen = BracketHelper.FindMatchingClose(line, openParen, BracketType.Round);
        bool hasTypeParameters;
        string typeParameters;
        int requiredParameterCount;
        int parameterCount;
        List<ConvertedParameter> parameters;
        bool hasParamArray;
        ParameterListParser.GetParameterList(line, true, out hasTypeParameters, out typeParameters, out requiredParameterCount, out parameterCount, out parameters, out hasParamArray);
        string returnType;
        // A header that ends right at the parameter list has no As clause, so the return type
        // defaults to Object.
        if (closeParen == line.Length - 1)
        {
            returnType = "Object";
        }
        else
        {
            // The As word is searched only after the parameter list, so As clauses of parameters
            // are not taken. For Function F(x As Integer) As String Implements I.F the text after
            // As is String Implements I.F, which is cut at Implements to give String.
            int asPos = StringFunctions.IndexOfUnqualifiedWord(line, "As", closeParen + 1);
            if (asPos > -1)
            {
                string afterAs = line.Substring(asPos + "As".Length).Trim();
                int keywordPos = StringFunctions.IndexOfUnqualifiedWord(afterAs, Keywords.Implements, 0);
                if (keywordPos > -1)
                {
                    returnType = afterAs.Substring(0, keywordPos).Trim();
                }
                else
                {
                    returnType = afterAs;
                }
            }
            else
            {
                returnType = "Object";
            }
        }
        InstantCSharp.Dir.AddRecursiveCacheEntry(requiredParameterCount, parameterCount, methodName, returnType, hasParamArray);
    }
    /// <summary>
    /// Always records the event with its private flag set to false. Callers pass only non-private
    /// events here.
    /// </summary>
    internal static void AddEvent(string eventName, string ownerName, string scope, string delegateName, string parameters, bool isCustom, bool isProtected)
    {
        nonPrivateEvents.Add(new MemberDefinition(eventName, ownerName, scope, delegateName, parameters, isCustom, false, isProtected));
    }
    /// <summary>
    /// The entry is filed under the current TypeAndNamespaceNesting, not under the scope argument.
    /// The scope argument is only stored inside the MemberDefinition, and the caller passes the
    /// same value for both.
    /// </summary>
    internal static void AddScopedEvent(string eventName, string ownerName, string scope, string delegateName, string parameters, bool isCustom, bool isPrivate, bool isProtected)
    {
        string currentScope = PreprocessDirectiveStack.TypeAndNamespaceNesting;
        if (!eventsByScope.ContainsKey(currentScope))
        {
            eventsByScope.Add(currentScope, new List<MemberDefinition>());
        }
        eventsByScope[currentScope].Add(new MemberDefinition(eventName, ownerName, scope, delegateName, parameters, isCustom, isPrivate, isProtected));
    }
    /// <summary>
    /// Builds the scope-qualified enum name from the current nesting, or uses the bare name at top
    /// level, and adds it only if it is not already present.
    /// </summary>
    private static void AddEnumFullName(string enumName)
    {
        string currentScope = PreprocessDirectiveStack.TypeAndNamespaceNesting;
        string fullName;
        if (currentScope.Length > 0)
        {
            fullName = currentScope + "." + enumName;
        }
        else
        {
            fullName = enumName;
        }
        if (!enumFullNames.Contains(fullName))
        {
            enumFullNames.Add(fullName);
        }
    }
    /// <summary>
    /// Files the name under the current scope. Calling it twice for the same enum adds the name
    /// twice.
    /// </summary>
    private static void AddPrivateEnum(string enumName)
    {
        string currentScope = PreprocessDirectiveStack.TypeAndNamespaceNesting;
        if (!privateEnumsByScope.ContainsKey(currentScope))
        {
            privateEnumsByScope.Add(currentScope, new List<string>());
        }
        privateEnumsByScope[currentScope].Add(enumName);
    }
    /// <summary>
    /// Splits the name at its last dot. Changed gives an empty qualifier. Owner.Changed gives
    /// qualifier Owner and name Changed.
    /// </summary>
    internal static bool IsCustomEvent(string fullEventName)
    {
        string qualifier;
        string eventName;
        int dotPos = fullEventName.LastIndexOf('.');
        if (dotPos > -1)
        {
            qualifier = fullEventName.Substring(0, dotPos);
            eventName = fullEventName.Substring(dotPos + 1);
        }
        else
        {
            qualifier = "";
            eventName = fullEventName;
        }
        string currentScope;
        MemberDefinition scopedEvent;
        if (eventsByScope.Count > 0)
        {
            // The current scope's own events, private ones included, are checked only when the
            // name is unqualified or qualified by Keywords.This. The returned value is that
            // event's _g1553.
            if (qualifier.Length == 0 || qualifier == Keywords.This)
            {
                currentScope = PreprocessDirectiveStack.TypeAndNamespaceNesting;
                if (eventsByScope.ContainsKey(currentScope) && ContainsEvent(eventName, eventsByScope[currentScope], out scopedEvent))
                {
                    return scopedEvent._g1553;
                }
            }
        }
        MemberDefinition foundEvent;
        // Fallback for every other case. It matches by event name alone among non-private events,
        // ignoring the qualifier, and is false when no such event exists.
        return (ContainsEvent(eventName, nonPrivateEvents, out foundEvent) && foundEvent._g1553);
    }
    /// <summary>
    /// Looks only at events declared in the current scope. Events of other scopes with the same
    /// name do not count.
    /// </summary>
    internal static bool IsScopedEvent(string eventName)
    {
        if (eventsByScope.Count > 0)
        {
            string currentScope = PreprocessDirectiveStack.TypeAndNamespaceNesting;
            if (eventsByScope.ContainsKey(currentScope) && ContainsEvent(eventName, eventsByScope[currentScope]))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Matching is an exact, case-sensitive comparison of _g267 with the given name.
    /// </summary>
    private static bool ContainsEvent(string eventName, List<MemberDefinition> events)
    {
        foreach (MemberDefinition item in events)
        {
            if (item._g267 == eventName) return true;
        }
        return false;
    }
    /// <summary>
    /// Returns the first matching entry, so when several events share a name, the one recorded
    /// earliest wins. foundEvent is null when nothing matches.
    /// </summary>
    private static bool ContainsEvent(string eventName, List<MemberDefinition> events, out MemberDefinition foundEvent)
    {
        foreach (MemberDefinition item in events)
        {
            if (item._g267 == eventName)
            {
                foundEvent = item;
                return true;
            }
        }
        foundEvent = null;
        return false;
    }
    /// <summary>
    /// Builds the handler type text by joining an event's _g1551 and _g1552. It returns the empty
    /// string for an empty event name or when no event matches.
    /// </summary>
    internal static string GetEventHandlerType(string qualifier, int typeParameterCount, string eventName)
    {
        if (eventName.Length == 0)
        {
            return "";
        }
        if (qualifier.Length > 0)
        {
            string qualifierKey;
            qualifierKey = GlobalMembers.GetLastMemberName(qualifier);
            // The current scope's events, private ones included, are searched only when the
            // qualifier's last name part equals the type currently being scanned.
            if (eventsByScope.Count > 0 && qualifierKey == PreprocessDirectiveStack.GetTypeName())
            {
                string currentScope;
                currentScope = PreprocessDirectiveStack.TypeAndNamespaceNesting;
                if (TypeInference.TypeNamesMatch(qualifier, currentScope) && eventsByScope.ContainsKey(currentScope))
                {
                    List<MemberDefinition> events;
                    events = eventsByScope[currentScope];
                    for (int index = 0; index < events.Count; index++)
                    {
                        if (events[index]._g267 == eventName)
                        {
                            // The delegate text is prefixed with the qualifier only when it
                            // resolves as a delegate by its own name. Otherwise it is returned as
                            // stored.
                            if (IsDelegate(events[index]._g1551, typeParameterCount))
                            {
                                return qualifier + "." + events[index]._g1551 + events[index]._g1552;
                            }
                            else
                            {
                                return events[index]._g1551 + events[index]._g1552;
                            }
                        }
                    }
                }
            }
            // For other qualifiers, a non-private event must match on name, its _g792 must equal
            // the qualifier's last part, and its QualifiedClassName must loosely match the full
            // qualifier.
            for (int index = 0; index < nonPrivateEvents.Count; index++)
            {
                if (nonPrivateEvents[index]._g267 == eventName && nonPrivateEvents[index]._g792 == qualifierKey && TypeInference.TypeNamesMatch(qualifier, nonPrivateEvents[index].QualifiedClassName))
                {
                    // Here the delegate test uses the qualifier-prefixed name. The prefix is kept
                    // in the result only when that qualified name resolves as a delegate.
                    if (IsDelegate(qualifier + "." + nonPrivateEvents[index]._g1551, typeParameterCount))
                    {
                        return qualifier + "." + nonPrivateEvents[index]._g1551 + nonPrivateEvents[index]._g1552;
                    }
                    else
                    {
                        return nonPrivateEvents[index]._g1551 + nonPrivateEvents[index]._g1552;
                    }
                }
            }
        }
        else
        {
            // An unqualified name looks only at the current scope's events and returns the stored
            // text without a prefix. Non-private events of other scopes are not searched in this
            // case.
            if (eventsByScope.Count > 0)
            {
                string currentScope;
                currentScope = PreprocessDirectiveStack.TypeAndNamespaceNesting;
                if (eventsByScope.ContainsKey(currentScope))
                {
                    List<MemberDefinition> events;
                    events = eventsByScope[currentScope];
                    for (int index = 0; index < events.Count; index++)
                    {
                        if (events[index]._g267 == eventName)
                        {
                            return events[index]._g1551 + events[index]._g1552;
                        }
                    }
                }
            }
        }
        return "";
    }
    /// <summary>
    /// Finds the first entry in GlobalVars.HandlesClauses for the current scope whose name field
    /// equals the member's trailing identifier, ignoring case, and returns that entry's _g1551. It
    /// returns the empty string for an empty name, for a scope with no entries, or when nothing
    /// matches.
    /// </summary>
    internal static string FindMemberDelegateName(string memberName)
    {
        if (memberName.Length > 0)
        {
            if (GlobalVars.HandlesClauses.Count > 0)
            {
                string currentScope;
                currentScope = PreprocessDirectiveStack.TypeAndNamespaceNesting;
                if (GlobalVars.HandlesClauses.ContainsKey(currentScope))
                {
                    memberName = IdentifierHelper.GetTrailingIdentifier(memberName);
                    List<HandlesClause> members;
                    members = GlobalVars.HandlesClauses[currentScope];
                    for (int index = 0; index < members.Count; index++)
                    {
                        if (StringFunctions.EqualsIgnoreCase(members[index].Copyright_LorriVik_g1715, memberName))
                        {
                            return members[index]._g1551;
                        }
                    }
                }
            }
        }
        return "";
    }
    /// <summary>
    /// For each current-scope event whose _g1553 is false and whose name appears anywhere in the
    /// line, it passes the name with Event appended and the bare name to
    /// StringFunctions.ReplaceWord. For event Changed, the word ChangedEvent is the one targeted.
    /// </summary>
    internal static void RenameScopedEventFields(ref string line)
    {
        if (eventsByScope.Count > 0)
        {
            string currentScope;
            currentScope = PreprocessDirectiveStack.TypeAndNamespaceNesting;
            if (eventsByScope.ContainsKey(currentScope))
            {
                List<MemberDefinition> events;
                events = eventsByScope[currentScope];
                for (int index = 0; index < events.Count; index++)
                {
                    // Contains is a cheap substring filter only. A line holding the name inside
                    // another word still reaches ReplaceWord, which works on whole words.
                    if (line.Contains(events[index]._g267) && !events[index]._g1553)
                    {
                        string fieldName;
                        fieldName = events[index]._g267 + "Event";
                        // The rewrite is skipped when an event is really named with the Event
                        // suffix, for example ChangedEvent, so that a real event name is not
                        // altered.
                        if (!ContainsEvent(fieldName, nonPrivateEvents) && !ContainsEvent(fieldName, events))
                        {
                            StringFunctions.ReplaceWord(ref line, fieldName, events[index]._g267, true);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Same rewrite as RenameScopedEventFields but driven by the non-private events of all scopes.
    /// The suffixed name is checked against both the global list and, when present, the current
    /// scope's events before ReplaceWord runs.
    /// </summary>
    internal static void RenameEventFields(ref string line)
    {
        if (nonPrivateEvents.Count > 0)
        {
            string currentScope;
            currentScope = PreprocessDirectiveStack.TypeAndNamespaceNesting;
            bool hasScopedEvents;
            hasScopedEvents = eventsByScope.ContainsKey(currentScope);
            for (int index = 0; index < nonPrivateEvents.Count; index++)
            {
                if (line.Contains(nonPrivateEvents[index]._g267) && !nonPrivateEvents[index]._g1553)
                {
                    string fieldName;
                    fieldName = nonPrivateEvents[index]._g267 + "Event";
                    if (!ContainsEvent(fieldName, nonPrivateEvents))
                    {
                        if (!hasScopedEvents || !ContainsEvent(fieldName, eventsByScope[currentScope]))
                        {
                            StringFunctions.ReplaceWord(ref line, fieldName, nonPrivateEvents[index]._g267, true);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Names that IdentifierHelper.IsValidIdentifier rejects give false without a type lookup.
    /// Otherwise the TypeDefinition found by TypeMembers.TypeExists must be of kind StructType.
    /// </summary>
    internal static bool IsStructure(string typeName)
    {
        if (!IdentifierHelper.IsValidIdentifier(typeName))
        {
            return false;
        }
        TypeDefinition typeInfo;
        return (TypeMembers.TypeExists(typeName, out typeInfo) && typeInfo.Kind == TypeCategory.StructType);
    }
    /// <summary>
    /// Same check as IsStructure, but the TypeDefinition must be of kind EnumType.
    /// </summary>
    internal static bool IsEnum(string typeName)
    {
        if (!IdentifierHelper.IsValidIdentifier(typeName))
        {
            return false;
        }
        TypeDefinition typeInfo;
        return (TypeMembers.TypeExists(typeName, out typeInfo) && typeInfo.Kind == TypeCategory.EnumType);
    }
    /// <summary>
    /// Callers run this before pushing the new type on the scope stack, or for enums, which are
    /// never pushed. This keeps the current nesting equal to the parent's scope. The list under
    /// each parent is not de-duplicated.
    /// </summary>
    private static void AddNestedType(string typeName)
    {
        string currentScope;
        currentScope = PreprocessDirectiveStack.TypeAndNamespaceNesting;
        if (!nestedTypesByParent.ContainsKey(currentScope))
        {
            nestedTypesByParent.Add(currentScope, new List<string>());
        }
        nestedTypesByParent[currentScope].Add(typeName);
    }
    /// <summary>
    /// The parent name is matched through TypeInference.FindType against the recorded parent
    /// scopes. The result is true only when a list was found, and that live list is returned to the
    /// caller.
    /// </summary>
    internal static bool GetNestedTypes(string parentName, out List<string> nestedTypes)
    {
        nestedTypes = TypeInference.FindType<List<string>>(parentName, nestedTypesByParent);
        return !(nestedTypes == null);
    }
    /// <summary>
    /// Both properties return the internal collections themselves, so changes made by callers alter
    /// this class's state.
    /// </summary>
    internal static HashSet<string> EnumFullNames { get { return enumFullNames; } }
    internal static Dictionary<string, List<string>> PrivateEnumsByScope { get { return privateEnumsByScope; } }
    /// <summary>
    /// Returns the first member in the current scope whose name equals memberName and whose stored
    /// signature text equals signature, both compared ignoring case. It returns null when the map
    /// is empty, the scope has no entry, or nothing matches.
    /// </summary>
    internal static VariableDefinition FindMatchingMember(string memberName, string signature, Dictionary<string, List<VariableDefinition>> membersByScope)
    {
        if (membersByScope.Count > 0)
        {
            string currentScope;
            currentScope = PreprocessDirectiveStack.TypeAndNamespaceNesting;
            if (membersByScope.ContainsKey(currentScope))
            {
                List<VariableDefinition> members;
                members = membersByScope[currentScope];
                for (int index = 0; index < members.Count; index++)
                {
                    if (StringFunctions.EqualsIgnoreCase(signature, members[index].Copyright_LorriVik_g1895) && StringFunctions.EqualsIgnoreCase(members[index].Name, memberName))
                    {
                        return members[index];
                    }
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Like FindMatchingMember, but ByRef words are removed from both signatures before they are
    /// compared. ByRef x As Integer therefore matches x As Integer. The name must still match,
    /// ignoring case.
    /// </summary>
    internal static VariableDefinition FindMatchingMemberIgnoringModifier(string memberName, string signature, Dictionary<string, List<VariableDefinition>> membersByScope)
    {
        if (membersByScope.Count > 0)
        {
            string currentScope;
            currentScope = PreprocessDirectiveStack.TypeAndNamespaceNesting;
            if (membersByScope.ContainsKey(currentScope))
            {
                List<VariableDefinition> members;
                members = membersByScope[currentScope];
                for (int index = 0; index < members.Count; index++)
                {
                    if (StringFunctions.EqualsIgnoreCase(members[index].Name, memberName))
                    {
                        // Removing ByRef again from the already stripped signature on later
                        // iterations leaves it unchanged, so the in-place edit is repeatable.
                        StringFunctions.ReplaceUnqualifiedWord(ref signature, Keywords.ByRef + " ", "", true, false, false);
                        string memberSignature;
                        memberSignature = members[index].Copyright_LorriVik_g1895;
                        StringFunctions.ReplaceUnqualifiedWord(ref memberSignature, Keywords.ByRef + " ", "", true, false, false);
                        if (StringFunctions.EqualsIgnoreCase(signature, memberSignature))
                        {
                            return members[index];
                        }
                    }
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Removes only the first entry whose name matches, ignoring case. Later duplicates stay, and
    /// the list is unchanged when nothing matches.
    /// </summary>
    internal static void RemoveByName(string name, List<FunctionDefinition> items)
    {
        for (int index = 0; index < items.Count; index++)
        {
            if (StringFunctions.EqualsIgnoreCase(items[index].Name, name))
            {
                items.RemoveAt(index);
                return;
            }
        }
    }
    private static void AddResourceMember(string memberName)
    {
        if (!resourceMembers.Contains(memberName))
        {
            resourceMembers.Add(memberName);
        }
    }
    internal static HashSet<string> ResourceMembers { get { return resourceMembers; } }
    /// <summary>
    /// These properties read TypeMembers.CurrentTypeDefinition. With no current type they return
    /// false or the empty string.
    /// </summary>
    internal static bool CurrentTypeIsPartial { get { TypeDefinition typeInfo = TypeMembers.CurrentTypeDefinition; return (typeInfo != null && typeInfo.IsPartial); } }
    internal static string CurrentTypeAccess { get { TypeDefinition typeInfo = TypeMembers.CurrentTypeDefinition; if (typeInfo != null) { return typeInfo.Access; } else { return ""; } } }
    internal static bool CurrentTypeHasInitializeComponent { get { TypeDefinition typeInfo = TypeMembers.CurrentTypeDefinition; return (typeInfo != null && typeInfo.HasInitializeComponent); } }
    /// <summary>
    /// Names are compared in lower case, because designer components are stored lower-cased when
    /// InitializeComponent is scanned. A leading Keywords.This plus dot is removed and the first
    /// identifier is kept, so a component reference like This.Button1.Text is looked up as button1.
    /// </summary>
    internal static bool IsDesignerComponent(string componentName)
    {
        TypeDefinition typeInfo;
        typeInfo = TypeMembers.CurrentTypeDefinition;
        if ((typeInfo != null) && typeInfo.HasInitializeComponent)
        {
            string nameKey;
            if (Extensions.StartsWithOrdinal(componentName, Keywords.This + "."))
            {
                nameKey = IdentifierHelper.GetLeadingIdentifier(componentName.Substring(Keywords.This.Length + 1));
            }
            else
            {
                nameKey = IdentifierHelper.GetLeadingIdentifier(componentName);
            }
            // Only types flagged with HasInitializeComponent can have designer components. For any
            // other type, or when there is no current type, the result is false.
            return (typeInfo.DesignerComponents.Contains(nameKey.ToLower()));
        }
        return false;
    }
    /// <summary>
    /// Uses an exact type lookup. Unknown types are reported as not marked, and MarkType does
    /// nothing for them.
    /// </summary>
    internal static bool IsTypeMarked(string typeName)
    {
        TypeDefinition typeInfo;
        typeInfo = TypeMembers.FindExactTypeDefinition(typeName);
        return (typeInfo != null && typeInfo.IsMarked);
    }
    internal static void MarkType(string typeName)
    {
        TypeDefinition typeInfo;
        typeInfo = TypeMembers.FindExactTypeDefinition(typeName);
        if ((typeInfo != null))
        {
            typeInfo.IsMarked = true;
        }
    }
    internal static bool CurrentTypeHasPageInit { get { TypeDefinition typeInfo = TypeMembers.CurrentTypeDefinition; return (typeInfo != null && typeInfo.HasPageInit); } }
    internal static bool TypeHasPageInit(string typeName)
    {
        TypeDefinition typeInfo;
        typeInfo = TypeMembers.FindExactTypeDefinition(typeName);
        return (typeInfo != null && typeInfo.HasPageInit);
    }
    internal static void SetCurrentTypeHasPageInit()
    {
        TypeDefinition typeInfo;
        typeInfo = TypeMembers.CurrentTypeDefinition;
        if ((typeInfo != null))
        {
            typeInfo.HasPageInit = true;
        }
    }
    /// <summary>
    /// With no current TypeDefinition, the count of constructors declared at top level is returned
    /// instead.
    /// </summary>
    internal static int ConstructorCount
    {
        get
        {
            TypeDefinition typeInfo = TypeMembers.CurrentTypeDefinition;
            if (typeInfo != null)
            {
                return typeInfo.ConstructorCount;
            }
            else
            {
                return globalConstructorCount;
            }
        }
    }
    internal static bool HasParameterlessConstructor { get { TypeDefinition typeInfo = TypeMembers.CurrentTypeDefinition; if (typeInfo != null) { return typeInfo.HasParameterlessConstructor; } else { return globalHasParameterlessConstructor; } } }
    /// <summary>
    /// Updates only the current TypeDefinition and does nothing without one. The global top-level
    /// fallback fields are not changed here.
    /// </summary>
    internal static void AddParameterlessConstructor()
    {
        TypeDefinition typeInfo;
        typeInfo = TypeMembers.CurrentTypeDefinition;
        if ((typeInfo != null))
        {
            typeInfo.HasParameterlessConstructor = true;
            typeInfo.ConstructorCount += 1;
        }
    }
    internal static bool HasSharedConstructor
    {
        get
        {
            TypeDefinition typeInfo = TypeMembers.CurrentTypeDefinition;
            if (typeInfo != null)
            {
                return typeInfo.HasSharedConstructor;
            }
            else
            {
                return globalHasSharedConstructor;
            }
        }
    }
    internal static void SetHasSharedConstructor()
    {
        TypeDefinition typeInfo;
        typeInfo = TypeMembers.CurrentTypeDefinition;
        if ((typeInfo != null))
        {
            typeInfo.HasSharedConstructor = true;
        }
    }
    /// <summary>
    /// Each call is one pass over one file. passKind chooses which details are recorded, but scope
    /// tracking (namespaces, type pushes and pops, block stack, method and enum state) runs the
    /// same way in every pass so that scope keys agree across passes. startInsideMethod lets a
    /// caller scan a snippet that begins inside a method body.
    /// </summary>
    internal static void AcquireCodeDetails(List<string> lines, ReferenceLoadStage passKind, bool isWebPage, bool startInsideMethod, string fileName)
    {
        // Start time in milliseconds. The elapsed time is logged in the finally block even when
        // the loop exits early.
        int startTick = Environment.TickCount;
        // Clears the shared scope stack so nesting from a previous file cannot leak into this one.
        PreprocessDirectiveStack.ClearAll();
        PreprocessDirectiveStack.isCSharpOutputLanguage = true;
        Stack<BlockInfo> blockStack = new Stack<BlockInfo>();
        bool insideEnum = false;
        string enumName = "";
        // Filled by Imports statements and applied to every later line through
        // TypeMembers.ReplaceNames. An alias is only substituted in lines after its Imports line.
        Dictionary<string, string> aliases = new Dictionary<string, string>();
        // While true, lines are treated as body text and skip declaration handling. End lines,
        // Inherits and Implements lines, and enum lines are still checked before this flag is
        // tested.
        bool insideMethod = startInsideMethod;
        bool insideInitializeComponent = false;
        // Once set, InitializeComponent scanning stops for the rest of this call, even in later
        // types. It latches on the first System.Drawing Point, Size, Font or SizeF creation or on
        // a SuspendLayout call.
        bool initializeComponentDone = false;
        bool insideScript = false;
        // Null means no method frames are open according to CSharpMethods.TrackMethodFrames. The
        // End line handling and IsMethodEnd both depend on whether this is null.
        Stack<string> openBlocks = null;
        // Set when a field declaration opens a frame, such as a multi-line initializer. The
        // following lines are then skipped as body lines until the frames close.
        bool insideFieldInitializer = false;
        StatusList.FilterMessagesFlag = true;
        NestedTypeQualifier.ClearTypeState();
        // The project's root namespace is pushed first, so every recorded scope includes it. A
        // Namespace Global statement pops it again.
        if (ProjectConvertor.RootNamespace.Length > 0)
        {
            PreprocessDirectiveStack.PushNamespace(ProjectConvertor.RootNamespace);
        }
        PreprocessDirectiveManager directives = new PreprocessDirectiveManager();
        try
        {
            for (int lineIndex = 0; lineIndex < lines.Count; lineIndex++)
            {
                // Cancellation is polled only when no console UI is shown. Returning here still
                // runs the finally block.
                if (!AppUI.ShowConsoleUI && App.CancelRequested) return;
                string rawLine = lines[lineIndex];
                string line = rawLine.TrimEnd(new char[] { '\r' });
                try
                {
                    ConversionLog.RecordLine(line, "AcquireCodeDetailsPass(" + passKind.ToString() + ")", fileName, false);
                    // For web pages, only lines between an opening script tag carrying runat= and
                    // the closing script tag are scanned. The tag lines themselves are skipped:
                    // the opening tag sets insideScript but keeps skipLine true.
                    if (isWebPage)
                    {
                        bool skipLine = false;
                        if (!insideScript)
                        {
                            skipLine = true;
                            if (StringFunctions.StartsWithWord(line.TrimStart(), "<script ") && StringFunctions.IndexOfInCode(Extensions.RemoveWhiteSpace(line), "runat=", 0, true, false, false) > -1)
                            {
                                insideScript = true;
                            }
                        }
                        else
                        {
                            if (StringFunctions.StartsWithWord(Extensions.RemoveWhiteSpace(line), "</script"))
                            {
                                skipLine = true;
                                insideScript = false;
                            }
                        }
                        if (skipLine)
                        {
                            continue;
                        }
                    }
                    // Blank lines, and lines starting with CommonConverter.CS_COMMENT, are dropped before
                    // comment stripping so they never touch the scope or block state.
                    if (line.Trim().Length == 0 || Extensions.StartsWithOrdinal(line.TrimStart(), CommonConverter.CS_COMMENT))
                    {
                        continue;
                    }
                    // A line consisting of exactly ignore is passed over without any processing.
                    if (line == "ignore")
                    {
                        continue;
                    }
                    StringFunctions.StoredText = StringFunctions.GetLeadingWhitespace(line);
                    ApplicationEvents.Reset();
                    string comment;
                    // The trailing comment is split off and discarded, so comment text never takes
                    // part in keyword or name detection.
                    GlobalMembers.SplitTrailingComment(ref line, out comment);
                    // Recorded after the comment is removed but before alias replacement, so
                    // status messages show the code as written.
                    StatusList.ORIGINAL_LINE_Text = line;
                    TypeMembers.ReplaceNames(ref line, aliases);
                    string trimmedLine = line.Trim();
                    if (StringFunctions.StartsWithWord(trimmedLine, "OPTION"))
                    {
                        continue;
                    }
                    string attributeText = "";
                    // An attribute or XML literal at the start of the line is pulled out into
                    // attributeText and wrapped in angle brackets for the extension attribute test
                    // on method headers. A line that held only the attribute is skipped, and
                    // because attributeText is reset on each line, it does not carry over to the
                    // next line.
                    if (LineConversion.IsXmlLiteralLine(line))
                    {
                        CSharpMethods.RemoveTypeParameters(ref line, out attributeText);
                        attributeText = "<" + attributeText + ">";
                        trimmedLine = line.Trim();
                        if (trimmedLine.Length == 0)
                        {
                            continue;
                        }
                    }
                    else if (Extensions.StartsWith(trimmedLine, '#'))
                    {
                        // Preprocessor lines go to the directive manager and are not parsed as
                        // code.
                        directives.ProcessDirective(line);
                        continue;
                    }
                    // Order matters: a method end is tested first, then the block ends that pop
                    // the scope. Any other End line is dropped when no frames are open, and falls
                    // through to the body handling when frames are open, so TrackMethodFrames can
                    // close them.
                    if (StringFunctions.StartsWithWord(trimmedLine, Keywords.End))
                    {
                        if (CSharpMethods.IsMethodEnd(trimmedLine, openBlocks != null))
                        {
                            insideMethod = false;
                            insideInitializeComponent = false;
                            continue;
                        }
                        else if (StringFunctions.EqualsIgnoreCase(trimmedLine, Keywords.EndClass))
                        {
                            // The scope stack is popped unconditionally, while the block stack is
                            // popped only if it is not empty. Reaching a type end also ends any
                            // method that was left open.
                            PreprocessDirectiveStack.Pop();
                            if (blockStack.Count > 0)
                            {
                                blockStack.Pop();
                            }
                            if (insideMethod)
                            {
                                insideMethod = false;
                                insideInitializeComponent = false;
                            }
                            continue;
                        }
                        else if (StringFunctions.EqualsIgnoreCase(trimmedLine, Keywords.EndStructure))
                        {
                            PreprocessDirectiveStack.Pop();
                            if (blockStack.Count > 0)
                            {
                                blockStack.Pop();
                            }
                            if (insideMethod)
                            {
                                insideMethod = false;
                                insideInitializeComponent = false;
                            }
                            continue;
                        }
                        else if (StringFunctions.EqualsIgnoreCase(trimmedLine, Keywords.EndModule))
                        {
                            PreprocessDirectiveStack.Pop();
                            if (blockStack.Count > 0)
                            {
                                blockStack.Pop();
                            }
                            if (insideMethod)
                            {
                                insideMethod = false;
                                insideInitializeComponent = false;
                            }
                            continue;
                        }
                        else if (StringFunctions.EqualsIgnoreCase(trimmedLine, Keywords.EndInterface))
                        {
                            PreprocessDirectiveStack.Pop();
                            if (blockStack.Count > 0)
                            {
                                blockStack.Pop();
                            }
                            if (insideMethod)
                            {
                                insideMethod = false;
                            }
                            continue;
                        }
                        else if (StringFunctions.EqualsIgnoreCase(trimmedLine, Keywords.EndEnum))
                        {
                            insideEnum = false;
                            enumName = "";
                            continue;
                        }
                        else if (StringFunctions.EqualsIgnoreCase(trimmedLine, Keywords.EndNamespace))
                        {
                            PreprocessDirectiveStack.PopNamespace();
                            continue;
                        }
                        else if (openBlocks == null)
                        {
                            continue;
                        }
                    }
                    // Only the innermost block decides this. A class nested in an interface is
                    // skipped as a whole, so its members never see this flag.
                    bool insideInterface = blockStack.Count > 0 && blockStack.Peek().IsInterface;
                    // Implements lines, and Inherits lines inside an interface, list interfaces.
                    // They are recorded only in the UserBaseClassMembers pass, and every pass then
                    // skips the line.
                    if (StringFunctions.StartsWithWord(trimmedLine, Keywords.Implements) || insideInterface && StringFunctions.StartsWithWord(trimmedLine, Keywords.Inherits))
                    {
                        insideMethod = false;
                        if (passKind == ReferenceLoadStage.UserBaseClassMembers)
                        {
                            string declaration;
                            if (insideInterface)
                            {
                                declaration = StringFunctions.GetReplacedWord(line.Trim(), Keywords.Inherits + " ", "", false, false, false);
                            }
                            else
                            {
                                declaration = StringFunctions.GetReplacedWord(line.Trim(), Keywords.Implements + " ", "", false, false, false);
                            }
                            TypeDefinition currentType = TypeMembers.CurrentTypeDefinition;
                            List<string> implementedNames = new List<string>();
                            // Entries are split at commas outside brackets, so IComparable(Of T),
                            // IDisposable gives two entries, and the comma inside a generic
                            // argument list does not split it.
                            string[] implementedEntries = StringFunctions.SplitOutsideBrackets(declaration, ',', false);
                            foreach (string implementedEntry in implementedEntries)
                            {
                                string implementedText = implementedEntry.Trim();
                                implementedNames.Add(implementedText);
                                string implementedNameKey = GlobalMembers.GetLastMemberName(implementedText);
                                string implementedName;
                                string implementedTypeArguments;
                                StaticVars.SplitTypeNameAndKey(implementedText, out implementedName, out implementedTypeArguments);
                                string implementedFullName = TypeInference.GetFullTypeName(implementedName, StaticVars.GetTypeArgumentCount(implementedTypeArguments));
                                if (currentType != null)
                                {
                                    // Each entry is stored on the current type with its last name
                                    // part, name, full name and generic argument text.
                                    currentType.Interfaces.Add(new TypeReference(implementedNameKey, implementedName, implementedFullName, implementedTypeArguments));
                                }
                                if (PreprocessDirectiveStack.useGenericTypeParametersInConversion)
                                {
                                    SharedHelpers.AddUsedItem(implementedNameKey);
                                }
                                // Only interface inheritance maps base members, through
                                // GlobalVars.MapMembersVariant. An exception from that mapping is
                                // discarded, so the remaining entries are still processed.
                                if (insideInterface)
                                {
                                    try
                                    {
                                        GlobalVars.MapMembersVariant(implementedName, implementedNameKey, implementedTypeArguments, eventsByScope, nonPrivateEvents);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            // All implemented names are handed over together once the loop ends.
                            PreprocessDirectiveStack.AppendConvertedGenericMethodParameters(implementedNames);
                        }
                        continue;
                    }
                    // A class or structure base type. The generic arguments are split off first so
                    // the name and the argument count can be used separately.
                    if (StringFunctions.StartsWithWord(trimmedLine, Keywords.Inherits))
                    {
                        insideMethod = false;
                        string baseTypeArguments;
                        string baseTypeName = GetInheritedTypeName(line, out baseTypeArguments);
                        // The base type name is stored in PreprocessDirectiveStack.AccessModifier,
                        // which the Page_Init and OnInit check for method headers reads later in
                        // the same type.
                        PreprocessDirectiveStack.AccessModifier = baseTypeName;
                        int baseTypeParameterCount = StaticVars.GetTypeArgumentCount(baseTypeArguments);
                        PreprocessDirectiveStack.AppendGenericMethodParameters(baseTypeName, baseTypeParameterCount);
                        string baseTypeKey = GlobalMembers.GetLastMemberName(baseTypeName);
                        string currentTypeName = PreprocessDirectiveStack.GetTypeName();
                        if (passKind == ReferenceLoadStage.UserBaseClassMembers)
                        {
                            try
                            {
                                // Maps the base class's members into the global tables together
                                // with the event tables of this class. Failures are discarded.
                                GlobalVars.MapMembers(baseTypeName, baseTypeKey, baseTypeArguments, eventsByScope, nonPrivateEvents);
                            }
                            catch
                            {
                            }
                        }
                        else if (passKind == ReferenceLoadStage.TypesIndexersStaticsAndAssemblyBaseClassMembers)
                        {
                            if (PreprocessDirectiveStack.useGenericTypeParametersInConversion)
                            {
                                SharedHelpers.AddUsedItem(baseTypeKey);
                            }
                            try
                            {
                                PreprocessDirectiveStack.ConvertedGenericTypeParameters = StaticVars.ParseParameterStr(line);
                                // Registers the base type with both the project and the assembly
                                // type tables. In an ASP file whose base is not found as
                                // identified page code, System.Web.UI.Page is also registered as a
                                // base with no type parameters.
                                FrameworkTypeInfo.ProjectTypes._g124(baseTypeName, baseTypeKey, currentTypeName, baseTypeParameterCount);
                                FrameworkTypeInfo.AssemblyTypes._g124(baseTypeName, baseTypeKey, currentTypeName, baseTypeParameterCount);
                                if (ASPcode.IsASPFile(ProjectConvertor.CurrentFile) && !ASPcode.FoundIdentifiedPageCode(baseTypeName))
                                {
                                    FrameworkTypeInfo.ProjectTypes._g124("System.Web.UI.Page", "Page", currentTypeName, 0);
                                }
                            }
                            catch
                            {
                            }
                        }
                        else if (passKind == ReferenceLoadStage.BaseClasses && baseTypeName.Length > 0)
                        {
                            string currentScope = PreprocessDirectiveStack.TypeAndNamespaceNesting;
                            int typeParameterCount = StaticVars.GetTypeArgumentCount(baseTypeArguments);
                            // Types that derive from System.Windows.Forms.Form, directly or
                            // through a known chain, are reported to DefaultInstanceConverter with their scope.
                            if (TypeInference.TypeNamesMatch(baseTypeName, "System.Windows.Forms.Form") || TypeMembers.InheritsFrom(baseTypeName, typeParameterCount, (baseTypeArguments.Length > 0), "System.Windows.Forms.Form", false))
                            {
                                DefaultInstanceConverter.Register(currentTypeName, currentScope);
                            }
                            TypeDefinition currentType = TypeMembers.CurrentTypeDefinition;
                            if (currentType != null)
                            {
                                int baseParameterCount = StaticVars.GetTypeArgumentCount(baseTypeArguments);
                                string baseFullName = TypeInference.GetFullTypeName(baseTypeName, baseParameterCount);
                                TypeDefinition baseType = TypeMembers.FindExactTypeDefinition(baseFullName, baseParameterCount);
                                if (baseType != null)
                                {
                                    // Copies the designer components already recorded on the base
                                    // TypeDefinition, so controls declared in a base form are also
                                    // recognised in the derived one. Components are not
                                    // duplicated.
                                    foreach (string component in baseType.DesignerComponents)
                                    {
                                        if (!currentType.DesignerComponents.Contains(component))
                                        {
                                            currentType.DesignerComponents.Add(component);
                                        }
                                    }
                                }
                                // Classes store the base as their BaseClass. An interface stores
                                // only the first inherited type for its scope in
                                // interfaceBaseTypes. Only classes also register type replacements
                                // and namespaces.
                                if (currentType.Kind == TypeCategory.ClassType)
                                {
                                    currentType.BaseClass = new TypeReference(GlobalMembers.GetLastMemberName(baseTypeName), baseTypeName, baseFullName, baseTypeArguments);
                                }
                                else if (currentType.Kind == TypeCategory.InterfaceType && !interfaceBaseTypes.ContainsKey(currentScope))
                                {
                                    interfaceBaseTypes.Add(currentScope, baseFullName);
                                }
                                if (currentType.Kind == TypeCategory.ClassType)
                                {
                                    FrameworkTypeInfo.RegisterReplacements(baseTypeName, baseTypeArguments);
                                    NamespaceTree.AddNamespaces(currentScope, baseTypeName);
                                }
                            }
                        }
                        continue;
                    }
                    // Every line until End Enum is an enum member line, and lines are consumed
                    // even when the enum name is empty. Members are recorded only in the
                    // TypesIndexersStaticsAndAssemblyBaseClassMembers and Members passes.
                    if (insideEnum)
                    {
                        if (enumName.Length > 0)
                        {
                            if (passKind == ReferenceLoadStage.TypesIndexersStaticsAndAssemblyBaseClassMembers || passKind == ReferenceLoadStage.Members)
                            {
                                // The member name is the text before the first = in code. For Red
                                // = 1 that is Red. Without =, a trailing semicolon is trimmed, and
                                // A, B is split at commas into A and B.
                                int equalsPos = StringFunctions.IndexOfInCode(line, '=', 0, false);
                                string memberText;
                                if (equalsPos > -1)
                                {
                                    memberText = line.Substring(0, equalsPos).Trim();
                                }
                                else
                                {
                                    memberText = line.Trim().TrimEnd(new char[] { ';' }).TrimEnd();
                                }
                                if (memberText.Length > 0)
                                {
                                    string enumFullName;
                                    if (PreprocessDirectiveStack.TypeAndNamespaceNesting.Length > 0)
                                    {
                                        enumFullName = PreprocessDirectiveStack.TypeAndNamespaceNesting + "." + enumName;
                                    }
                                    else
                                    {
                                        enumFullName = enumName;
                                    }
                                    string[] enumMembers = StringFunctions.SplitOutsideBrackets(memberText, ',', false);
                                    foreach (string enumMember in enumMembers)
                                    {
                                        if (passKind == ReferenceLoadStage.TypesIndexersStaticsAndAssemblyBaseClassMembers)
                                        {
                                            // Each member is added to NamespaceTree under the
                                            // enum's scope-qualified name in the types pass, and
                                            // to GlobalVars.AddGlobalMember in the Members pass.
                                            NamespaceTree.AddEntry(enumMember.Trim(), enumFullName, true, false, false, 0, 0, false, false);
                                        }
                                        else if (passKind == ReferenceLoadStage.Members)
                                        {
                                            GlobalVars.AddGlobalMember(enumMember.Trim(), enumFullName);
                                        }
                                    }
                                }
                            }
                        }
                        continue;
                    }
                    if (insideMethod)
                    {
                        bool blockOpened;
                        // Frames are tracked on every body line. When the frames opened by a field
                        // initializer have all closed, method mode ends, although the current line
                        // is still handled as a body line.
                        CSharpMethods.TrackMethodFrames(line, ref openBlocks, out blockOpened);
                        if (insideFieldInitializer && openBlocks == null)
                        {
                            insideMethod = false;
                            insideFieldInitializer = false;
                        }
                        if (passKind == ReferenceLoadStage.UserBaseClassMembers)
                        {
                            // Body lines are run through the default instance converter in this
                            // pass. The rewritten line is not used further here.
                            DefaultInstanceConverter.ConvertLine(ref line, true);
                        }
                        if (passKind == ReferenceLoadStage.TypesIndexersStaticsAndAssemblyBaseClassMembers)
                        {
                            if (insideInitializeComponent && !initializeComponentDone)
                            {
                                // InitializeComponent scanning only looks at assignments that
                                // create an object. The text before = new, trimmed, is taken as
                                // the component name.
                                if (line.IndexOf('=') > -1)
                                {
                                    int newPos = StringFunctions.IndexOfInCode(line, "= new", 0, false, false, false);
                                    if (newPos > -1)
                                    {
                                        int typePos = newPos + "= new".Length;
                                        if (line.IndexOf('.') > -1)
                                        {
                                            string createdType = IdentifierHelper.GetLeadingQualifiedIdentifier(line.Substring(typePos));
                                            // Creating a System.Drawing Point, Size, Font or SizeF
                                            // marks the end of control creation and stops
                                            // scanning. Any other System.Drawing type is passed
                                            // over.
                                            if (Extensions.StartsWithOrdinal(createdType, "System.Drawing"))
                                            {
                                                switch (createdType)
                                                {
                                                    case "System.Drawing.Point":
                                                    case "System.Drawing.Size":
                                                    case "System.Drawing.Font":
                                                    case "System.Drawing.SizeF":
                                                        initializeComponentDone = true;
                                                        break;
                                                }
                                            }
                                        }
                                        if (!initializeComponentDone)
                                        {
                                            // A name that passes the identifier test has a leading
                                            // Keywords.This plus dot removed and is stored
                                            // lower-cased once on the current type.
                                            // IsDesignerComponent relies on this lower-casing.
                                            string componentName = line.Substring(0, newPos).Trim();
                                            if (IdentifierHelper.IsValidIdentifier(componentName))
                                            {
                                                TypeDefinition currentType = TypeMembers.CurrentTypeDefinition;
                                                if (currentType != null)
                                                {
                                                    if (Extensions.StartsWithOrdinal(componentName, Keywords.This + "."))
                                                    {
                                                        componentName = componentName.Substring(Keywords.This.Length + 1);
                                                    }
                                                    if (!currentType.DesignerComponents.Contains(componentName.ToLower()))
                                                    {
                                                        currentType.DesignerComponents.Add(componentName.ToLower());
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (line.IndexOf('.') > -1 && trimmedLine == Keywords.This + ".SuspendLayout()")
                                {
                                    initializeComponentDone = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        string modifiers = cGeneral2.GetAccessModifier(line);
                        string ownerName;
                        // Stack.ToArray lists items from the top down, so the last element is the
                        // outermost open block. ownerName is therefore the outermost block's name,
                        // not the innermost one that Peek returns elsewhere.
                        if (blockStack.Count > 0)
                        {
                            BlockInfo[] blocks = blockStack.ToArray();
                            ownerName = blocks[blocks.Length - 1].Name;
                        }
                        else
                        {
                            ownerName = "";
                        }
                        // Module-level type names and framework type names are rewritten before
                        // the line is classified, so names extracted below come from the rewritten
                        // text.
                        AdjustModuleTypeReferences(ref line, ownerName, (modifiers.Length > 0), insideMethod);
                        FrameworkTypeInfo.ProjectTypes.Copyright_LorriVik_g105(ref line, ownerName, (modifiers.Length > 0), insideMethod);
                        FrameworkTypeInfo.AssemblyTypes.Copyright_LorriVik_g105(ref line, ownerName, (modifiers.Length > 0), insideMethod);
                        // Interface members skip the LineConversion.InsertAccessModifier adjustment, which may also
                        // change the modifiers used below.
                        if (!insideInterface)
                        {
                            bool isStructureBlock = blockStack.Count > 0 ? blockStack.Peek().IsStructure : false;
                            LineConversion.InsertAccessModifier(ref line, ref modifiers, isStructureBlock);
                        }
                        // The full line list and the current index are passed so the statement
                        // type can be decided by looking at following lines.
                        DeclarationType statementType = cGeneral2.IdentifyStatementType(line, modifiers, lines, lineIndex, insideInterface);
                        switch (statementType)
                        {
                            case DeclarationType.AbstractMethodHeader:
                                {
                                    // Generic type parameters of the header are pushed for the
                                    // duration of this case and cleared before leaving it, on
                                    // every path.
                                    PreprocessDirectiveStack.SetStackGenericTypeParameters(line);
                                    string methodName = cGeneral2.GetDeclaredName(line);
                                    if (methodName.Length > 0)
                                    {
                                        if (passKind == ReferenceLoadStage.Members)
                                        {
                                            GlobalVars.AddField(modifiers, methodName, PreprocessDirectiveStack.GetTypeName(), line, false, false, false, false, false, false);
                                        }
                                        else if (passKind == ReferenceLoadStage.TypesIndexersStaticsAndAssemblyBaseClassMembers && cGeneral2.LineContainsDefault(line))
                                        {
                                            // Abstract members record a signature with an empty
                                            // container name only in the types pass, and only when
                                            // cGeneral2.LineContainsDefault holds.
                                            RecordMethodSignature(line, methodName, "");
                                        }
                                    }
                                    PreprocessDirectiveStack.ClearStackGenericTypeParameters();
                                    break;
                                }
                            case DeclarationType.DelegateDeclaration:
                                {
                                    PreprocessDirectiveStack.SetStackGenericTypeParameters(line);
                                    // The delegate name is the text before its parameter list. All
                                    // recording happens in the types pass, while the Members pass
                                    // only notes the name with DefaultInstanceConverter.
                                    string delegateName = cGeneral2.GetNameBeforeParenthesis(line);
                                    if (delegateName.Length > 0)
                                    {
                                        if (passKind == ReferenceLoadStage.Members)
                                        {
                                            DefaultInstanceConverter.AddMemberName(delegateName);
                                        }
                                        else if (passKind == ReferenceLoadStage.TypesIndexersStaticsAndAssemblyBaseClassMembers)
                                        {
                                            InstantCSharp.SystemTypeQualifier.MarkAsUsed(delegateName);
                                            if (PreprocessDirectiveStack.useGenericTypeParametersInConversion)
                                            {
                                                SharedHelpers.AddUsedItem(delegateName);
                                            }
                                            bool hasTypeParameters;
                                            string typeParameters;
                                            int requiredParameterCount;
                                            int parameterCount;
                                            List<ConvertedParameter> parameters;
                                            bool hasParamArray;
                                            ParameterListParser.GetParameterList(line, false, out hasTypeParameters, out typeParameters, out requiredParameterCount, out parameterCount, out parameters, out hasParamArray);
                                            // hasKeyword records whether the Function keyword
                                            // appears, so delegates that return a value can be
                                            // told apart from those that do not. The type
                                            // parameter count comes from the generic parameters
                                            // pushed for this header.
                                            bool hasKeyword = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Function, 0) > -1;
                                            int delegateTypeParameterCount = PreprocessDirectiveStack.GenericTypeParametersCount;
                                            EnumTypeInfo delegateInfo = new EnumTypeInfo(delegateName, delegateTypeParameterCount, hasKeyword, typeParameters, requiredParameterCount, parameterCount, parameters);
                                            string containingTypeName = PreprocessDirectiveStack.GetTypeName();
                                            bool isPrivate = StringFunctions.EqualsIgnoreCase(modifiers, Keywords.Private);
                                            // Private delegates are filed only under their scope
                                            // and can be found only while that scope is current.
                                            // Others are filed under their simple name and make
                                            // their scope count for ScopeHasDelegates, unless the
                                            // scope is empty.
                                            if (isPrivate)
                                            {
                                                string scope = PreprocessDirectiveStack.TypeAndNamespaceNesting;
                                                if (!privateDelegatesByScope.ContainsKey(scope))
                                                {
                                                    privateDelegatesByScope.Add(scope, new List<EnumTypeInfo>());
                                                }
                                                privateDelegatesByScope[scope].Add(delegateInfo);
                                            }
                                            else
                                            {
                                                string scope = PreprocessDirectiveStack.TypeAndNamespaceNesting;
                                                if (scope.Length > 0 && (!delegateScopes.Contains(scope)))
                                                {
                                                    delegateScopes.Add(scope);
                                                }
                                                if (!delegatesByName.ContainsKey(delegateName))
                                                {
                                                    delegatesByName.Add(delegateName, new List<EnumTypeInfo>());
                                                }
                                                delegatesByName[delegateName].Add(delegateInfo);
                                            }
                                            string delegateScope = PreprocessDirectiveStack.TypeAndNamespaceNesting;
                                            string delegateFullName;
                                            if (delegateScope.Length == 0)
                                            {
                                                delegateFullName = delegateName;
                                            }
                                            else
                                            {
                                                delegateFullName = delegateScope + "." + delegateName;
                                            }
                                            // A delegate is also registered as a type of category
                                            // ClassType under its scope-qualified name, so type
                                            // lookups treat it like a class.
                                            TypeMembers.AddTypeDefinition(delegateName, new TypeDefinition(delegateName, delegateFullName, TypeCategory.ClassType, false, modifiers, null));
                                            bool inModule = blockStack.Count > 0 ? blockStack.Peek().IsModule : false;
                                            // A non-private delegate directly inside a module is
                                            // listed for module type qualification, unless its
                                            // name equals Keywords.New.
                                            if (inModule && !isPrivate && !StringFunctions.EqualsIgnoreCase(delegateName, Keywords.New))
                                            {
                                                moduleDelegates.Add(new DeclarationInfo(delegateName, containingTypeName, PreprocessDirectiveStack.NamespaceNesting));
                                            }
                                        }
                                    }
                                    PreprocessDirectiveStack.ClearStackGenericTypeParameters();
                                    break;
                                }
                            case DeclarationType.OlderStyleAPIDeclaration:
                                {
                                    // Older-style API declarations are recorded only in the
                                    // Members pass: the name is noted, the field is added, and
                                    // non-private ones in a module also go to moduleMethods with
                                    // parameter counts and whether Function appears.
                                    if (passKind == ReferenceLoadStage.Members)
                                    {
                                        string apiName = cGeneral2.GetMethodName(line);
                                        if (apiName.Length > 0)
                                        {
                                            DefaultInstanceConverter.AddMemberName(apiName);
                                            string containingTypeName = PreprocessDirectiveStack.GetTypeName();
                                            bool inModule = blockStack.Count > 0 ? blockStack.Peek().IsModule : false;
                                            if (inModule && !StringFunctions.EqualsIgnoreCase(modifiers, Keywords.Private))
                                            {
                                                bool hasTypeParameters;
                                                string typeParameters;
                                                int requiredParameterCount;
                                                int parameterCount;
                                                List<ConvertedParameter> parameters;
                                                bool hasParamArray;
                                                ParameterListParser.GetParameterList(line, false, out hasTypeParameters, out typeParameters, out requiredParameterCount, out parameterCount, out parameters, out hasParamArray);
                                                bool hasKeyword = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Function, 0) > -1;
                                                moduleMethods.Add(new DeclarationInfo(apiName, containingTypeName, PreprocessDirectiveStack.NamespaceNesting, requiredParameterCount, parameterCount, hasKeyword, false));
                                            }
                                            GlobalVars.AddField(modifiers, apiName, containingTypeName, line, false, inModule, true, false, false, false);
                                        }
                                    }
                                    break;
                                }
                            case DeclarationType.MethodHeader:
                            case DeclarationType.ShorthandProperty:
                                {
                                    PreprocessDirectiveStack.SetStackGenericTypeParameters(line);
                                    // A method header outside an interface starts method mode so
                                    // its body lines are skipped. A shorthand property has no body
                                    // and an interface member has none either, so neither sets the
                                    // flag.
                                    if (!insideInterface && statementType != DeclarationType.ShorthandProperty)
                                    {
                                        insideMethod = true;
                                    }
                                    // When cGeneral2.LineIsOperatorDeclaration holds for the header, nothing more is
                                    // recorded for the member.
                                    if (cGeneral2.LineIsOperatorDeclaration(line))
                                    {
                                        PreprocessDirectiveStack.ClearStackGenericTypeParameters();
                                        break;
                                    }
                                    if (passKind == ReferenceLoadStage.TypesIndexersStaticsAndAssemblyBaseClassMembers)
                                    {
                                        string methodName = cGeneral2.GetDeclaredName(line);
                                        bool isConstructor = false;
                                        // A constructor is a Sub named New, compared ignoring
                                        // case. Constructors are never added as shared members
                                        // below.
                                        if (StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Sub, 0) > -1)
                                        {
                                            if (StringFunctions.EqualsIgnoreCase(methodName, "New"))
                                            {
                                                isConstructor = true;
                                                // Outside any type, the global fallback fields are
                                                // updated. Inside a type, the current TypeDefinition
                                                // is updated, and nothing is recorded when none
                                                // exists.
                                                if (PreprocessDirectiveStack.TypeAndNamespaceNesting.Length == 0)
                                                {
                                                    // Any Shared in the code text marks a shared
                                                    // constructor, which is not counted. Otherwise the
                                                    // count goes up by one, and the parameterless flag
                                                    // depends on the literal text Sub New() appearing:
                                                    // Public Sub New() counts and sets it, while Sub
                                                    // New(x As Integer) only counts.
                                                    if (StringFunctions.IndexOfInCode(line, "Shared", 0) > -1)
                                                    {
                                                        globalHasSharedConstructor = true;
                                                    }
                                                    else
                                                    {
                                                        globalConstructorCount++;
                                                        if (StringFunctions.IndexOfInCode(line, "Sub New()", 0) > -1)
                                                        {
                                                            globalHasParameterlessConstructor = true;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    TypeDefinition currentType = TypeMembers.CurrentTypeDefinition;
                                                    if (currentType != null)
                                                    {
                                                        if (StringFunctions.IndexOfInCode(line, "Shared", 0) > -1)
                                                        {
                                                            currentType.HasSharedConstructor = true;
                                                        }
                                                        else
                                                        {
                                                            currentType.ConstructorCount++;
                                                            if (StringFunctions.IndexOfInCode(line, "Sub New()", 0) > -1)
                                                            {
                                                                currentType.HasParameterlessConstructor = true;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else if (StringFunctions.EqualsIgnoreCase(methodName, "InitializeComponent") && StringFunctions.IndexOfInCode(line, "Sub InitializeComponent()", 0) > -1)
                                            {
                                                insideInitializeComponent = true;
                                                TypeDefinition currentType = TypeMembers.CurrentTypeDefinition;
                                                if (currentType != null)
                                                {
                                                    currentType.HasInitializeComponent = true;
                                                }
                                            }
                                            else if (StringFunctions.EqualsIgnoreCase(methodName, "Page_Init") || StringFunctions.EqualsIgnoreCase(methodName, "OnInit"))
                                            {
                                                // Page_Init or OnInit marks the type only when the
                                                // base type last stored in
                                                // PreprocessDirectiveStack.AccessModifier passes
                                                // CommonConverter.IsExcludedFromConversion.
                                                if (CommonConverter.IsExcludedFromConversion(PreprocessDirectiveStack.AccessModifier))
                                                {
                                                    TypeDefinition currentType = TypeMembers.CurrentTypeDefinition;
                                                    if (currentType != null)
                                                    {
                                                        currentType.HasPageInit = true;
                                                    }
                                                }
                                            }
                                        }
                                        bool isPrivate = StringFunctions.EqualsIgnoreCase(modifiers, Keywords.Private);
                                        // Shared non-constructor members get a NamespaceTree entry
                                        // with their parameter counts, their private flag and
                                        // whether the return text ends with a closing parenthesis.
                                        // As Integer() therefore counts as returning an array.
                                        if (!isConstructor && StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Shared, 0) > -1)
                                        {
                                            bool hasTypeParameters;
                                            string typeParameters;
                                            int requiredParameterCount;
                                            int parameterCount;
                                            List<ConvertedParameter> parameters;
                                            bool hasParamArray;
                                            ParameterListParser.GetParameterList(line, false, out hasTypeParameters, out typeParameters, out requiredParameterCount, out parameterCount, out parameters, out hasParamArray);
                                            bool isFunction = cGeneral2.LineIsPropertyDeclaration(line);
                                            bool isProperty = !isFunction && cGeneral2.LineContainsFunction(line);
                                            bool firstFlag;
                                            bool skipMember;
                                            string returnText = cGeneral2.GetReturnType(line, methodName, out firstFlag, out skipMember);
                                            if (!skipMember)
                                            {
                                                bool returnsArray = !skipMember && Extensions.EndsWith(returnText, ')');
                                                NamespaceTree.AddEntry(methodName, PreprocessDirectiveStack.TypeAndNamespaceNesting, false, isFunction, isProperty, requiredParameterCount, parameterCount, isPrivate, returnsArray);
                                            }
                                        }
                                        // Signatures of non-private members are recorded when
                                        // cGeneral2.LineContainsDefault holds. The return type is the text after
                                        // As up to the keyword _g2258, and it defaults to Object.
                                        if (!isPrivate && cGeneral2.LineContainsDefault(line))
                                        {
                                            string containerName = blockStack.Count > 0 ? blockStack.Peek().Name : "";
                                            RecordMethodSignature(line, methodName, containerName);
                                        }
                                    }
                                    else if (passKind == ReferenceLoadStage.BaseClasses)
                                    {
                                        string methodName = cGeneral2.GetDeclaredName(line);
                                        bool isExcluded = StringFunctions.EqualsIgnoreCase(methodName, Keywords.New);
                                        // In the BaseClasses pass only the names of Shared members
                                        // other than New are noted with DefaultInstanceConverter.
                                        if (!isExcluded && StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Shared, 0) > -1)
                                        {
                                            DefaultInstanceConverter.AddMemberName(methodName);
                                        }
                                    }
                                    else if (passKind == ReferenceLoadStage.Members)
                                    {
                                        string methodName = cGeneral2.GetDeclaredName(line);
                                        string containingTypeName = PreprocessDirectiveStack.GetTypeName();
                                        bool isNamedAsType;
                                        // A constructor is recorded under the containing type's
                                        // name, or under Keywords.This at top level, and flagged
                                        // as named after its type.
                                        if (StringFunctions.EqualsIgnoreCase(methodName, Keywords.New))
                                        {
                                            isNamedAsType = true;
                                            if (containingTypeName.Length == 0)
                                            {
                                                methodName = Keywords.This;
                                            }
                                            else
                                            {
                                                methodName = containingTypeName;
                                            }
                                        }
                                        else
                                        {
                                            isNamedAsType = false;
                                        }
                                        if (methodName.Length > 0)
                                        {
                                            // An extension attribute is only looked for outside
                                            // interfaces and only when this same line carried
                                            // attribute text.
                                            bool hasAttribute = !insideInterface && attributeText.Length > 0 && cGeneral2.IsExtensionAttribute(attributeText, false);
                                            bool inModule = blockStack.Count > 0 ? blockStack.Peek().IsModule : false;
                                            // Interface members are filed under the innermost
                                            // block's name without any ByRef rewriting, and their
                                            // names are also passed to GlobalVars.RecordName.
                                            if (insideInterface)
                                            {
                                                string interfaceName = blockStack.Count > 0 ? blockStack.Peek().Name : "";
                                                GlobalVars.AddField(modifiers, methodName, interfaceName, line, isNamedAsType, false, false, false, false, false);
                                                GlobalVars.RecordName(methodName);
                                            }
                                            else
                                            {
                                                bool hasOtherKeyword;
                                                // A Partial method is recorded as such, unless the
                                                // member itself is named Partial.
                                                if (StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Partial, 0) > -1 && (!StringFunctions.EqualsIgnoreCase(methodName, Keywords.Partial)))
                                                {
                                                    hasOtherKeyword = true;
                                                }
                                                else
                                                {
                                                    hasOtherKeyword = false;
                                                }
                                                // With ConverterOptions.ByRefToByVal set, ByRef
                                                // parameters of methods that are not Partial and
                                                // have no Implements, Overrides or Overridable are
                                                // checked. A ByRef that the body never writes is
                                                // removed from the header text before the field is
                                                // recorded.
                                                if (ConverterOptions.ByRefToByVal && (!hasOtherKeyword) && StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Implements, 0, false, false, false) == -1 && StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Overrides, 0, false, false, false) == -1 && StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Overridable, 0, false, false, false) == -1)
                                                {
                                                    int modifierPos = -1;
                                                    while ((modifierPos = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.ByRef, modifierPos + 1, false, false, false)) > -1)
                                                    {
                                                        string parameterName = IdentifierHelper.GetLeadingIdentifier(line.Substring(modifierPos + Keywords.ByRef.Length));
                                                        if (parameterName.Length > 0)
                                                        {
                                                            int parameterNamePos = Extensions.IndexOfOrdinal(line, parameterName, modifierPos + Keywords.ByRef.Length);
                                                            int afterNamePos = parameterNamePos + parameterName.Length;
                                                            if (StringFunctions.StartsWithWord(line.Substring(afterNamePos).TrimStart(), Keywords.As))
                                                            {
                                                                int asPos = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.As, afterNamePos);
                                                                int typePos = asPos + Keywords.As.Length;
                                                                string parameterType = IdentifierHelper.GetLeadingQualifiedIdentifier(line.Substring(typePos));
                                                                // ByRef parameters whose type is a known structure
                                                                // are left alone. The continue moves on to the next
                                                                // ByRef in the header.
                                                                if (CodeDetailsPass.IsStructure(parameterType))
                                                                {
                                                                    continue;
                                                                }
                                                            }
                                                            // The body is taken to run from the line after the
                                                            // header to the line FindEndMethod returns. When no
                                                            // end is found, the parameter keeps its ByRef.
                                                            int methodEndIndex = CSharpMethods.FindEndMethod(lines, lineIndex);
                                                            if (methodEndIndex > -1)
                                                            {
                                                                bool isAssigned = false;
                                                                for (int bodyIndex = lineIndex + 1; bodyIndex < methodEndIndex; bodyIndex++)
                                                                {
                                                                    string bodyLine = lines[bodyIndex].Trim();
                                                                    // A body line that starts with the parameter name
                                                                    // and is not followed by a dot or an opening
                                                                    // parenthesis counts as an assignment. For n = 5,
                                                                    // the next character is =, so n counts as written.
                                                                    if (StringFunctions.StartsWithWord(bodyLine, parameterName))
                                                                    {
                                                                        char nextChar = StringFunctions.NextNonWhitespaceChar(bodyLine, parameterName.Length);
                                                                        if (nextChar != '.' && nextChar != '(')
                                                                        {
                                                                            isAssigned = true;
                                                                            break;
                                                                        }
                                                                    }
                                                                    // Resizing the parameter with ReDim or ReDim
                                                                    // Preserve also counts as writing it.
                                                                    if (StringFunctions.StartsWithWord(bodyLine, Keywords.ReDim + " " + parameterName) || StringFunctions.StartsWithWord(bodyLine, Keywords.ReDimPreserve + " " + parameterName))
                                                                    {
                                                                        isAssigned = true;
                                                                        break;
                                                                    }
                                                                    int namePos = -1;
                                                                    // Passing the bare name as an argument also counts,
                                                                    // since the callee may take it by reference. In
                                                                    // Foo(n), n has ( before it and ) after it and
                                                                    // counts as written, while in
                                                                    // Console.WriteLine(n.ToString) the dot after n
                                                                    // means the parameter is not treated as written.
                                                                    while ((namePos = StringFunctions.IndexOfUnqualifiedWord(bodyLine, parameterName, namePos + 1, false, false, false)) > -1)
                                                                    {
                                                                        if (BracketHelper.IsInsideBrackets(bodyLine, namePos, BracketType.Round))
                                                                        {
                                                                            char charAfter = StringFunctions.NextNonWhitespaceChar(bodyLine, namePos + parameterName.Length);
                                                                            char charBefore = StringFunctions.PreviousNonWhitespaceChar(bodyLine, namePos - 1);
                                                                            if (charAfter == ',' || charAfter == ')')
                                                                            {
                                                                                if (charBefore == ',' || charBefore == '(')
                                                                                {
                                                                                    isAssigned = true;
                                                                                    break;
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                    if (isAssigned) break;
                                                                }
                                                                if (!isAssigned)
                                                                {
                                                                    // Only the ByRef word in front of this parameter is
                                                                    // removed from the header text, leaving the
                                                                    // parameter name in place.
                                                                    StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.ByRef + " " + parameterName, parameterName, false, false, false);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                GlobalVars.AddField(modifiers, methodName, containingTypeName, line, isNamedAsType, inModule, false, hasOtherKeyword, statementType == DeclarationType.ShorthandProperty, hasAttribute);
                                            }
                                            // Non-private members of a module are listed for
                                            // qualification. Members of a module named Resources
                                            // are also collected in resourceMembers.
                                            if (inModule && !StringFunctions.EqualsIgnoreCase(modifiers, Keywords.Private))
                                            {
                                                if (containingTypeName == "Resources")
                                                {
                                                    AddResourceMember(methodName);
                                                }
                                                bool hasTypeParameters;
                                                string typeParameters;
                                                int requiredParameterCount;
                                                int parameterCount;
                                                List<ConvertedParameter> parameters;
                                                bool hasParamArray;
                                                ParameterListParser.GetParameterList(line, false, out hasTypeParameters, out typeParameters, out requiredParameterCount, out parameterCount, out parameters, out hasParamArray);
                                                bool hasKeyword = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Function, 0) > -1;
                                                bool hasSecondKeyword = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Property, 0) > -1;
                                                moduleMethods.Add(new DeclarationInfo(methodName, containingTypeName, PreprocessDirectiveStack.NamespaceNesting, requiredParameterCount, parameterCount, hasKeyword, hasSecondKeyword));
                                            }
                                            // Handles clauses are recorded for every member in
                                            // this pass, interface members included.
                                            GlobalVars.AddHandlesClauses(line, methodName, containingTypeName);
                                        }
                                    }
                                    PreprocessDirectiveStack.ClearStackGenericTypeParameters();
                                    break;
                                }
                            case DeclarationType.ClassHeader:
                            case DeclarationType.ModuleHeader:
                                {
                                    // A class nested in an interface is skipped as a whole by
                                    // jumping to its End Class, so nothing inside it is recorded
                                    // and no scope is pushed. If no end is found, it is handled
                                    // like any other class.
                                    if (insideInterface && statementType == DeclarationType.ClassHeader)
                                    {
                                        int blockEndIndex = CSharpMethods.FindEndClass(lines, lineIndex);
                                        if (blockEndIndex > -1)
                                        {
                                            lineIndex = blockEndIndex;
                                            continue;
                                        }
                                    }
                                    string className;
                                    if (statementType == DeclarationType.ClassHeader)
                                    {
                                        className = cGeneral2.GetClassHeaderClassName(line);
                                    }
                                    else if (statementType == DeclarationType.ModuleHeader)
                                    {
                                        className = cGeneral2.GetModuleHeaderModuleName(line);
                                    }
                                    else
                                    {
                                        className = "";
                                    }
                                    if (className.Length > 0)
                                    {
                                        List<string> typeParameterNames;
                                        Dictionary<string, List<string>> typeConstraints;
                                        StaticVars.GetVarMethodTypeParameters(line, out typeParameterNames, out typeConstraints);
                                        // Only the types pass records type data. Every pass pushes
                                        // the name on the scope stack so that nesting keys agree
                                        // between passes.
                                        if (passKind == ReferenceLoadStage.TypesIndexersStaticsAndAssemblyBaseClassMembers)
                                        {
                                            InstantCSharp.SystemTypeQualifier.MarkAsUsed(className);
                                            if (PreprocessDirectiveStack.useGenericTypeParametersInConversion)
                                            {
                                                SharedHelpers.AddUsedItem(className);
                                            }
                                            string parentTypeName = PreprocessDirectiveStack.GetTypeName();
                                            if (PreprocessDirectiveStack.TypeNesting.Length > 0)
                                            {
                                                // The nested type is recorded before the push, while
                                                // the current nesting is still the parent's scope.
                                                AddNestedType(className);
                                            }
                                            PreprocessDirectiveStack.Push(className, typeParameterNames, typeConstraints);
                                            // After the push, TypeAndNamespaceNesting is the
                                            // class's own full name, which is used as its table
                                            // key.
                                            string classFullName = PreprocessDirectiveStack.TypeAndNamespaceNesting;
                                            bool isPrivate = StringFunctions.EqualsIgnoreCase(modifiers, Keywords.Private);
                                            NamespaceTree.AddTable(classFullName, isPrivate);
                                            bool isPartial = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Partial, 0) > -1;
                                            bool hasKnownBase = false;
                                            string knownAccess;
                                            string knownBaseType;
                                            // When ProjectConvertor.TryGetXamlClassInfo has an entry for the class, the
                                            // class is forced partial. That entry's access is used
                                            // if the header has none, and its base type is
                                            // recorded.
                                            if (ProjectConvertor.TryGetXamlClassInfo(classFullName, out knownAccess, out knownBaseType))
                                            {
                                                isPartial = true;
                                                if (modifiers.Length == 0 && knownAccess.Length > 0)
                                                {
                                                    modifiers = knownAccess;
                                                }
                                                hasKnownBase = true;
                                            }
                                            // An existing definition, for example from another
                                            // partial part or an earlier pass, is updated rather
                                            // than replaced. Modules are also created as
                                            // ClassType.
                                            TypeDefinition typeInfo = TypeMembers.CurrentTypeDefinition;
                                            if (typeInfo != null)
                                            {
                                                if (isPartial)
                                                {
                                                    typeInfo.IsPartial = true;
                                                }
                                                if (modifiers.Length > 0)
                                                {
                                                    typeInfo.Access = modifiers;
                                                }
                                            }
                                            else
                                            {
                                                typeInfo = new TypeDefinition(className, classFullName, TypeCategory.ClassType, isPartial, modifiers, StaticVars.ParseParameterStr(line));
                                                TypeMembers.AddTypeDefinition(className, typeInfo);
                                            }
                                            if (hasKnownBase && knownBaseType.Length > 0)
                                            {
                                                string knownBaseKey = GlobalMembers.GetLastMemberName(knownBaseType);
                                                typeInfo.BaseClass = new TypeReference(knownBaseKey, knownBaseType, knownBaseType, "");
                                                FrameworkTypeInfo.ProjectTypes._g124(knownBaseType, knownBaseKey, className, 0);
                                            }
                                            // A non-private class directly inside a module is
                                            // listed under the parent type's name taken before the
                                            // push, unless its name equals Keywords.New.
                                            bool inModule = blockStack.Count > 0 ? blockStack.Peek().IsModule : false;
                                            if (inModule && !isPrivate && !StringFunctions.EqualsIgnoreCase(className, Keywords.New))
                                            {
                                                moduleClasses.Add(new DeclarationInfo(className, parentTypeName, PreprocessDirectiveStack.NamespaceNesting));
                                            }
                                            NestedTypeQualifier.AddType(PreprocessDirectiveStack.NamespaceNesting, PreprocessDirectiveStack.TypeNesting, "");
                                        }
                                        else
                                        {
                                            if (passKind == ReferenceLoadStage.Members)
                                            {
                                                DefaultInstanceConverter.AddMemberName(className);
                                            }
                                            PreprocessDirectiveStack.Push(className, typeParameterNames, typeConstraints);
                                        }
                                    }
                                    // The block is pushed even when no name was found, so an End
                                    // Class pops the block stack evenly.
                                    blockStack.Push(new BlockInfo(className, false, statementType == DeclarationType.ModuleHeader, false));
                                    break;
                                }
                            case DeclarationType.StructureHeader:
                                {
                                    // A structure nested in an interface is skipped in the same
                                    // way as a nested class.
                                    if (insideInterface)
                                    {
                                        int blockEndIndex = CSharpMethods.FindEndStructure(lines, lineIndex);
                                        if (blockEndIndex > -1)
                                        {
                                            lineIndex = blockEndIndex;
                                            continue;
                                        }
                                    }
                                    string structureName = cGeneral2.GetStructureHeaderStructureName(line);
                                    if (structureName.Length > 0)
                                    {
                                        List<string> typeParameterNames;
                                        Dictionary<string, List<string>> typeConstraints;
                                        StaticVars.GetVarMethodTypeParameters(line, out typeParameterNames, out typeConstraints);
                                        if (passKind == ReferenceLoadStage.TypesIndexersStaticsAndAssemblyBaseClassMembers)
                                        {
                                            InstantCSharp.SystemTypeQualifier.MarkAsUsed(structureName);
                                            if (PreprocessDirectiveStack.useGenericTypeParametersInConversion)
                                            {
                                                SharedHelpers.AddUsedItem(structureName);
                                            }
                                            string parentTypeName = PreprocessDirectiveStack.GetTypeName();
                                            bool isPrivate = StringFunctions.EqualsIgnoreCase(modifiers, Keywords.Private);
                                            // Structures follow the class steps: record the nested
                                            // type with the parent scope, push, create or update
                                            // the definition (here of kind StructType), and add to
                                            // the module list when non-private inside a module.
                                            if (PreprocessDirectiveStack.TypeNesting.Length > 0)
                                            {
                                                AddNestedType(structureName);
                                            }
                                            PreprocessDirectiveStack.Push(structureName, typeParameterNames, typeConstraints);
                                            string structureFullName = PreprocessDirectiveStack.TypeAndNamespaceNesting;
                                            NamespaceTree.AddTable(structureFullName, isPrivate);
                                            bool isPartial = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Partial, 0) > -1;
                                            TypeDefinition typeInfo = TypeMembers.CurrentTypeDefinition;
                                            if (typeInfo != null)
                                            {
                                                if (isPartial)
                                                {
                                                    typeInfo.IsPartial = true;
                                                }
                                                if (modifiers.Length > 0)
                                                {
                                                    typeInfo.Access = modifiers;
                                                }
                                            }
                                            else
                                            {
                                                typeInfo = new TypeDefinition(structureName, structureFullName, TypeCategory.StructType, isPartial, modifiers, StaticVars.ParseParameterStr(line));
                                                TypeMembers.AddTypeDefinition(structureName, typeInfo);
                                            }
                                            bool inModule = blockStack.Count > 0 ? blockStack.Peek().IsModule : false;
                                            if (inModule && !isPrivate && !StringFunctions.EqualsIgnoreCase(structureName, Keywords.New))
                                            {
                                                moduleStructures.Add(new DeclarationInfo(structureName, parentTypeName, PreprocessDirectiveStack.NamespaceNesting));
                                            }
                                            NestedTypeQualifier.AddType(PreprocessDirectiveStack.NamespaceNesting, PreprocessDirectiveStack.TypeNesting, "");
                                        }
                                        else
                                        {
                                            if (passKind == ReferenceLoadStage.Members)
                                            {
                                                DefaultInstanceConverter.AddMemberName(structureName);
                                            }
                                            PreprocessDirectiveStack.Push(structureName, typeParameterNames, typeConstraints);
                                        }
                                        // Unlike classes, a structure block is pushed only when a
                                        // name was found.
                                        blockStack.Push(new BlockInfo(structureName, true, false, false));
                                    }
                                    break;
                                }
                            case DeclarationType.InterfaceHeader:
                                {
                                    if (insideInterface)
                                    {
                                        int blockEndIndex = CSharpMethods.FindEndInterface(lines, lineIndex);
                                        if (blockEndIndex > -1)
                                        {
                                            lineIndex = blockEndIndex;
                                            continue;
                                        }
                                    }
                                    string interfaceName = cGeneral2.GetInterfaceHeaderInterfaceName(line);
                                    if (interfaceName.Length > 0)
                                    {
                                        List<string> typeParameterNames;
                                        Dictionary<string, List<string>> typeConstraints;
                                        StaticVars.GetVarMethodTypeParameters(line, out typeParameterNames, out typeConstraints);
                                        if (passKind == ReferenceLoadStage.TypesIndexersStaticsAndAssemblyBaseClassMembers)
                                        {
                                            InstantCSharp.SystemTypeQualifier.MarkAsUsed(interfaceName);
                                            if (PreprocessDirectiveStack.useGenericTypeParametersInConversion)
                                            {
                                                SharedHelpers.AddUsedItem(interfaceName);
                                            }
                                            string scope = PreprocessDirectiveStack.TypeAndNamespaceNesting;
                                            string interfaceFullName = (scope.Length > 0 ? scope + "." : "") + interfaceName;
                                            int typeParameterCount;
                                            if (typeParameterNames != null)
                                            {
                                                typeParameterCount = typeParameterNames.Count;
                                            }
                                            else
                                            {
                                                typeParameterCount = 0;
                                            }
                                            bool isPartial = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Partial, 0) > -1;
                                            // Interfaces are looked up by full name and type
                                            // parameter count before being pushed, since
                                            // CurrentTypeDefinition does not yet point at them.
                                            TypeDefinition typeInfo = TypeMembers.FindExactTypeDefinition(interfaceFullName, typeParameterCount);
                                            if (typeInfo != null)
                                            {
                                                if (isPartial)
                                                {
                                                    typeInfo.IsPartial = true;
                                                }
                                                if (modifiers.Length > 0)
                                                {
                                                    typeInfo.Access = modifiers;
                                                }
                                            }
                                            else
                                            {
                                                typeInfo = new TypeDefinition(interfaceName, interfaceFullName, TypeCategory.InterfaceType, isPartial, modifiers, StaticVars.ParseParameterStr(line));
                                                TypeMembers.AddTypeDefinition(interfaceName, typeInfo);
                                            }
                                            if (PreprocessDirectiveStack.TypeNesting.Length > 0)
                                            {
                                                AddNestedType(interfaceName);
                                            }
                                            // Because the push happens after this, the interface's
                                            // own name is appended to TypeNesting by hand when
                                            // registering it with NestedTypeQualifier.
                                            if (PreprocessDirectiveStack.TypeNesting.Length > 0)
                                            {
                                                NestedTypeQualifier.AddType(PreprocessDirectiveStack.NamespaceNesting, PreprocessDirectiveStack.TypeNesting + "." + interfaceName, "");
                                            }
                                            else
                                            {
                                                NestedTypeQualifier.AddType(PreprocessDirectiveStack.NamespaceNesting, interfaceName, "");
                                            }
                                        }
                                        else if (passKind == ReferenceLoadStage.Members)
                                        {
                                            DefaultInstanceConverter.AddMemberName(interfaceName);
                                        }
                                        // The scope is pushed in every pass when a name exists,
                                        // while the interface block is pushed even when no name
                                        // was found.
                                        PreprocessDirectiveStack.Push(interfaceName, typeParameterNames, typeConstraints);
                                    }
                                    blockStack.Push(new BlockInfo(interfaceName, false, false, true));
                                    break;
                                }
                            case DeclarationType.EnumHeader:
                                {
                                    // An enum nested in an interface is skipped up to its End
                                    // Enum.
                                    if (insideInterface)
                                    {
                                        int blockEndIndex = CSharpMethods.FindEndEnum(lines, lineIndex);
                                        if (blockEndIndex > -1)
                                        {
                                            lineIndex = blockEndIndex;
                                            continue;
                                        }
                                    }
                                    // Enum mode starts even when no name is found, so the member
                                    // lines are still consumed. The NamespaceTree table is added
                                    // before the name check.
                                    insideEnum = true;
                                    enumName = cGeneral2.GetEnumHeaderEnumName(line);
                                    if (passKind == ReferenceLoadStage.TypesIndexersStaticsAndAssemblyBaseClassMembers)
                                    {
                                        string qualifiedEnumName;
                                        if (PreprocessDirectiveStack.TypeAndNamespaceNesting.Length > 0)
                                        {
                                            qualifiedEnumName = PreprocessDirectiveStack.TypeAndNamespaceNesting + "." + enumName;
                                        }
                                        else
                                        {
                                            qualifiedEnumName = enumName;
                                        }
                                        NamespaceTree.AddTable(qualifiedEnumName, StringFunctions.EqualsIgnoreCase(modifiers, Keywords.Private));
                                    }
                                    if (enumName.Length > 0)
                                    {
                                        if (passKind == ReferenceLoadStage.TypesIndexersStaticsAndAssemblyBaseClassMembers)
                                        {
                                            InstantCSharp.SystemTypeQualifier.MarkAsUsed(enumName);
                                            if (PreprocessDirectiveStack.useGenericTypeParametersInConversion)
                                            {
                                                SharedHelpers.AddUsedItem(enumName);
                                            }
                                            // Private enums are filed by scope. Others get a
                                            // scope-qualified name and, when directly inside a
                                            // module, a module list entry.
                                            if (StringFunctions.EqualsIgnoreCase(modifiers, Keywords.Private))
                                            {
                                                AddPrivateEnum(enumName);
                                            }
                                            else
                                            {
                                                AddEnumFullName(enumName);
                                                bool inModule = blockStack.Count > 0 ? blockStack.Peek().IsModule : false;
                                                if (inModule)
                                                {
                                                    moduleEnums.Add(new DeclarationInfo(enumName, PreprocessDirectiveStack.GetTypeName(), PreprocessDirectiveStack.NamespaceNesting));
                                                }
                                            }
                                            string scope = PreprocessDirectiveStack.TypeAndNamespaceNesting;
                                            string enumFullName;
                                            if (scope.Length > 0)
                                            {
                                                enumFullName = scope + "." + enumName;
                                            }
                                            else
                                            {
                                                enumFullName = enumName;
                                            }
                                            // Enums are registered as types and nested types under
                                            // the enclosing scope, because an enum is never pushed
                                            // on the scope stack.
                                            TypeDefinition typeInfo = new TypeDefinition(enumName, enumFullName, TypeCategory.EnumType, false, modifiers, null);
                                            TypeMembers.AddTypeDefinition(enumName, typeInfo);
                                            if (PreprocessDirectiveStack.TypeNesting.Length > 0)
                                            {
                                                AddNestedType(enumName);
                                            }
                                            if (PreprocessDirectiveStack.TypeNesting.Length > 0)
                                            {
                                                NestedTypeQualifier.AddType(PreprocessDirectiveStack.NamespaceNesting, PreprocessDirectiveStack.TypeNesting + "." + enumName, "");
                                            }
                                            else
                                            {
                                                NestedTypeQualifier.AddType(PreprocessDirectiveStack.NamespaceNesting, enumName, "");
                                            }
                                        }
                                        else if (passKind == ReferenceLoadStage.Members)
                                        {
                                            DefaultInstanceConverter.AddMemberName(enumName);
                                        }
                                    }
                                    break;
                                }
                            case DeclarationType.CustomEvent:
                            case DeclarationType.EventDeclaration:
                                {
                                    // Events are recorded only in the Members pass.
                                    // ParseEventDeclaration yields the event name, an implicit
                                    // delegate name for inline parameter lists, a declared As type
                                    // and the parameter text.
                                    if (passKind == ReferenceLoadStage.Members)
                                    {
                                        string eventName;
                                        string implicitDelegateName;
                                        string declaredDelegateType;
                                        string eventParameters;
                                        cGeneral2.ParseEventDeclaration(line, out eventName, out implicitDelegateName, out declaredDelegateType, out eventParameters);
                                        DefaultInstanceConverter.AddMemberName(eventName);
                                        string blockName = blockStack.Count > 0 ? blockStack.Peek().Name : "";
                                        string eventOwner;
                                        // The owner is the innermost block's name, or the current
                                        // type name when no block is open.
                                        if (blockName.Length > 0)
                                        {
                                            eventOwner = blockName;
                                        }
                                        else
                                        {
                                            eventOwner = PreprocessDirectiveStack.GetTypeName();
                                        }
                                        string delegateName;
                                        if (declaredDelegateType.Length > 0)
                                        {
                                            // A declared type that exactly equals a known delegate
                                            // key is replaced by the full name of the first
                                            // delegate in that bucket that matches it loosely.
                                            // Only the first equal key is examined.
                                            StatementConverter.ConvertTypeNames(ref declaredDelegateType);
                                            // A declared delegate type that exactly matches a
                                            // known name key is replaced by the full name of the
                                            // first entry that TypeInference.TypeNamesMatch accepts. This lets
                                            // the event refer to the delegate by its qualified
                                            // name.
                                            foreach (string delegateKey in delegatesByName.Keys)
                                            {
                                                if (delegateKey == declaredDelegateType)
                                                {
                                                    foreach (EnumTypeInfo delegateInfo in delegatesByName[delegateKey])
                                                    {
                                                        if (TypeInference.TypeNamesMatch(declaredDelegateType, delegateInfo._g803))
                                                        {
                                                            declaredDelegateType = delegateInfo._g803;
                                                            break;
                                                        }
                                                    }
                                                    break;
                                                }
                                            }
                                            delegateName = declaredDelegateType;
                                        }
                                        else
                                        {
                                            delegateName = implicitDelegateName;
                                        }
                                        bool isPrivate = StringFunctions.EqualsIgnoreCase(modifiers, Keywords.Private);
                                        // Protected is detected by an exact, case-sensitive match
                                        // of the whole modifier text.
                                        bool isProtected = !isPrivate && modifiers == "Protected";
                                        AddScopedEvent(eventName, eventOwner, PreprocessDirectiveStack.TypeAndNamespaceNesting, delegateName, eventParameters, statementType == DeclarationType.CustomEvent, isPrivate, isProtected);
                                        // An implicit delegate is registered with no type
                                        // parameters. It goes into the current scope's private
                                        // list when an owner exists, and into the global tables as
                                        // well when the event is not private.
                                        if (implicitDelegateName.Length > 0)
                                        {
                                            bool hasTypeParameters;
                                            string typeParameters;
                                            int requiredParameterCount;
                                            int parameterCount;
                                            List<ConvertedParameter> parameters;
                                            bool hasParamArray;
                                            ParameterListParser.GetParameterList(line, false, out hasTypeParameters, out typeParameters, out requiredParameterCount, out parameterCount, out parameters, out hasParamArray);
                                            EnumTypeInfo eventDelegate = new EnumTypeInfo(delegateName, 0, false, typeParameters, requiredParameterCount, parameterCount, parameters);
                                            if (eventOwner.Length > 0)
                                            {
                                                string scope = PreprocessDirectiveStack.TypeAndNamespaceNesting;
                                                if (!privateDelegatesByScope.ContainsKey(scope))
                                                {
                                                    privateDelegatesByScope.Add(scope, new List<EnumTypeInfo>());
                                                }
                                                privateDelegatesByScope[scope].Add(eventDelegate);
                                            }
                                            if ((!StringFunctions.EqualsIgnoreCase(modifiers, Keywords.Private)) && implicitDelegateName.Length > 0)
                                            {
                                                string scope = PreprocessDirectiveStack.TypeAndNamespaceNesting;
                                                if (scope.Length > 0 && (!delegateScopes.Contains(scope)))
                                                {
                                                    delegateScopes.Add(scope);
                                                }
                                                if (!delegatesByName.ContainsKey(delegateName))
                                                {
                                                    delegatesByName.Add(delegateName, new List<EnumTypeInfo>());
                                                }
                                                delegatesByName[delegateName].Add(eventDelegate);
                                            }
                                        }
                                        // Only non-private events are added to nonPrivateEvents.
                                        // All events are added to GlobalVars as members, with
                                        // flags for Shared and Protected.
                                        if (!StringFunctions.EqualsIgnoreCase(modifiers, Keywords.Private))
                                        {
                                            AddEvent(eventName, eventOwner, PreprocessDirectiveStack.TypeAndNamespaceNesting, delegateName, eventParameters, statementType == DeclarationType.CustomEvent, isProtected);
                                        }
                                        GlobalVars.AddMember(eventName, eventOwner, true, CommonConverter.GetResultTypeName(modifiers, false), delegateName, "", "", false, (StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Shared, 0) > -1), false, false, modifiers == "Protected", false, true, false, false, false);
                                    }
                                    break;
                                }
                            case DeclarationType.FieldDeclaration:
                                {
                                    // In the types pass, only Shared fields are recorded. A field
                                    // is hidden when it is Private, or declared with Dim outside a
                                    // structure.
                                    if (passKind == ReferenceLoadStage.TypesIndexersStaticsAndAssemblyBaseClassMembers)
                                    {
                                        if (StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Shared, 0) > -1)
                                        {
                                            bool inStructure = blockStack.Count > 0 ? blockStack.Peek().IsStructure : false;
                                            bool isHidden = StringFunctions.EqualsIgnoreCase(modifiers, Keywords.Private) || (!inStructure && StringFunctions.EqualsIgnoreCase(modifiers, Keywords.Dim));
                                            string remaining = line;
                                            // A line can declare several variables. Each round
                                            // splits off one declarator and leaves the rest for
                                            // the next round, so Private Shared a, b As Integer
                                            // records a and b. The loop always runs at least once.
                                            do
                                            {
                                                string rest;
                                                _g1497._g1501(modifiers, ref remaining, out rest);
                                                string fieldName = cGeneral2.GetFieldOrVariableNameOnly(remaining);
                                                bool isArray = cGeneral2.LineDeclaresArrayOrCollection(remaining);
                                                NamespaceTree.AddEntry(fieldName, PreprocessDirectiveStack.TypeAndNamespaceNesting, true, false, false, 0, 0, isHidden, isArray);
                                                remaining = rest;
                                            } while (remaining.Length > 0);
                                        }
                                    }
                                    else if (passKind == ReferenceLoadStage.BaseClasses)
                                    {
                                        // In the BaseClasses pass, the names of Shared or Const
                                        // fields are noted with DefaultInstanceConverter.
                                        if (StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Shared, 0) > -1 || StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Const, 0) > -1)
                                        {
                                            string remaining = line;
                                            do
                                            {
                                                string rest;
                                                _g1497._g1501(modifiers, ref remaining, out rest);
                                                string fieldName = cGeneral2.GetFieldOrVariableNameOnly(remaining);
                                                DefaultInstanceConverter.AddMemberName(fieldName);
                                                remaining = rest;
                                            } while (remaining.Length > 0);
                                        }
                                    }
                                    else if (passKind == ReferenceLoadStage.Fields)
                                    {
                                        bool inStructure = blockStack.Count > 0 ? blockStack.Peek().IsStructure : false;
                                        bool isHidden = StringFunctions.EqualsIgnoreCase(modifiers, Keywords.Private) || (!inStructure && StringFunctions.EqualsIgnoreCase(modifiers, Keywords.Dim));
                                        string remaining = line;
                                        // In the Fields pass each declarator goes through
                                        // StatementConverter.ConvertDeclaration. Non-hidden fields
                                        // directly inside a module are listed for qualification,
                                        // and those in a Resources module are also collected as
                                        // resource members.
                                        do
                                        {
                                            string rest;
                                            _g1497._g1501(modifiers, ref remaining, out rest);
                                            string containingTypeName = PreprocessDirectiveStack.GetTypeName();
                                            bool inModule = blockStack.Count > 0 ? blockStack.Peek().IsModule : false;
                                            string fieldName;
                                            string fieldText;
                                            bool fieldFlag;
                                            StatementConverter.ConvertDeclaration(modifiers, ref remaining, true, inStructure, inModule, out fieldName, containingTypeName, false, true, isWebPage, out fieldText, out fieldFlag, lines, lineIndex, null, directives, false, "");
                                            if (inModule && !isHidden && fieldName.Length > 0)
                                            {
                                                if (containingTypeName == "Resources")
                                                {
                                                    AddResourceMember(fieldName);
                                                }
                                                moduleFields.Add(new DeclarationInfo(fieldName, containingTypeName, PreprocessDirectiveStack.NamespaceNesting));
                                            }
                                            remaining = rest;
                                        } while (remaining.Length > 0);
                                    }
                                    bool initializerOpened;
                                    // In every pass, a field line that opens a frame, such as a
                                    // multi-line initializer, switches to method mode with the
                                    // initializer flag set, so the following lines are skipped
                                    // until the frames close.
                                    CSharpMethods.TrackMethodFrames(line, ref openBlocks, out initializerOpened);
                                    if (initializerOpened)
                                    {
                                        insideMethod = true;
                                        insideFieldInitializer = true;
                                    }
                                    break;
                                }
                            case DeclarationType.ImportsStatement:
                                {
                                    bool importFlag;
                                    string importedName;
                                    string importAlias;
                                    // Imports statements add their aliases to the dictionary used
                                    // for all later lines of this file.
                                    StatementConverter.ConvertImports(ref line, out importFlag, out importedName, aliases, out importAlias);
                                    break;
                                }
                            case DeclarationType.NamespaceStatement:
                                {
                                    string namespaceName = cGeneral2.GetNamespaceName(line);
                                    // A "Global." prefix clears the namespace taken from
                                    // ProjectConvertor.RootNamespace before the rest is applied. A bare "Global"
                                    // only clears it.
                                    if (Extensions.StartsWithOrdinal(namespaceName, "Global.") || namespaceName == "Global")
                                    {
                                        if (ProjectConvertor.RootNamespace.Length > 0)
                                        {
                                            PreprocessDirectiveStack.PopNamespace();
                                        }
                                        if (Extensions.StartsWithOrdinal(namespaceName, "Global."))
                                        {
                                            namespaceName = namespaceName.Substring("Global.".Length);
                                        }
                                        else if (namespaceName == "Global")
                                        {
                                            break;
                                        }
                                    }
                                    PreprocessDirectiveStack.PushNamespace(namespaceName);
                                    break;
                                }
                            default:
                                {
                                    // Any other unrecognised line outside a method switches to
                                    // method mode. Lines that start a string, or continue one with
                                    // + or &, are left out of this.
                                    if ((!Extensions.StartsWith(trimmedLine, '\"')) && (!Extensions.StartsWithOrdinal(trimmedLine, "+ \"")) && (!Extensions.StartsWithOrdinal(trimmedLine, "& \"")))
                                    {
                                        insideMethod = true;
                                    }
                                    break;
                                }
                        }
                    }
                }
                catch
                {
                }
            }
        }
        finally
        {
            // Runs even on cancellation or an exception. It restores the output language flag and
            // message filtering, and logs the elapsed milliseconds under the file name, or under
            // snippet when there is none.
            StatusList.FilterMessagesFlag = false;
            PreprocessDirectiveStack.isCSharpOutputLanguage = false;
            ConversionLog.RecordStep((fileName.Length > 0 ? fileName : "snippet"), Environment.TickCount - startTick, "ACD");
        }
    }
    /// <summary>
    /// An exact key returns the stored base. A loose match through TypeInference.TypeNamesMatch returns the
    /// base stored for the matching key. Returns "" when nothing matches.
    /// </summary>
    internal static string GetInterfaceBase(string interfaceName)
    {
        // Keys are the scopes of interfaces, so an exact match needs the interface's full scope
        // name. When several keys match loosely, the first one enumerated wins.
        if (interfaceBaseTypes.ContainsKey(interfaceName))
        {
            return interfaceBaseTypes[interfaceName];
        }
        foreach (string key in interfaceBaseTypes.Keys)
        {
            if (TypeInference.TypeNamesMatch(interfaceName, key))
            {
                return interfaceBaseTypes[key];
            }
        }
        return "";
    }
    /// <summary>
    /// Does nothing while no module methods or fields are recorded. The first and second flags are
    /// passed to QualifyTypeNamesInLine in swapped positions, second first.
    /// </summary>
    internal static void AdjustModuleMemberReferences(ref string line, string ownerName, bool firstFlag, bool secondFlag, bool thirdFlag)
    {
        if (moduleMethods.Count > 0 || moduleFields.Count > 0)
        {
            VBConverter.TypeNameQualifier.QualifyTypeNamesInLine(moduleMethods, moduleFields, ref line, ownerName, secondFlag, firstFlag, thirdFlag);
        }
    }
    /// <summary>
    /// Called on every declaration line before it is classified. The module type lists grow during
    /// the types pass, so lines earlier in that pass are only qualified against types recorded
    /// before them.
    /// </summary>
    internal static void AdjustModuleTypeReferences(ref string line, string ownerName, bool hasModifiers, bool insideMethod)
    {
        if (moduleClasses.Count > 0 || moduleStructures.Count > 0 || moduleEnums.Count > 0 || moduleDelegates.Count > 0)
        {
            VBConverter.TypeNameQualifier.QualifyTypeNames(moduleClasses, moduleStructures, moduleEnums, moduleDelegates, ref line, ownerName, hasModifiers, insideMethod);
        }
    }
}
