/*
 * Builds a description of one variable's type from its type text, generic arguments and array
 * brackets, then uses that description to rewrite the converted line wherever the variable is
 * used. The constructor resolves the name in this order: the code's own types, names already in
 * .NET form, names starting with "System.", system-name mapping, FrameworkTypeInfo.AssemblyTypes
 * and then FrameworkTypeInfo.ProjectTypes. From the result it sets the classification flags,
 * copies indexers, gathers member records, and builds child descriptions for array elements,
 * generic collection elements and indexer return types. ConvertUsage starts at this description
 * and keeps stepping to the next indexed level through BinarySearchExpression.ResolveIndexedType.
 * At each level it applies the rewrite for that kind, while start and end follow the usage inside
 * the code string. A static flag shared by all constructions stops an indexer that returns its own
 * type from nesting without end.
 */
using System;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Type information about a variable, used to adjust the converted text where the variable is used.
/// </summary>
internal class VariableTypeInfo
{
    /// <summary>
    /// Primitive kind from TypeInference, which drives the Is* flags below. User types are set to
    /// PrimitiveType.None, so they never get a numeric, string or object flag.
    /// </summary>
    internal PrimitiveType _Type;
    /// <summary>
    /// Number of type arguments counted from GenericText. It is passed with the name to the
    /// user-type, catalog and delegate lookups.
    /// </summary>
    internal int GenericCount;
    internal bool IsArray;
    /// <summary>
    /// Count of '[' in the array text: "[][]" gives 2 and "[,]" gives 1. ConvertArrayUsage receives
    /// it as the number of levels to turn from parentheses into brackets.
    /// </summary>
    internal int _ArrayLevel;
    /// <summary>
    /// Count of '[' plus count of ',': "[,]" gives 2 and "[,][]" gives 3.
    /// </summary>
    internal int _ArrayNestingLevel;
    /// <summary>
    /// Final name, generic text and array text bundled together. ConvertUsage hands it to
    /// BinarySearchExpression.ConvertComparisonOperands at every level it visits.
    /// </summary>
    private ConversionTarget _TypeTextRecord;
    /// <summary>
    /// Element-type description, built only when array brackets were passed in. A bare Array or
    /// System.Array is flagged as an array but gets no element description.
    /// </summary>
    internal VariableTypeInfo ArrayElementRetriever;
    internal int BaseTypeGenericCount;
    /// <summary>
    /// The conversion context passed in. ConvertUsage gives it to ResolveGenericParameterType when
    /// the variable's type may be a generic parameter.
    /// </summary>
    internal IndexPairs _Context;

    internal bool IsNumeric;
    internal bool IsDelegate;
    internal bool IsSystemDelegate;
    internal bool IsDictionary;
    internal bool IsVbCollection;
    internal bool IsIndexable;
    internal bool IsString;
    internal bool IsObject;
    internal bool IsChar;
    internal bool IsBoolean;
    internal bool IsFloat;
    internal bool IsDouble;
    internal bool IsDecimal;
    internal bool IsIntegral;
    internal bool IsUnsignedLong;
    internal bool IsDate;
    internal bool IsIntPtr;
    internal bool IsUIntPtr;
    internal bool IsEnum;
    internal bool IsStruct;
    internal bool IsNullable;
    internal bool IsEnumerable;
    internal bool IsInterface;
    /// <summary>
    /// A COM object class: its type parts are its own text as written (GlobalMembers.GetDataTypeParts)
    /// and a use with an argument list is a default-member access. No type reader of this version
    /// sets it.
    /// </summary>
    internal bool _g1536;

    /// <summary>
    /// True when any indexer record was copied in, or when the type is a VB collection. A VB
    /// collection has no Indexers list at all.
    /// </summary>
    internal bool HasIndexer;
    /// <summary>
    /// This instance's own copies of the indexer records, or null when there are none. Only the
    /// first entry's return type feeds IndexerTypeRetriever.
    /// </summary>
    internal List<IndexerRecord> Indexers;
    /// <summary>
    /// Description of the first indexer's return type. ConvertUsage keeps looping while the current
    /// level has one.
    /// </summary>
    internal VariableTypeInfo IndexerTypeRetriever;
    internal bool IsGenericCollection;
    /// <summary>
    /// Description of the element type named by the generic arguments. It is only built when
    /// IsGenericCollection stays true.
    /// </summary>
    internal VariableTypeInfo GenericElementRetriever;

    /// <summary>
    /// True when the text was passed in .NET form. The type is then treated as a framework type,
    /// and its primitive kind comes from GetDataTypeFromSystemName.
    /// </summary>
    private bool _IsNetName;
    /// <summary>
    /// Member records for the type, created on the first AddMethod call and null when none were
    /// found. ConvertUsage offers them to LineRewriter._g1614.
    /// </summary>
    private List<_g851> _Methods;
    /// <summary>
    /// Cache behind ArrayMethods, shared by every instance.
    /// </summary>
    private static List<_g851> StaticArrayMethods;

    /// <summary>
    /// These strings start empty, so an instance built from empty text keeps empty strings rather
    /// than nulls.
    /// </summary>
    internal string Text = "";
    internal string ShortName = "";
    internal string GenericText = "";
    internal string _ArrayText = "";
    internal string BaseTypeName = "";

