/// <summary>
/// Records, per class key read from _g642._g682, the methods, properties, fields, local variables,
/// event handler entries, initializer statements and text entries met while source lines are
/// processed, and rewrites lines so that references to those members are converted. The Add*
/// methods fill static dictionaries and the two name indexes methodIndex and fieldIndex. The
/// Convert* methods scan one line, pick candidate members from those collections and hand each to
/// ConvertMethodCalls or ConvertVariableReferences, which edit the line in place through ref
/// parameters. All state is static and shared, so callers must set _g642._g682 to the class being
/// processed before each call. Clear resets every collection between runs, and most queries simply
/// pass these collections on to ElvaLin_g775 or ElvaLin_g1450.
/// </summary>
internal static class MemberTracker
{
    /// <summary>
    /// When true, AddVariable files a field under its className argument instead of the current
    /// class key; AddFieldToClass sets it only for the length of one AddVariable call.
    /// </summary>
    private static bool addingToNamedClass;
    /// <summary>
    /// Returns the same dictionary instance that AddEventHandlers fills and Clear empties, so
    /// anything a caller changes in it is seen by every other method here.
    /// </summary>
    internal static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<_g2317>> EventHandlersByClass { get { return eventHandlers; } }

    /// <summary>
    /// Each of these one-line queries hands the tracker's own collections to a helper; the
    /// collections passed decide what is searched, e.g. IsMethod sees only methodsByClass while
    /// IsFunction and IsIndexedMethod also consult methodIndex.
    /// </summary>
    internal static bool IsMethod(string name) { return ElvaLin_g775._g798( name, methodsByClass); }
    internal static bool IsFunction(string name, out bool hasFlag) { return ElvaLin_g775._g104(name, methodsByClass, methodIndex,out hasFlag); }
    internal static bool IsIndexedMethod(string name) { return ElvaLin_g775._g814(name, methodsByClass, methodIndex); }
    internal static bool IsLocalVariable(string name) { return ElvaLin_g775.ElvaLin_g795( name, localVariables); }
    /// <summary>
    /// Linear scan of localVariables that skips entries flagged _g2284 and returns true at the
    /// first one for which _g1238._g1249 accepts text against its _g203 name; an empty list gives
    /// false.
    /// </summary>
    internal static bool ContainsLocalVariable(string text)
    {
        for (int i = 0; i < localVariables.Count; i++)
        {
            if(!localVariables[i]._g2284 && _g1238._g1249( text, localVariables[i]._g203))
                return true;
        }
        return false;
    }
    internal static bool IsLocalVariableMatch(string name) { return ElvaLin_g775._g796( name, localVariables); }
    /// <summary>
    /// Searches locals and both field collections, so a name becomes visible here as soon as
    /// AddVariable has stored it either as a field or as a local.
    /// </summary>
    internal static string GetVariableType(string name) { return ElvaLin_g775.ElvaLin_g825( name, localVariables, fieldsByClass, fieldIndex); }
    internal static bool IsKnownMember(string name) { return ElvaLin_g1450._g1459( name); }
    internal static bool IsVariable(string name) { return ElvaLin_g775._g808( name, localVariables, fieldsByClass, fieldIndex); }
    internal static bool IsField(string name) { return ElvaLin_g775._g797( name, fieldsByClass); }
    internal static bool IsField(string name, out bool isStatic) { return ElvaLin_g775._g797( name, out isStatic, fieldsByClass); }
    /// <summary>
    /// Both name lists are built for whatever class key _g642._g682 holds at the moment of the
    /// call, not for a class passed in.
    /// </summary>
    internal static System.Collections.Generic.List<string> GetCurrentClassFieldNames() { return ElvaLin_g775._g804( _g642._g682, fieldsByClass); }
    internal static System.Collections.Generic.List<string> GetCurrentClassMethodNames() { return ElvaLin_g775._g806( _g642._g682, methodsByClass); }
    /// <summary>
    /// Widest membership test in the tracker: it passes methods, locals and fields together with
    /// two collections owned by ElvaLin_g1450.
    /// </summary>
    internal static bool IsKnownIdentifier(string name) { return ElvaLin_g775._g116( name, methodsByClass, methodIndex, localVariables, fieldsByClass, fieldIndex, ElvaLin_g1450.ElvaLin_g1465, ElvaLin_g1450._g1464); }

