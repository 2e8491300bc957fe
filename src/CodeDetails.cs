/*
 * Scans source lines once per pass to collect facts about declared types, members, delegates,
 * events and enums, and answers later lookups from those facts. AcquireCodeDetails is the only
 * method that fills this class's static tables; the pass value decides which facts a scan records
 * and which other components it reports to. Most lookups read tables keyed by the string
 * _g642._g682, so their answers depend on that value naming the class being examined when they are
 * called. Everything here is static: tables keep growing across calls until Clear empties them.
 */
using System.Collections.Generic;
using Copyright_LorriVik_g2002;
using Copyright_LorriVik_g1926;

/// <summary>
/// Holds no instance state. Every table is static and shared by all callers, so two scans running
/// at the same time would mix their results.
/// </summary>
internal static class CodeDetails
{
    private static bool _globalHasParameterlessConstructor;
    private static bool _globalHasSharedConstructor;
    /// <summary>
    /// Counts non-shared constructors at file level. A line containing "Sub New()" also raises the
    /// parameterless flag above, so one such line adds 1 here and sets that flag.
    /// </summary>
    private static int _globalConstructorCount;

    internal static void Clear()
    {
        _globalHasSharedConstructor = false;
        _globalHasParameterlessConstructor = false;
        _globalConstructorCount = 0;
        // Each table is cleared in place rather than replaced. Anyone holding the sets returned by
        // AccessibleEnums, PrivateEnumsByClass or ResourceMembers sees them empty after this.
        _nestedTypesByClass.Clear();
        _interfaceBases.Clear();
        _accessibleDelegates.Clear();
        _classesWithAccessibleDelegates.Clear();
        _delegatesByClass.Clear();
        _resourceMembers.Clear();
        _accessibleEvents.Clear();
        _eventsByClass.Clear();
        _accessibleEnums.Clear();
        _privateEnumsByClass.Clear();
    }