    /// <summary>
    /// Static guard that is true only while the constructor builds the return-type description of
    /// an indexer that returns its own type. While it is set, every nested construction skips
    /// building indexer children.
    /// </summary>
    private static bool _IsCreatingIndexerType = false;

    /// <summary>
    /// Class constructor.
    /// </summary>
    /// <param name="text"> The type text.</param>
    /// <param name="genericText"> The generic type arguments of the type.</param>
    /// <param name="arrayText"> The array brackets of the type.</param>
    /// <param name="isDelegate"> Specifies whether the type is known to be a delegate.</param>
    /// <param name="context"> The conversion context.</param>
    /// <param name="isNetName"> Specifies whether the type text is already the .NET name.</param>
    internal VariableTypeInfo(string text, string genericText, string arrayText, bool isDelegate, IndexPairs context, bool isNetName)
    {
        // With empty text the constructor stops here: flags stay false, strings stay empty, and
        // lists and child descriptions stay null.
        if (text.Length == 0)
            return;

        var isUserType = false;
        TypeDefinition userType = null;
        GenericText = genericText;
        var hasGenerics = GenericText.Length > 0;
        GenericCount = InstantCSharp.StaticVars.GetTypeArgumentCount(GenericText);

        // Text already in .NET form skips the user-type lookup and the cleaning steps.
        if (isNetName)
        {
            Text = text;
        }
        else
        {
            // The code's own types are tried first. A match supplies the declared name and the
            // base class name and arity.
            isUserType = TypeMembers.TypeExists(text, GenericCount, out userType);
            if (isUserType)
            {
                Text = userType.Name;
                if (userType.BaseClass != null)
                {
                    BaseTypeName = userType.BaseClass.Name;
                    BaseTypeGenericCount = userType.BaseClass.TypeParameterCount;
                }
            }
            else
            {
                // A name that is not a user type is cleaned first. If
                // PreprocessDirectiveStack.GetConvertedGenericTypeParameter returns type text for
                // it, that text replaces the name.
                CleanTypeText(ref text);
                Text = text;
                var declaredTypeText = PreprocessDirectiveStack.GetConvertedGenericTypeParameter(Text);
                if (declaredTypeText.Length > 0)
                {
                    string declaredName, declaredGenerics, declaredArray;
                    GlobalMembers.SplitTypeName(declaredTypeText, out declaredName, out declaredGenerics, out declaredArray);
                    Text = TypeInference.GetSystemTypeName(declaredName);
                    // Only the locals text and genericText take the replaced type. The GenericText
                    // field and GenericCount keep the passed values, and the new locals reach only
                    // the array element description built further down.
                    text = Text;
                    if (declaredGenerics.Length > 0)
                        genericText = InstantCSharp.StaticVars.ConvertOfKeyToAngleBrackets(declaredGenerics);
                }
            }
        }

        // The last member name of Text. It is compared later with the name of the type being
        // converted and with an indexer's return type name.
        ShortName = GlobalMembers.GetLastMemberName(Text);

        _IsNetName = isNetName;
        _Context = context;
        // Example: "[,][]" gives _ArrayLevel 2 and _ArrayNestingLevel 3.
        if (arrayText.Length > 0)
        {
            IsArray = true;
            _ArrayText = arrayText;
            _ArrayLevel = StringFunctions.CountOccurrences(arrayText, '[', false);
            _ArrayNestingLevel = _ArrayLevel + StringFunctions.CountOccurrences(arrayText, ',', false);
        }
        else if (Text == "Array" || Text == "System.Array")
        {
            IsArray = true;
            _ArrayText = "[]";
            _ArrayLevel = 1;
            _ArrayNestingLevel = 1;
        }

        if (isUserType)
        {
            _Type = PrimitiveType.None;
        }
        else
        {
            // System.Nullable is flagged in either form. A bare "Nullable" is flagged only when
            // the text is not in .NET form, and is then rewritten to "System.Nullable" so later
            // lookups and _TypeTextRecord use the full name.
            if (_IsNetName && Text == "System.Nullable")
                IsNullable = true;
            else if (!_IsNetName && Text == "Nullable")
            {
                IsNullable = true;
                Text = "System.Nullable";
            }
            else if (Text == "System.Nullable")
                IsNullable = true;

            if (_IsNetName)
                _Type = TypeInference.GetDataTypeFromSystemName(Text);
            else
                _Type = TypeInference.GetDataType(Text);
            // Integral kinds, Boolean, Double, Char, Float, Decimal, IntPtr and UIntPtr count as
            // numeric. Object, String and Date do not.
            if (_Type != PrimitiveType.None)
            {
                IsIntegral = TypeInference.IsIntegralType(_Type);
                if (IsIntegral)
                {
                    IsNumeric = true;
                    if (_Type == PrimitiveType.UnsignedLong)
                    {
                        IsUnsignedLong = true;
                    }
                }
                else
                {
                    switch (_Type)
                    {
                        case PrimitiveType.Boolean:
                        {
                            IsBoolean = true;
                            IsNumeric = true;
                            break;
                        }
                        case PrimitiveType.Double:
                        {
                            IsDouble = true;
                            IsNumeric = true;
                            break;
                        }
                        case PrimitiveType.Object:
                        {
                            IsObject = true;
                            break;
                        }
                        case PrimitiveType.String:
                        {
                            IsString = true;
                            break;
                        }
                        case PrimitiveType.Char:
                        {
                            IsChar = true;
                            IsNumeric = true;
                            break;
                        }
                        case PrimitiveType.Float:
                        {
                            IsFloat = true;
                            IsNumeric = true;
                            break;
                        }
                        case PrimitiveType.Decimal:
                        {
                            IsDecimal = true;
                            IsNumeric = true;
                            break;
                        }
                        case PrimitiveType.Date:
                        {
                            IsDate = true;
                            break;
                        }
                        case PrimitiveType.IntPtr:
                        {
                            IsIntPtr = true;
                            IsNumeric = true;
                            break;
                        }
                        case PrimitiveType.UIntPtr:
                        {
                            IsUIntPtr = true;
                            IsNumeric = true;
                            break;
                        }
                    }
                }
            }
        }

        // A second resolution decides where enum, struct, delegate, enumerable, indexer and member
        // information comes from. A match in AssemblyTypes is kept apart as a referenced type,
        // while a ProjectTypes match counts as a framework type.
        var isFrameworkType = false;
        var frameworkName = "";
        var isReferencedType = false;
        var referencedName = "";
        if (isUserType)
        {
            if (userType.Kind == TypeCategory.StructType)
            {
                IsStruct = true;
            }
            else if (userType.Kind == TypeCategory.EnumType)
            {
                IsEnum = true;
            }
            else if (userType.Kind == TypeCategory.InterfaceType)
            {
                IsInterface = true;
            }
        }
        else if (_IsNetName)
        {
            frameworkName = Text;
            isFrameworkType = true;
        }
        else if (Extensions.StartsWithOrdinal(Text, "System."))
        {
            frameworkName = Text;
            isFrameworkType = true;
        }
        else
        {
            // GetSystemTypeName maps a language type name to its system name. When it returns
            // nothing, the assembly catalog is tried and then the project catalog.
            var systemName = TypeInference.GetSystemTypeName(Text);
            if (systemName.Length > 0)
            {
                frameworkName = systemName;
                isFrameworkType = true;
            }
            else
            {
                var resolvedName = FrameworkTypeInfo.AssemblyTypes._g106(Text, GenericCount);
                if (resolvedName.Length > 0)
                {
                    referencedName = resolvedName;
                    isReferencedType = true;
                }
                else
                {
                    resolvedName = FrameworkTypeInfo.ProjectTypes._g106(Text, GenericCount);
                    if (resolvedName.Length > 0)
                    {
                        frameworkName = resolvedName;
                        isFrameworkType = true;
                    }
                }
            }
        }

        // Numeric, object and string types never count as enums or structs. Because the chain
        // below is skipped for them, they also get no delegate or enumerable flags and no
        // indexers.
        if (IsNumeric || IsObject || IsString)
        {
            IsEnum = false;
            IsStruct = false;
        }
        else if (isFrameworkType)
        {
            // A framework enum gets no delegate or enumerable flag and no indexers.
            IsEnum = FrameworkTypeInfo.ProjectTypes.IsEnumType(frameworkName);
            if (IsEnum)
            {
                IsStruct = false;
            }
            else
            {
                IsStruct = FrameworkTypeInfo.ProjectTypes.IsStructureType(frameworkName);
                // A true isDelegate from the caller sets the flag even when the catalog does not
                // list the type as a delegate.
                if (isDelegate || FrameworkTypeInfo.ProjectTypes.IsDelegate(frameworkName, GenericCount))
                {
                    IsDelegate = true;
                    if (Text == "System.Delegate")
                        IsSystemDelegate = true;
                }
                else
                {
                    // Dictionary and IDictionary count as dictionaries only when generic arguments
                    // were given.
                    if (hasGenerics)
                    {
                        if (frameworkName == "System.Collections.Generic.Dictionary"
                            || frameworkName == "System.Collections.Generic.IDictionary")
                        {
                            IsDictionary = true;
                        }
                    }
                    // && binds tighter than ||. IEnumerable needs generic arguments to match by
                    // name, but the catalog's IsEnumerable test applies either way.
                    if (hasGenerics && frameworkName == "System.Collections.Generic.IEnumerable"
                        || FrameworkTypeInfo.ProjectTypes.IsEnumerable(frameworkName))
                    {
                        IsEnumerable = true;
                    }
                }
                // Indexers are copied for every non-enum framework type, delegates included.
                AddIndexerCopies(FrameworkTypeInfo.ProjectTypes.GetIndexers(frameworkName));
            }
        }
        else if (isReferencedType)
        {
            IsEnum = FrameworkTypeInfo.AssemblyTypes.IsEnumType(referencedName);
            if (IsEnum)
            {
                IsStruct = false;
            }
            else
            {
                IsStruct = FrameworkTypeInfo.AssemblyTypes.IsStructureType(referencedName);
                if (isDelegate || FrameworkTypeInfo.AssemblyTypes.IsDelegate(referencedName, GenericCount))
                    IsDelegate = true;
                else if (FrameworkTypeInfo.AssemblyTypes.IsEnumerable(referencedName))
                    IsEnumerable = true;
                AddIndexerCopies(FrameworkTypeInfo.AssemblyTypes.GetIndexers(referencedName));
            }
        }
        else if (isUserType)
        {
            // Non-enum user types, including structs and interfaces, get the delegate test, the
            // IEnumerable test and the indexers recorded for their default properties.
            if (!IsEnum)
            {
                if (isDelegate || CodeDetailsPass.IsDelegate(Text, GenericCount))
                    IsDelegate = true;
                else if (TypeMembers.ImplementsType(userType.Name, GenericCount, "IEnumerable"))
                    IsEnumerable = true;
                AddIndexerCopies(GetUserTypeIndexers(userType.Name));
            }
        }
        else
        {
            // For names found nowhere else, VB enums are checked first and IsStruct is cleared.
            // Then the delegate test runs against every source, including the fixed base delegate
            // names.
            string underlyingType;
            IsEnum = VisualBasic.WordIsAVBEnum(Text, out underlyingType);
            IsStruct = false;
            if (!IsEnum)
            {
                if (isDelegate || DelegateTypeNames.Contains(Text) || CodeDetailsPass.IsDelegate(Text, GenericCount)
                    || FrameworkTypeInfo.ProjectTypes.IsDelegate(Text, GenericCount) || FrameworkTypeInfo.AssemblyTypes.IsDelegate(Text, GenericCount))
                {
                    IsDelegate = true;
                }
                else if (hasGenerics && ShortName == "IEnumerable" || TypeMembers.ImplementsType(Text, GenericCount, "IEnumerable")
                    || FrameworkTypeInfo.ProjectTypes.IsEnumerable(Text) || FrameworkTypeInfo.AssemblyTypes.IsEnumerable(Text))
                {
                    IsEnumerable = true;
                }
                else if (LorriVik.cGeneral2.TypeIsVBCollection(Text))
                {
                    HasIndexer = true;
                    IsVbCollection = true;
                }
            }
        }

        // Arrays, indexed types, strings and enumerables can all be indexed into.
        IsIndexable = IsArray || HasIndexer || IsString || IsEnumerable;
        // The record uses the final Text, so a bare "Nullable" appears here as "System.Nullable".
        _TypeTextRecord = new ConversionTarget(Text, GenericText, _ArrayText);
        if (arrayText.Length > 0)
        {
            // The element description drops all bracket levels at once. "Integer" with "[][]"
            // gives an element of plain Integer, not Integer[].
            ArrayElementRetriever = new VariableTypeInfo(text, genericText, "", isDelegate, context, isNetName);
        }

        List<_g851> methods;
        // Members of a user type come from NamespaceTree. Private members are kept only when
        // ShortName matches the type currently being converted, so other types' private members
        // are never offered.
        if (isUserType)
        {
            if (NamespaceTree.TryGetNamespaces(userType.Name, out methods))
            {
                var isCurrentType = ShortName == PreprocessDirectiveStack.GetTypeName();
                foreach (var method in methods)
                {
                    if (isCurrentType || !method.IsPrivate)
                        AddMethod(method);
                }
            }
        }
        else if (isFrameworkType)
        {
            // Catalog member lists that come back null are skipped, leaving _Methods null.
            if (FrameworkTypeInfo.ProjectTypes.TryGetParameters(frameworkName, GenericCount, out methods) && methods != null)
            {
                foreach (var method in methods)
                    AddMethod(method);
            }
        }
        else if (isReferencedType && FrameworkTypeInfo.AssemblyTypes.TryGetParameters(referencedName, GenericCount, out methods) && methods != null)
        {
            foreach (var method in methods)
                AddMethod(method);
        }

        // A generic type that is a collection gets an element description. Its construction
        // returns early when the generic text ends in ".Enumerator" or names no base type, and
        // clears IsGenericCollection in those cases.
        if (hasGenerics)
        {
            IsGenericCollection = SharedHelpers.IsGenericCollection(Text);
            if (IsGenericCollection)
            {
                if (Extensions.EndsWithOrdinal(GenericText, ".Enumerator"))
                {
                    IsGenericCollection = false;
                    return;
                }
                var elementText = InstantCSharp.StaticVars.GetBaseTypeNameFromKey(GenericText);
                if (elementText.Length == 0)
                {
                    IsGenericCollection = false;
                    return;
                }
                string elementName, elementGenerics, elementArray;
                GlobalMembers.SplitTypeName(elementText, out elementName, out elementGenerics, out elementArray);
                // The element description starts with a fresh context and is never flagged as a
                // delegate by the caller.
                GenericElementRetriever = new VariableTypeInfo(elementName, elementGenerics, elementArray, false, new IndexPairs(), _IsNetName);
            }
        }
        else if (HasIndexer && !IsVbCollection && !_IsCreatingIndexerType && Indexers != null)
        {
            string returnName, returnGenerics, returnArray;
            GlobalMembers.SplitTypeName(Indexers[0].ReturnType, out returnName, out returnGenerics, out returnArray);
            var returnTypeName = TypeInference.GetSystemTypeName(returnName);
            // An indexer returning its own type must not create retrievers endlessly.
            _IsCreatingIndexerType = returnTypeName == ShortName || Extensions.EndsWithOrdinal(returnTypeName, "." + ShortName);
            // Example: for a type Row whose first indexer returns Row, the guard is true while the
            // child is built. The child then skips its own indexer child, so the chain stops after
            // one level. The finally block clears the static guard even when the nested
            // construction throws.
            try
            {
                var indexerGenerics = returnGenerics;
                var indexerArray = returnArray;
                // Both parts are converted from the Of key form to angle brackets before the child
                // is built.
                NormalizeTypeParts(ref indexerGenerics, ref indexerArray);
                IndexerTypeRetriever = new VariableTypeInfo(returnTypeName, indexerGenerics, indexerArray, false, new IndexPairs(), _IsNetName);
            }
            finally
            {
                _IsCreatingIndexerType = false;
            }
        }
    }