    /// <summary>
    /// Converts calls to methods registered under the current class key. A method is tried when
    /// ElvaLin_g500 is clear, or when _g761 is set regardless of ElvaLin_g500. The text to look for
    /// comes from ElvaLin_g1450.ElvaLin_g1470, so it can differ from the stored name. Methods
    /// flagged _g2297 get a second pass for the same name with a leading underscore, in which
    /// ConvertMethodCalls strips that underscore and adds a qualifier.
    /// </summary>
    internal static void ConvertCurrentClassMethodCalls(ref string line, System.Text.StringBuilder precedingStatements, string baseClassName, string className, bool option, System.Collections.Generic.List<string> lines, int lineIndex, bool matchOption, System.Collections.Generic.List<string> imports, ref bool statementsAdded, bool inBlock)
    {
        // Nothing is converted when no method has been registered at all or none under the current
        // class key.
        if (methodsByClass.Count > 0)
        {
            string currentClass = _g642._g682;
            if (methodsByClass.ContainsKey(currentClass))
            {
                _g1317 scope = _g1317.ClassLevel;
                _g1439 kind = _g1439.ClassMethods;
                System.Collections.Generic.List<ElvaLin_g2295> methods = methodsByClass[currentClass];
                for (int i = 0; i < methods.Count; i++)
                {
                    if(!methods[i].ElvaLin_g500 || methods[i]._g761)
                    {
                        // Computed per method because the looked-up text may depend on the line
                        // and on both class names.
                        string name = ElvaLin_g1450.ElvaLin_g1470(line, methods[i], className, baseClassName);
                        ConvertMethodCalls(ref line, methods[i], name, kind, scope, className, baseClassName, option, matchOption, precedingStatements, lines, lineIndex, imports, false, ref statementsAdded, inBlock);
                        // Example: method Run flagged _g2297 is converted first as "Run", then as
                        // "_Run" with isUnderscoreAlias true.
                        if (methods[i]._g2297)
                            ConvertMethodCalls(ref line, methods[i], "_" +name, kind, scope, className, baseClassName, option, matchOption, precedingStatements, lines, lineIndex, imports, true, ref statementsAdded, inBlock);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Runs only when both _g642._g682 and _g642._g676 contain a dot; it then switches to the class
    /// key _g844._g896 derives from the current one and converts that class's methods flagged _g761
    /// or ElvaLin_g1445 that are neither _g701 nor ElvaLin_g500, using Global scope.
    /// </summary>
    internal static void ConvertOuterClassInstanceMethodCalls(ref string line, System.Text.StringBuilder precedingStatements, string baseClassName, string className, bool option, System.Collections.Generic.List<string> lines, int lineIndex, bool matchOption, System.Collections.Generic.List<string> imports, ref bool statementsAdded, bool inBlock)
    {
        if (methodsByClass.Count > 0)
        {
            string currentClass = _g642._g682;
            if (_g1228._g1236(currentClass, '.') > -1 && _g1228._g1236( _g642._g676, '.') > -1)
            {
                currentClass = _g844._g896( currentClass);
                if (methodsByClass.ContainsKey(currentClass))
                {
                    // Global scope here, unlike ConvertOuterClassStaticMethodCalls, so
                    // ConvertMethodCalls does not run its own-class or base-class test for these
                    // calls.
                    _g1317 scope = _g1317.Global;
                    _g1439 kind = _g1439.OuterClassInstanceMethods;
                    System.Collections.Generic.List<ElvaLin_g2295> methods = methodsByClass[currentClass];
                    for (int i = 0; i < methods.Count; i++)
                    {
                        if(methods[i]._g761 || methods[i].ElvaLin_g1445)
                        {
                            if(!methods[i]._g701 && !methods[i].ElvaLin_g500)
                            {
                                string name = ElvaLin_g1450.ElvaLin_g1470(line, methods[i], className, baseClassName);
                                ConvertMethodCalls(ref line, methods[i], name, kind, scope, className, baseClassName, option, matchOption, precedingStatements, lines, lineIndex, imports, false, ref statementsAdded, inBlock);
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Converts calls to the _g701 members (excluding ElvaLin_g500 ones) of the class key
    /// _g844._g896 derives from the current class. Unlike the instance variant, only _g642._g676
    /// has to contain a dot.
    /// </summary>
    internal static void ConvertOuterClassStaticMethodCalls(ref string line, System.Text.StringBuilder precedingStatements, string baseClassName, string className, bool option, System.Collections.Generic.List<string> lines, int lineIndex, bool matchOption, System.Collections.Generic.List<string> imports, ref bool statementsAdded, bool inBlock)
    {
        if (methodsByClass.Count > 0 && _g1228._g1236( _g642._g676, '.') > -1)
        {
            string currentClass = _g642._g682;
            string outerClass = _g844._g896( currentClass);
            if (methodsByClass.ContainsKey(outerClass))
            {
                _g1317 scope = _g1317.ClassLevel;
                _g1439 kind = _g1439.OuterClassStaticMethods;
                // className is overwritten so that both ElvaLin_g1470 and the own-class test in
                // ConvertMethodCalls compare against the derived class rather than the caller's
                // class.
                className = outerClass;
                System.Collections.Generic.List<ElvaLin_g2295> methods = methodsByClass[outerClass];
                for (int i = 0; i < methods.Count; i++)
                {
                    if(methods[i]._g701 && !methods[i].ElvaLin_g500)
                    {
                        string name = ElvaLin_g1450.ElvaLin_g1470(line, methods[i], className, baseClassName);
                        ConvertMethodCalls(ref line, methods[i], name, kind, scope, className, baseClassName, option, matchOption, precedingStatements, lines, lineIndex, imports, false, ref statementsAdded, inBlock);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Converts calls found through methodIndex in four passes over one line: calls made through
    /// the keyword held in _g2057._g2223, calls through the keyword in _g2057._g2083, names
    /// following the keyword in _g2057._g2177, and names following any dot. Every pass edits the
    /// same line through ref, so later passes see earlier rewrites.
    /// </summary>
    internal static void ConvertGlobalMethodCalls(ref string line, System.Text.StringBuilder precedingStatements, string baseClassName, string className, bool option, System.Collections.Generic.List<string> lines, int lineIndex, bool matchOption, System.Collections.Generic.List<string> imports, ref bool statementsAdded, bool inBlock)
    {
        // With an empty method index no pass can find a candidate, so the method returns at once.
        if (methodIndex._g1307 == 0)
            return;

        _g1317 scope = _g1317.Global;
        _g1439 kind = _g1439.GlobalMethods;

        // Only taken when a class name is known, the line contains the keyword followed by "(",
        // and the class name itself does not occur anywhere in the line.
        if(className.Length > 0 && _g1238.ElvaLin_g1275( line, _g2057._g2223 + "(", 0, false, true) > -1 && _g1238._g1274( line, className, 0) == -1)
        {
            System.Collections.Generic.List<ElvaLin_g2295> candidates = methodIndex._g1309( className);
            if (candidates != null)
            {
                foreach (var method in candidates)
                {
                    // Of the index entries filed under the class name, only those whose owner
                    // _g1377 equals it are converted, with the keyword text as the name and
                    // ClassLevel scope.
                    if(method._g1377 == className)
                    {
                        ConvertMethodCalls(ref line, method, _g2057._g2223, kind, _g1317.ClassLevel, className, baseClassName, option, matchOption, precedingStatements, lines, lineIndex, imports, false, ref statementsAdded, inBlock);
                    }
                }
            }
        }
        // Same pass for the base class: requires a base class name, the base keyword followed by
        // "(", and no occurrence of the base class name in the line.
        if(baseClassName.Length > 0 && _g1238.ElvaLin_g1275( line, _g2057._g2083 + "(", 0, false, true) > -1 && _g1238._g1274( line, baseClassName, 0) == -1)
        {
            System.Collections.Generic.List<ElvaLin_g2295> candidates = methodIndex._g1309( baseClassName);
            if (candidates != null)
            {
                foreach (var method in candidates)
                {
                    if(method._g1377 == baseClassName)
                    {
                        ConvertMethodCalls(ref line, method, _g2057._g2083, kind, _g1317.ClassLevel, className, baseClassName, option, matchOption, precedingStatements, lines, lineIndex, imports, false, ref statementsAdded, inBlock);
                    }
                }
            }
        }

        // Created on first use; it stops a type name that occurs several times in the line from
        // being processed again, as one ConvertMethodCalls run already covers every occurrence.
        var seenTypeNames = (System.Collections.Generic.HashSet<string>)null;
        int keywordIndex = -1;
        // Each search resumes one character after the previous keyword, measured in the line as it
        // stands after any rewrite.
        while ((keywordIndex = _g1238.ElvaLin_g1275( line, _g2057._g2177, keywordIndex + 1, false, true)) > -1)
        {
            int start = keywordIndex + _g2057._g2177.Length;
            // _g446.ElvaLin_g455 reads the type name from the text after the keyword; an empty
            // result skips this occurrence.
            string typeName = _g446.ElvaLin_g455( line.Substring( start));
            if(typeName.Length > 0)
            {
                if (seenTypeNames == null)
                {
                    seenTypeNames = new System.Collections.Generic.HashSet<string>();
                    seenTypeNames.Add( typeName);
                }
                else
                {
                    // A repeated type name leads to continue; the next search still advances
                    // because it starts at keywordIndex + 1.
                    if(seenTypeNames.Contains( typeName))
                        continue;
                    seenTypeNames.Add( typeName);
                }
                // The name looked up in the index is derived from the type name by _g844._g863;
                // only entries with ElvaLin_g500 set whose _g1441 _g903._g953 matches against the
                // type name are converted.
                string methodName = _g844._g863( typeName);
                System.Collections.Generic.List<ElvaLin_g2295> candidates = methodIndex._g1309( methodName);
                if (candidates != null)
                {
                    foreach (var method in candidates)
                    {
                        if(method.ElvaLin_g500 && _g903._g953( typeName, method._g1441))
                        {
                            ConvertMethodCalls(ref line, method, methodName, kind, _g1317.ClassLevel, className, baseClassName, option, matchOption, precedingStatements, lines, lineIndex, imports, false, ref statementsAdded, inBlock);
                        }
                    }
                }
            }
        }

        // Last pass: every identifier that follows a dot is looked up in methodIndex, once per
        // distinct name.
        var seenMemberNames = (System.Collections.Generic.HashSet<string>)null;
        int dotIndex = -1;
        while ((dotIndex = _g1238._g1274( line, '.', dotIndex + 1)) > -1)
        {
            // A dot as the last character ends the whole method, since nothing follows it to read
            // a name from.
            if(dotIndex == line.Length - 1)
            {
                return;
            }
            int start = dotIndex + 1;
            string memberName = _g446._g454( line.Substring( start));
            if(memberName.Length > 0)
            {
                if (seenMemberNames == null)
                {
                    seenMemberNames = new System.Collections.Generic.HashSet<string>();
                    seenMemberNames.Add( memberName);
                }
                else
                {
                    // A repeated member name is skipped; the search still moves on because it
                    // starts at dotIndex + 1.
                    if(seenMemberNames.Contains( memberName))
                        continue;
                    seenMemberNames.Add( memberName);
                }
                System.Collections.Generic.List<ElvaLin_g2295> candidates = methodIndex._g1309( memberName);
                if (candidates != null)
                {
                    foreach (var method in candidates)
                    {
                        // ElvaLin_g500 entries are left to the earlier passes; the rest are
                        // matched under their stored name _g203 with Global scope.
                        if(!method.ElvaLin_g500)
                            ConvertMethodCalls(ref line, method, method._g203, kind, scope, className, baseClassName, option, matchOption, precedingStatements, lines, lineIndex, imports, false, ref statementsAdded, inBlock);
                    }
                }
                // Moves the search past the name: dot at 4 and "Run" at 5 to 7 gives dotIndex 6,
                // so the next search starts at 7.
                dotIndex += memberName.Length - 1;
            }
        }
    }

    /// <summary>
    /// Finds every occurrence of one method's name in the line and converts each through
    /// ConvertMethodCall. It first decides whether the method applies at all: for global and outer
    /// static kinds the method's owner _g1377 must be the current class or the base class, delegate
    /// variables always apply, and other kinds apply when an owner is recorded. Nothing happens
    /// when _g2296 is set or the name is absent from the line.
    /// </summary>
    private static void ConvertMethodCalls(ref string line, ElvaLin_g2295 method, string name, _g1439 kind, _g1317 scope, string className, string baseClassName, bool option, bool matchOption, System.Text.StringBuilder precedingStatements, System.Collections.Generic.List<string> lines, int lineIndex, System.Collections.Generic.List<string> imports, bool isUnderscoreAlias, ref bool statementsAdded, bool inBlock)
    {
        if (method._g2296)
            return;

        // Cheap pre-check so the costlier occurrence search runs only when the text occurs
        // somewhere in the line.
        if(_g1238._g1274( line, name, 0) == -1)
            return;

        var classLevelMatch = false;
        var memberMatch = false;
        if (kind == _g1439.GlobalMethods || kind == _g1439.OuterClassStaticMethods)
        {
            bool inOwnClass;
            if (kind == _g1439.GlobalMethods)
            {
                inOwnClass = className == method._g1377;
            }
            else if (kind == _g1439.OuterClassStaticMethods)
            {
                // Also accepts a className ending in "." plus the owner, e.g. owner "Inner"
                // matches className "Outer.Inner".
                inOwnClass = className == method._g1377 || _g1228._g1233( className, "." + method._g1377);
            }
            else
            {
                inOwnClass = false;
            }

            bool inBaseClass;
            if (inOwnClass)
            {
                inBaseClass = false;
            }
            else
            {
                // The base class is tested only when the own-class test failed, with the same
                // exact-or-dotted-suffix rule.
                inBaseClass = baseClassName == method._g1377 || _g1228._g1233( baseClassName, "." + method._g1377);
            }

            if(inOwnClass || inBaseClass)
                classLevelMatch = true;
        }
        else if(kind == _g1439.DelegateVariable)
            memberMatch = true;
        else if(method._g1377.Length > 0)
            memberMatch = true;

        // Neither flag set means the method belongs to an unrelated class, so the line stays
        // unchanged.
        if(classLevelMatch || memberMatch)
        {
            int position = -1;
            int start;
            int end;
            string qualifier;
            string typeArguments;
            // _g506._g509 returns the next occurrence after position and reports its qualifier,
            // type arguments and span; a class-level match forces ClassLevel scope. Because
            // ConvertMethodCall updates position and end by ref, the next search starts after any
            // inserted text.
            while ((position = _g506._g509( line, name, classLevelMatch?_g1317.ClassLevel:scope, position, method._g701, method._g1441, method.ElvaLin_g700, method.ElvaLin_g2285, method._g501 && !method._g1777, out qualifier, out typeArguments, className, out start, out end, method._g707, method._g1817 != null && method._g1817._g2258, matchOption, ElvaLin_g505.UserCode)) > -1)
            {
                // An occurrence is skipped only when all hold: the method is flagged _g2299, it is
                // unqualified, the text there starts with _g2057._g2148 followed by
                // _g2057.ElvaLin_g2105, and only blanks precede it on the line.
                if(!method._g2299 || qualifier.Length > 0 || !_g1228._g1232( line.Substring( position), _g2057._g2148 + _g2057.ElvaLin_g2105) || position != 0 && line.Substring( 0, position).Trim().Length != 0)
                {
                    // Member matches whose qualifier is the keyword in _g2057._g2223 are not
                    // converted.
                    if(!memberMatch || !(qualifier == _g2057._g2223))
                    {
                        ConvertMethodCall(ref line, ref start, ref position, ref end, name, method, qualifier, classLevelMatch || method.ElvaLin_g500, typeArguments, precedingStatements, lines, lineIndex, imports, ref statementsAdded, inBlock);
                        // Underscore alias only: once the call is converted and still begins with
                        // '_', that underscore is removed and an unqualified call is qualified,
                        // with className plus "." for _g701 methods and "this." otherwise.
                        // Example: "_Run()" in class C with _g701 becomes "C.Run()", and position
                        // and end move on by the two inserted characters.
                        if(isUnderscoreAlias && position < line.Length - 1 && _g1228._g1232( line.Substring( position), name) && _g1228.ElvaLin_g1230( name, '_'))
                        {
                            line = line.Remove( position, 1);
                            if (qualifier.Length == 0)
                            {
                                if (method._g701)
                                {
                                    line = line.Insert( position, className + ".");
                                    position = position + className.Length + 1;
                                    end = end + className.Length + 1;
                                }
                                else
                                {
                                    line = line.Insert( position, "this.");
                                    position = position + "this.".Length;
                                    end = end + "this.".Length;
                                }
                            }
                        }
                    }
                }
            }

            if(isUnderscoreAlias && _g1228.ElvaLin_g1230( name, '_'))
                name = name.Substring( 1);
        }
    }

    /// <summary>
    /// Rewrites a single call whose name starts at position; start, position and end are kept in
    /// step with every edit so the caller's search loop can continue. Steps in order: parentheses
    /// or name form, type arguments, argument conversion and default filling, name prefixes,
    /// return-type conversion, replacement with the registered spelling, and finally the _g2291
    /// rewrite.
    /// </summary>
    private static void ConvertMethodCall(ref string line, ref int start, ref int position, ref int end, string name, ElvaLin_g2295 method, string qualifier, bool isMemberAccess, string typeArguments, System.Text.StringBuilder precedingStatements, System.Collections.Generic.List<string> lines, int lineIndex, System.Collections.Generic.List<string> imports, ref bool statementsAdded, bool inBlock)
    {
        bool parenthesesAdded = false;
        string genericPart = "";
        // _g501 methods without _g1777 go through _g1101._g1146; other methods that are not
        // ElvaLin_g500 and have no required parameters may get parentheses from _g1101._g1144.
        if (method._g501 && !method._g1777)
        {
            _g1101._g1146(ref line, name, position, ref end);
        }
        else if (!method.ElvaLin_g500 && method.ElvaLin_g2300 == 0)
        {
            _g1101._g1144(ref line, out parenthesesAdded, name, position, method._g1817 != null && (method._g1817.ElvaLin_g2250 || method._g1817.ElvaLin_g2275), method._g499);

            // The added "()" is two characters, so end moves by 2, e.g. "Run" at 10 to 13 becomes
            // "Run()" ending at 15.
            if (parenthesesAdded)
                end = end + 2;
        }

        // Everything up to the type-argument inference below applies only to methods with at least
        // one parameter (_g503 > 0).
        if(method._g503 > 0)
        {
            // Length is taken before _g1518 so end shifts by exactly what that call changed; a
            // line that shrinks by 5 moves end back by 5.
            int originalLength = line.Length;

            if(ElvaLin_g1490._g1518( ref line, out genericPart, false, position, position + name.Length + 1))
            {
                end = end + (line.Length - originalLength);
            }

            if(method._g1777 && method.ElvaLin_g2300 == 0)
            {
                _g1101._g1144(ref line, out parenthesesAdded, name, position, method._g1817.ElvaLin_g2250 || method._g1817.ElvaLin_g2275, true);

                if (parenthesesAdded)
                    end = end + 2;
            }

            string callName;
            // No opening parenthesis after the name means there is no argument list to work on, so
            // the rest of the conversion is skipped for this occurrence.
            int openParen = _g844.ElvaLin_g850( line, position, name, out callName);
            if(openParen == -1)
                return;
            // Reads the text inside the round brackets that start at openParen.
            string arguments = _g123._g124( line, openParen, _g122.Round);
            if(arguments.Length > 0)
            {
                // The original length is kept because the splice below must replace exactly the
                // old argument span, even after ConvertArguments has changed the line.
                int argumentsLength = arguments.Length;
                bool mismatch;
                bool statementsInserted;
                bool statementsAppended;

                string convertedArguments = ConvertArguments(ref line, arguments, method._g503, method.ElvaLin_g2300, name, method.ElvaLin_g705, precedingStatements, lines, lineIndex, imports, qualifier, typeArguments,method._g706, out mismatch, out statementsInserted, out statementsAppended, ref statementsAdded, inBlock);
                // An empty result (argument count out of range) or a type mismatch leaves this
                // call as it is.
                if(convertedArguments.Length == 0 || mismatch)
                    return;
                // When ConvertArguments put statements into the line, all offsets are stale, so
                // the name is found again from the start of the line and openParen and end are
                // recomputed from the closing bracket.
                if (statementsInserted || statementsAppended)
                {
                    position = _g1238._g1274( line, name, 0);
                    if(position == -1)
                        return;
                    openParen = _g844.ElvaLin_g850( line, position, name, out callName);
                    end = _g123._g128( line, openParen, _g122.Round) + 1;
                }

                // Replaces the old argument text after "(" with the converted one; e.g. "a, b" (4
                // chars) to "x, b, c" (7 chars) moves end by 3.
                _g1238._g1266( ref line, openParen + 1, argumentsLength, convertedArguments);
                end = end + (convertedArguments.Length - argumentsLength);
            }

            if(method._g1777)
            {
                string firstPart, secondPart;
                // ElvaLin_g1640._g1687 splits the line around the call into firstPart and
                // secondPart; the _g1768 rewrite below depends on that split.
                if(ElvaLin_g1640._g1687( line, name, position, out firstPart, out secondPart))
                {
                    if(method._g1768)
                    {
                        // Fills trailing optional arguments with their defaults. Example: 3
                        // parameters, 1 required, call "(x)": argumentCount 1, so ", " plus the
                        // second default and then ", " plus the third default are inserted before
                        // ")".
                        if(method._g503 > method.ElvaLin_g2300)
                        {
                            int closeParen = _g123._g128( line, openParen, _g122.Round);
                            if(closeParen > -1)
                            {
                                string existingArguments = _g123._g124( line, openParen, closeParen).Trim();
                                int argumentCount;
                                // Empty bracket text counts as zero arguments rather than one
                                // empty argument.
                                if(existingArguments.Length == 0)
                                    argumentCount = 0;
                                else
                                    argumentCount = _g1238._g1272( existingArguments, ',', false).Length;
                                if(argumentCount >= method.ElvaLin_g2300)
                                {
                                    for (int argumentIndex = argumentCount + 1; argumentIndex <= method._g503; argumentIndex++)
                                    {
                                        if(argumentIndex > 1)
                                        {
                                            line = line.Insert( closeParen, ", ");
                                            closeParen = closeParen + ", ".Length;
                                        }
                                        line = line.Insert( closeParen, method.ElvaLin_g705[argumentIndex - 1]._g1424);
                                        closeParen = closeParen + method.ElvaLin_g705[argumentIndex - 1]._g1424.Length;
                                        end = end + method.ElvaLin_g705[argumentIndex - 1]._g1424.Length;
                                    }
                                }
                            }
                        }

                        // The call is renamed to _g2057._g2212 plus "_" plus the name, and
                        // _g559._g569 rebuilds the line from the two parts; openParen, name and
                        // end all move by the prefix length.
                        string prefix = _g2057._g2212 + "_";
                        _g559._g569(ref line, name, position, secondPart, firstPart, prefix + name);
                        openParen = openParen + prefix.Length;
                        name = prefix + name;
                        end = end + prefix.Length;
                    }
                }
                else if(method._g1767)
                {
                    // Without a split, _g1767 methods get the _g2057._g2152 prefix inserted
                    // directly in front of the name.
                    string prefix = _g2057._g2152 + "_";
                    line = line.Insert( position, prefix);
                    openParen = openParen + prefix.Length;
                    name = prefix + name;
                    end = end + prefix.Length;
                }
            }

            // Generic methods with no explicit type arguments get them inferred by _g404._g406
            // from the argument text and the parameter list.
            if(method._g499 && typeArguments.Length == 0 && arguments.Length > 0)
                typeArguments = _g404._g406( arguments, method.ElvaLin_g705);
        }

        // Return-type conversion runs only if the name still starts at position; position then
        // moves by however far start moved inside ElvaLin_g2280.
        if(method._g499 || method._g501 && method._g1767)
        {
            if(position < line.Length && _g1238.ElvaLin_g1250( line.Substring( position), name))
            {
                int previousStart = start;

                method._g1817.ElvaLin_g2280(ref line, qualifier, ref start, ref end, typeArguments, imports, false);
                position = position + (start - previousStart);
            }
        }

        // Unless _g1852._g1872 is set, text that ElvaLin_g1250 accepts as the name but _g1232 does
        // not is overwritten with the registered name.
        if(!_g1852._g1872 && _g1238.ElvaLin_g1250( line.Substring( position), name) && !_g1228._g1232( line.Substring( position), name))
        {
            // An unqualified, parameterless name is rewritten only when ElvaLin_g465._g472 rejects
            // it.
            if(qualifier.Length != 0 || method._g503 != 0 || !ElvaLin_g465._g472( name))
            {
                _g1238._g1266( ref line, position, name.Length, name);
            }
        }

        // Names of _g2291 methods that are not ElvaLin_g500 are replaced with the form
        // _g153.ElvaLin_g165 produces.
        if(method._g2291 && !method.ElvaLin_g500 && position < line.Length && _g1238.ElvaLin_g1250( line.Substring( position), name))
            _g1238._g1266( ref line, position, name.Length, _g153.ElvaLin_g165( name));
    }

    /// <summary>
    /// Converts the comma-separated argument text of one call and returns the new text, or "" to
    /// tell the caller to keep the call unchanged. Temporary declarations and assign-back
    /// statements go into the surrounding code through _g844._g893 and _g844._g894, reported by
    /// statementsInserted and statementsAppended. When _g1101._g1176 reorders the arguments, the
    /// result is rebuilt with named arguments at the end.
    /// </summary>
    private static string ConvertArguments(ref string line, string arguments, int parameterCount, int requiredCount, string methodName, System.Collections.Generic.List<ElvaLin_g1420> parameters, System.Text.StringBuilder precedingStatements, System.Collections.Generic.List<string> lines, int lineIndex, System.Collections.Generic.List<string> imports, string qualifier, string typeArguments, bool checkTypes, out bool mismatch, out bool statementsInserted, out bool statementsAppended, ref bool statementsAdded, bool inBlock)
    {
        mismatch = false;
        statementsInserted = false;
        statementsAppended = false;

        string[] argumentList = _g1238._g1272( arguments, ',', false);
        // Counts outside the accepted range give "": with 3 parameters and 1 required, 4 arguments
        // are rejected.
        if(argumentList.Length > parameterCount || argumentList.Length < requiredCount)
            return "";

        var reordered = false;
        System.Collections.Generic.List<int> order;
        // _g1176 can rewrite arguments and report an order, so the list is split again from the
        // new text.
        if(_g1101._g1176(ref arguments, parameterCount, parameters, out order))
        {
            reordered = true;
            argumentList = _g1238._g1272( arguments, ',', false);
        }

        int index;
        if (checkTypes)
        {
            // The type check indexes parameters by argument position, which the count check above
            // keeps in range.
            for (index = 0; index < argumentList.Length; index++)
            {
                if(!_g903._g949( argumentList[index].Trim(), parameters[index]))
                {
                    mismatch = true;
                    return "";
                }
            }
        }

        string result = "";
        // Empty slots such as "f(a, , c)" are filled with the parameter default _g1424 only when
        // the method has optional parameters.
        bool hasOptional = parameterCount > requiredCount;

        for (int i = 0; i < argumentList.Length; i++)
        {
            argumentList[i] = argumentList[i].Trim();
            if(hasOptional && argumentList[i].Length == 0)
                argumentList[i] = parameters[i]._g1424;

            string originalArgument = argumentList[i];

            bool isResolved;
            // A resolved type gives names derived from parameterType; otherwise the parameter's
            // declared texts _g1427 and _g1426 are used.
            var parameterType = parameters[i].ElvaLin_g1430(qualifier, typeArguments, out isResolved);
            var isNullable = parameterType != null && parameterType._g1034;
            string typeName;
            string arraySuffix;
            if(isResolved)
            {
                typeName = _g404._g419( parameterType._g714);
                arraySuffix = _g844._g887( parameterType._g1024);
            }
            else
            {
                typeName = parameters[i]._g1427;
                arraySuffix = parameters[i]._g1426;
            }

            if(parameterType != null)
            {
                // For parameters flagged _g1421 or _g1422 whose argument is a known variable, a
                // converted value goes into a temporary: a declaration is placed before the
                // statement, the temporary is passed, and an assignment back to the original
                // variable is appended.
                if (parameters[i]._g1421 || parameters[i]._g1422)
                {
                    bool converted;
                    var argument = argumentList[i];
                    if(IsVariable( argument))
                    {
                        var blockKind = _g844._g892( line, inBlock);
                        // Inside do-while and switch blocks no temporary is introduced and the
                        // argument keeps its original form.
                        if(blockKind != _g842.DoWhileBlock && blockKind != _g842.SwitchBlock)
                        {
                            var originalText = argument;
                            parameterType._g1043(ref argument, typeArguments, false, out converted);
                            if(converted)
                            {
                                var tempName = _g1328._g1354;
                                var declaration = parameters[i].ElvaLin_g1425 + parameters[i]._g714 + parameters[i]._g1024 + " " + tempName + " = " + argument + ";";
                                argumentList[i] = tempName;
                                _g844._g893( ref line, blockKind, precedingStatements, declaration, lines, lineIndex, ref statementsAdded, ref statementsInserted, "");

                                var assignment = originalText + " = " + tempName;
                                _g844._g894( ref line, blockKind, lines, lineIndex, assignment, ref statementsAppended);

                                bool isIf = blockKind == _g842.IfBlock;
                                bool isElseIf = blockKind == _g842.ElseIfBlock;
                                bool isWhile = blockKind == _g842.WhileBlock;
                                // For if, else-if and while blocks AddVariable runs between
                                // _g1096.ElvaLin_g1100 and _g1096._g1099; the finally block makes
                                // the second call run even when AddVariable throws.
                                if(isIf || isElseIf || isWhile)
                                    _g1096.ElvaLin_g1100();
                                try
                                {
                                    // The temporary becomes a local so later lookups in this
                                    // statement can resolve its type.
                                    AddVariable( tempName, "", false, "", parameters[i].ElvaLin_g1425, parameters[i]._g714, parameters[i]._g1024, false, false, (parameters[i]._g1024.Length > 0), false, false, false, false, false, false, false);
                                }
                                finally
                                {
                                    if (isIf || isElseIf || isWhile)
                                        _g1096._g1099();
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Arguments to other parameters are converted in place by the parameter type.
                    bool changed;
                    parameterType._g1043(ref argumentList[i], typeArguments, false, out changed);
                }
            }

            if(parameters[i]._g1421 || parameters[i]._g1422)
            {
                // Skipped when the argument already contains either prefix keyword followed by a
                // space, which keeps the prefix from being added twice.
                if(_g1238.ElvaLin_g1275( argumentList[i], _g2057._g2206 + " ", 0, false, true) == -1 && _g1238.ElvaLin_g1275( argumentList[i], _g2057.ElvaLin_g2190 + " ", 0, false, true) == -1)
                {
                    // Calls through the keywords in _g2057._g2083 or _g2057._g2223 never get
                    // temporaries but still get the prefix below.
                    if(methodName != _g2057._g2083 && methodName != _g2057._g2223)
                    {
                        bool isCall;
                        bool needsTemporary;
                        bool needsAssignBack;
                        bool flag;
                        _g842 blockKind;
                        // _g1692 inspects the original argument and the line, reporting whether a
                        // temporary is needed, whether to assign back, and the block kind that
                        // decides where statements go.
                        ElvaLin_g1640._g1692(line, originalArgument, out isCall, out needsTemporary, out needsAssignBack, out flag, out blockKind, inBlock);

                        if(needsTemporary)
                        {
                            // A call argument loses its trailing "()" before the declaration is
                            // built, e.g. "GetX()" becomes "GetX".
                            if(isCall && _g1228._g1233( argumentList[i], "()"))
                                argumentList[i] = argumentList[i].Substring( 0, argumentList[i].Length - 2);
                            string replacement;
                            string declaration;
                            // _g1421 parameters get a declaration that uses the argument value
                            // (_g1147); _g1422 parameters get one without it (_g1148).
                            if(parameters[i]._g1421)
                            {
                                _g1101._g1147(parameters[i]._g203, parameterType._g1023, typeName, arraySuffix, argumentList[i], flag, out declaration, out replacement);
                            }
                            else
                            {
                                _g1101._g1148(parameters[i]._g203, parameterType._g1023, typeName, arraySuffix, out declaration, out replacement);
                            }
                            declaration = _g1921._g1927( declaration, true, false, null, false, true);
                            argumentList[i] = replacement;
                            _g844._g893( ref line, blockKind, precedingStatements, declaration, lines, lineIndex, ref statementsAdded, ref statementsInserted, "");

                            if(needsAssignBack)
                            {
                                _g844._g894( ref line, blockKind, lines, lineIndex, originalArgument + " = " + replacement, ref statementsAppended);
                            }
                        }
                    }

                    if(parameters[i]._g1421)
                        argumentList[i] = _g2057._g2206 + " " + argumentList[i];
                    else
                        argumentList[i] = _g2057.ElvaLin_g2190 + " " + argumentList[i];
                }
            }

            // A literal "null" passed to a non-nullable parameter of non-array type is replaced by
            // the value _g1888._g1901 builds for that type, which may add to imports.
            if(parameterType != null && !isNullable && argumentList[i] == "null" && parameterType._g1024.Length == 0)
            {
                argumentList[i] = _g1888._g1901( parameterType._g1023, parameterType._g714, false, imports);
            }

            if(i == argumentList.Length - 1)
            {
                result = result + argumentList[i];
            }
            else
            {
                result = result + argumentList[i] + ", ";
            }
        }

        // Rebuilds the joined text in the order from _g1176: entries are positional until the
        // first order value other than -1, and from then on every entry is written as name: value.
        // Example: order [-1, 2, 1] yields parts[0], then the third parameter name with parts[2],
        // then the second with parts[1].
        if(reordered && order != null)
        {
            string[] parts = _g1238._g1272( result, ',', false);
            result = "";
            bool named = false;

            for (int j = 0; j < order.Count; j++)
            {
                int position = order[j];
                if(!named && position != -1) named = true;
                if(j > 0)
                    result += ", ";
                if(named)
                    result = result + parameters[position]._g203 + ": " + parts[position].Trim();
                else
                    result += parts[j].Trim();
            }
        }

        return result;
    }

    internal static void ClearLocalVariables()
    {
        localVariables.Clear();
    }
    /// <summary>
    /// Removes every local whose depth _g2289 is at or above depth; i-- after RemoveAt re-checks
    /// the element shifted into slot i. Depths [0, 1, 2] with depth 1 leave [0].
    /// </summary>
    internal static void RemoveLocalVariablesFromDepth(int depth)
    {
        for (int i = 0; i < localVariables.Count; i++)
        {
            if(localVariables[i]._g2289 >= depth)
            {
                localVariables.RemoveAt( i);
                i--;
            }
        }
    }
    /// <summary>
    /// Same removal pattern for locals whose ElvaLin_g2290 flag is set.
    /// </summary>
    internal static void RemoveMarkedLocalVariables()
    {
        for (int i = 0; i < localVariables.Count; i++)
        {
            if(localVariables[i].ElvaLin_g2290)
            {
                localVariables.RemoveAt( i);
                i--;
            }
        }
    }

    /// <summary>
    /// Appends the text with its directive to the static or instance list of the current class key,
    /// creating the list on first use; order of calls is kept.
    /// </summary>
    internal static void AddClassEntry(string text, bool isStatic, ElvaLin_g685 directive)
    {
        var currentClass = _g642._g682;

        if (isStatic)
        {
            if(!staticEntries.ContainsKey( currentClass))
                staticEntries.Add( currentClass, new System.Collections.Generic.List<_g1446>());
            staticEntries[currentClass].Add( new _g1446( text, directive));
        }
        else
        {
            if(!instanceEntries.ContainsKey( currentClass))
                instanceEntries.Add( currentClass, new System.Collections.Generic.List<_g1446>());
            instanceEntries[currentClass].Add( new _g1446( text, directive));
        }
    }
    internal static void AddExtraEntry(string text, ElvaLin_g685 directive)
    {
        var currentClass = _g642._g682;

        if(!extraEntries.ContainsKey( currentClass))
            extraEntries.Add( currentClass, new System.Collections.Generic.List<_g1446>());
        extraEntries[currentClass].Add( new _g1446( text, directive));
    }
    internal static void AddOtherEntry(string text, ElvaLin_g685 directive)
    {
        var currentClass = _g642._g682;

        if(!otherEntries.ContainsKey( currentClass))
            otherEntries.Add( currentClass, new System.Collections.Generic.List<_g1446>());
        otherEntries[currentClass].Add( new _g1446( text, directive));
    }

    /// <summary>
    /// The four getters return the stored list itself, or a fresh empty list for an unknown class,
    /// so the result is never null but adding to an empty result stores nothing.
    /// </summary>
    internal static System.Collections.Generic.List<_g1446> GetInstanceEntries(string className)
    {
        if (instanceEntries.ContainsKey( className))
            return instanceEntries[className];
        else
            return new System.Collections.Generic.List<_g1446>();
    }
    internal static System.Collections.Generic.List<_g1446> GetExtraEntries(string className)
    {
        if (extraEntries.ContainsKey( className))
            return extraEntries[className];
        else
            return new System.Collections.Generic.List<_g1446>();
    }
    internal static System.Collections.Generic.List<_g1446> GetOtherEntries(string className)
    {
        if (otherEntries.ContainsKey( className))
            return otherEntries[className];
        else
            return new System.Collections.Generic.List<_g1446>();
    }
    internal static System.Collections.Generic.List<_g1446> GetStaticEntries(string className)
    {
        if (staticEntries.ContainsKey( className))
            return staticEntries[className];
        else
            return new System.Collections.Generic.List<_g1446>();
    }

    /// <summary>
    /// Empties every collection and both indexes; addingToNamedClass is not touched, as it is only
    /// true during AddFieldToClass.
    /// </summary>
    internal static void Clear()
    {
        instanceEntries.Clear();
        extraEntries.Clear();
        otherEntries.Clear();
        staticEntries.Clear();
        eventHandlers.Clear();
        namesByClass.Clear();
        fieldIndex._g1306();
        fieldsByClass.Clear();
        localVariables.Clear();
        methodIndex._g1306();
        methodsByClass.Clear();
        initializerStatements.Clear();
        writtenInitializerClasses.Clear();
        initializerClasses.Clear();
    }

    internal static ElvaLin_g2295 FindMethod(string name, string className)
    {
        return ElvaLin_g1450._g1466( name, className, methodsByClass);
    }
    internal static ElvaLin_g2295 FindMethodExact(string name, string className)
    {
        return ElvaLin_g1450._g1467( name, className, methodsByClass);
    }

    /// <summary>
    /// Registers a method declaration under the current class key and, unless excluded, in
    /// methodIndex. It has a return type when _g1817 exists with a non-empty ElvaLin_g1425. Return
    /// and parameter types come from the text _g642._g653 gives for _g1428._g209 when that index is
    /// set and the text non-empty, split by _g844._g852; that case also forces option to false.
    /// </summary>
    internal static void AddMethod(ElvaLin_g1810 declaration, string className, bool option)
    {
        bool hasReturnType;
        if(declaration._g1817 == null)
            hasReturnType = false;
        else if (declaration._g1817.ElvaLin_g1425.Length > 0)
            hasReturnType = true;
        else
            hasReturnType = false;

        string name = declaration._g203;
        string typeName, typeSuffix, arraySuffix, resolvedType;
        if(hasReturnType)
        {
            if(declaration._g1428._g209 > -1)
            {
                resolvedType = _g642._g653( declaration._g1428._g209);
                if(resolvedType.Length > 0)
                {
                    _g844._g852( resolvedType, out typeName, out typeSuffix, out arraySuffix);
                    option = false;
                }
                else
                {
                    // Index set but no text found: only the type name from _g1817 is kept and both
                    // suffixes are left empty.
                    typeName = declaration._g1817.ElvaLin_g1425;
                    typeSuffix = "";
                    arraySuffix = "";
                }
            }
            else
            {
                typeName = declaration._g1817.ElvaLin_g1425;
                typeSuffix = declaration._g1817._g2249;
                arraySuffix = declaration._g1817._g1024;
            }
        }
        else
        {
            typeName = "";
            typeSuffix = "";
            arraySuffix = "";
        }

        System.Collections.Generic.List<ElvaLin_g1420> parameters;
        // Parameters stay null when the declaration has none; otherwise each one gets its type
        // replaced through _g1432 when _g653 yields text for it.
        if(declaration.ElvaLin_g705 == null)
            parameters = null;
        else
        {
            parameters = new System.Collections.Generic.List<ElvaLin_g1420>();
            foreach (var source in declaration.ElvaLin_g705)
            {
                var parameter = source._g144;
                if(parameter._g1428._g209 > -1)
                {
                    string parameterTypeText = _g642._g653(parameter._g1428._g209);
                    if(parameterTypeText.Length > 0)
                    {
                        string parameterTypeName, parameterTypeSuffix, parameterArraySuffix;
                        _g844._g852( parameterTypeText, out parameterTypeName, out parameterTypeSuffix, out parameterArraySuffix);
                        parameter._g1432(parameterTypeName,_g404.ElvaLin_g420( parameterTypeSuffix),_g844._g888( parameterArraySuffix));
                    }
                }
                parameters.Add( parameter);
            }
        }

        var method = new ElvaLin_g2295( name, className,typeName, _g404.ElvaLin_g420( typeSuffix), _g844._g888( arraySuffix), declaration._g1812, declaration._g1812, false, hasReturnType, false, declaration._g701, false, _g2281.None, false, false, false, false, false, false, false, false, "", declaration._g1814, declaration._g704, parameters, option, new _g398(), false);

        // The record stores className as its owner, but the list it joins is the one for the
        // current class key.
        var currentClass = _g642._g682;
        if(!methodsByClass.ContainsKey( currentClass))
            methodsByClass.Add( currentClass, new System.Collections.Generic.List<ElvaLin_g2295>());
        methodsByClass[currentClass].Add( method);

        // Only methods that are not ElvaLin_g1445 and whose _g712 fails ElvaLin_g230._g273 become
        // findable through the global index.
        if(!method.ElvaLin_g1445 && !ElvaLin_g230._g273( declaration._g712))
            methodIndex._g1308( method, name);

        System.Collections.Generic.List<_g757> members;
        // For _g701 declarations, an entry is also added to the member list _g762._g108 returns
        // for className.
        if(declaration._g701 && !ElvaLin_g230._g273( declaration._g712) && _g762._g108( className, out members))
        {
            members.Add( new _g757( name, false, false, hasReturnType, declaration._g1814 > 0, declaration._g1814, declaration._g1814, false, declaration._g1817 != null && declaration._g1817._g2258));
        }
    }

    /// <summary>
    /// Registers a property declaration as a parameterless method record with the same type
    /// resolution as AddMethod, the suffixes passed as plain text and the inverse of _g1813 as one
    /// of the record flags; indexing and the _g701 member entry follow AddMethod's rules.
    /// </summary>
    internal static void AddProperty(ElvaLin_g1810 declaration, string className, bool option)
    {
        var name = declaration._g203;

        string typeName, typeSuffix, arraySuffix, typeText, resolvedType;
        if(declaration._g1428._g209 > -1)
        {
            resolvedType = _g642._g653( declaration._g1428._g209);
            if(resolvedType.Length > 0)
            {
                typeText = resolvedType;
                _g844._g852( typeText, out typeName, out typeSuffix, out arraySuffix);
                option = false;
            }
            else
            {
                typeName = declaration._g1817.ElvaLin_g1425;
                typeSuffix = "";
                arraySuffix = "";
            }
        }
        else
        {
            typeName = declaration._g1817.ElvaLin_g1425;
            typeSuffix = declaration._g1817._g2249;
            arraySuffix = declaration._g1817._g1024;
        }

        var currentClass = _g642._g682;
        var method = new ElvaLin_g2295( name, className, typeName, typeSuffix, arraySuffix, declaration._g1812, declaration._g1812, true, false, false, declaration._g701, false, _g2281.None, false, false, false, !declaration._g1813, false, false, false, false, "", 0, 0, null, option, new _g398(), false);
        if(!methodsByClass.ContainsKey( currentClass))
            methodsByClass.Add( currentClass, new System.Collections.Generic.List<ElvaLin_g2295>());
        methodsByClass[currentClass].Add( method);

        if(!method.ElvaLin_g1445 && !ElvaLin_g230._g273( declaration._g712))
            methodIndex._g1308( method, name);

        System.Collections.Generic.List<_g757> members;
        if(declaration._g701 && !ElvaLin_g230._g273( declaration._g712) && _g762._g108( className, out members))
        {
            members.Add( new _g757( name, false, true, false, false, 0, 0, false, declaration._g1817._g2258));
        }
    }

    /// <summary>
    /// Registers a property as a field instead: it resolves its type like AddProperty, then calls
    /// AddVariable with modifiers "protected" when _g1812 is set and "public" otherwise, marking it
    /// an array when the array suffix is non-empty.
    /// </summary>
    internal static void AddPropertyAsField(ElvaLin_g1810 declaration, string className, bool option)
    {
        var name = declaration._g203;

        string typeName, typeSuffix, arraySuffix, typeText, resolvedType;
        if(declaration._g1428._g209 > -1)
        {
            resolvedType = _g642._g653( declaration._g1428._g209);
            if(resolvedType.Length > 0)
            {
                typeText = resolvedType;
                _g844._g852( typeText, out typeName, out typeSuffix, out arraySuffix);
                option = false;
            }
            else
            {
                typeName = declaration._g1817.ElvaLin_g1425;
                typeSuffix = "";
                arraySuffix = "";
            }
        }
        else
        {
            typeName = declaration._g1817.ElvaLin_g1425;
            typeSuffix = declaration._g1817._g2249;
            arraySuffix = declaration._g1817._g1024;
        }

        // addingToNamedClass is false here, so the field is filed under the current class key
        // rather than className.
        AddVariable( name, className, true, declaration._g1812?"protected":"public", typeName, typeSuffix, arraySuffix, false, declaration._g701, (arraySuffix.Length > 0), false, declaration._g1812, false, false, false, option, false);

        System.Collections.Generic.List<_g757> members;
        if(declaration._g701 && _g762._g108( className, out members))
        {
            members.Add( new _g757( name, true, false, false, false, 0, 0, false, declaration._g1817._g2258));
        }
    }

    internal static void RegisterMember(_g711 declaration, string className)
    {
        // Always registers through _g1457; _g1456 is called as well only when _g712 fails
        // ElvaLin_g230._g273.
        ElvaLin_g1450._g1457(declaration._g203, className, _g642._g682, declaration._g713, declaration._g714, false, false, false);
        if(!ElvaLin_g230._g273( declaration._g712))
        {
            ElvaLin_g1450._g1456(declaration._g203, className, _g642._g682, declaration._g713, declaration._g714, false, false);
        }
    }

    internal static void MergeMembers(string typeName, string className, string baseTypeName, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ElvaLin_g1440>> membersByName, System.Collections.Generic.List<ElvaLin_g1440> members)
    {
        ElvaLin_g775.ElvaLin_g840(typeName, className, baseTypeName, fieldsByClass, fieldIndex, methodsByClass, methodIndex, membersByName, members);
    }
    internal static void MergeMembersAlternate(string typeName, string className, string baseTypeName, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ElvaLin_g1440>> membersByName, System.Collections.Generic.List<ElvaLin_g1440> members)
    {
        ElvaLin_g775._g841( typeName, className, baseTypeName, fieldsByClass, fieldIndex, methodsByClass, methodIndex, membersByName, members);
    }

    /// <summary>
    /// Records event handler entries for handlerName under the current class key. If the line
    /// contains " " plus the keyword in _g2057._g2153 plus " ", each comma-separated name after it
    /// becomes one entry, with the expression from ElvaLin_g1640.ElvaLin_g1700 and the owner read
    /// before the last dot. With no such list, a line containing _g2057._g2133 after its first
    /// character yields a single entry with empty owner and event name.
    /// </summary>
    internal static void AddEventHandlers(string line, string handlerName, string ownerName)
    {
        string eventList = "";
        int handlesIndex = _g1238._g1274( line, " " + _g2057._g2153 + " ", 0);
        // Skips the keyword and its two surrounding spaces: keyword length 7 found at 20 gives a
        // list starting at 29.
        if (handlesIndex > 0)
            eventList = line.Substring( handlesIndex + _g2057._g2153.Length + 2).Trim();

        if (eventList.Length > 0)
        {
            string[] events = _g1238._g1272( eventList, ',', false);
            foreach (string item in events)
            {
                string eventName = item.Trim();
                if (eventName.Length > 0)
                {
                    string eventExpression = ElvaLin_g1640.ElvaLin_g1700(false, line, handlerName, eventName);
                    if (eventExpression.Length > 0)
                    {
                        string currentClass = _g642._g682;
                        if (!eventHandlers.ContainsKey( currentClass))
                        {
                            eventHandlers.Add( currentClass, new System.Collections.Generic.List<_g2317>());
                        }

                        bool add;
                        // Events through the _g2083 keyword are never recorded; those through the
                        // _g2223 keyword only when more than one dot follows, e.g.
                        // keyword.button.Click is kept but keyword.Click is not.
                        if (_g1228._g1232(eventName, _g2057._g2083 + "."))
                        {
                            add = false;
                        }
                        else if (_g1228._g1232( eventName, _g2057._g2223 + ".") && _g1238._g1286(eventName, '.', false) == 1)
                        {
                            add = false;
                        }
                        else
                        {
                            add = true;
                        }

                        if (add)
                        {
                            string owner;
                            // The owner is the text before the last dot passed through
                            // _g446._g451, or "" for an event name without a dot.
                            int lastDot = _g1228._g1237( eventName, '.');
                            if(lastDot == -1)
                                owner = "";
                            else
                                owner = _g446._g451( eventName.Substring( 0, lastDot));

                            eventHandlers[currentClass].Add( new _g2317( handlerName, ownerName, eventExpression, owner, eventName));
                        }
                    }
                }
            }
        }
        else
        {
            int index = _g1238._g1274( line, _g2057._g2133, 0, true, false);
            if (index > 0)
            {
                string eventExpression = ElvaLin_g1640.ElvaLin_g1700(false, line, handlerName, "");
                if (eventExpression.Length > 0)
                {
                    var currentClass = _g642._g682;
                    if (!eventHandlers.ContainsKey( currentClass))
                    {
                        eventHandlers.Add( currentClass, new System.Collections.Generic.List<_g2317>());
                    }
                    eventHandlers[currentClass].Add( new _g2317(handlerName, ownerName, eventExpression, "", ""));
                }
            }
        }
    }

    /// <summary>
    /// Hands out the not-yet-taken entries of the current class whose _g2318 _g1249 accepts name,
    /// as pairs of the text after the last dot of ElvaLin_g1920 and the expression _g1609. Each is
    /// marked taken so neither later calls nor GetPendingHandlerStatements return it again.
    /// handlers stays null when the class has no entries and is an empty list when nothing matches.
    /// </summary>
    internal static void TakeEventHandlers(string name, out System.Collections.Generic.List<_g1919> handlers)
    {
        handlers = null;

        string currentClass = _g642._g682;
        if(eventHandlers.ContainsKey( currentClass))
        {
            var entries = eventHandlers[currentClass];

            handlers = new System.Collections.Generic.List<_g1919>();
            for (int i = 0; i < entries.Count; i++)
            {
                if(!entries[i]._g2319 && _g1238._g1249( entries[i]._g2318, name))
                {
                    string eventName;
                    int lastDot = _g1228._g1237( entries[i].ElvaLin_g1920, '.');
                    if (lastDot > -1)
                        eventName = entries[i].ElvaLin_g1920.Substring( lastDot + 1);
                    else
                        eventName = entries[i].ElvaLin_g1920;

                    handlers.Add( new _g1919(eventName, entries[i]._g1609));
                    entries[i]._g2319 = true;
                }
            }
        }
    }

    /// <summary>
    /// Builds "event += handler;" statements for untaken entries with a non-empty event name and
    /// marks them taken; entries refused by the owner tests stay pending for later calls.
    /// </summary>
    internal static System.Collections.Generic.List<string> GetPendingHandlerStatements()
    {
        var statements = new System.Collections.Generic.List<string>();

        string currentClass = _g642._g682;
        if(eventHandlers.ContainsKey( currentClass))
        {
            var entries = eventHandlers[currentClass];

            for (int i = 0; i < entries.Count; i++)
            {
                if(!entries[i]._g2319 && entries[i].ElvaLin_g1920.Length > 0)
                {
                    // With _g1852.ElvaLin_g1875 set, an entry needs _g1876 or an owner not flagged
                    // _g2287, and its owner must not be an untyped property; otherwise only owners
                    // flagged _g2286 are held back.
                    if(_g1852.ElvaLin_g1875)
                    {
                        if((_g1852._g1876 || !IsOwnerFlagged( entries[i].ElvaLin_g1920)) && !IsOwnedByUntypedProperty( entries[i].ElvaLin_g1920))
                        {
                            statements.Add( entries[i].ElvaLin_g1920 + " += " + entries[i]._g1609 + ";");
                            entries[i]._g2319 = true;
                        }
                    }
                    else if(!IsOwnedByProperty( entries[i].ElvaLin_g1920))
                    {
                        statements.Add( entries[i].ElvaLin_g1920 + " += " + entries[i]._g1609 + ";");
                        entries[i]._g2319 = true;
                    }
                }
            }
        }

        return statements;
    }

    /// <summary>
    /// The owner is the text before the last dot, looked up among locals and fields; a name without
    /// a dot or an unknown owner gives false.
    /// </summary>
    private static bool IsOwnedByProperty(string eventExpression)
    {
        int lastDot = _g1228._g1237( eventExpression, '.');
        if(lastDot > -1)
        {
            string owner = eventExpression.Substring( 0, lastDot);
            var variable = ElvaLin_g775._g836( owner, localVariables, fieldsByClass, fieldIndex);
            if(variable != null && variable._g2286)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the owner's _g2287 flag; no dot or an unknown owner gives false.
    /// </summary>
    internal static bool IsOwnerFlagged(string eventExpression)
    {
        int lastDot = _g1228._g1237( eventExpression, '.');
        if(lastDot > -1)
        {
            string owner = eventExpression.Substring( 0, lastDot);
            var variable = ElvaLin_g775._g836( owner, localVariables, fieldsByClass, fieldIndex);
            if(variable != null)
                return variable._g2287;
        }
        return false;
    }

    /// <summary>
    /// Unlike the two checks above, only fields are searched; true when the owner is flagged _g2286
    /// and its ElvaLin_g2285 text is empty.
    /// </summary>
    internal static bool IsOwnedByUntypedProperty(string eventExpression)
    {
        int lastDot = _g1228._g1237( eventExpression, '.');
        if(lastDot > -1)
        {
            string owner = eventExpression.Substring( 0, lastDot);
            _g2282 variable;
            if(ElvaLin_g775._g797( owner, fieldsByClass, out variable))
            {
                if(variable._g2286 && variable.ElvaLin_g2285.Length == 0)
                    return true;
            }
        }
        return false;
    }

    internal static void AddFieldToClass(string name, string className, string typeName)
    {
        // The finally block clears the flag even when AddVariable throws, so later fields are not
        // filed under this className.
        addingToNamedClass = true;
        try
        {
            AddVariable( name, className, true, "private", typeName, "", "", false, false, false, false, false, false, false, false, false, false);
        }
        finally
        {
            addingToNamedClass = false;
        }
    }

    /// <summary>
    /// Stores a variable record either as a field of a class key or as a local. Empty names are
    /// ignored, a last character that _g1694 accepts is cut off, modifiers containing _g2198 make
    /// it constant, and a name equal to className is recorded as a problem. Fields keep the problem
    /// for TryGetFieldProblem; locals report it at once.
    /// </summary>
    internal static void AddVariable(string name, string className, bool isField, string modifiers, string typeName, string typeSuffix, string arraySuffix, bool isProperty, bool isStatic, bool isArray, bool isEvent, bool isHidden, bool isEnum, bool isImported, bool isTemporary, bool option, bool isExcluded)
    {
        if (name.Length == 0)
            return;

        if (ElvaLin_g1640._g1694(name[name.Length - 1]))
            name = name.Substring(0, name.Length - 1);

        var isConstant = _g1238._g1249( modifiers, _g2057._g2198);

        var sameNameAsType = false;
        var problem = _g2281.None;
        if(name == className)
        {
            sameNameAsType = true;
            problem = _g2281.MemberSameNameAsEnclosingType;
        }

        _g2282 variable = new _g2282(name,className, isConstant, typeName, typeSuffix, arraySuffix, isProperty, isStatic, isArray, isEvent, isHidden,isEnum, isImported, isField, isTemporary, option, false, sameNameAsType, problem, isExcluded);

        if (isField)
        {
            var owner = "";
            // The owner key is the className argument only during AddFieldToClass; otherwise the
            // current class key.
            if(addingToNamedClass)
                owner = className;
            else
                owner = _g642._g682;

            if (!fieldsByClass.ContainsKey(owner))
                fieldsByClass.Add(owner, new System.Collections.Generic.List<_g2282>());
            fieldsByClass[owner].Add(variable);

            // Constants and hidden fields stay out of fieldIndex, as do properties whose modifiers
            // start with ElvaLin_g2200, so global lookups by name never find them.
            if (!isConstant && !isHidden && (!isProperty || !_g1228._g1232(modifiers, _g2057.ElvaLin_g2200)))
                fieldIndex._g1308(variable, name);
        }
        else
        {
            if(sameNameAsType)
                ReportProblem( name, problem);
            // An earlier local of the same name is handed to ElvaLin_g1450._g1468 before the new
            // one is appended.
            if(IsLocalVariable( name))
                ElvaLin_g1450._g1468( name, localVariables);
            localVariables.Add(variable);
        }
    }

    /// <summary>
    /// Puts the record only into fieldIndex, with className as both owner and type, so per-class
    /// field lookups never see it.
    /// </summary>
    internal static void AddGlobalField(string name, string className)
    {
        if(name.Length == 0)
            return;

        _g2282 variable = new _g2282( name,className, false, className, "", "", false, true, false, false, false, true, false, true, false, false, true, false, _g2281.None, false);
        fieldIndex._g1308(variable, name);
    }

    /// <summary>
    /// Parses a signature text and registers the method it describes. Flags for function, iterator,
    /// property (only when not a function) and async come from ElvaLin_g1640 tests on the
    /// signature. Protected needs modifiers to equal "Protected" exactly and not be constant. For
    /// extension methods the first parsed parameter becomes the owner type and is removed from the
    /// list, so the method is indexed but not filed under any class.
    /// </summary>
    internal static void AddMethodSignature(string modifiers, string name, string className, string signature, bool isConstructor, bool firstFlag, bool secondFlag, bool thirdFlag, bool checkFlag, bool isExtension)
    {
        if (name.Length == 0)
            return;

        var isConstant = _g1238._g1249( modifiers, _g2057._g2198);

        var isProtected = !isConstant && modifiers == "Protected";

        var isFunction = ElvaLin_g1640._g104( signature);
        var isIterator = ElvaLin_g1640._g1657( signature);
        var isProperty = !isFunction && ElvaLin_g1640._g1658( signature);
        var isAsync = ElvaLin_g1640._g1669( signature);

        var sameNameAsType = false;
        var problem = _g2281.None;
        if(!isConstructor && name == className)
        {
            sameNameAsType = true;
            problem = _g2281.MemberSameNameAsEnclosingType;
        }

        var typeParameters = "";
        var openParen = _g1228._g1236( signature, '(');
        // Type parameters are taken out only when the _g2082 keyword is absent or comes after the
        // first "("; _g1518 edits signature in place, so the later steps see it without them.
        if(openParen > -1)
        {
            var keywordIndex = _g1238.ElvaLin_g1275( signature, _g2057._g2082, 0);
            if(keywordIndex == -1 || keywordIndex > openParen)
            {
                ElvaLin_g1490._g1518( ref signature,out typeParameters, false, 0, _g1228._g1236(signature, '('));
            }
        }

        bool hasFirstKeyword, hasSecondKeyword;
        if(isFunction)
        {
            hasFirstKeyword = _g1238.ElvaLin_g1275(signature, _g2057._g2203, 0) > -1;
            hasSecondKeyword = _g1238.ElvaLin_g1275(signature, _g2057._g2241, 0) > -1;
        }
        else
        {
            hasFirstKeyword = false;
            hasSecondKeyword = false;
        }

        var trimName = false;
        var returnType = "";
        var returnTypeArguments = "";
        var returnTypeSuffix = "";

        string returnTypeText;
        if(isProperty || isFunction)
        {
            // An empty return type text falls back to _g2057._g2184; otherwise type arguments and
            // a trailing ")" part are split off before _g1888._g1902 gives the final name.
            returnTypeText = ElvaLin_g1640.ElvaLin_g815(signature, name, out trimName);
            if(returnTypeText.Length == 0)
                returnType = _g2057._g2184;
            else
            {
                ElvaLin_g1490._g1518( ref returnTypeText,out returnTypeArguments, true, -1, -1);
                if(_g1228._g1231(returnTypeText, ')'))
                    _g1101._g1161( ref returnTypeText,out returnTypeSuffix, "");
                returnType = _g1888._g1902( returnTypeText);
            }
        }
        else
            returnType = "";

        var ownerType = className;

        var parameterText = "";
        var hasParamArray = false;
        var argumentCount = 0;
        var parameterCount = 0;
        var parameters = (System.Collections.Generic.List<ElvaLin_g1420>)null;

        var firstParameterArraySuffix = "";
        var firstParameterTypeSuffix = "";
        if(signature.Length > 0)
        {
            bool unused;
            _g1434._g1437(signature, isFunction, typeParameters, out hasParamArray, out parameterText, out argumentCount, out parameterCount, out parameters, out unused);

            // Extension handling needs at least one parsed parameter; both counts drop by one to
            // match the shortened list, and async is cleared.
            if (isExtension)
            {
                ownerType = parameters[0].ElvaLin_g1425;
                firstParameterArraySuffix = parameters[0]._g1024;
                firstParameterTypeSuffix = parameters[0]._g714;
                isAsync = false;
                parameters.RemoveAt(0);
                argumentCount--;
                parameterCount--;
            }
        }

        // ElvaLin_g815 may report that the name carries one extra final character, which is cut
        // off here.
        if(trimName)
            name = name.Substring(0, name.Length - 1);

        var isFlagged = checkFlag && _g1888._g1906( signature, returnType,returnTypeArguments);

        _g398 typeInfo = _g404._g408( typeParameters, returnType, returnTypeArguments);

        var method = new ElvaLin_g2295(name, ownerType, returnType, returnTypeArguments, returnTypeSuffix, isConstant, isProtected, isFunction, isProperty, isConstructor, isAsync, sameNameAsType, problem, firstFlag, secondFlag, thirdFlag, hasFirstKeyword, hasSecondKeyword, hasParamArray, isIterator,isFlagged, parameterText, argumentCount, parameterCount, parameters,false,typeInfo, isExtension);

        if (isExtension)
        {
            method._g707._g504 = firstParameterArraySuffix;
            method.ElvaLin_g700 = (firstParameterTypeSuffix.Length > 0);
        }

        // _g1434.ElvaLin_g1435 sees methodsByClass before the new method is filed.
        _g1434.ElvaLin_g1435(method, methodsByClass);

        if (!isExtension)
        {
            var owner = "";
            // With _g1044._g1052 set the method is filed under className, otherwise under the
            // current class key.
            if(_g1044._g1052)
                owner = className;
            else
                owner = _g642._g682;

            if (!methodsByClass.ContainsKey(owner))
                methodsByClass.Add(owner, new System.Collections.Generic.List<ElvaLin_g2295>());
            methodsByClass[owner].Add(method);
        }

        // Every non-constant method that is not ElvaLin_g1445 is indexed by name, extension
        // methods included.
        if (!isConstant && !method.ElvaLin_g1445)
            methodIndex._g1308(method, name);
    }

    /// <summary>
    /// Names are kept per current class key in a set, so repeats are stored once.
    /// </summary>
    internal static void AddName(string name)
    {
        if (!namesByClass.ContainsKey(_g642._g682))
            namesByClass.Add(_g642._g682, new System.Collections.Generic.HashSet<string>());

        if (!namesByClass[_g642._g682].Contains(name))
            namesByClass[_g642._g682].Add(name);
    }
    internal static bool HasName(string name)
    {
        if (namesByClass.ContainsKey(_g642._g682) && namesByClass[_g642._g682].Contains(name))
            return true;

        return false;
    }
    /// <summary>
    /// The exact class key is tried first; otherwise the first key that _g903._g953 pairs with
    /// className decides the answer, and later keys are not consulted.
    /// </summary>
    internal static bool HasNameInClass(string className, string name)
    {
        if (namesByClass.ContainsKey(className) && namesByClass[className].Contains(name))
            return true;

        foreach (string key in namesByClass.Keys)
        {
            if (_g903._g953(className, key))
                return namesByClass[key].Contains(name);
        }
        return false;
    }

    /// <summary>
    /// Converts references to every field of the current class key at ClassLevel scope; no fields
    /// or no entry for the class means no change.
    /// </summary>
    internal static void ConvertFieldReferences(ref string line, bool option, string className, System.Text.StringBuilder precedingStatements, System.Collections.Generic.List<string> lines, int lineIndex, bool matchOption, bool removeKeyword)
    {
        if (fieldsByClass.Count == 0)
            return;

        var currentClass = _g642._g682;

        var fields = (System.Collections.Generic.List<_g2282>)null;
        if(fieldsByClass.ContainsKey(currentClass))
            fields = fieldsByClass[currentClass];
        else
            return;

        for (int i = 0; i < fields.Count; i++)
        {
            ConvertVariableReferences( ref line, fields[i], _g1317.ClassLevel, precedingStatements, lines, lineIndex, className,null, matchOption, option, removeKeyword);
        }
    }

    /// <summary>
    /// Same gate as the outer instance method pass: both class texts must contain a dot, then
    /// fields of the derived class key flagged _g761 or ElvaLin_g1445 and not _g701 are converted
    /// at Global scope.
    /// </summary>
    internal static void ConvertOuterClassInstanceFieldReferences(ref string line, bool option, string className, System.Text.StringBuilder precedingStatements, System.Collections.Generic.List<string> lines, int lineIndex, bool matchOption, bool removeKeyword)
    {
        if (fieldsByClass.Count == 0)
            return;

        string currentClass = _g642._g682;

        System.Collections.Generic.List<_g2282> fields;
        if(_g1228._g1236( currentClass, '.') > -1 && _g1228._g1236( _g642._g676, '.') > -1)
        {
            currentClass = _g844._g896( currentClass);
            if(fieldsByClass.ContainsKey( currentClass))
                fields = fieldsByClass[currentClass];
            else
                return;
        }
        else
            return;

        for (int i = 0; i < fields.Count; i++)
        {
            if(fields[i]._g761 || fields[i].ElvaLin_g1445)
            {
                if(!fields[i]._g701)
                {
                    ConvertVariableReferences( ref line, fields[i], _g1317.Global, precedingStatements, lines, lineIndex, className,null, matchOption, option, removeKeyword);
                }
            }
        }
    }

    /// <summary>
    /// Converts only the _g701 fields of the derived class key, at ClassLevel scope; only
    /// _g642._g676 must contain a dot.
    /// </summary>
    internal static void ConvertOuterClassStaticFieldReferences(ref string line, bool option, string className, System.Text.StringBuilder precedingStatements, System.Collections.Generic.List<string> lines, int lineIndex, bool matchOption, bool removeKeyword)
    {
        if (_g1228._g1236( _g642._g676, '.') > -1 && fieldsByClass.Count > 0)
        {
            var currentClass = _g642._g682;
            var outerClass = _g844._g896( currentClass);
            if (fieldsByClass.ContainsKey(outerClass))
            {
                var fields = fieldsByClass[outerClass];

                for (int i = 0; i < fields.Count; i++)
                {
                    if(fields[i]._g701)
                    {
                        ConvertVariableReferences( ref line, fields[i], _g1317.ClassLevel, precedingStatements, lines, lineIndex, className,null, matchOption, option, removeKeyword);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Every tracked local is converted at Local scope with imports passed and removeKeyword forced
    /// to true.
    /// </summary>
    internal static void ConvertLocalVariableReferences(ref string line, bool option, string className, System.Text.StringBuilder precedingStatements, System.Collections.Generic.List<string> lines, int lineIndex, System.Collections.Generic.List<string> imports, bool matchOption)
    {
        for (int i = 0; i < localVariables.Count; i++)
        {
            ConvertVariableReferences( ref line, localVariables[i], _g1317.Local, precedingStatements, lines, lineIndex, className, imports, matchOption, option,true);
        }
    }

    /// <summary>
    /// Scans identifiers after each dot and converts every fieldIndex entry with that name at
    /// Global scope, once per distinct name; the scan steps mirror the last pass of
    /// ConvertGlobalMethodCalls.
    /// </summary>
    internal static void ConvertGlobalFieldReferences(ref string line, bool option, string className, System.Text.StringBuilder precedingStatements, System.Collections.Generic.List<string> lines, int lineIndex, bool matchOption, bool removeKeyword)
    {
        if (fieldIndex._g1307 == 0)
            return;

        var seenMemberNames = (System.Collections.Generic.HashSet<string>)null;

        int dotIndex = -1;
        while ((dotIndex = _g1238._g1274( line, '.', dotIndex + 1)) > -1)
        {
            if(dotIndex == line.Length - 1)
            {
                return;
            }
            int start = dotIndex + 1;
            string memberName = _g446._g454( line.Substring( start));
            if(memberName.Length > 0)
            {
                if (seenMemberNames == null)
                {
                    seenMemberNames = new System.Collections.Generic.HashSet<string>();
                    seenMemberNames.Add( memberName);
                }
                else
                {
                    if(seenMemberNames.Contains( memberName))
                        continue;
                    seenMemberNames.Add( memberName);
                }
                System.Collections.Generic.List<_g2282> candidates = fieldIndex._g1309( memberName);
                if (candidates != null)
                {
                    foreach (var field in candidates)
                    {
                        ConvertVariableReferences( ref line, field, _g1317.Global, precedingStatements, lines, lineIndex, className,null, matchOption, option, removeKeyword);
                    }
                }
                dotIndex = dotIndex + memberName.Length - 1;
            }
        }
    }

    /// <summary>
    /// Converts every occurrence of one variable in the line. Variables flagged _g2286 that are not
    /// also methods first lose "()" after their name, except where the text before contains the
    /// _g2177 keyword. Each occurrence found by _g506.ElvaLin_g510 then gets the registered
    /// spelling, the type conversion ElvaLin_g2280, the keyword handling for _g2283 variables and
    /// the _g2291 rewrite. A delegate record _g2293 finally gets its calls converted like a method.
    /// </summary>
    private static void ConvertVariableReferences(ref string line, _g2282 variable, _g1317 scope, System.Text.StringBuilder precedingStatements, System.Collections.Generic.List<string> lines, int lineIndex, string className, System.Collections.Generic.List<string> imports, bool matchOption, bool option, bool removeKeyword)
    {
        var name = variable._g203;

        if(_g1238._g1274( line, name, 0) == -1)
            return;

        int index;

        if(variable._g2286 && !IsMethod( name))
        {
            index = -1;
            string preceding;
            while ((index = _g1238.ElvaLin_g1275( line, name + "()", index + 1, false, false)) > -1)
            {
                preceding = _g446._g451( line.Substring( 0, index));
                if(!_g1238._g1249( preceding, _g2057._g2177))
                {
                    // Removing the two characters after the name leaves index valid, and the next
                    // search starts at index + 1.
                    line = line.Remove( index + name.Length, 2);
                }
            }
        }

        index = -1;
        int start, end;
        string qualifier;
        while ((index = _g506.ElvaLin_g510( line, name, scope, index, variable._g701, variable._g1441, variable.ElvaLin_g700, variable.ElvaLin_g2285, out qualifier, className, out start, out end, variable._g2294._g2258, matchOption, ElvaLin_g505.UserCode)) > -1)
        {
            if(!_g1852._g1872)
            {
                // The spelling rewrite needs _g1852._g1872 clear and either _g1182._g1186 set or
                // the _g123._g131 curly test failing at this index.
                if(_g1182._g1186 || !_g123._g131( line, index, _g122.Curly))
                {
                    // Rewriting is skipped when _g1228._g1234 reports the registered name at this
                    // very index.
                    if(_g1228._g1234( line, name, index) != index)
                    {
                        if(qualifier.Length != 0 || !ElvaLin_g465._g472( name))
                        {
                            _g1238._g1266( ref line, index, name.Length, name);
                        }
                    }
                }
            }

            int previousStart = start;

            variable._g2294.ElvaLin_g2280(ref line, qualifier, ref start, ref end, "", imports, variable._g2283);

            // ElvaLin_g2280 may insert text before the occurrence; index moves by the same amount
            // so the next search starts after it.
            index = index + (start - previousStart);

            if(variable._g2283)
            {
                // For _g2283 variables with matchOption, if the line contains the _g2092 keyword
                // plus a space and ".ToString()", the keyword is either removed (index and end
                // move back by its length plus one) or replaced by _g2216 (both move forward by
                // one).
                if(matchOption && index < line.Length && _g1238.ElvaLin_g1250( line.Substring( index), variable._g203) && _g1238._g1274( line, _g2057._g2092 + " ", 0, false, true) > -1 && _g1238._g1274( line, ".ToString()", 0, false, false) > -1)
                {
                    if(removeKeyword)
                    {
                        _g1238._g1268( ref line, _g2057._g2092 + " ", "", false, false, true);
                        index = index - (_g2057._g2092.Length + 1);
                        end = end - (_g2057._g2092.Length + 1);
                    }
                    else
                    {
                        _g1238._g1268( ref line, _g2057._g2092, _g2057._g2216, false, false, true);
                        index = index + 1;
                        end = end + 1;
                    }
                }
            }

            if(variable._g2291 && index < line.Length && _g1238.ElvaLin_g1250( line.Substring( index), variable._g203))
            {
                _g1238._g1266( ref line, index, variable._g203.Length, _g153.ElvaLin_g165( variable._g203));
            }
        }

        // Delegate calls are matched twice, first as name.Invoke and then as the bare name, with
        // the DelegateVariable kind so the owner test always passes; the statementsAdded result is
        // not passed back to the caller.
        if (variable._g2293 != null)
        {
            bool statementsAdded = false;
            ConvertMethodCalls( ref line, variable._g2293, variable._g203 + ".Invoke", _g1439.DelegateVariable, scope, className, "", false, matchOption, precedingStatements, lines, lineIndex, imports, false, ref statementsAdded, true);
            ConvertMethodCalls( ref line, variable._g2293, variable._g203, _g1439.DelegateVariable, scope, className, "", false, matchOption, precedingStatements, lines, lineIndex, imports, false, ref statementsAdded, true);
        }
    }

    /// <summary>
    /// Checks only the current class key, with an exact, case-sensitive name comparison and the
    /// _g2298 flag.
    /// </summary>
    internal static bool IsFlaggedMethod(string name)
    {
        if(methodsByClass.Count > 0)
        {
            string currentClass = _g642._g682;
            if(methodsByClass.ContainsKey( currentClass))
            {
                System.Collections.Generic.List<ElvaLin_g2295> methods = methodsByClass[currentClass];
                for (int i = 0; i < methods.Count; i++)
                {
                    if(methods[i]._g203 == name && methods[i]._g2298)
                        return true;
                }
            }
        }
        return false;
    }

    internal static string GetMethodType(string name)
    {
        return ElvaLin_g775._g824( name, methodsByClass, methodIndex);
    }

    internal static ElvaLin_g2295 LookupMethod(string name)
    {
        return ElvaLin_g775.ElvaLin_g835( name, methodsByClass, methodIndex, true);
    }

    internal static bool HasMethod(string name)
    {
        return ElvaLin_g775._g821( name, methodsByClass, methodIndex);
    }

    internal static string GetMemberType(string name, int position)
    {
        return ElvaLin_g775._g816( name, localVariables, fieldsByClass, fieldIndex, methodsByClass, methodIndex, position);
    }

    internal static bool TryGetVariableType(string name, out string typeName, out string typeSuffix, out string arraySuffix)
    {
        return ElvaLin_g775.ElvaLin_g820( name, out typeName, out typeSuffix, out arraySuffix, localVariables, fieldsByClass, fieldIndex);
    }
    internal static bool TryGetMethodType(string name, out string typeName, out string typeSuffix, out string arraySuffix)
    {
        return ElvaLin_g775._g819( name, out typeName,  out typeSuffix, out arraySuffix, methodsByClass, methodIndex);
    }

    internal static bool GetMemberKind(string name, out bool isLocal, out bool isField, out bool isGlobalField, out bool isMethod, out bool isGlobalMethod)
    {
        return ElvaLin_g775._g119( name, localVariables, fieldsByClass, fieldIndex, methodsByClass, methodIndex, out isLocal, out isField, out isGlobalField, out isMethod, out isGlobalMethod);
    }

    internal static bool IsMember(string name)
    {
        return ElvaLin_g775._g834( name, localVariables, fieldsByClass, fieldIndex, ElvaLin_g1450.ElvaLin_g1465, ElvaLin_g1450._g1464);
    }

    internal static bool TryGetMemberInfo(string name, out string typeName, out string typeSuffix, out string arraySuffix)
    {
        return ElvaLin_g775._g812( name, localVariables, fieldsByClass, fieldIndex, methodsByClass, methodIndex, out typeName, out typeSuffix, out arraySuffix);
    }

    /// <summary>
    /// Inserts an initializer method at index when the current class has statements: a "Private
    /// Sub" line named by _g1328._g1346, each statement indented one step more, "End Sub" and a
    /// blank line. Runs of statements sharing a non-empty Condition are wrapped in one
    /// "#if"/"#endif" pair; conditions "", "A", "A", "B" give s1, #if A, s2, s3, #endif, #if B, s4,
    /// #endif. lineIndex grows before each insert, so lines appear in order after the header.
    /// </summary>
    internal static void WriteInitializerMethod(System.Collections.Generic.List<string> lines, int index, string indent)
    {
        var currentClass = _g642._g682;

        if (initializerStatements.ContainsKey(currentClass))
        {
            var methodIndent = indent + _g1328._g1351;
            var lineIndex = index;

            lines.Insert(lineIndex, methodIndent + "Private Sub " + _g1328._g1346 + "()");

            var condition = "";
            foreach (var statement in initializerStatements[currentClass])
            {
                if(statement.Condition != condition)
                {
                    if(condition.Length > 0)
                    {
                        lineIndex += 1;
                        lines.Insert(lineIndex, "#endif");
                    }
                    if(statement.Condition.Length > 0)
                    {
                        lineIndex += 1;
                        lines.Insert(lineIndex, "#if " + statement.Condition);
                    }
                }
                condition = statement.Condition;
                lineIndex += 1;
                lines.Insert(lineIndex, methodIndent + _g1328._g1351 + statement.Statement);
            }
            if(condition.Length > 0)
            {
                lineIndex += 1;
                lines.Insert(lineIndex, "#endif");
            }
            lineIndex += 1;
            lines.Insert(lineIndex, methodIndent + "End Sub");
            lineIndex += 1;
            lines.Insert(lineIndex, "");

            // Marks the class so InitializerMethodWritten returns true for it from now on.
            if(!writtenInitializerClasses.Contains(currentClass))
                writtenInitializerClasses.Add(currentClass);
        }
    }
    internal static bool InitializerMethodWritten
    {
        get
        {
            if (writtenInitializerClasses.Contains(_g642._g682))
                return true;
            else
                return false;
        }
    }

    /// <summary>
    /// Statements are stored trimmed, with the condition copied from the directive, and the class
    /// is added to initializerClasses so HasInitializerStatements can answer without scanning.
    /// </summary>
    internal static void AddInitializerStatement(string statement, ElvaLin_g685 directive)
    {
        var currentClass = _g642._g682;

        if(!initializerStatements.ContainsKey( currentClass))
            initializerStatements.Add( currentClass, new System.Collections.Generic.List<MemberTracker.InitializerStatement>());

        initializerStatements[currentClass].Add(new MemberTracker.InitializerStatement(statement.Trim(),directive));

        if(!initializerClasses.Contains(currentClass))
            initializerClasses.Add(currentClass);
    }

    /// <summary>
    /// Exact comparison with the stored, trimmed text, so an argument with surrounding blanks never
    /// matches.
    /// </summary>
    internal static bool HasInitializerStatement(string statement)
    {
        var currentClass = _g642._g682;
        if(initializerStatements.ContainsKey( currentClass))
        {
            foreach (var entry in initializerStatements[currentClass])
            {
                if(entry.Statement == statement)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// An empty current class key always gives false.
    /// </summary>
    internal static bool HasInitializerStatements
    {
        get
        {
            return _g642._g682.Length > 0 && initializerClasses.Contains(_g642._g682);
        }
    }

    internal static bool TryGetFieldProblem(string name, out _g2281 problem)
    {
        return ElvaLin_g775._g801( name, fieldsByClass, out problem);
    }

    internal static bool TryGetMethodProblem(string name, out _g2281 problem)
    {
        return ElvaLin_g775.ElvaLin_g800( name, methodsByClass, out problem);
    }

    /// <summary>
    /// Only the same-name-as-enclosing-type problem produces a message; other values are ignored.
    /// </summary>
    internal static void ReportProblem(string name, _g2281 problem)
    {
        switch (problem)
        {
            case _g2281.MemberSameNameAsEnclosingType:
                _g521._g542(ElvaLin_g520.MembersCannotBeNamedSameAsEnclosingType);
                break;
        }
    }

    /// <summary>
    /// Statements per class key in insertion order; WriteInitializerMethod emits them in this order
    /// and groups them by condition.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<MemberTracker.InitializerStatement>> initializerStatements = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<MemberTracker.InitializerStatement>>();
    /// <summary>
    /// Classes whose initializer method has been written; filled only by WriteInitializerMethod.
    /// </summary>
    private static System.Collections.Generic.HashSet<string> writtenInitializerClasses = new System.Collections.Generic.HashSet<string>();
    /// <summary>
    /// Keys that received at least one initializer statement; kept in step with
    /// initializerStatements by AddInitializerStatement and Clear.
    /// </summary>
    private static System.Collections.Generic.HashSet<string> initializerClasses = new System.Collections.Generic.HashSet<string>();
    private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.HashSet<string>> namesByClass = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.HashSet<string>>();
    private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<_g1446>> instanceEntries = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<_g1446>>();
    private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<_g1446>> extraEntries = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<_g1446>>();
    private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<_g1446>> otherEntries = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<_g1446>>();
    private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<_g1446>> staticEntries = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<_g1446>>();
    /// <summary>
    /// One flat list for all locals; scope ends are handled by RemoveLocalVariablesFromDepth using
    /// each entry's depth _g2289.
    /// </summary>
    private static System.Collections.Generic.List<_g2282> localVariables = new System.Collections.Generic.List<_g2282>();
    /// <summary>
    /// Fields per class key; fieldIndex below holds the subset searchable by name alone, plus
    /// global fields that are stored only there.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<_g2282>> fieldsByClass = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<_g2282>>();
    private static ElvaLin_g1305<_g2282> fieldIndex = new ElvaLin_g1305<_g2282>();
    /// <summary>
    /// Methods per class key; methodIndex holds those searchable by name, including extension
    /// methods that appear in no class list.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ElvaLin_g2295>> methodsByClass = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ElvaLin_g2295>>();
    private static ElvaLin_g1305<ElvaLin_g2295> methodIndex = new ElvaLin_g1305<ElvaLin_g2295>();
    /// <summary>
    /// Event handler entries per class key; each entry's _g2319 flag marks it as already handed
    /// out.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<_g2317>> eventHandlers = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<_g2317>>();

    /// <summary>
    /// One initializer statement with the condition taken from its directive's _g694 at the moment
    /// it was added.
    /// </summary>
    private class InitializerStatement
    {
        public string Statement;
        public string Condition;

        public InitializerStatement(string statement, ElvaLin_g685 directive)
        {
            Statement = statement;
            Condition = directive._g694;
        }
    }
}