    /// <summary>
    /// Three tests run in order, and the first one that succeeds returns true. First, className is
    /// the current class and has an entry in _delegatesByClass, which holds private delegates and
    /// implicit event delegates. Second, className was recorded as declaring a non-private
    /// delegate. Third, _g903._g953 matches className against any recorded class. A private
    /// delegate of a class other than the current one is never seen here.
    /// </summary>
    internal static bool DeclaresDelegates(string className)
    {
        // The Count check avoids reading _g642._g682 and probing the dictionary when no class has
        // per-class delegates yet.
        if (_delegatesByClass.Count > 0)
        {
            string currentClass = _g642._g682;
            if (currentClass == className && _delegatesByClass.ContainsKey(currentClass))
            {
                return true;
            }
        }

        // This is an exact-key test on the set. Only non-empty class names are ever added, so an
        // empty className can pass only through the loop below.
        if (_classesWithAccessibleDelegates.Contains(className))
        {
            return true;
        }

        // This is a linear fallback for names that _g903._g953 relates to a recorded class even
        // though the strings are not equal. Its cost grows with the number of classes that declare
        // non-private delegates.
        foreach (string containingClass in _classesWithAccessibleDelegates)
        {
            if (_g903._g953(className, containingClass))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Searches two places in order and returns the first hit. The first is the current class's
    /// per-class list, which holds private and implicit event delegates. The second is the list in
    /// _accessibleDelegates under the key computed from delegateName. In both, _g903._g951 chooses
    /// among the candidates using the full name and typeParameterCount. Returns null when neither
    /// place yields a record.
    /// </summary>
    private static Copyright_LorriVik_g2315 FindDelegate(string delegateName, int typeParameterCount)
    {
        // The accessible table is keyed by the name a delegate was declared with, or by an
        // implicit event type name. The key used here is the result of _g844._g863 on
        // delegateName, while the full delegateName still goes to _g903._g951.
        string simpleName = _g844._g863(delegateName);

        if (_delegatesByClass.Count > 0)
        {
            string currentClass = _g642._g682;
            // A current class with no per-class delegates skips straight to the accessible table.
            if (_delegatesByClass.ContainsKey(currentClass))
            {
                Copyright_LorriVik_g2315 found = _g903._g951<Copyright_LorriVik_g2315>(delegateName, typeParameterCount, _delegatesByClass[currentClass]);
                if (found != null)
                {
                    return found;
                }
            }
        }

        // A null from the per-class step falls through to here, so a private delegate with a
        // matching name but the wrong type-parameter count does not hide a non-private one.
        if (_accessibleDelegates.ContainsKey(simpleName))
        {
            Copyright_LorriVik_g2315 found = _g903._g951<Copyright_LorriVik_g2315>(delegateName, typeParameterCount, _accessibleDelegates[simpleName]);
            if (found != null)
            {
                return found;
            }
        }

        // Null is the only signal of "not found". IsDelegate and GetDelegate both build on that.
        return null;
    }

    /// <summary>
    /// Overload for callers that need only the yes/no answer. It runs the same search as the
    /// three-argument form.
    /// </summary>
    internal static bool IsDelegate(string delegateName, int typeParameterCount)
    {
        string fullName;
        return IsDelegate(delegateName, typeParameterCount, out fullName);
    }

    /// <summary>
    /// On success fullName is the record's _g709 value. On failure it is an empty string rather
    /// than null, so callers can read its Length without a null check.
    /// </summary>
    internal static bool IsDelegate(string delegateName, int typeParameterCount, out string fullName)
    {
        Copyright_LorriVik_g2315 found = FindDelegate(delegateName, typeParameterCount);
        if (found != null)
        {
            fullName = found._g709;
            return true;
        }

        fullName = "";
        return false;
    }

    /// <summary>
    /// Runs the same two-step search as IsDelegate but returns the stored record itself, or null.
    /// Callers can then read the parameter data that was stored when the delegate was declared.
    /// </summary>
    internal static Copyright_LorriVik_g2315 GetDelegate(string delegateName, int typeParameterCount)
    {
        return FindDelegate(delegateName, typeParameterCount);
    }

    /// <summary>
    /// Removes the keyword text _g2057._g2158 plus a space from the trimmed line and splits off a
    /// generic argument list beginning at "(Of ". For remainder "Base(Of T)", typeArguments becomes
    /// "(Of T)" and "Base" is returned. Without "(Of " the whole trimmed remainder is returned and
    /// typeArguments is empty.
    /// </summary>
    internal static string GetInheritedTypeName(string line, out string typeArguments)
    {
        string baseName = _g1238._g1271(line.Trim(), _g2057._g2158 + " ", "", false, false, false).Trim();
        // The match starts from index 0 of the already stripped text. Only the first "(Of "
        // counts, so nested argument lists stay inside typeArguments.
        int typeArgumentsIndex = _g1238._g1274(baseName, "(Of ", 0, false, true);
        if (typeArgumentsIndex > -1)
        {
            // typeArguments keeps the "(Of" prefix and the closing parenthesis. Callers pass it
            // whole to _g404._g414 to get a count, or store it next to the base name.
            typeArguments = baseName.Substring(typeArgumentsIndex);
            return baseName.Substring(0, typeArgumentsIndex).TrimEnd();
        }

        // Set to empty rather than null so callers can test its Length directly, as the
        // BaseClasses pass does.
        typeArguments = "";
        return baseName;
    }

    private static void AddFunctionSignature(string line, string functionName, string containerName)
    {
        int openParenthesis = _g1228._g1236(line, '(');
        // _g123._g128 finds the round bracket matching the first '('. Starting the "As" search
        // after it means an "As" inside the parameter list is never taken as the return type.
        int closeParenthesis = _g123._g128(line, openParenthesis, _g122.Round);

        bool hasParameters;
        string parameterText;
        int requiredCount, parameterCount;
        List<Copyright_LorriVik_g1420> parameters;
        bool hasParamArray;
        _g1434._g1437(line, true, "", out hasParameters, out parameterText, out requiredCount, out parameterCount, out parameters, out hasParamArray);

        string returnType;
        // For "Function F(x As Integer)" the matching parenthesis is the last character, so the
        // return type is "Object".
        if (closeParenthesis == line.Length - 1)
        {
            returnType = "Object";
        }
        else
        {
            int asIndex = _g1238.Copyright_LorriVik_g1275(line, "As", closeParenthesis + 1);

            if (asIndex > -1)
            {
                // The "As" is cut by its length and the rest trimmed, so the spacing around the
                // type does not reach the stored return type.
                string afterAs = line.Substring(asIndex + "As".Length).Trim();

                int implementsIndex = _g1238.Copyright_LorriVik_g1275(afterAs, _g2057.Copyright_LorriVik_g2155, 0);
                if (implementsIndex > -1)
                {
                    returnType = afterAs.Substring(0, implementsIndex).Trim();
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

        // The call is the same for defaulted and parsed return types; only returnType differs
        // between the three branches above.
        _g288.Copyright_LorriVik_g290(requiredCount, parameterCount, functionName, returnType, hasParamArray);
    }

    /// <summary>
    /// Appends to the shared list of non-private events from every class. The private argument is
    /// always false here because only non-private declarations reach this method. Nothing is
    /// deduplicated: a repeated name adds a second record, and FindEvent returns whichever comes
    /// first.
    /// </summary>
    internal static void AddAccessibleEvent(string eventName, string containerName, string className, string eventType, string typeArguments, bool isCustom, bool isProtected)
    {
        _accessibleEvents.Add(new Copyright_LorriVik_g1440(eventName, containerName, className, eventType, typeArguments, isCustom, false, isProtected));
    }

    /// <summary>
    /// Stores the event under the current class key and creates the list on first use. The
    /// className argument is stored inside the record, but the dictionary key is always
    /// _g642._g682, so lookups by class go through the current class.
    /// </summary>
    internal static void AddClassEvent(string eventName, string containerName, string className, string eventType, string typeArguments, bool isCustom, bool isPrivate, bool isProtected)
    {
        string currentClass = _g642._g682;

        // Without this check Add would throw on the second event of the same class, because
        // Dictionary.Add rejects an existing key.
        if (!_eventsByClass.ContainsKey(currentClass))
        {
            _eventsByClass.Add(currentClass, new List<Copyright_LorriVik_g1440>());
        }

        _eventsByClass[currentClass].Add(
                new Copyright_LorriVik_g1440(eventName, containerName, className, eventType, typeArguments, isCustom, isPrivate, isProtected));
    }

    /// <summary>
    /// Records a non-private enum under a dotted name built from the current class. Class "Outer"
    /// with enum "Color" gives "Outer.Color"; at file level, where the class string is empty, it is
    /// just "Color". The set keeps one copy, so a repeated declaration has no further effect.
    /// </summary>
    private static void AddEnum(string enumName)
    {
        string currentClass = _g642._g682;

        string fullName;
        if (currentClass.Length > 0)
        {
            fullName = currentClass + "." + enumName;
        }
        else
        {
            fullName = enumName;
        }

        if (_accessibleEnums.Contains(fullName) == false)
        {
            _accessibleEnums.Add(fullName);
        }
    }

    /// <summary>
    /// Keeps private enums per class by simple name, separate from the shared dotted-name set. A
    /// name repeated within one class is appended again, so its list may hold duplicates.
    /// </summary>
    private static void AddPrivateEnum(string enumName)
    {
        string currentClass = _g642._g682;

        // Creates the list on first use. Dictionary.Add would throw for an existing key.
        if (_privateEnumsByClass.ContainsKey(currentClass) == false)
        {
            _privateEnumsByClass.Add(currentClass, new List<string>());
        }

        _privateEnumsByClass[currentClass].Add(enumName);
    }

    /// <summary>
    /// Splits eventName at the dot found by _g1228._g1237 into a qualifier and a member name. The
    /// current class's own events are searched only when there is no qualifier or the qualifier
    /// equals _g2057._g2223. If that search finds nothing, or was not run, the shared accessible
    /// list decides. The result is the _g1444 value of the first matching record, and false when no
    /// record matches.
    /// </summary>
    internal static bool IsCustomEvent(string eventName)
    {
        string qualifier, memberName;

        // For "A.Changed" the qualifier is "A" and the member is "Changed". With no dot, the
        // qualifier is empty and the whole text is the member name.
        int dotIndex = _g1228._g1237(eventName, '.');
        if (dotIndex > -1)
        {
            qualifier = eventName.Substring(0, dotIndex);
            memberName = eventName.Substring(dotIndex + 1);
        }
        else
        {
            qualifier = "";
            memberName = eventName;
        }

        if (_eventsByClass.Count > 0)
        {
            // Any other qualifier skips the current class entirely, even when it names that class
            // indirectly. Only the accessible list is then consulted.
            if (qualifier.Length == 0 || qualifier == _g2057._g2223)
            {
                string currentClass = _g642._g682;

                Copyright_LorriVik_g1440 classEvent;
                // The && short-circuits, so the list is read only when the key exists. A miss
                // falls through to the accessible search below instead of returning false.
                if (_eventsByClass.ContainsKey(currentClass) && FindEvent(memberName, _eventsByClass[currentClass], out classEvent))
                {
                    return classEvent._g1444;
                }
            }
        }

        Copyright_LorriVik_g1440 accessibleEvent;
        // accessibleEvent is read only when FindEvent succeeded, because && short-circuits. An
        // unknown name therefore gives false without touching a null record.
        return FindEvent(memberName, _accessibleEvents, out accessibleEvent) && accessibleEvent._g1444;
    }

    /// <summary>
    /// Looks only in the current class's own list and matches exact names. Events of other classes,
    /// even non-private ones, never make this true.
    /// </summary>
    internal static bool IsClassEvent(string eventName)
    {
        if (_eventsByClass.Count > 0)
        {
            string currentClass = _g642._g682;

            if (_eventsByClass.ContainsKey(currentClass) && FindEvent(eventName, _eventsByClass[currentClass]))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// A linear, case-sensitive match (string ==) on _g203 that stops at the first hit. An empty
    /// list gives false.
    /// </summary>
    private static bool FindEvent(string eventName, List<Copyright_LorriVik_g1440> events)
    {
        foreach (Copyright_LorriVik_g1440 item in events)
        {
            if (item._g203 == eventName)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same search as the two-argument overload, but it also returns the first matching record.
    /// found is null on a miss, so callers must check the result before using it.
    /// </summary>
    private static bool FindEvent(string eventName, List<Copyright_LorriVik_g1440> events, out Copyright_LorriVik_g1440 found)
    {
        foreach (Copyright_LorriVik_g1440 item in events)
        {
            if (item._g203 == eventName)
            {
                found = item;
                return true;
            }
        }

        found = null;
        return false;
    }

    /// <summary>
    /// Resolves the delegate type text of an event, returned as the record's _g1442 followed by its
    /// _g1443. With a qualifier, the current class is tried first, then the accessible list.
    /// Without one, only the current class is searched. The result is prefixed with the qualifier
    /// and a dot only when IsDelegate confirms the type. An empty string means the event was not
    /// resolved.
    /// </summary>
    internal static string GetEventType(string qualifier, int typeParameterCount, string eventName)
    {
        // An empty name can never equal a stored name, so this returns early before any lookup.
        if (eventName.Length == 0)
        {
            return "";
        }

        if (qualifier.Length > 0)
        {
            string simpleName = _g844._g863(qualifier);

            // The current class is tried only when the qualifier's simple form equals the current
            // type name and _g903._g953 relates the qualifier to _g642._g682. Both tests must
            // pass.
            if (_eventsByClass.Count > 0 && simpleName == _g642.Copyright_LorriVik_g675())
            {
                string currentClass = _g642._g682;
                if (_g903._g953(qualifier, currentClass) && _eventsByClass.ContainsKey(currentClass))
                {
                    List<Copyright_LorriVik_g1440> events = _eventsByClass[currentClass];
                    for (int index = 0; index < events.Count; index++)
                    {
                        if (events[index]._g203 == eventName)
                        {
                            // Here the bare stored type is checked. For qualifier "Outer", type
                            // "Handler" and empty arguments, the result is "Outer.Handler" when
                            // that is a known delegate and "Handler" otherwise.
                            if (IsDelegate(events[index]._g1442, typeParameterCount))
                            {
                                return qualifier + "." + events[index]._g1442 + events[index]._g1443;
                            }

                            return events[index]._g1442 + events[index]._g1443;
                        }
                    }
                }
            }

            // This is reached when the qualifier did not resolve in the current class. A record
            // must match the event name, have _g698 equal to the qualifier's simple form, and have
            // a _g1441 that _g903._g953 relates to the qualifier. The first record passing all
            // three tests wins.
            for (int index = 0; index < _accessibleEvents.Count; index++)
            {
                if (_accessibleEvents[index]._g203 == eventName && _accessibleEvents[index]._g698 == simpleName && _g903._g953(qualifier, _accessibleEvents[index]._g1441))
                {
                    // Unlike the current-class branch, this checks the qualified name, so the
                    // prefix is added only when qualifier.type is itself known as a delegate.
                    if (IsDelegate(qualifier + "." + _accessibleEvents[index]._g1442, typeParameterCount))
                    {
                        return qualifier + "." + _accessibleEvents[index]._g1442 + _accessibleEvents[index]._g1443;
                    }

                    return _accessibleEvents[index]._g1442 + _accessibleEvents[index]._g1443;
                }
            }
        }
        else if (_eventsByClass.Count > 0)
        {
            // Unqualified names are looked up only among the current class's events. The
            // accessible events of other classes are not consulted, and no qualifier prefix is
            // ever added in this branch.
            string currentClass = _g642._g682;

            if (_eventsByClass.ContainsKey(currentClass))
            {
                List<Copyright_LorriVik_g1440> events = _eventsByClass[currentClass];
                for (int index = 0; index < events.Count; index++)
                {
                    if (events[index]._g203 == eventName)
                    {
                        return events[index]._g1442 + events[index]._g1443;
                    }
                }
            }
        }

        // Reached for unknown events, for an empty table, and for a qualifier whose records fail
        // every test.
        return "";
    }

    internal static string LookupCurrentClassMember(string memberName)
    {
        if (memberName.Length > 0 && _g2322.Copyright_LorriVik_g2325.Count > 0)
        {
            string currentClass = _g642._g682;

            if (_g2322.Copyright_LorriVik_g2325.ContainsKey(currentClass))
            {
                // The name is normalized by _g446._g451 only after the guards pass, so empty input
                // never reaches it.
                memberName = _g446._g451(memberName);

                List<_g2317> members = _g2322.Copyright_LorriVik_g2325[currentClass];
                for (int index = 0; index < members.Count; index++)
                {
                    // Entries are scanned in stored order and the first match wins, so a later
                    // entry with the same _g1609 is never returned.
                    if (_g1238._g1249(members[index]._g1609, memberName))
                    {
                        return members[index]._g1442;
                    }
                }
            }
        }

        return "";
    }

    /// <summary>
    /// For each of the current class's events whose name occurs in text and whose _g1444 is false,
    /// occurrences of name + "Event" in text are replaced by the bare name through _g1238._g1267.
    /// Example: event "Closed" turns "ClosedEvent" into "Closed". The rewrite is skipped when an
    /// event literally named "ClosedEvent" exists in the accessible list or in this class, so a
    /// real member with that name is left alone.
    /// </summary>
    internal static void RemoveClassEventSuffixes(ref string text)
    {
        if (_eventsByClass.Count > 0)
        {
            string currentClass = _g642._g682;

            if (_eventsByClass.ContainsKey(currentClass))
            {
                List<Copyright_LorriVik_g1440> events = _eventsByClass[currentClass];
                for (int index = 0; index < events.Count; index++)
                {
                    // Contains is a plain substring test that serves as a prefilter. It also holds
                    // whenever the suffixed form is present, because "ClosedEvent" contains
                    // "Closed".
                    if (text.Contains(events[index]._g203) && !events[index]._g1444)
                    {
                        string suffixedName = events[index]._g203 + "Event";
                        // Both lists are checked because a real event with the suffixed name could
                        // be private to this class or declared non-private anywhere.
                        if (!FindEvent(suffixedName, _accessibleEvents) && !FindEvent(suffixedName, events))
                        {
                            // text is passed by ref, so each rewrite is visible to the checks for
                            // later events in the same loop.
                            _g1238._g1267(ref text, suffixedName, events[index]._g203, true);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same suffix rewrite as RemoveClassEventSuffixes, but driven by the shared list of
    /// non-private events. The guard against a real event named name + "Event" checks the
    /// accessible list and, when the current class has events of its own, that class's list too.
    /// </summary>
    internal static void RemoveEventSuffixes(ref string text)
    {
        if (_accessibleEvents.Count > 0)
        {
            string currentClass = _g642._g682;
            // Computed once before the loop because the current class cannot change while text is
            // rewritten. It also guards the dictionary indexer below against a missing key.
            bool hasClassEvents = _eventsByClass.ContainsKey(currentClass);
            for (int index = 0; index < _accessibleEvents.Count; index++)
            {
                if (text.Contains(_accessibleEvents[index]._g203) && !_accessibleEvents[index]._g1444)
                {
                    string suffixedName = _accessibleEvents[index]._g203 + "Event";
                    if (!FindEvent(suffixedName, _accessibleEvents))
                    {
                        // When the class has no events of its own, the first operand is true and
                        // the indexer is never evaluated, so no KeyNotFoundException can occur.
                        if (!hasClassEvents || !FindEvent(suffixedName, _eventsByClass[currentClass]))
                        {
                            _g1238._g1267(ref text, suffixedName, _accessibleEvents[index]._g203, true);
                        }
                    }
                }
            }
        }
    }

    internal static bool IsStructure(string typeName)
    {
        if (!_g446.Copyright_LorriVik_g450(typeName))
            return false;

        _g2301 typeInfo;
        return Copyright_LorriVik_g775._g788(typeName, out typeInfo) && typeInfo._g2304 == _g774.StructType;
    }

    /// <summary>
    /// Same test as IsStructure but for EnumType. Enum records are created only in the
    /// MainClassNames pass, so before that pass has run this gives false.
    /// </summary>
    internal static bool IsEnum(string typeName)
    {
        if (!_g446.Copyright_LorriVik_g450(typeName))
            return false;

        _g2301 typeInfo;
        return Copyright_LorriVik_g775._g788(typeName, out typeInfo) && typeInfo._g2304 == _g774.EnumType;
    }

    private static void AddNestedType(string typeName)
    {
        string currentClass = _g642._g682;

        if (_nestedTypesByClass.ContainsKey(currentClass) == false)
        {
            _nestedTypesByClass.Add(currentClass, new List<string>());
        }

        _nestedTypesByClass[currentClass].Add(typeName);
    }

    /// <summary>
    /// _g903._g951 selects the list for className from the nested-type table, so the match need not
    /// be an exact key. Returns false with a null list when nothing is selected.
    /// </summary>
    internal static bool TryGetNestedTypes(string className, out List<string> nestedTypes)
    {
        nestedTypes = _g903._g951<List<string>>(className, _nestedTypesByClass);
        return nestedTypes != null;
    }

    /// <summary>
    /// Exposes the field itself, not a copy, so callers see later additions and anything they add
    /// goes into the table.
    /// </summary>
    internal static HashSet<string> AccessibleEnums
    {
        get { return _accessibleEnums; }
    }

    /// <summary>
    /// Returns the live dictionary. Its lists are the same objects that AddPrivateEnum appends to.
    /// </summary>
    internal static Dictionary<string, List<string>> PrivateEnumsByClass
    {
        get { return _privateEnumsByClass; }
    }

    /// <summary>
    /// Searches only the current class's list and returns the first member whose parameter text
    /// (_g1779) and name (_g203) both match under _g1238._g1249. Null when the dictionary is empty,
    /// the class has no list, or nothing matches.
    /// </summary>
    internal static Copyright_LorriVik_g2295 FindMember(string memberName, string parameters, Dictionary<string, List<Copyright_LorriVik_g2295>> membersByClass)
    {
        if (membersByClass.Count > 0)
        {
            string currentClass = _g642._g682;

            if (membersByClass.ContainsKey(currentClass))
            {
                var members = membersByClass[currentClass];

                for (int index = 0; index < members.Count; index++)
                {
                    // The parameter text is compared first; both comparisons must succeed for the
                    // same entry.
                    if (_g1238._g1249(parameters, members[index]._g1779) && _g1238._g1249(members[index]._g203, memberName))
                    {
                        return members[index];
                    }
                }
            }
        }

        return null;
    }

    internal static Copyright_LorriVik_g2295 FindMemberLoosely(string memberName, string parameters, Dictionary<string, List<Copyright_LorriVik_g2295>> membersByClass)
    {
        if (membersByClass.Count > 0)
        {
            string currentClass = _g642._g682;

            if (membersByClass.ContainsKey(currentClass))
            {
                var members = membersByClass[currentClass];

                for (int index = 0; index < members.Count; index++)
                {
                    if (_g1238._g1249(members[index]._g203, memberName))
                    {
                        // Runs on each name match. A second run finds nothing left to remove, so
                        // repeating it leaves the caller's text unchanged.
                        _g1238._g1268(ref parameters, _g2057.Copyright_LorriVik_g2085 + " ", "", true, false, false);

                        // The stored _g1779 is copied into a local, and strings are immutable, so
                        // stripping foundParameters never alters the member record.
                        string foundParameters = members[index]._g1779;
                        _g1238._g1268(ref foundParameters, _g2057.Copyright_LorriVik_g2085 + " ", "", true, false, false);
                        if (_g1238._g1249(parameters, foundParameters))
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
    /// Removes only the first item whose _g203 matches under _g1238._g1249, then stops. Later
    /// duplicates stay, and a name with no match leaves the list unchanged.
    /// </summary>
    internal static void RemoveByName(string name, List<_g2282> items)
    {
        for (int index = 0; index < items.Count; index++)
        {
            if (_g1238._g1249(items[index]._g203, name))
            {
                // Returning right after RemoveAt also avoids the index shift that removal would
                // cause if the loop went on.
                items.RemoveAt(index);
                return;
            }
        }
    }

    /// <summary>
    /// Collects the names of non-private members and fields declared at module level in a type
    /// named exactly "Resources". The set keeps one copy of each.
    /// </summary>
    private static void AddResourceMember(string memberName)
    {
        if (_resourceMembers.Contains(memberName) == false)
        {
            _resourceMembers.Add(memberName);
        }
    }

    internal static HashSet<string> ResourceMembers
    {
        get { return _resourceMembers; }
    }

    internal static string GetMemberQualifier(string text, Copyright_LorriVik_g2295 member, string className, string baseClassName)
    {
        // Members without the flag are never replaced by a keyword, whatever their name is.
        if (member.Copyright_LorriVik_g500)
        {
            if (member._g203 == className && _g1238._g1274(text, className, 0) == -1 && member._g1377 == className)
            {
                return _g2057._g2223;
            }
            else if (member._g203 == baseClassName && _g1238._g1274(text, baseClassName, 0) == -1 && member._g1377 == baseClassName)
            {
                return _g2057._g2083;
            }
            else
            {
                return member._g203;
            }
        }
        else
        {
            return member._g203;
        }
    }

    /// <summary>
    /// The flag is set by the header cases when the line contains _g2057._g2197, or, for classes,
    /// when _g2001._g2032 matches the type. No current type means false.
    /// </summary>
    internal static bool CurrentTypeIsPartial
    {
        get
        {
            _g2301 currentType = Copyright_LorriVik_g775._g784;
            return currentType != null && currentType.Copyright_LorriVik_g2305;
        }
    }

    /// <summary>
    /// Empty when there is no current type. The header cases overwrite the stored modifier only
    /// with a non-empty one, so a later part without a modifier keeps the earlier value.
    /// </summary>
    internal static string CurrentTypeModifier
    {
        get
        {
            _g2301 currentType = Copyright_LorriVik_g775._g784;
            if (currentType != null)
            {
                return currentType._g2306;
            }
            else
            {
                return "";
            }
        }
    }

    /// <summary>
    /// Becomes true once the MainClassNames pass sees "Sub InitializeComponent()" inside the
    /// current type, and it is never set back to false here.
    /// </summary>
    internal static bool CurrentTypeHasInitializeComponent
    {
        get
        {
            _g2301 currentType = Copyright_LorriVik_g775._g784;
            return currentType != null && currentType._g2307;
        }
    }

    /// <summary>
    /// Strips a leading _g2057._g2223 + "." from variableName, normalizes the rest with
    /// _g446._g454, and looks up the lower-cased result in the current type's _g2308. The
    /// MainClassNames pass fills _g2308 with lower-cased variable names assigned with "= new"
    /// inside InitializeComponent. A type without InitializeComponent always gives false.
    /// </summary>
    internal static bool IsDesignerControl(string variableName)
    {
        _g2301 currentType = Copyright_LorriVik_g775._g784;
        if (currentType != null && currentType._g2307)
        {
            // The prefix length is _g2057._g2223.Length + 1, so both the keyword and the dot are
            // dropped before normalization.
            if (_g1228._g1232(variableName, _g2057._g2223 + '.'))
            {
                variableName = _g446._g454(variableName.Substring(_g2057._g2223.Length + 1));
            }
            else
            {
                variableName = _g446._g454(variableName);
            }

            // Entries were stored lower-cased, so lower-casing here makes the lookup ignore case.
            return currentType._g2308.Contains(variableName.ToLower());
        }
        else
        {
            return false;
        }
    }

    internal static bool IsTypeMarked(string typeName)
    {
        _g2301 typeInfo = Copyright_LorriVik_g775._g787(typeName);
        return typeInfo != null && typeInfo._g2313;
    }

    /// <summary>
    /// Sets the marker only when the type is known. For an unknown name nothing is stored, and
    /// IsTypeMarked keeps returning false.
    /// </summary>
    internal static void MarkType(string typeName)
    {
        _g2301 typeInfo = Copyright_LorriVik_g775._g787(typeName);
        if (typeInfo != null)
        {
            typeInfo._g2313 = true;
        }
    }

    /// <summary>
    /// Set by the MethodHeader case for Page_Init or OnInit when _g1888._g1907 accepts _g642._g651,
    /// or through SetCurrentTypeHasPageInit.
    /// </summary>
    internal static bool CurrentTypeHasPageInit
    {
        get
        {
            _g2301 currentType = Copyright_LorriVik_g775._g784;
            return currentType != null && currentType._g2309;
        }
    }

    /// <summary>
    /// Same flag as CurrentTypeHasPageInit, but for any named type. An unknown name gives false.
    /// </summary>
    internal static bool HasPageInit(string typeName)
    {
        _g2301 typeInfo = Copyright_LorriVik_g775._g787(typeName);
        return typeInfo != null && typeInfo._g2309;
    }

    /// <summary>
    /// Does nothing when there is no current type. No file-level fallback exists for this flag.
    /// </summary>
    internal static void SetCurrentTypeHasPageInit()
    {
        _g2301 currentType = Copyright_LorriVik_g775._g784;
        if (currentType != null)
        {
            currentType._g2309 = true;
        }
    }

    /// <summary>
    /// The number of non-shared constructors counted in the MainClassNames pass. With no current
    /// type record, the count of constructors seen while _g642._g682 was empty is returned instead.
    /// </summary>
    internal static int CurrentTypeConstructorCount
    {
        get
        {
            _g2301 currentType = Copyright_LorriVik_g775._g784;
            if (currentType != null)
            {
                return currentType._g2311;
            }
            else
            {
                return _globalConstructorCount;
            }
        }
    }

    /// <summary>
    /// Falls back to the file-level flag under the same condition as CurrentTypeConstructorCount.
    /// </summary>
    internal static bool CurrentTypeHasParameterlessConstructor
    {
        get
        {
            _g2301 currentType = Copyright_LorriVik_g775._g784;
            if (currentType != null)
            {
                return currentType.Copyright_LorriVik_g2310;
            }
            else
            {
                return _globalHasParameterlessConstructor;
            }
        }
    }

    /// <summary>
    /// Sets the parameterless flag and increments the count together, as the scan does for a "Sub
    /// New()" line. Unlike the getters, it has no file-level fallback, so nothing happens without a
    /// current type.
    /// </summary>
    internal static void AddCurrentTypeParameterlessConstructor()
    {
        _g2301 currentType = Copyright_LorriVik_g775._g784;
        if (currentType != null)
        {
            currentType.Copyright_LorriVik_g2310 = true;
            currentType._g2311 += 1;
        }
    }

    /// <summary>
    /// Set when a constructor line contains "Shared". Shared constructors are not added to the
    /// constructor count.
    /// </summary>
    internal static bool CurrentTypeHasSharedConstructor
    {
        get
        {
            _g2301 currentType = Copyright_LorriVik_g775._g784;
            if (currentType != null)
            {
                return currentType._g2312;
            }
            else
            {
                return _globalHasSharedConstructor;
            }
        }
    }

    /// <summary>
    /// Only the flag is set; the constructor count is left unchanged, which matches the scan's
    /// handling of shared constructors.
    /// </summary>
    internal static void SetCurrentTypeHasSharedConstructor()
    {
        _g2301 currentType = Copyright_LorriVik_g775._g784;
        if (currentType != null)
        {
            currentType._g2312 = true;
        }
    }

    internal static void AcquireCodeDetails(List<string> lines, _g743 pass, bool isAspx, bool startInBlock, string fileName)
    {
        // _g642 is reset and _g654 raised before any line is read. The finally block lowers _g654
        // and _g521._g534 whether the scan ends normally, returns early or throws.
        _g642.Copyright_LorriVik_g655();
        _g642._g654 = true;
        // A header pushes a block and a matching end line pops it. The top is the innermost open
        // type, which decides the interface, structure and module rules for the lines that follow.
        Stack<TypeBlock> typeBlocks = new Stack<TypeBlock>();

        // While inEnum is true every line is read as an enum member. Only the enum end line clears
        // it.
        bool inEnum = false;
        string enumName = "";
        var aliases = new Dictionary<string, string>();

        // When inBlock is true, lines are body lines and are never classified. startInBlock makes
        // the scan begin that way until an end line clears the flag.
        bool inBlock = startInBlock;
        bool inInitializeComponent = false;
        // Once set, this stays true for the rest of the scan. Only control creations before the
        // first stopping marker, in any InitializeComponent, are collected.
        bool pastControlCreation = false;
        bool inServerScript = false;
        // Null when no block opened by _g1728._g1754 is waiting for its end. Whether it is null
        // changes how end lines and _g1728._g1743 behave.
        Stack<string> pendingBlocks = null;

        // Set by a field declaration whose line opens a block. The block ends when pendingBlocks
        // becomes null again.
        bool inMultiLineInitializer = false;

        // Raised for the whole scan and lowered in the finally block.
        _g521._g534 = true;

        // Runs once per call, before the namespace is entered or any line is read.
        Copyright_LorriVik_g1705.Copyright_LorriVik_g1570();

        //Each file starts out in the root namespace.
        if (_g2001._g2002.Length > 0)
        {
            // When _g2001._g2002 is empty, the file starts outside any namespace. A "Global"
            // namespace statement later leaves this entered namespace through _g642._g674.
            _g642._g673(_g2001._g2002);
        }

        // One preprocessor object lives for the whole scan, so directive lines fed to it
        // accumulate. The Fields pass passes the same object to _g1828._g1843.
        Copyright_LorriVik_g685 preprocessor = new Copyright_LorriVik_g685();
        try
        {
            for (int lineIndex = 0; lineIndex < lines.Count; lineIndex++)
            {
                if (AppUI.Copyright_LorriVik_g955 == false && App.Copyright_LorriVik_g15 == true)
                    return;

                // Removing a trailing '\r' makes input split on LF compare the same as CRLF text.
                string line = lines[lineIndex].TrimEnd('\r');

                try
                {
                    // Receives the raw line, a label that includes the pass name, and the file
                    // name, before any filtering, so skipped lines are passed too.
                    _g199.Copyright_LorriVik_g200(line, "AcquireCodeDetailsPass(" + pass.ToString() + ")", fileName, false);

                    // For markup input, only lines between a "<script " line containing "runat="
                    // and the next "</script" line are scanned. Both tag lines are skipped too.
                    // Example: "<script runat=server>", "Dim x", "</script>" scans only "Dim x".
                    if (isAspx)
                    {
                        bool skipLine = false;
                        if (inServerScript == false)
                        {
                            skipLine = true;
                            // The opening tag must start the trimmed line; "runat=" may appear
                            // anywhere in the text that _g1228._g1229 returns.
                            if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), "<script ") && _g1238._g1274(_g1228._g1229(line), "runat=", 0, true, false) > -1)
                            {
                                inServerScript = true;
                            }
                        }
                        else if (_g1238.Copyright_LorriVik_g1250(_g1228._g1229(line), "</script"))
                        {
                            skipLine = true;
                            inServerScript = false;
                        }

                        if (skipLine)
                            continue;
                    }

                    //Ignore blank lines and comment lines.
                    if (line.Trim().Length == 0
                            || _g1228._g1232(line.TrimStart(), _g1888._g1891))
                    {
                        // Lines starting with _g1888._g1891 after leading blanks count as
                        // comments, along with blank lines.
                        continue;
                    }
                    else if (line == "ignore")
                    {
                        // A line that is exactly "ignore", with no surrounding spaces after the
                        // '\r' is removed, is skipped.
                        continue;
                    }

                    // Refreshed for every line that survives filtering, before any helper below
                    // runs.
                    _g1238._g1246 = _g1238.Copyright_LorriVik_g1245(line);

                    Copyright_LorriVik_g1820._g59();

                    string leadingText;
                    // line is passed by ref, and the text removed from it comes back in
                    // leadingText; later steps see only the remaining line.
                    _g844._g866(ref line, out leadingText);

                    // Stored after the leading text is removed but before aliases are applied.
                    _g521._g546 = line;

                    // Aliases are applied before the OPTION test and classification, so all later
                    // checks see the rewritten line.
                    Copyright_LorriVik_g775._g781(ref line, aliases);

                    //Option statements are skipped.
                    string trimmedLine = line.Trim();
                    // The prefix test runs on the trimmed line and applies in every pass.
                    if (_g1238.Copyright_LorriVik_g1250(trimmedLine, "OPTION"))
                        continue;

                    string attributes = "";
                    // Attribute text is taken off the line and rewrapped in '<' and '>'. It feeds
                    // the attributeFlag test in the Members pass for this same line.
                    if (_g1101._g1114(line))
                    {
                        _g1728._g1752(ref line, out attributes);
                        attributes = "<" + attributes + ">";
                        trimmedLine = line.Trim();

                        // A line that held only attributes is skipped, so its attributes are not
                        // carried over to the next line.
                        if (trimmedLine.Length == 0)
                            continue;
                    }
                    else if (_g1228.Copyright_LorriVik_g1230(trimmedLine, '#'))
                    {
                        // Lines starting with '#' go only to the preprocessor and are never
                        // classified. Attribute lines are not tested for '#', because the branches
                        // are exclusive.
                        preprocessor.Copyright_LorriVik_g695(line);
                        continue;
                    }

                    // Lines beginning with _g2057._g2124 are handled here. _g1728._g1743 first
                    // decides whether the line closes a body. Otherwise four exact end lines leave
                    // the current type through _g642._g671 and pop typeBlocks, _g2057._g2111 ends
                    // the enum, and _g2057._g2118 calls _g642._g674. Any other such line is
                    // dropped unless a block is pending.
                    if (_g1238.Copyright_LorriVik_g1250(trimmedLine, _g2057._g2124))
                    {
                        // Its second argument tells _g1743 whether a block is still pending.
                        // Closing a body also ends InitializeComponent tracking.
                        if (_g1728._g1743(trimmedLine, pendingBlocks != null))
                        {
                            inBlock = false;
                            inInitializeComponent = false;

                            continue;
                        }
                        else if (_g1238._g1249(trimmedLine, _g2057.Copyright_LorriVik_g2110))
                        {
                            // _g642 is updated in every pass, so passes other than MainClassNames
                            // stay in step with the headers that entered the type.
                            _g642._g671();

                            // A header that pushed nothing, such as a structure with an empty
                            // name, leaves the stack short. The Count check prevents the
                            // InvalidOperationException that Pop throws on an empty stack.
                            if (typeBlocks.Count > 0)
                            {
                                typeBlocks.Pop();
                            }

                            // Ending a type also ends any open body, so an unterminated body
                            // cannot carry over into the next type.
                            if (inBlock)
                            {
                                inBlock = false;
                                inInitializeComponent = false;
                            }

                            continue;
                        }
                        else if (_g1238._g1249(trimmedLine, _g2057._g2126))
                        {
                            _g642._g671();

                            if (typeBlocks.Count > 0)
                            {
                                typeBlocks.Pop();
                            }

                            if (inBlock)
                            {
                                inBlock = false;
                                inInitializeComponent = false;
                            }

                            continue;
                        }
                        else if (_g1238._g1249(trimmedLine, _g2057._g2117))
                        {
                            _g642._g671();

                            if (typeBlocks.Count > 0)
                            {
                                typeBlocks.Pop();
                            }

                            if (inBlock)
                            {
                                inBlock = false;
                                inInitializeComponent = false;
                            }

                            continue;
                        }
                        else if (_g1238._g1249(trimmedLine, _g2057._g2116))
                        {
                            // Same as the three end lines above, except that inInitializeComponent
                            // is not cleared here.
                            _g642._g671();

                            if (typeBlocks.Count > 0)
                            {
                                typeBlocks.Pop();
                            }

                            if (inBlock)
                            {
                                inBlock = false;
                            }

                            continue;
                        }
                        else if (_g1238._g1249(trimmedLine, _g2057._g2111))
                        {
                            // After this, the lines that follow are no longer read as enum
                            // members.
                            inEnum = false;
                            enumName = "";
                            continue;
                        }
                        else if (_g1238._g1249(trimmedLine, _g2057._g2118))
                        {
                            // typeBlocks is left unchanged here; only _g642._g674 runs.
                            _g642._g674();
                            continue;
                        }
                        else if (pendingBlocks == null)
                        {
                            // With no pending block the line is dropped. With a pending block it
                            // falls through to the checks below, where an inBlock line is passed
                            // to _g1728._g1754.
                            continue;
                        }
                    }

                    // Computed after the end-line handling, so a just-closed interface no longer
                    // counts.
                    bool inInterface = typeBlocks.Count > 0 && typeBlocks.Peek().IsInterface;

                    if (_g1238.Copyright_LorriVik_g1250(trimmedLine, _g2057.Copyright_LorriVik_g2155) || (inInterface && _g1238.Copyright_LorriVik_g1250(trimmedLine, _g2057._g2158)))
                    {
                        inBlock = false;

                        // Only UserBaseClassMembers records the list. The keyword removed depends
                        // on which one started the line.
                        if (pass == _g743.UserBaseClassMembers)
                        {
                            string baseList;
                            if (inInterface)
                            {
                                baseList = _g1238._g1271(line.Trim(), _g2057._g2158 + " ", "", false, false, false);
                            }
                            else
                            {
                                baseList = _g1238._g1271(line.Trim(), _g2057.Copyright_LorriVik_g2155 + " ", "", false, false, false);
                            }

                            // Read once before the loop. If there is no current type, the items
                            // still go to _g642._g668 but are attached to no record.
                            _g2301 currentType = Copyright_LorriVik_g775._g784;

                            var baseNames = new List<string>();

                            // Each item is trimmed before use, so "IA, IB" yields "IA" and "IB".
                            foreach (string item in _g1238._g1272(baseList, ',', false))
                            {
                                string baseItem = item.Trim();

                                baseNames.Add(baseItem);

                                // The simple name comes from the untouched item, while _g404._g418
                                // splits the same item into base name and type arguments.
                                string simpleName = _g844._g863(baseItem);
                                string baseName;
                                string typeArguments;
                                _g404._g418(baseItem, out baseName, out typeArguments);

                                // The full name is built from the base name and the type-argument
                                // count returned by _g404._g414.
                                string fullName = _g903.Copyright_LorriVik_g950(baseName, _g404._g414(typeArguments));

                                if (currentType != null)
                                {
                                    currentType._g2303.Add(new _g1319(simpleName, baseName, fullName, typeArguments));
                                }

                                // Only interface bases go to _g2322._g841, which also receives
                                // both event tables.
                                if (inInterface)
                                {
                                    // Exceptions from this call are discarded, so one base that
                                    // cannot be resolved does not stop the remaining items.
                                    try
                                    {
                                        _g2322._g841(baseName, simpleName, typeArguments, _eventsByClass, _accessibleEvents);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }

                            // Called once per line, with every trimmed item in source order.
                            _g642._g668(baseNames);
                        }

                        continue;
                    }
                    else if (_g1238.Copyright_LorriVik_g1250(trimmedLine, _g2057._g2158))
                    {
                        // Any other line starting with _g2057._g2158 names one base type. In every
                        // pass it ends any open body, and _g642._g651 and _g642._g667 are updated
                        // before the pass-specific work.
                        inBlock = false;

                        string typeArguments;
                        string baseName = GetInheritedTypeName(line, out typeArguments);

                        // Set in every pass, so the Page_Init check in the MethodHeader case sees
                        // the last base line read.
                        _g642._g651 = baseName;

                        _g642._g667(baseName, _g404._g414(typeArguments));
                        string simpleName = _g844._g863(baseName);

                        // Read after _g642._g667 has run, and used as the derived type name in the
                        // registrations below.
                        string currentTypeName = _g642.Copyright_LorriVik_g675();

                        if (pass == _g743.UserBaseClassMembers)
                        {
                            try
                            {
                                _g2322.Copyright_LorriVik_g840(baseName, simpleName, typeArguments, _eventsByClass, _accessibleEvents);
                            }
                            catch
                            {
                            }
                        }
                        else if (pass == _g743.MainClassNames)
                        {
                            try
                            {
                                _g642._g652 = _g404._g426(line);

                                Copyright_LorriVik_g230._g233._g117(baseName, simpleName, currentTypeName);
                                Copyright_LorriVik_g230._g232._g117(baseName, simpleName, currentTypeName);

                                if (_g39._g47(_g2001.Copyright_LorriVik_g2025)
                                        && !_g39._g52(baseName))
                                {
                                    Copyright_LorriVik_g230._g233._g117("System.Web.UI.Page", "Page", currentTypeName);
                                }
                            }
                            catch
                            {
                            }
                        }
                        else if (pass == _g743.BaseClasses && baseName.Length > 0)
                        {
                            // BaseClasses requires a non-empty base name. The type-argument count
                            // is computed twice below, with the same result both times.
                            string currentClass = _g642._g682;

                            int typeArgumentCount = _g404._g414(typeArguments);

                            if (_g903._g953(baseName, "System.Windows.Forms.Form") || Copyright_LorriVik_g775._g792(baseName, typeArgumentCount, typeArguments.Length > 0, "System.Windows.Forms.Form", false))
                            {
                                _g1044.Copyright_LorriVik_g1050(currentTypeName, currentClass);
                            }

                            _g2301 currentType = Copyright_LorriVik_g775._g784;
                            if (currentType != null)
                            {
                                int baseTypeArgumentCount = _g404._g414(typeArguments);

                                string fullBaseName = _g903.Copyright_LorriVik_g950(baseName, baseTypeArgumentCount);

                                // The base record is looked up by its full name and type-argument
                                // count. A base defined outside these files gives null and the
                                // controls step is skipped.
                                _g2301 baseType = Copyright_LorriVik_g775._g787(fullBaseName, baseTypeArgumentCount);
                                if (baseType != null)
                                {
                                    // Only controls already recorded for the base are copied, so
                                    // the base's InitializeComponent must have been scanned in the
                                    // MainClassNames pass first. Names already present are not
                                    // added twice.
                                    foreach (string control in baseType._g2308)
                                    {
                                        if (currentType._g2308.Contains(control) == false)
                                        {
                                            currentType._g2308.Add(control);
                                        }
                                    }
                                }

                                // A class keeps its base in _g2302. An interface keeps only its
                                // first base as a full name in _interfaceBases, and later bases
                                // for the same key are ignored.
                                if (currentType._g2304 == _g774.ClassType)
                                {
                                    currentType._g2302 = new _g1319(_g844._g863(baseName), baseName, fullBaseName, typeArguments);
                                }
                                else if (currentType._g2304 == _g774.InterfaceType && _interfaceBases.ContainsKey(currentClass) == false)
                                {
                                    _interfaceBases.Add(currentClass, fullBaseName);
                                }

                                if (currentType._g2304 == _g774.ClassType)
                                {
                                    Copyright_LorriVik_g230._g277(baseName, typeArguments);
                                    _g762._g763(currentClass, baseName);
                                }
                            }
                        }

                        continue;
                    }
                    else if (inEnum)
                    {
                        // Members are recorded only for a named enum and only in MainClassNames or
                        // Members. The name is the text before '=' or, without '=', the trimmed
                        // line with trailing ';' removed. "Red = 1" gives "Red"; "Green" gives
                        // "Green".
                        if (enumName.Length > 0)
                        {
                            if (pass == _g743.MainClassNames || pass == _g743.Members)
                            {
                                int equalsIndex = _g1238._g1274(line, '=', 0);

                                string memberName;

                                if (equalsIndex > -1)
                                {
                                    memberName = line.Substring(0, equalsIndex).Trim();
                                }
                                else
                                {
                                    memberName = line.Trim().TrimEnd(';').TrimEnd();
                                }

                                // The full name is rebuilt from the current class as in the
                                // EnumHeader case, for example "Outer.Color". The enum is never
                                // entered into _g642, so the class is the enclosing one.
                                string enumFullName;

                                if (_g642._g682.Length > 0)
                                {
                                    enumFullName = _g642._g682 + "." + enumName;
                                }
                                else
                                {
                                    enumFullName = enumName;
                                }

                                if (pass == _g743.MainClassNames)
                                {
                                    _g762.Copyright_LorriVik_g765(memberName, enumFullName, true, false, false, 0, 0, false, false);
                                }
                                else if (pass == _g743.Members)
                                {
                                    _g2322._g2354(memberName, enumFullName);
                                }
                            }
                        }

                        // This also covers unnamed enums and other passes, so enum lines are never
                        // classified.
                        continue;
                    }
                    else if (inBlock)
                    {
                        // Body lines are never classified. They only update pendingBlocks and, in
                        // some passes, feed base-class or designer tracking.
                        bool blockOpened;
                        _g1728._g1754(line, ref pendingBlocks, out blockOpened);

                        // A multi-line initializer ends once _g1728._g1754 leaves nothing pending.
                        // The closing line itself is still handled below as a body line.
                        if (inMultiLineInitializer && pendingBlocks == null)
                        {
                            inBlock = false;
                            inMultiLineInitializer = false;
                        }

                        // UserBaseClassMembers lets _g1044._g1053 rewrite the body line. The
                        // rewritten line is not used further in this loop.
                        if (pass == _g743.UserBaseClassMembers)
                        {
                            _g1044._g1053(ref line, true);
                        }

                        if (pass == _g743.MainClassNames)
                        {
                            // Inside InitializeComponent, before collection stops, each line with
                            // "= new" registers the variable before it, lower-cased and without a
                            // leading _g2057._g2223 + ".", as a designer control. "button1 = new
                            // Button()" adds "button1".
                            if (inInitializeComponent && pastControlCreation == false)
                            {
                                if (_g1228._g1236(line, '=') > -1)
                                {
                                    // Collection stops for good at the first "= new" that creates
                                    // System.Drawing.Point, Size, Font or SizeF.
                                    int newIndex = _g1238._g1274(line, "= new", 0, false, false);
                                    if (newIndex > -1)
                                    {
                                        int typeStart = newIndex + "= new".Length;
                                        if (_g1228._g1236(line, '.') > -1)
                                        {
                                            string createdType = _g446.Copyright_LorriVik_g455(line.Substring(typeStart));
                                            if (_g1228._g1232(createdType, "System.Drawing"))
                                            {
                                                if (createdType == "System.Drawing.Point" || createdType == "System.Drawing.Size" || createdType == "System.Drawing.Font" || createdType == "System.Drawing.SizeF")
                                                {
                                                    pastControlCreation = true;
                                                }
                                            }
                                        }

                                        if (pastControlCreation == false)
                                        {
                                            string controlVariable = line.Substring(0, newIndex).Trim();

                                            if (_g446.Copyright_LorriVik_g450(controlVariable))
                                            {
                                                _g2301 currentType = Copyright_LorriVik_g775._g784;
                                                if (currentType != null)
                                                {
                                                    if (_g1228._g1232(controlVariable, _g2057._g2223 + '.'))
                                                    {
                                                        controlVariable = controlVariable.Substring(_g2057._g2223.Length + 1);
                                                    }

                                                    // Stored lower-cased, which is why IsDesignerControl
                                                    // lower-cases its lookup. Existing names are not
                                                    // added twice.
                                                    if (currentType._g2308.Contains(controlVariable.ToLower()) == false)
                                                    {
                                                        currentType._g2308.Add(controlVariable.ToLower());
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (_g1228._g1236(line, '.') > -1 && trimmedLine == _g2057._g2223 + ".SuspendLayout()")
                                {
                                    // A line without '=' that contains '.' and equals
                                    // _g2057._g2223 + ".SuspendLayout()" after trimming also stops
                                    // collection.
                                    pastControlCreation = true;
                                }
                            }
                        }

                        continue;
                    }

                    // From here on the line is a declaration-level line. The modifier is read
                    // before _g1069._g1081 and _g1101._g1113 may rewrite the line or the modifier.
                    string modifier = Copyright_LorriVik_g1640._g1677(line);

                    string outermostType;
                    if (typeBlocks.Count > 0)
                    {
                        // Stack.ToArray lists the most recently pushed block first, so the last
                        // element is the first pushed: the outermost open type.
                        TypeBlock[] blocks = typeBlocks.ToArray();
                        outermostType = blocks[blocks.Length - 1].Name;
                    }
                    else
                    {
                        outermostType = "";
                    }

                    // The third argument tells _g1069._g1081 whether a modifier was found; inBlock
                    // is always false at this point.
                    _g1069._g1081(ref line, outermostType, (modifier.Length > 0), inBlock);

                    // Outside interfaces, _g1101._g1113 may adjust both the line and the modifier,
                    // and it is told whether the innermost type is a structure.
                    if (inInterface == false)
                    {
                        bool inStructure = typeBlocks.Count > 0 ? typeBlocks.Peek().IsStructure : false;

                        _g1101._g1113(ref line, ref modifier, inStructure);
                    }

                    // The whole line list and the index are passed along with the line, so
                    // classification is not limited to the current line's text.
                    _g1628 lineKind = Copyright_LorriVik_g1640._g1643(line, modifier, lines, lineIndex, inInterface);

                    switch (lineKind)
                    {
                        case _g1628.AbstractMethodHeader:
                            {
                                // An empty name skips all recording for this line.
                                string methodName = Copyright_LorriVik_g1640._g1659(line);
                                if (methodName.Length > 0)
                                {
                                    if (pass == _g743.Members)
                                    {
                                        _g2322.Copyright_LorriVik_g2355(modifier, methodName, _g642.Copyright_LorriVik_g675(), line, false, false, false, false, false, false);
                                    }
                                    else if (pass == _g743.MainClassNames && Copyright_LorriVik_g1640._g1657(line))
                                    {
                                        AddFunctionSignature(line, methodName, "");
                                    }
                                }

                                break;
                            }

                        // MainClassNames records the delegate. Its name goes to _g292._g298, and a
                        // record is built holding the type-parameter count, a function flag (true
                        // when the line contains _g2057._g2151) and the parameter data. The record
                        // is stored per class when the modifier equals _g2057._g2198, and under
                        // its own name in _accessibleDelegates otherwise. A type record of kind
                        // _g774._g251 is registered as well. Members only passes the name to
                        // _g1044._g1051.
                        case _g1628.DelegateDeclaration:
                            {
                                string delegateName = Copyright_LorriVik_g1640._g1661(line);
                                if (delegateName.Length > 0)
                                {
                                    if (pass == _g743.MainClassNames)
                                    {
                                        _g292._g298(delegateName);
                                    }

                                    if (pass == _g743.Members)
                                    {
                                        _g1044._g1051(delegateName);
                                    }
                                    else if (pass == _g743.MainClassNames)
                                    {
                                        // Type-parameter text is read separately and passed to
                                        // _g1434._g1437, which here receives false as its second
                                        // argument.
                                        string typeParameters = Copyright_LorriVik_g1640._g1662(line);

                                        bool hasParameters;
                                        string parameterText;
                                        int requiredCount, parameterCount;
                                        List<Copyright_LorriVik_g1420> parameters;
                                        bool hasParamArray;
                                        _g1434._g1437(line, false, typeParameters, out hasParameters, out parameterText, out requiredCount, out parameterCount, out parameters, out hasParamArray);

                                        bool isFunction = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2151, 0) > -1;

                                        int typeParameterCount;
                                        // Without type-parameter text the count is 0 and
                                        // _g404._g414 is not called.
                                        if (typeParameters.Length > 0)
                                        {
                                            typeParameterCount = _g404._g414(typeParameters);
                                        }
                                        else
                                        {
                                            typeParameterCount = 0;
                                        }

                                        var delegateInfo = new Copyright_LorriVik_g2315(delegateName, typeParameterCount, isFunction, parameterText, requiredCount, parameterCount, parameters);
                                        string currentTypeName = _g642.Copyright_LorriVik_g675();
                                        // Privacy is an exact match of the whole modifier against
                                        // _g2057._g2198.
                                        bool isPrivate = _g1238._g1249(modifier, _g2057._g2198);
                                        if (isPrivate)
                                        {
                                            string currentClass = _g642._g682;
                                            if (_delegatesByClass.ContainsKey(currentClass) == false)
                                            {
                                                _delegatesByClass.Add(currentClass, new List<Copyright_LorriVik_g2315>());
                                            }
                                            _delegatesByClass[currentClass].Add(delegateInfo);
                                        }
                                        else
                                        {
                                            string currentClass = _g642._g682;
                                            // A file-level delegate, with an empty class name,
                                            // still goes into _accessibleDelegates, but no empty
                                            // name is added to _classesWithAccessibleDelegates.
                                            if (currentClass.Length > 0 && _classesWithAccessibleDelegates.Contains(currentClass) == false)
                                            {
                                                _classesWithAccessibleDelegates.Add(currentClass);
                                            }

                                            // Several delegates may share one name, across classes
                                            // or with different type-parameter counts. Each key
                                            // therefore holds a list, and FindDelegate passes the
                                            // count along when choosing.
                                            if (_accessibleDelegates.ContainsKey(delegateName) == false)
                                            {
                                                _accessibleDelegates.Add(delegateName, new List<Copyright_LorriVik_g2315>());
                                            }
                                            _accessibleDelegates[delegateName].Add(delegateInfo);
                                        }

                                        string containingName = _g642._g682;

                                        // Delegate "Handler" in class "Outer" gets full name
                                        // "Outer.Handler". At file level it is just "Handler".
                                        string fullName;
                                        if (containingName.Length == 0)
                                        {
                                            fullName = delegateName;
                                        }
                                        else
                                        {
                                            fullName = containingName + "." + delegateName;
                                        }

                                        // Registered under the simple name with no
                                        // modifier-specific flags; the last argument is null.
                                        Copyright_LorriVik_g775._g591(delegateName, new _g2301(delegateName, fullName, _g774._g251, false, modifier, null));

                                        // Delegates are not pushed, so the top block is the
                                        // enclosing type.
                                        bool inModule = typeBlocks.Count > 0 ? typeBlocks.Peek().IsModule : false;

                                        // Non-private delegates declared directly in a module are
                                        // reported to _g1069._g1078, except one named
                                        // _g2057._g2177.
                                        if (inModule && !isPrivate && !_g1238._g1249(delegateName, _g2057._g2177))
                                        {
                                            _g1069._g1078(delegateName, currentTypeName);
                                        }
                                    }
                                }

                                break;
                            }

                        case _g1628.OlderStyleAPIDeclaration:
                            {
                                if (pass == _g743.Members)
                                {
                                    string declareName = Copyright_LorriVik_g1640._g1664(line);
                                    if (declareName.Length > 0)
                                    {
                                        _g1044._g1051(declareName);

                                        string currentTypeName = _g642.Copyright_LorriVik_g675();
                                        bool inModule = typeBlocks.Count > 0 ? typeBlocks.Peek().IsModule : false;

                                        // The modifier is compared with _g2057._g2198 directly, so
                                        // only an exact match counts as private.
                                        if (inModule && !_g1238._g1249(modifier, _g2057._g2198))
                                        {
                                            bool hasParameters;
                                            string parameterText;
                                            int requiredCount, parameterCount;
                                            List<Copyright_LorriVik_g1420> parameters;
                                            bool hasParamArray;
                                            _g1434._g1437(line, false, "", out hasParameters, out parameterText, out requiredCount, out parameterCount, out parameters, out hasParamArray);
                                            _g1069._g1074(declareName, currentTypeName, requiredCount, parameterCount);
                                        }

                                        _g2322.Copyright_LorriVik_g2355(modifier, declareName, currentTypeName, line, false, inModule, true, false, false, false);
                                    }
                                }
                                break;
                            }

                        // Both kinds share this handling. Only MethodHeader outside an interface
                        // opens a body, so the lines that follow are skipped until an end line
                        // clears inBlock.
                        case _g1628.MethodHeader:
                        case _g1628.ShorthandProperty:
                            {
                                if (!inInterface && lineKind != _g1628.ShorthandProperty)
                                {
                                    inBlock = true;
                                }

                                if (Copyright_LorriVik_g1640._g1653(line))
                                    break;

                                // MainClassNames checks special method names, counts constructors,
                                // registers members with _g762 and records signatures.
                                if (pass == _g743.MainClassNames)
                                {
                                    string methodName = Copyright_LorriVik_g1640._g1659(line);
                                    bool isConstructor = false;

                                    // Special names are considered only when the line contains
                                    // _g2057._g2221.
                                    if (_g1238.Copyright_LorriVik_g1275(line, _g2057._g2221, 0) > -1)
                                    {
                                        // Requires the exact text "Sub InitializeComponent()" with
                                        // an empty parameter list. It starts designer-control
                                        // collection and flags the current type.
                                        if (_g1238._g1249(methodName, "InitializeComponent")
                                                && _g1238._g1274(line, "Sub InitializeComponent()", 0) > -1)
                                        {
                                            inInitializeComponent = true;
                                            _g2301 currentType = Copyright_LorriVik_g775._g784;
                                            if (currentType != null)
                                            {
                                                currentType._g2307 = true;
                                            }
                                        }
                                        else if (_g1238._g1249(methodName, "Page_Init")
                                                    || _g1238._g1249(methodName, "OnInit"))
                                        {
                                            // Page_Init or OnInit flags the current type only when
                                            // _g1888._g1907 accepts the base name stored in
                                            // _g642._g651 by the last base line.
                                            if (_g1888._g1907(_g642._g651))
                                            {
                                                _g2301 currentType = Copyright_LorriVik_g775._g784;
                                                if (currentType != null)
                                                {
                                                    currentType._g2309 = true;
                                                }
                                            }
                                        }
                                        else if (_g1238._g1249(methodName, "New"))
                                        {
                                            // A line containing "Shared" sets only the shared
                                            // flag. Other constructors add one to the count, and
                                            // "Sub New()" also sets the parameterless flag. "Sub
                                            // New(x As Integer)" followed by "Sub New()" gives
                                            // count 2 with the flag set. With no current class the
                                            // file-level fields are used instead.
                                            isConstructor = true;
                                            if (_g642._g682.Length == 0)
                                            {
                                                if (_g1238._g1274(line, "Shared", 0) > -1)
                                                {
                                                    _globalHasSharedConstructor = true;
                                                }
                                                else
                                                {
                                                    _globalConstructorCount++;
                                                    if (_g1238._g1274(line, "Sub New()", 0) > -1)
                                                    {
                                                        _globalHasParameterlessConstructor = true;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // With a current class but no type record, the
                                                // constructor is not counted anywhere.
                                                _g2301 currentType = Copyright_LorriVik_g775._g784;
                                                if (currentType != null)
                                                {
                                                    if (_g1238._g1274(line, "Shared", 0) > -1)
                                                    {
                                                        currentType._g2312 = true;
                                                    }
                                                    else
                                                    {
                                                        currentType._g2311++;
                                                        if (_g1238._g1274(line, "Sub New()", 0) > -1)
                                                        {
                                                            currentType.Copyright_LorriVik_g2310 = true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Computed for all headers, including constructors. It is used
                                    // by both registrations below.
                                    bool isPrivate = _g1238._g1249(modifier, _g2057._g2198);

                                    if (!isConstructor && _g1238.Copyright_LorriVik_g1275(line, _g2057._g2214, 0) > -1)
                                    {
                                        bool hasParameters;
                                        string parameterText;
                                        int requiredCount, parameterCount;
                                        List<Copyright_LorriVik_g1420> parameters;
                                        bool hasParamArray;
                                        _g1434._g1437(line, false, "", out hasParameters, out parameterText, out requiredCount, out parameterCount, out parameters, out hasParamArray);

                                        bool firstFlag = Copyright_LorriVik_g1640._g104(line);
                                        // The second flag is forced false whenever the first is
                                        // true, so at most one of them is set.
                                        bool secondFlag = !firstFlag && Copyright_LorriVik_g1640._g1658(line);
                                        bool signatureFlag;
                                        bool endsWithParenthesis = _g1228._g1231(Copyright_LorriVik_g1640.Copyright_LorriVik_g815(line, methodName, out signatureFlag), ')');
                                        _g762.Copyright_LorriVik_g765(methodName, _g642._g682, false, firstFlag, secondFlag, requiredCount, parameterCount, isPrivate, endsWithParenthesis);
                                    }

                                    if (!isPrivate && Copyright_LorriVik_g1640._g1657(line))
                                    {
                                        string containerName = typeBlocks.Count > 0 ? typeBlocks.Peek().Name : "";
                                        AddFunctionSignature(line, methodName, containerName);
                                    }
                                }
                                else if (pass == _g743.BaseClasses)
                                {
                                    // BaseClasses passes to _g1044._g1051 the names of
                                    // non-constructor members whose line contains _g2057._g2214.
                                    // Here a constructor means a name equal to _g2057._g2177.
                                    string methodName = Copyright_LorriVik_g1640._g1659(line);
                                    bool isConstructor = _g1238._g1249(methodName, _g2057._g2177);
                                    if (!isConstructor && _g1238.Copyright_LorriVik_g1275(line, _g2057._g2214, 0) > -1)
                                    {
                                        _g1044._g1051(methodName);
                                    }
                                }
                                else if (pass == _g743.Members)
                                {
                                    // Members registers each member with _g2322, reports public
                                    // module members, and may remove by-reference markers from
                                    // parameters that are never assigned.
                                    string methodName = Copyright_LorriVik_g1640._g1659(line);
                                    string currentTypeName = _g642.Copyright_LorriVik_g675();

                                    bool isConstructor;
                                    // A constructor is registered under the current type name, or
                                    // under _g2057._g2223 at file level, rather than its own name.
                                    if (_g1238._g1249(methodName, _g2057._g2177))
                                    {
                                        isConstructor = true;
                                        if (currentTypeName.Length == 0)
                                        {
                                            methodName = _g2057._g2223;
                                        }
                                        else
                                        {
                                            methodName = currentTypeName;
                                        }
                                    }
                                    else
                                    {
                                        isConstructor = false;
                                    }

                                    // An empty method name skips every registration below,
                                    // including _g2322._g2347.
                                    if (methodName.Length > 0)
                                    {
                                        // True only outside interfaces when attributes were taken
                                        // from this same line and _g1101._g1162 accepts them. It
                                        // suppresses the _g1069._g1074 report below.
                                        bool attributeFlag = !inInterface && attributes.Length > 0 && _g1101._g1162(attributes, false);
                                        // The module test uses the top block, which is the
                                        // enclosing type because methods are not pushed.
                                        bool inModule = typeBlocks.Count > 0 ? typeBlocks.Peek().IsModule : false;

                                        // Interface members are registered under the innermost
                                        // block name, also passed to _g2322._g2356, and never have
                                        // their parameters rewritten.
                                        if (inInterface)
                                        {
                                            string containerName = typeBlocks.Count > 0 ? typeBlocks.Peek().Name : "";
                                            _g2322.Copyright_LorriVik_g2355(modifier, methodName, containerName, line, isConstructor, false, false, false, false, false);
                                            _g2322._g2356(methodName);
                                        }
                                        else
                                        {
                                            bool isPartialMethod;
                                            // A method is partial when its line contains
                                            // _g2057._g2197 and its own name is not that word.
                                            if (_g1238.Copyright_LorriVik_g1275(line, _g2057._g2197, 0) > -1 && !_g1238._g1249(methodName, _g2057._g2197))
                                            {
                                                isPartialMethod = true;
                                            }
                                            else
                                            {
                                                isPartialMethod = false;
                                            }

                                            //Parameters passed by reference that are never assigned in the body lose their by-reference modifier.
                                            if (_g1852._g1859 && !isPartialMethod && _g1238.Copyright_LorriVik_g1275(line, _g2057._g2194, 0, false, false) == -1 && _g1238.Copyright_LorriVik_g1275(line, _g2057._g2192, 0, false, false) == -1)
                                            {
                                                int modifierIndex = -1;
                                                // Each search starts just after the last hit. The
                                                // header may be shortened in place, and later
                                                // searches run on the edited line.
                                                while ((modifierIndex = _g1238.Copyright_LorriVik_g1275(line, _g2057.Copyright_LorriVik_g2085, modifierIndex + 1, false, false)) > -1)
                                                {
                                                    // The parameter name is read by _g446._g454 from the
                                                    // text after the marker; an empty result is skipped.
                                                    string parameterName = _g446._g454(line.Substring(modifierIndex + _g2057.Copyright_LorriVik_g2085.Length));
                                                    if (parameterName.Length > 0)
                                                    {
                                                        // The body is searched for its end separately for
                                                        // each marked parameter; -1 leaves the parameter
                                                        // unchanged.
                                                        int endIndex = _g1728._g1734(lines, lineIndex);
                                                        if (endIndex > -1)
                                                        {
                                                            bool isAssigned = false;
                                                            // Scanning starts on the line after the header and
                                                            // stops before the end line, so neither of them is
                                                            // examined.
                                                            for (int bodyIndex = lineIndex + 1; bodyIndex < endIndex; bodyIndex++)
                                                            {
                                                                string bodyLine = lines[bodyIndex].Trim();
                                                                // A body line starting with the name, with the next
                                                                // character neither '.' nor '(', counts as an
                                                                // assignment. "x = 5" counts; "x.Clear()" and "x(0)
                                                                // = 1" do not.
                                                                if (_g1238.Copyright_LorriVik_g1250(bodyLine, parameterName))
                                                                {
                                                                    char nextChar = _g1238._g1288(bodyLine, parameterName.Length);
                                                                    if (nextChar != '.' && nextChar != '(')
                                                                    {
                                                                        isAssigned = true;
                                                                        break;
                                                                    }
                                                                }

                                                                int occurrence = -1;
                                                                // Also counted is any occurrence that _g123._g131
                                                                // places inside round brackets and that is followed
                                                                // by ',' or ')', as when the parameter is passed on
                                                                // as an argument.
                                                                while ((occurrence = _g1238.Copyright_LorriVik_g1275(bodyLine, parameterName, occurrence + 1, false, false)) > -1)
                                                                {
                                                                    if (_g123._g131(bodyLine, occurrence, _g122.Round))
                                                                    {
                                                                        char followingChar = _g1238._g1288(bodyLine, occurrence + parameterName.Length);
                                                                        if (followingChar == ',' || followingChar == ')')
                                                                        {
                                                                            isAssigned = true;
                                                                            break;
                                                                        }
                                                                    }
                                                                }

                                                                if (isAssigned)
                                                                    break;
                                                            }

                                                            // Only parameters with no qualifying use anywhere in
                                                            // the body lose the marker. One hit is enough to
                                                            // keep it.
                                                            if (!isAssigned)
                                                            {
                                                                _g1238._g1268(ref line, _g2057.Copyright_LorriVik_g2085 + " " + parameterName, parameterName, false, false, false);
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            // Registered with the rewritten header, plus flags for
                                            // constructor, module, partial, shorthand property and
                                            // attributes.
                                            _g2322.Copyright_LorriVik_g2355(modifier, methodName, currentTypeName, line, isConstructor, inModule, false, isPartialMethod, lineKind == _g1628.ShorthandProperty, attributeFlag);
                                        }

                                        // Public module members are handled here. Members of a
                                        // module named "Resources" join ResourceMembers, and
                                        // unless attributeFlag is set, the parameter counts go to
                                        // _g1069._g1074.
                                        if (inModule && !_g1238._g1249(modifier, _g2057._g2198))
                                        {
                                            if (currentTypeName == "Resources")
                                            {
                                                AddResourceMember(methodName);
                                            }

                                            if (!attributeFlag)
                                            {
                                                bool hasParameters;
                                                string parameterText;
                                                int requiredCount, parameterCount;
                                                List<Copyright_LorriVik_g1420> parameters;
                                                bool hasParamArray;
                                                _g1434._g1437(line, false, "", out hasParameters, out parameterText, out requiredCount, out parameterCount, out parameters, out hasParamArray);
                                                _g1069._g1074(methodName, currentTypeName, requiredCount, parameterCount);
                                            }
                                        }

                                        // Runs for every named member outside and inside
                                        // interfaces, after all other registration.
                                        _g2322._g2347(line, methodName, currentTypeName);
                                    }
                                }

                                break;
                            }

                        case _g1628.ClassHeader:
                        case _g1628.ModuleHeader:
                            {
                                if (inInterface && lineKind == _g1628.ClassHeader)
                                {
                                    int endIndex = _g1728.Copyright_LorriVik_g1730(lines, lineIndex);
                                    if (endIndex > -1)
                                    {
                                        // continue inside the switch moves to the next loop
                                        // iteration, so nothing is pushed for the skipped class.
                                        lineIndex = endIndex;
                                        continue;
                                    }
                                }

                                string typeName;

                                if (lineKind == _g1628.ClassHeader)
                                {
                                    typeName = Copyright_LorriVik_g1640._g1681(line);
                                }
                                else
                                {
                                    typeName = Copyright_LorriVik_g1640._g1682(line);
                                }

                                // An empty name skips registration, but the block is still pushed,
                                // so the matching end line has something to pop.
                                if (typeName.Length > 0)
                                {
                                    if (pass == _g743.MainClassNames)
                                    {
                                        _g292._g298(typeName);
                                    }

                                    List<string> typeParameters;
                                    Dictionary<string, List<string>> constraints;
                                    // Type parameters and constraints are read in every pass,
                                    // because every pass enters the type with them.
                                    _g404._g427(line, out typeParameters, out constraints);

                                    if (pass == _g743.MainClassNames)
                                    {
                                        // Read before the new type is entered, so it names the
                                        // enclosing type; fullName below is read after entering.
                                        string containingTypeName = _g642.Copyright_LorriVik_g675();
                                        // When _g642._g676 is non-empty, the class is recorded as
                                        // nested under the enclosing class key.
                                        if (_g642._g676.Length > 0)
                                        {
                                            AddNestedType(typeName);
                                        }

                                        _g642.Copyright_LorriVik_g665(typeName, typeParameters, constraints);

                                        string fullName = _g642._g682;

                                        // Privacy is again an exact match of the whole modifier
                                        // with _g2057._g2198, and it is passed to _g762._g764.
                                        bool isPrivate = _g1238._g1249(modifier, _g2057._g2198);
                                        _g762._g764(fullName, isPrivate);

                                        bool isPartial = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2197, 0) > -1;

                                        bool hasDesignerBase = false;
                                        string designerModifier;
                                        string designerBaseType;
                                        if (_g2001._g2032(fullName, out designerModifier, out designerBaseType))
                                        {
                                            isPartial = true;

                                            if (modifier.Length == 0 && designerModifier.Length > 0)
                                            {
                                                modifier = designerModifier;
                                            }

                                            hasDesignerBase = true;
                                        }

                                        // An existing current-type record is updated in place.
                                        // Otherwise a new class record is created and registered
                                        // under the simple name.
                                        _g2301 typeInfo = Copyright_LorriVik_g775._g784;
                                        if (typeInfo != null)
                                        {
                                            if (isPartial)
                                            {
                                                typeInfo.Copyright_LorriVik_g2305 = true;
                                            }

                                            if (modifier.Length > 0)
                                            {
                                                typeInfo._g2306 = modifier;
                                            }
                                        }
                                        else
                                        {
                                            typeInfo = new _g2301(typeName, fullName, _g774.ClassType, isPartial, modifier, _g404._g426(line));
                                            Copyright_LorriVik_g775._g591(typeName, typeInfo);
                                        }

                                        if (hasDesignerBase && designerBaseType.Length > 0)
                                        {
                                            string simpleBaseName = _g844._g863(designerBaseType);
                                            typeInfo._g2302 = new _g1319(simpleBaseName, designerBaseType, designerBaseType, "");

                                            Copyright_LorriVik_g230._g233._g117(designerBaseType, simpleBaseName, typeName);
                                        }

                                        // The type was not pushed yet, so the top block is the
                                        // enclosing one. Non-private types directly in a module,
                                        // other than one named _g2057._g2177, go to _g1069._g1076.
                                        bool inModule = typeBlocks.Count > 0 ? typeBlocks.Peek().IsModule : false;
                                        if (inModule && !isPrivate && !_g1238._g1249(typeName, _g2057._g2177))
                                        {
                                            _g1069._g1076(typeName, containingTypeName);
                                        }

                                        // Runs once per named header in MainClassNames, with the
                                        // values _g642 holds after entering.
                                        Copyright_LorriVik_g1705._g1712(_g642.Copyright_LorriVik_g680, _g642._g676, "");
                                    }
                                    else
                                    {
                                        // Other passes enter the type as well, which keeps _g642
                                        // in step with the end lines that leave it in every pass.
                                        if (pass == _g743.Members)
                                        {
                                            _g1044._g1051(typeName);
                                        }

                                        _g642.Copyright_LorriVik_g665(typeName, typeParameters, constraints);
                                    }
                                }

                                // The block records whether the header was a module. Structure and
                                // interface flags are always false here.
                                typeBlocks.Push(new TypeBlock(typeName, false, lineKind == _g1628.ModuleHeader, false));

                                break;
                            }

                        // Works like the class case with kind StructType, without the
                        // _g2001._g2032 step, and reports module-level structures through
                        // _g1069._g1077. A structure with an empty name is never pushed, unlike a
                        // class.
                        case _g1628.StructureHeader:
                            {
                                // Inside an interface, the scan jumps to the index from
                                // _g1728._g1731 and skips the structure's lines.
                                if (inInterface)
                                {
                                    int endIndex = _g1728._g1731(lines, lineIndex);
                                    if (endIndex > -1)
                                    {
                                        lineIndex = endIndex;
                                        continue;
                                    }
                                }

                                string structureName = Copyright_LorriVik_g1640.Copyright_LorriVik_g1655(line);

                                if (structureName.Length > 0)
                                {
                                    if (pass == _g743.MainClassNames)
                                    {
                                        _g292._g298(structureName);
                                    }

                                    List<string> typeParameters;
                                    Dictionary<string, List<string>> constraints;
                                    _g404._g427(line, out typeParameters, out constraints);

                                    // containingTypeName is read before entering the new type, and
                                    // fullName after, as in the class case.
                                    if (pass == _g743.MainClassNames)
                                    {
                                        string containingTypeName = _g642.Copyright_LorriVik_g675();

                                        bool isPrivate = _g1238._g1249(modifier, _g2057._g2198);
                                        if (_g642._g676.Length > 0)
                                        {
                                            AddNestedType(structureName);
                                        }

                                        _g642.Copyright_LorriVik_g665(structureName, typeParameters, constraints);

                                        string fullName = _g642._g682;

                                        _g762._g764(fullName, isPrivate);

                                        bool isPartial = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2197, 0) > -1;

                                        // Reuses an existing current-type record when there is
                                        // one. Otherwise a StructType record is created and
                                        // registered under the simple name.
                                        _g2301 typeInfo = Copyright_LorriVik_g775._g784;
                                        if (typeInfo != null)
                                        {
                                            if (isPartial)
                                            {
                                                typeInfo.Copyright_LorriVik_g2305 = true;
                                            }

                                            if (modifier.Length > 0)
                                            {
                                                typeInfo._g2306 = modifier;
                                            }
                                        }
                                        else
                                        {
                                            typeInfo = new _g2301(structureName, fullName, _g774.StructType, isPartial, modifier, _g404._g426(line));
                                            Copyright_LorriVik_g775._g591(structureName, typeInfo);
                                        }

                                        bool inModule = typeBlocks.Count > 0 ? typeBlocks.Peek().IsModule : false;
                                        if (inModule && !isPrivate && !_g1238._g1249(structureName, _g2057._g2177))
                                        {
                                            _g1069._g1077(structureName, containingTypeName);
                                        }

                                        Copyright_LorriVik_g1705._g1712(_g642.Copyright_LorriVik_g680, _g642._g676, "");
                                    }
                                    else
                                    {
                                        if (pass == _g743.Members)
                                        {
                                            _g1044._g1051(structureName);
                                        }

                                        _g642.Copyright_LorriVik_g665(structureName, typeParameters, constraints);
                                    }

                                    // IsStructure is set, which changes privacy rules for fields
                                    // and the _g1101._g1113 call for lines inside.
                                    typeBlocks.Push(new TypeBlock(structureName, true, false, false));
                                }

                                break;
                            }

                        // The full name is built before the interface is entered, for example
                        // "Outer.IShape". Any existing record is found by full name and
                        // type-parameter count rather than through the current type. A named
                        // interface is entered in every pass, and the block is always pushed with
                        // IsInterface set.
                        case _g1628.InterfaceHeader:
                            {
                                // Nested interfaces are skipped up to the index from
                                // _g1728._g1732.
                                if (inInterface)
                                {
                                    int endIndex = _g1728._g1732(lines, lineIndex);
                                    if (endIndex > -1)
                                    {
                                        lineIndex = endIndex;
                                        continue;
                                    }
                                }

                                string interfaceName = Copyright_LorriVik_g1640._g1656(line);

                                if (interfaceName.Length > 0)
                                {
                                    if (pass == _g743.MainClassNames)
                                    {
                                        _g292._g298(interfaceName);
                                    }

                                    List<string> typeParameters;
                                    Dictionary<string, List<string>> constraints;
                                    _g404._g427(line, out typeParameters, out constraints);

                                    if (pass == _g743.MainClassNames)
                                    {
                                        string containingName = _g642._g682;

                                        string fullName = (containingName.Length > 0 ? containingName + "." : "") + interfaceName;

                                        int typeParameterCount;
                                        // A null list from _g404._g427 counts as zero type
                                        // parameters.
                                        if (typeParameters != null)
                                        {
                                            typeParameterCount = typeParameters.Count;
                                        }
                                        else
                                        {
                                            typeParameterCount = 0;
                                        }

                                        bool isPartial = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2197, 0) > -1;

                                        _g2301 typeInfo = Copyright_LorriVik_g775._g787(fullName, typeParameterCount);
                                        if (typeInfo != null)
                                        {
                                            if (isPartial)
                                            {
                                                typeInfo.Copyright_LorriVik_g2305 = true;
                                            }

                                            if (modifier.Length > 0)
                                            {
                                                typeInfo._g2306 = modifier;
                                            }
                                        }
                                        else
                                        {
                                            typeInfo = new _g2301(interfaceName, fullName, _g774.InterfaceType, isPartial, modifier, _g404._g426(line));

                                            Copyright_LorriVik_g775._g591(interfaceName, typeInfo);
                                        }

                                        // Added after the record is created but before the
                                        // interface is entered, so the key is still the enclosing
                                        // class.
                                        if (_g642._g676.Length > 0)
                                        {
                                            AddNestedType(interfaceName);
                                        }

                                        if (_g642._g676.Length > 0)
                                        {
                                            Copyright_LorriVik_g1705._g1712(_g642.Copyright_LorriVik_g680, _g642._g676 + "." + interfaceName, "");
                                        }
                                        else
                                        {
                                            Copyright_LorriVik_g1705._g1712(_g642.Copyright_LorriVik_g680, interfaceName, "");
                                        }
                                    }
                                    else if (pass == _g743.Members)
                                    {
                                        _g1044._g1051(interfaceName);
                                    }

                                    _g642.Copyright_LorriVik_g665(interfaceName, typeParameters, constraints);
                                }

                                // Pushed even for an empty name, which turns on interface-only
                                // rules for every line until the matching end line.
                                typeBlocks.Push(new TypeBlock(interfaceName, false, false, true));

                                break;
                            }

                        // Inside an interface the scan jumps to the index from _g1728._g1733.
                        // Otherwise inEnum is set, and MainClassNames registers the enum with
                        // _g762._g764 and records it as private or accessible, with a type record
                        // and nesting. Members passes the name to _g1044._g1051.
                        case _g1628.EnumHeader:
                            {
                                if (inInterface)
                                {
                                    int endIndex = _g1728._g1733(lines, lineIndex);
                                    if (endIndex > -1)
                                    {
                                        lineIndex = endIndex;
                                        continue;
                                    }
                                }

                                // Enums are never pushed or entered into _g642. The end-enum line
                                // only clears inEnum and enumName.
                                inEnum = true;

                                enumName = Copyright_LorriVik_g1640._g1686(line);

                                // Runs before the name check, so _g762._g764 is called for every
                                // enum header in MainClassNames.
                                if (pass == _g743.MainClassNames)
                                {
                                    string fullName;
                                    if (_g642._g682.Length > 0)
                                    {
                                        fullName = _g642._g682 + "." + enumName;
                                    }
                                    else
                                    {
                                        fullName = enumName;
                                    }

                                    _g762._g764(fullName, _g1238._g1249(modifier, _g2057._g2198));
                                }

                                if (enumName.Length > 0)
                                {
                                    if (pass == _g743.MainClassNames)
                                    {
                                        _g292._g298(enumName);
                                    }

                                    if (pass == _g743.MainClassNames)
                                    {
                                        // Private enums are kept per class by simple name. Others
                                        // join the shared dotted-name set, and those directly in a
                                        // module also go to _g1069._g1079.
                                        if (_g1238._g1249(modifier, _g2057._g2198))
                                        {
                                            AddPrivateEnum(enumName);
                                        }
                                        else
                                        {
                                            AddEnum(enumName);

                                            bool inModule = typeBlocks.Count > 0 ? typeBlocks.Peek().IsModule : false;
                                            if (inModule)
                                            {
                                                _g1069._g1079(enumName, _g642.Copyright_LorriVik_g675());
                                            }
                                        }

                                        string containingName = _g642._g682;

                                        string fullName;
                                        if (containingName.Length > 0)
                                        {
                                            fullName = containingName + "." + enumName;
                                        }
                                        else
                                        {
                                            fullName = enumName;
                                        }

                                        // A new EnumType record is created each time, even when
                                        // one exists for the name.
                                        _g2301 typeInfo = new _g2301(enumName, fullName, _g774.EnumType, false, modifier, null);
                                        Copyright_LorriVik_g775._g591(enumName, typeInfo);

                                        // Because the enum is never entered, the path below
                                        // appends its name to _g642._g676 by hand.
                                        if (_g642._g676.Length > 0)
                                        {
                                            AddNestedType(enumName);
                                        }

                                        if (_g642._g676.Length > 0)
                                        {
                                            Copyright_LorriVik_g1705._g1712(_g642.Copyright_LorriVik_g680, _g642._g676 + "." + enumName, "");
                                        }
                                        else
                                        {
                                            Copyright_LorriVik_g1705._g1712(_g642.Copyright_LorriVik_g680, enumName, "");
                                        }
                                    }
                                    else if (pass == _g743.Members)
                                    {
                                        _g1044._g1051(enumName);
                                    }
                                }

                                break;
                            }

                        case _g1628.CustomEvent:
                        case _g1628.EventDeclaration:
                            {
                                if (pass == _g743.Members)
                                {
                                    string eventName;
                                    string implicitDelegateName;
                                    string declaredType;
                                    string typeArguments;
                                    Copyright_LorriVik_g1640._g1673(line, out eventName, out implicitDelegateName, out declaredType, out typeArguments);

                                    _g1044._g1051(eventName);

                                    // The container is the innermost open block; with none, it
                                    // falls back to the current type name.
                                    string containerName = typeBlocks.Count > 0 ? typeBlocks.Peek().Name : "";

                                    string eventContainer;
                                    if (containerName.Length > 0)
                                    {
                                        eventContainer = containerName;
                                    }
                                    else
                                    {
                                        eventContainer = _g642.Copyright_LorriVik_g675();
                                    }

                                    string eventType;
                                    if (declaredType.Length > 0)
                                    {
                                        Copyright_LorriVik_g1820._g1826(ref declaredType);
                                        foreach (string delegateKey in _accessibleDelegates.Keys)
                                        {
                                            if (delegateKey == declaredType)
                                            {
                                                foreach (Copyright_LorriVik_g2315 delegateInfo in _accessibleDelegates[delegateKey])
                                                {
                                                    if (_g903._g953(declaredType, delegateInfo._g709))
                                                    {
                                                        declaredType = delegateInfo._g709;
                                                        break;
                                                    }
                                                }
                                                // Only the one equal key is examined. If none of its
                                                // delegates match, the normalized type is kept.
                                                break;
                                            }
                                        }

                                        eventType = declaredType;
                                    }
                                    else
                                    {
                                        // With no declared type, the implicit delegate name
                                        // becomes the event type.
                                        eventType = implicitDelegateName;
                                    }

                                    bool isPrivate = _g1238._g1249(modifier, _g2057._g2198);
                                    // Protected only when the modifier is exactly "Protected", and
                                    // never together with private.
                                    bool isProtected = !isPrivate && modifier == "Protected";

                                    // Every event goes into the current class's list, whatever its
                                    // modifier.
                                    AddClassEvent(eventName, eventContainer, _g642._g682, eventType, typeArguments, lineKind == _g1628.CustomEvent, isPrivate, isProtected);

                                    // An implicit delegate gets a record with no type parameters,
                                    // built from the event line's parameters. It is stored per
                                    // class when a container exists and, if not private, also
                                    // under the event type name in the accessible table.
                                    if (implicitDelegateName.Length > 0)
                                    {
                                        bool hasParameters;
                                        string parameterText;
                                        int requiredCount, parameterCount;
                                        List<Copyright_LorriVik_g1420> parameters;
                                        bool hasParamArray;
                                        _g1434._g1437(line, false, "", out hasParameters, out parameterText, out requiredCount, out parameterCount, out parameters, out hasParamArray);

                                        var delegateInfo = new Copyright_LorriVik_g2315(eventType, 0, false, parameterText, requiredCount, parameterCount, parameters);

                                        if (eventContainer.Length > 0)
                                        {
                                            string currentClass = _g642._g682;
                                            if (_delegatesByClass.ContainsKey(currentClass) == false)
                                            {
                                                _delegatesByClass.Add(currentClass, new List<Copyright_LorriVik_g2315>());
                                            }
                                            _delegatesByClass[currentClass].Add(delegateInfo);
                                        }

                                        if (_g1238._g1249(modifier, _g2057._g2198) == false && implicitDelegateName.Length > 0)
                                        {
                                            string currentClass = _g642._g682;
                                            if (currentClass.Length > 0 && _classesWithAccessibleDelegates.Contains(currentClass) == false)
                                            {
                                                _classesWithAccessibleDelegates.Add(currentClass);
                                            }

                                            if (_accessibleDelegates.ContainsKey(eventType) == false)
                                            {
                                                _accessibleDelegates.Add(eventType, new List<Copyright_LorriVik_g2315>());
                                            }
                                            _accessibleDelegates[eventType].Add(delegateInfo);
                                        }
                                    }

                                    // Non-private events are also added to the shared list, so
                                    // such an event appears in both lists.
                                    if (!_g1238._g1249(modifier, _g2057._g2198))
                                    {
                                        AddAccessibleEvent(eventName, eventContainer, _g642._g682, eventType, typeArguments, lineKind == _g1628.CustomEvent, isProtected);
                                    }

                                    // Registered with _g2322._g2353. The protected flag is again
                                    // an exact match on "Protected".
                                    _g2322._g2353(eventName, eventContainer, true, _g1888._g1903(modifier, false), eventType, "", "", false, _g1238.Copyright_LorriVik_g1275(line, _g2057._g2214, 0) > -1, false, false, modifier == "Protected", false, true, false, false, false);
                                }
                                break;
                            }

                        // A declaration line may hold several declarators. Each pass loops with
                        // _g1393._g1397, which splits off one declaration and returns the rest
                        // until nothing remains. In every pass the line is afterwards checked for
                        // an opened block.
                        case _g1628.FileLevelDeclaration:
                            {
                                if (pass == _g743.MainClassNames)
                                {
                                    if (_g1238.Copyright_LorriVik_g1275(line, _g2057._g2214, 0) > -1)
                                    {
                                        // Uses the innermost block because fields are not pushed.
                                        bool inStructure = typeBlocks.Count > 0 ? typeBlocks.Peek().IsStructure : false;
                                        bool isPrivate = _g1238._g1249(modifier, _g2057._g2198) || (inStructure == false && _g1238._g1249(modifier, _g2057.Copyright_LorriVik_g2100));

                                        string declaration = line;
                                        // A do-while runs at least once, so a line whose split
                                        // leaves nothing still registers its first declaration.
                                        do
                                        {
                                            string restOfLine;
                                            _g1393._g1397(modifier, ref declaration, out restOfLine);

                                            string fieldName = Copyright_LorriVik_g1640._g1641(declaration);

                                            bool fieldFlag = Copyright_LorriVik_g1640.Copyright_LorriVik_g1660(declaration);

                                            _g762.Copyright_LorriVik_g765(fieldName, _g642._g682, true, false, false, 0, 0, isPrivate, fieldFlag);

                                            declaration = restOfLine;
                                        } while (declaration.Length > 0);
                                    }
                                }
                                else if (pass == _g743.BaseClasses)
                                {
                                    // BaseClasses reads declarators only when the line contains
                                    // _g2057._g2214 or _g2057._g2092, and passes each name to
                                    // _g1044._g1051.
                                    if (_g1238.Copyright_LorriVik_g1275(line, _g2057._g2214, 0) > -1 || _g1238.Copyright_LorriVik_g1275(line, _g2057._g2092, 0) > -1)
                                    {
                                        string declaration = line;
                                        do
                                        {
                                            string restOfLine;
                                            _g1393._g1397(modifier, ref declaration, out restOfLine);

                                            string fieldName = Copyright_LorriVik_g1640._g1641(declaration);

                                            _g1044._g1051(fieldName);

                                            declaration = restOfLine;
                                        } while (declaration.Length > 0);
                                    }
                                }
                                else if (pass == _g743.Fields)
                                {
                                    // Fields processes every declaration line, whatever keywords
                                    // it contains, using the same privacy rule as MainClassNames.
                                    bool inStructure = typeBlocks.Count > 0 ? typeBlocks.Peek().IsStructure : false;
                                    bool isPrivate = _g1238._g1249(modifier, _g2057._g2198) || (inStructure == false && _g1238._g1249(modifier, _g2057.Copyright_LorriVik_g2100));

                                    string declaration = line;
                                    do
                                    {
                                        string restOfLine;
                                        _g1393._g1397(modifier, ref declaration, out restOfLine);

                                        string currentTypeName = _g642.Copyright_LorriVik_g675();
                                        bool inModule = typeBlocks.Count > 0 ? typeBlocks.Peek().IsModule : false;

                                        string fieldName;
                                        string assignedType;
                                        bool lineConvertedIntoMoreThanOne;
                                        // _g1828._g1843 does the full processing of one
                                        // declaration and returns the field name. It also receives
                                        // the whole line list, the index and the shared
                                        // preprocessor.
                                        _g1828._g1843(modifier, ref declaration, true, inStructure, inModule, out fieldName, currentTypeName, false, true, isAspx, out assignedType, out lineConvertedIntoMoreThanOne, null, lines, lineIndex, null, preprocessor, false);

                                        if (inModule && !isPrivate && fieldName.Length > 0)
                                        {
                                            if (currentTypeName == "Resources")
                                            {
                                                AddResourceMember(fieldName);
                                            }

                                            _g1069.Copyright_LorriVik_g1075(fieldName, currentTypeName);
                                        }

                                        declaration = restOfLine;
                                    } while (declaration.Length > 0);
                                }

                                bool opensBlock;
                                // This runs in every pass, on the original line rather than on the
                                // declarations split from it.
                                _g1728._g1754(line, ref pendingBlocks, out opensBlock);

                                // When a block opens, later lines are body lines until
                                // pendingBlocks empties, which also clears inMultiLineInitializer.
                                if (opensBlock)
                                {
                                    inBlock = true;
                                    inMultiLineInitializer = true;
                                }

                                break;
                            }

                        case _g1628.ImportsStatement:
                            {
                                bool importFlag;
                                string imports;
                                string importText;
                                _g1828._g1831(ref line, out importFlag, out imports, aliases, out importText);

                                break;
                            }

                        case _g1628.NamespaceStatement:
                            {
                                // The name is the trimmed text after "namespace ". The index from
                                // _g1238._g1274 is used without a -1 check.
                                int namespaceIndex = _g1238._g1274(line, "namespace ", 0);

                                string namespaceName = line.Substring(namespaceIndex + "namespace ".Length).Trim();

                                // "Global.A.B" first leaves the root namespace, if one was
                                // entered, and then enters "A.B". A bare "Global" only leaves the
                                // root namespace and enters nothing.
                                if (_g1228._g1232(namespaceName, "Global.") || namespaceName == "Global")
                                {
                                    if (_g2001._g2002.Length > 0)
                                    {
                                        _g642._g674();
                                    }

                                    if (_g1228._g1232(namespaceName, "Global."))
                                    {
                                        namespaceName = namespaceName.Substring("Global.".Length);
                                    }
                                    else if (namespaceName == "Global")
                                    {
                                        break;
                                    }
                                }

                                // Any other name, or the remainder after "Global.", is entered
                                // through _g642._g673.
                                _g642._g673(namespaceName);

                                break;
                            }

                        // Any line that matches no case starts a body, so the lines that follow
                        // are skipped until an end line clears inBlock.
                        default:
                            inBlock = true;
                            break;
                    }
                }
                catch
                {
                }
            }
        }
        finally
        {
            // Both flags raised at the start are lowered here whether the scan finished, returned
            // early or threw.
            _g521._g534 = false;
            _g642._g654 = false;
        }
    }

    /// <summary>
    /// Checks for an exact key first. Otherwise it returns the stored base name of the first key
    /// matched through _g903._g953.
    /// </summary>
    internal static string GetInterfaceBase(string className)
    {
        // Only the first base recorded for each interface key is returned. An empty string means
        // no base was recorded in the BaseClasses pass.
        if (_interfaceBases.ContainsKey(className))
        {
            return _interfaceBases[className];
        }

        // The fallback follows the key order of the dictionary, and the first key that _g903._g953
        // relates to className decides.
        foreach (string key in _interfaceBases.Keys)
        {
            if (_g903._g953(className, key))
            {
                return _interfaceBases[key];
            }
        }

        return "";
    }

    /// <summary>
    /// Maps a current-class key to the full name of that interface's first base. Filled in the
    /// BaseClasses pass.
    /// </summary>
    private static Dictionary<string, string> _interfaceBases = new Dictionary<string, string>();
    /// <summary>
    /// Module-level member and field names from a type named "Resources"; one copy each.
    /// </summary>
    private static HashSet<string> _resourceMembers = new HashSet<string>();
    /// <summary>
    /// Keyed by the declared delegate name or by an implicit event type name. Each list may hold
    /// delegates from several classes that share the name.
    /// </summary>
    private static Dictionary<string, List<Copyright_LorriVik_g2315>> _accessibleDelegates = new Dictionary<string, List<Copyright_LorriVik_g2315>>();
    /// <summary>
    /// Keyed by _g642._g682. Holds private delegates and implicit event delegates of that class.
    /// </summary>
    private static Dictionary<string, List<Copyright_LorriVik_g2315>> _delegatesByClass = new Dictionary<string, List<Copyright_LorriVik_g2315>>();
    /// <summary>
    /// Non-empty names of classes that declared a non-private delegate or implicit event delegate.
    /// </summary>
    private static HashSet<string> _classesWithAccessibleDelegates = new HashSet<string>();
    /// <summary>
    /// Events per current-class key, private and non-private, read by the current-class lookups.
    /// </summary>
    private static Dictionary<string, List<Copyright_LorriVik_g1440>> _eventsByClass = new Dictionary<string, List<Copyright_LorriVik_g1440>>();
    /// <summary>
    /// Non-private events from every class, in declaration order; duplicates are kept.
    /// </summary>
    private static List<Copyright_LorriVik_g1440> _accessibleEvents = new List<Copyright_LorriVik_g1440>();
    /// <summary>
    /// Dotted full names of non-private enums, such as "Outer.Color".
    /// </summary>
    private static HashSet<string> _accessibleEnums = new HashSet<string>();
    /// <summary>
    /// Simple names of private enums, per class key.
    /// </summary>
    private static Dictionary<string, List<string>> _privateEnumsByClass = new Dictionary<string, List<string>>();
    /// <summary>
    /// Simple names of nested types, keyed by the class that encloses them.
    /// </summary>
    private static Dictionary<string, List<string>> _nestedTypesByClass = new Dictionary<string, List<string>>();

    /// <summary>
    /// One entry of the nesting stack in AcquireCodeDetails. The flags are fixed when the block is
    /// pushed, and at most one of them is set, because each header case passes a single true value
    /// or none.
    /// </summary>
    private class TypeBlock
    {
        public string Name;
        public bool IsStructure;
        public bool IsModule;
        public bool IsInterface;

        /// <summary>
        /// Classes pass all flags false, modules only isModule, structures only isStructure, and
        /// interfaces only isInterface.
        /// </summary>
        public TypeBlock(string name, bool isStructure, bool isModule, bool isInterface)
        {
            Name = name;
            IsStructure = isStructure;
            IsModule = isModule;
            IsInterface = isInterface;
        }
    }
}