    /// <summary>
    /// Each record is copied so this instance's list is separate from the source list. A null or
    /// empty source leaves HasIndexer and Indexers unchanged, and repeated calls append to the
    /// list.
    /// </summary>
    private void AddIndexerCopies(List<IndexerRecord> source)
    {
        if (source == null || source.Count == 0)
            return;
        HasIndexer = true;
        if (Indexers == null)
        {
            Indexers = new List<IndexerRecord>();
        }
        foreach (var indexer in source)
        {
            Indexers.Add(new IndexerRecord(indexer.LookFor, indexer.MinArguments, indexer.MaxArguments, indexer.ReturnType, indexer.DeclaringType, indexer.IsDefault, indexer.IsStatic));
        }
    }

    private void AddMethod(_g851 method)
    {
        if (_Methods == null)
        {
            _Methods = new List<_g851>();
        }
        _Methods.Add(method);
    }

    /// <summary>
    /// Passes both the generic part and the array part through ConvertOfKeyToAngleBrackets.
    /// </summary>
    internal static void NormalizeTypeParts(ref string genericText, ref string arrayText)
    {
        genericText = InstantCSharp.StaticVars.ConvertOfKeyToAngleBrackets(genericText);
        arrayText = InstantCSharp.StaticVars.ConvertOfKeyToAngleBrackets(arrayText);
    }

    /// <summary>
    /// Member records of System.Array, loaded from the project catalog on first use. The lookup is
    /// repeated on later calls while it still leaves the cache null.
    /// </summary>
    private static List<_g851> ArrayMethods
    {
        get
        {
            if (StaticArrayMethods == null)
            {
                FrameworkTypeInfo.ProjectTypes.TryGetParameters("System.Array", 0, out StaticArrayMethods);
            }
            return StaticArrayMethods;
        }
    }

    /// <summary>
    /// Rewrites the usage of this variable found in code between start and end. It first checks
    /// this level's kind, then steps through indexed levels while the current description is an
    /// array, a generic collection or has an indexer return type. start and end are updated as text
    /// is inserted, so the caller gets the usage's new position.
    /// </summary>
    internal void ConvertUsage(ref string code, string memberName, ref int start, ref int end, string identifier)
    {
        var typeText = Text;
        var genericText = GenericText;
        var arrayText = _ArrayText;
        VariableTypeInfo current;
        // When the type is a generic parameter that can be resolved for this identifier and member
        // in _Context, a fresh description of the resolved type replaces this one for the whole
        // conversion.
        if (InstantCSharp.StaticVars.ResolveGenericParameterType(identifier, _Context, memberName, ref typeText, ref genericText, ref arrayText))
        {
            current = new VariableTypeInfo(typeText, genericText, arrayText, false, new IndexPairs(), false);
        }
        else
        {
            current = this;
        }
        // Redundant parentheses are taken into the span: "(x) + 1" with x at 1..2 becomes 0..3 and
        // usageText "(x)". The finally block narrows the span by one again on each side.
        var isEnclosed = GlobalMembers.IsEnclosedByRedundantParentheses(code, start, end);
        if (isEnclosed)
        {
            end++;
            start--;
        }
        try
        {
            // The usage text is read once. Later levels pass it by reference to
            // ResolveIndexedType, which may update it.
            var usageText = code.Substring(start, end - start);
            var firstPass = true;
            // The loop stops when ResolveIndexedType returns null, when an array is followed by a
            // member access, when the member records accept the usage, or when the current level
            // has no further indexed level.
            while (firstPass || current.IsGenericCollection || current.IndexerTypeRetriever != null || current.IsArray)
            {
                if (firstPass)
                    firstPass = false;
                else
                {
                    IndexerKind retrievalKind;
                    current = BinarySearchExpression.ResolveIndexedType(current, ref code, ref usageText, ref end, out retrievalKind);
                    if (current == null)
                        break;
                }
                BinarySearchExpression.ConvertComparisonOperands(ref code, current._TypeTextRecord, identifier, ref start, ref end);
                // After an array level, a following '.' means a member of the array is used, so
                // the System.Array members are applied and the loop stops. Otherwise the loop goes
                // on to the next level.
                if (current.IsArray)
                {
                    ConvertArrayUsage(ref code, usageText, current.Text, current.GenericText, current._ArrayText, current._ArrayLevel, ref start, ref end);
                    if (end >= code.Length || StringFunctions.CharAt(code, end) != '.')
                        continue;
                    LineRewriter._g1614(ref code, usageText, "System.Array", ArrayMethods, start, end);
                    break;
                }

                // Dictionary Values or Keys indexing becomes an ElementAtOrDefault call. Example:
                // "d.Values[2]" with end 1 gives openPos 8 and closePos 10, then "d.Values(2)",
                // then "d.Values.ElementAtOrDefault(2)". The close bracket is replaced before the
                // open one, and the insertion comes last, so openPos stays valid throughout.
                if (current.IsDictionary && end < code.Length)
                {
                    if (Extensions.StartsWithOrdinal(code.Substring(end), ".Values[") || Extensions.StartsWithOrdinal(code.Substring(end), ".Keys["))
                    {
                        int openPos = code.IndexOf('[', end);
                        var closePos = BracketHelper.FindMatchingClose(code, openPos, BracketType.Square);
                        if (closePos > -1)
                        {
                            // Turn the indexing into an ElementAtOrDefault() call.
                            StringFunctions.ReplaceAt(ref code, closePos, 1, ")");
                            StringFunctions.ReplaceAt(ref code, openPos, 1, "(");
                            code = code.Insert(openPos, ".ElementAtOrDefault");
                        }
                    }
                }
                if (current.IsVbCollection)
                {
                    ConvertCollectionUsage(ref code, usageText, ref start, ref end);
                }
                else if (current.HasIndexer && current.Indexers != null)
                {
                    ConvertIndexerUsage(ref code, usageText, current.Indexers, ref start, ref end);
                }
                else if (current.IsEnumerable && !current.HasIndexer)
                {
                    if (end < code.Length && Extensions.StartsWith(code.Substring(end), '('))
                    {
                        int openPos = code.IndexOf('(', end);
                        int closePos = BracketHelper.FindMatchingClose(code, openPos, BracketType.Round);
                        if (closePos > -1 && code.Trim().Length > 1 + closePos - start)
                        {
                            code = code.Insert(end, ".ElementAtOrDefault");
                        }
                    }
                }
                else
                {
                    // Scalar rewrites depend on the primitive kind. Integral, Double and Float all
                    // go through LineRewriter._g1654, and unsigned longs additionally get operand
                    // casts.
                    if (current.IsIntegral)
                    {
                        LineRewriter._g1654(ref code, usageText, ref start, ref end);
                        if (current.IsUnsignedLong)
                        {
                            CastForUnsignedLong(ref code, usageText, ref start, ref end);
                        }
                    }
                    else if (current.IsChar)
                    {
                        LineRewriter.ConvertCharUsage(ref code, usageText, ref start, ref end);
                    }
                    else if (current.IsDecimal)
                    {
                        CastDecimalOperand(ref code, usageText, current.IsNullable, ref start, ref end);
                    }
                    else if (current.IsString)
                    {
                        LineRewriter._g1664(ref code, usageText, ref start, ref end, ConverterOptions.ConvertVbCrLf == ConverterOptions.CrLfAsNewLine, true);
                    }
                    else if (current.IsObject)
                    {
                        LineRewriter.AppendToStringForConcatenation(ref code, start, end);
                        LineRewriter.TryConvertComparisonOperand(ref code, usageText, ref start, ref end);
                    }
                    else if (current.IsDouble)
                    {
                        LineRewriter._g1654(ref code, usageText, ref start, ref end);
                    }
                    else if (current.IsFloat)
                    {
                        LineRewriter._g1654(ref code, usageText, ref start, ref end);
                    }
                    // The '.' test looks at the whole line. When LineRewriter._g1614 accepts the
                    // member records, the method returns at once, skipping the enum and interface
                    // rewrites, LineRewriter._g1652 and any further levels; the finally block
                    // still narrows the span.
                    if (code.IndexOf('.') > -1 && current._Methods != null && LineRewriter._g1614(ref code, usageText, current.Text, current._Methods, start, end))
                    {
                        return;
                    }
                    if (current.IsEnum)
                    {
                        LineRewriter._g1654(ref code, usageText, ref start, ref end);
                        LineRewriter.Copyright_LorriVik_g1615(ref code, ref start, ref end);
                    }
                    else if (current.IsInterface)
                    {
                        LineRewriter._g1653(ref code, current.Text, usageText, ref start, ref end);
                    }
                }
                // Every level that reaches this point is passed to LineRewriter._g1652 together
                // with the current end.
                LineRewriter._g1652(ref code, current, end);
            }
        }
        finally
        {
            if (isEnclosed)
            {
                start++;
                end--;
            }
        }
    }

    /// <summary>
    /// Each copied indexer gets its own ConvertArrayAccess pass with its argument range, name,
    /// bracket use and default and static flags. The attempts run in list order.
    /// </summary>
    private static void ConvertIndexerUsage(ref string code, string usageText, List<IndexerRecord> indexers, ref int start, ref int end)
    {
        foreach (var indexer in indexers)
        {
            LineRewriter.ConvertArrayAccess(ref code, usageText, ref start, ref end, indexer.MinArguments, indexer.MaxArguments, indexer.LookFor, false, false, indexer.UsesBrackets, indexer.IsDefault, indexer.IsStatic);
        }
    }

    private static void ConvertArrayUsage(ref string code, string usageText, string typeText, string genericText, string arrayText, int arrayLevel, ref int start, ref int end)
    {
        // When LineRewriter._g1602 reports a change, the usage is located again at its first
        // occurrence in the line, and end is recomputed from its length.
        if (LineRewriter._g1602(ref code, usageText, start, typeText, genericText))
        {
            start = StringFunctions.IndexOfInCode(code, usageText, 0, false, true, false);
            end = start + usageText.Length;
        }
        // An empty "()" after the array is left alone and the method returns before the
        // extension-call step. Any other argument list becomes brackets for arrayLevel levels.
        if (end < code.Length && StringFunctions.CharAt(code, end) == '(')
        {
            var openPos = code.IndexOf('(', end);
            if (StringFunctions.CharAt(code, openPos + 1) == ')')
            {
                return;
            }
            LineConversion.ConvertParenthesesToBrackets(ref code, openPos, arrayLevel);
        }
        LinqQueryConverter.AddParensToExtensionMethodCall(ref code, end);
    }

    /// <summary>
    /// VB collection access is handled as an Item indexer taking exactly one argument, written with
    /// brackets.
    /// </summary>
    private static void ConvertCollectionUsage(ref string code, string usageText, ref int start, ref int end)
    {
        LineRewriter.ConvertArrayAccess(ref code, usageText, ref start, ref end, 1, 1, "Item", false, false, true, false, false);

        // Arguments of a following Add call are trimmed, and any empty argument after the first
        // becomes null. Example: "x, , key" splits into "x", " " and " key" and is rebuilt as "x,
        // null, key". The code is only changed when the rebuilt text differs.
        if (end < code.Length && StringFunctions.StartsWithWord(code.Substring(end), ".Add"))
        {
            var openPos = code.IndexOf('(', end);
            if (openPos > -1)
            {
                var arguments = BracketHelper.GetBracketContents(code, openPos, BracketType.Round);
                var split = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
                var newArguments = "";
                for (var index = 0; index < split.Length; index++)
                {
                    if (index > 0)
                    {
                        newArguments += ", ";
                    }
                    if (index > 0 && string.IsNullOrWhiteSpace(split[index]))
                    {
                        newArguments += "null";
                    }
                    else
                    {
                        newArguments += split[index].Trim();
                    }
                }
                if (newArguments != arguments)
                {
                    StringFunctions.ReplaceAt(ref code, openPos + 1, arguments.Length, newArguments);
                }
            }
        }
    }

    /// <summary>
    /// Nothing is done when a member access follows the usage. Otherwise the first plain operand
    /// next to an arithmetic operator that is Int, Long, Short or SByte gets a "(decimal)" cast.
    /// The operand before the usage is checked first.
    /// </summary>
    private static void CastForUnsignedLong(ref string code, string usageText, ref int start, ref int end)
    {
        if (end < code.Length && code[end] == '.')
        {
            return;
        }
        if (start > 0)
        {
            var previousChar = StringFunctions.PreviousNonWhitespaceChar(code, start - 1);
            if (previousChar == '*' || previousChar == '/' || previousChar == '+' || previousChar == '-')
            {
                var operatorPos = code.LastIndexOf(previousChar, start - 1);
                var previousOperand = GlobalMembers.GetLastExpression(code, operatorPos, OperatorPrecedence.None).Trim();
                if (!GlobalMembers.ContainsOperator(previousOperand))
                {
                    var previousType = TypeInference.GetExpressionDataType(previousOperand);
                    if (previousType == PrimitiveType.Int || previousType == PrimitiveType.Long
                        || previousType == PrimitiveType.Short || previousType == PrimitiveType.SByte)
                    {
                        // The cast goes before the other operand, which shifts the usage right by
                        // 9 characters. Example: "n + u" with u at 4 becomes "(decimal)n + u",
                        // with start 13 and end 14.
                        var operandPos = Extensions.LastIndexOfOrdinal(code, previousOperand, operatorPos - 1);
                        code = code.Insert(operandPos, "(decimal)");
                        start += "(decimal)".Length;
                        end = start + usageText.Length;
                        return;
                    }
                }
            }
        }
        if (end < code.Length)
        {
            var nextChar = StringFunctions.CharAt(code, end);
            if (nextChar == '*' || nextChar == '/' || nextChar == '+' || nextChar == '-')
            {
                var operatorPos = code.IndexOf(nextChar, end);
                // A compound assignment such as "+=" after the usage is skipped. A cast inserted
                // after the usage leaves start and end unchanged.
                if (StringFunctions.CharAt(code, operatorPos + 1) != '=')
                {
                    var nextOperand = GlobalMembers.GetNextExpression(code, operatorPos, OperatorPrecedence.None).Trim();
                    if (!GlobalMembers.ContainsOperator(nextOperand))
                    {
                        var nextType = TypeInference.GetExpressionDataType(nextOperand);
                        if (nextType == PrimitiveType.Int
                            || nextType == PrimitiveType.Long
                            || nextType == PrimitiveType.Short
                            || nextType == PrimitiveType.SByte)
                        {
                            var operandPos = Extensions.IndexOfOrdinal(code, nextOperand, operatorPos + 1);
                            code = code.Insert(operandPos, "(decimal)");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Nothing is done when a member access follows the usage. When the plain operand before, or
    /// else after, an arithmetic operator is Double or Float, the decimal usage itself gets
    /// "(double)" or "(float)", and only one cast is inserted.
    /// </summary>
    private static void CastDecimalOperand(ref string code, string usageText, bool isNullable, ref int start, ref int end)
    {
        if (end < code.Length && code[end] == '.')
        {
            return;
        }
        if (start > 0)
        {
            var previousChar = StringFunctions.PreviousNonWhitespaceChar(code, start - 1);
            if (previousChar == '*' || previousChar == '/' || previousChar == '+' || previousChar == '-')
            {
                var operatorPos = code.LastIndexOf(previousChar, start - 1);
                var previousOperand = GlobalMembers.GetLastExpression(code, operatorPos, OperatorPrecedence.None).Trim();
                if (!GlobalMembers.ContainsOperator(previousOperand))
                {
                    var previousType = TypeInference.GetExpressionDataType(previousOperand);
                    if (previousType == PrimitiveType.Double)
                    {
                        // Example: "rate * amount", with rate a Double and amount at 7, becomes
                        // "rate * (double)amount". start moves to 15 and end to 21.
                        code = code.Insert(start, "(double)");
                        start += "(double)".Length;
                        end = start + usageText.Length;
                        return;
                    }
                    if (previousType == PrimitiveType.Float)
                    {
                        code = code.Insert(start, "(float)");
                        start += "(float)".Length;
                        end = start + usageText.Length;
                        return;
                    }
                }
            }
        }
        if (end < code.Length)
        {
            var nextChar = StringFunctions.CharAt(code, end);
            if (nextChar == '*' || nextChar == '/' || nextChar == '+' || nextChar == '-')
            {
                var operatorPos = code.IndexOf(nextChar, end);
                if (StringFunctions.CharAt(code, operatorPos + 1) != '=')
                {
                    var nextOperand = GlobalMembers.GetNextExpression(code, operatorPos, OperatorPrecedence.None).Trim();
                    if (!GlobalMembers.ContainsOperator(nextOperand))
                    {
                        var nextType = TypeInference.GetExpressionDataType(nextOperand);
                        if (nextType == PrimitiveType.Double)
                        {
                            code = code.Insert(start, "(double)");
                            start += "(double)".Length;
                            end = start + usageText.Length;
                            return;
                        }
                        if (nextType == PrimitiveType.Float)
                        {
                            code = code.Insert(start, "(float)");
                            start += "(float)".Length;
                            end = start + usageText.Length;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The names that are delegate types whatever the catalogs hold: the base delegate classes.
    /// Visual Basic names match in any case.
    /// </summary>
    private static readonly HashSet<string> DelegateTypeNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "Delegate", "MulticastDelegate", "System.Delegate", "System.MulticastDelegate" };

    /// <summary>
    /// The type name as the lookups take it: trimmed, without escape brackets ("[String]") and
    /// without a leading "Global.".
    /// </summary>
    private static void CleanTypeText(ref string text)
    {
        text = IdentifierHelper.StripEscapes(text.Trim());
        if (Extensions.StartsWithOrdinal(text, "Global."))
            text = text.Substring("Global.".Length);
    }

    /// <summary>
    /// The default (parameterized) properties of a type of the code, which the code-details pass
    /// records under the type's nesting (name, required and total argument counts, return type,
    /// ParamArray). Null when the type has none.
    /// </summary>
    private static List<IndexerRecord> GetUserTypeIndexers(string typeName)
    {
        // The exact name is tried first. If that finds nothing, the lookup falls back to the name
        // together with its last member name.
        var entries = InstantCSharp.Dir.GetRecursiveDirCacheEntriesExact(typeName)
            ?? InstantCSharp.Dir.GetRecursiveDirCacheEntries(typeName, GlobalMembers.GetLastMemberName(typeName));
        // A non-null but empty entry list gives an empty list, which AddIndexerCopies ignores.
        if (entries == null)
            return null;
        var records = new List<IndexerRecord>();
        // Each entry becomes a default, non-static indexer declared on typeName. Location becomes
        // the name looked for and Mode the minimum argument count. The maximum is SubMode, or
        // int.MaxValue when Enabled is set, which leaves the argument count unbounded.
        foreach (var entry in entries)
            records.Add(new IndexerRecord(entry.Location, entry.Mode, entry.Enabled ? int.MaxValue : entry.SubMode, entry.TypeName, typeName, true, false));
        return records;
    }
}
