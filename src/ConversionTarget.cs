/*
 * Describes a target type for a converted expression and rewrites expression text so it fits that
 * type. The constructor splits a type into name, generic suffix and array suffix. It unwraps a
 * nullable of a primitive to that primitive, chooses a default value and whether null is accepted,
 * and sets at most one category flag. TryCoerce runs a fixed chain of general checks, then
 * dispatches on that flag to one static TryCoerceTo helper. That helper edits the expression
 * through its ref parameter and returns true when it has handled the expression. Most helpers
 * decline when LineConversion.IsOptionStrictOn or ConverterOptions.SuppressCasting is set, though
 * some rewrites run before those checks.
 */
using InstantCSharp;
internal class ConversionTarget {
    internal string TypeName;
    internal string GenericSuffix;
    internal string ArraySuffix;
    /// <summary>
    /// Starts as the kind of the name as passed in, and is recomputed from the underlying name when
    /// a nullable primitive is unwrapped.
    /// </summary>
    internal PrimitiveType TypeKind;
    internal bool IsIntegral;
    internal bool IsEnum;
    internal bool IsDouble;
    internal bool IsFloat;
    internal bool IsString;
    internal bool IsChar;
    internal bool IsBoolean;
    internal bool IsObject;
    // Read by the comparison rewrite in BinarySearchExpression; no conversion sets it, so the
    // compound-assignment step runs for every numeric operand.
    internal bool ExcludeCompoundAssignment;
    internal bool IsNullable;
    /// <summary>
    /// Text placed in the output when a null literal is coerced to this target, for example a
    /// default(...) expression, a primitive default or the null literal.
    /// </summary>
    internal string DefaultValue;
    /// <summary>
    /// True for arrays and nullables, and otherwise only when the computed default is itself the
    /// null literal.
    /// </summary>
    internal bool AcceptsNull;
    internal bool IsDecimal;
    internal bool IsIntPtr;
    internal bool IsUIntPtr;
    /// <summary>
    /// Number of '[' characters in the array suffix, so "[][]" gives 2 while "[,]" gives 1.
    /// </summary>
    internal int ArrayDepth;
    internal bool IsDate;
    internal bool IsDelegate;
    /// <summary>
    /// Worked example: a nullable type name whose generic suffix resolves to int sets IsNullable,
    /// makes TypeName the int name with an empty GenericSuffix, and gives TypeKind int. Because
    /// IsNullable is set, DefaultValue becomes the null literal and AcceptsNull becomes true, and
    /// IsIntegral is then set as for a plain int.
    /// </summary>
    internal ConversionTarget(string typeName, string genericSuffix, string arraySuffix) {
        TypeKind = TypeInference.GetDataType(typeName);
        TypeName = typeName;
        GenericSuffix = genericSuffix;
        ArraySuffix = arraySuffix;
        string underlyingType;
        if (GenericSuffix.Length > 0 && TypeInference.IsNullableTypeName(TypeName)) {
            IsNullable = true;
            underlyingType = StaticVars.GetBaseTypeNameFromKey(GenericSuffix);
            // Only nullables of primitive kinds are unwrapped; a nullable of any other type keeps
            // its name and generic suffix, so later checks see it as a generic type.
            if (TypeInference.GetDataType(underlyingType) != PrimitiveType.None) {
                TypeName = underlyingType;
                GenericSuffix = "";
                TypeKind = TypeInference.GetDataType(underlyingType);
            }
        }
        if (arraySuffix.Length > 0) {
            ArrayDepth = StringFunctions.CountOccurrences(arraySuffix, '[', false);
        }
        // When the name has neither a generic nor an array suffix and IndexPairs reports a
        // secondary start or end position in it, the default is written as default(TypeName)
        // instead of being looked up.
        bool useDefaultExpression = false;
        if (GenericSuffix.Length == 0 && ArraySuffix.Length == 0) {
            IndexPairs typeInfo = new IndexPairs(TypeName, GenericSuffix);
            if (typeInfo.SecondaryEnd > -1 || typeInfo.SecondaryStart > -1) {
                useDefaultExpression = true;
            }
        }
        // The branch order means a nullable or array target defaults to null even when its element
        // type would have a non-null default.
        if (IsNullable || ArraySuffix.Length > 0) {
            DefaultValue = Keywords.NullLiteral;
            AcceptsNull = true;
        } else if (useDefaultExpression) {
            DefaultValue = "default(" + TypeName + ")";
        } else {
            if (TypeKind == PrimitiveType.None) {
                DefaultValue = DeclarationHelpers.GetDefaultValue(TypeName, GenericSuffix, false);
            } else {
                DefaultValue = DefaultValueOf(TypeKind);
            }
            AcceptsNull = DefaultValue == Keywords.NullLiteral;
        }
        // Integral kinds are tested first and return at once. Every case in the switch below also
        // returns, so no more than one category flag is ever set.
        if (TypeKind != PrimitiveType.None && TypeInference.IsIntegralType(TypeKind)) {
            IsIntegral = true;
            return;
        }
        switch (TypeKind) {
        case PrimitiveType.Float:
            IsFloat = true;
            return;
        case PrimitiveType.Double:
            IsDouble = true;
            return;
        case PrimitiveType.Char:
            IsChar = true;
            return;
        case PrimitiveType.String:
            IsString = true;
            return;
        case PrimitiveType.Object:
            IsObject = true;
            return;
        case PrimitiveType.Boolean:
            IsBoolean = true;
            return;
        case PrimitiveType.Date:
            IsDate = true;
            return;
        case PrimitiveType.Decimal:
            IsDecimal = true;
            return;
        case PrimitiveType.IntPtr:
            IsIntPtr = true;
            return;
        case PrimitiveType.UIntPtr:
            IsUIntPtr = true;
            return;
        // Enums are detected by name only after every primitive kind has been ruled out.
        // IsDelegate is set only for the exact name "System.Delegate".
        default:
            if (CommonConverter.IsEnumType(TypeName)) {
                IsEnum = true;
                return;
            }
            if (TypeName == "System.Delegate") {
                IsDelegate = true;
            }
            return;
        }
    }
    /// <summary>
    /// Tries rewrites in a fixed order and stops at the first that succeeds; false means the
    /// expression is left as it was. isExplicit turns off delegate wrapping and the System.Array
    /// cast, and is also passed to the integral and enum helpers. sourceText is used only by the
    /// first hook.
    /// </summary>
    internal bool TryCoerce(ref string expression, string sourceText, bool isExplicit) {
        // _g941._g942 gets the first chance at the expression; if it returns true, nothing below
        // runs.
        if (_g941._g942(this, ref expression, sourceText)) {
            return true;
        }
        // A null literal assigned to a target that cannot hold null is replaced by DefaultValue,
        // for example the int default for a plain int target. String targets are left out of this
        // step.
        if (!AcceptsNull && TypeKind != PrimitiveType.String && expression.Trim() == Keywords.NullLiteral) {
            expression = DefaultValue;
            return true;
        }
        if (IsDelegate && !isExplicit && TryWrapLambdaInDelegate(ref expression)) {
            return true;
        }
        // Array targets are handled entirely inside this block, which ends in return false, so the
        // scalar branches below never see an array target.
        if (ArraySuffix.Length > 0) {
            string exprType, exprGenerics, exprArray;
            // An expression typed as System.Array gets an explicit cast to the full target type,
            // for example "(int[])" followed by the expression. The target must itself not be
            // Array.
            if (!isExplicit && TypeName != "System.Array" && TypeName != "Array" && TypeInference.TryGetExpressionType(expression, true, out exprType, out exprGenerics, out exprArray)) {
                if (exprType == "System.Array" || exprType == "Array") {
                    expression = "(" + TypeName + GenericSuffix + ArraySuffix + ")" + expression;
                    return true;
                }
            }
            // An empty initializer becomes a zero-length array creation. For TypeName int and
            // suffix "[][]", ArrayDepth is 2 and the result is "new int[0][]". A "[,]" suffix has
            // depth 1 and is not "[]", so it is left alone.
            if (expression == "{}") {
                if (ArraySuffix == "[]" || ArrayDepth > 1) {
                    if (ArrayDepth > 1) {
                        expression = "new " + TypeName + GenericSuffix + "[0]" + StringFunctions.Repeat(ArrayDepth - 1, "[]");
                    } else {
                        expression = "new " + TypeName + GenericSuffix + "[0]";
                    }
                    return true;
                }
            }
            // An implicitly typed array creation gets the element type inserted before its first
            // '['. For a short target, "new[] {1, 2}" becomes "new short[] {1, 2}". Int targets
            // are skipped.
            if (IsIntegral && TypeName != "int" && Extensions.StartsWithOrdinal(expression, "new[]")) {
                int bracketIndex = expression.IndexOf('[');
                expression = expression.Insert(bracketIndex, " " + TypeName);
                return true;
            }
            if (IsChar && ArraySuffix == "[]" && TypeInference.IsStringExpression(expression)) {
                // A string literal of length 3 holds one character between its quotes, so it
                // becomes a one-element char array. Any other string becomes .ToCharArray().
                if (StringFunctions.IsStringLiteral(expression) && expression.Length == 3) {
                    expression = "new char[] {'" + expression[1] + "'}";
                } else {
                    expression = expression + ".ToCharArray()";
                }
                return true;
            }
            return false;
        }
        // Scalar targets: only the branch matching the single category flag runs. When its helper
        // declines, control falls through to the final return false.
        if (IsDouble) {
            if (TryCoerceToDouble(ref expression, IsNullable)) {
                return true;
            }
        } else if (IsFloat) {
            if (TryCoerceToFloat(ref expression, IsNullable)) {
                return true;
            }
        } else if (IsString) {
            if (TryCoerceToString(ref expression, false, false)) {
                return true;
            }
        } else if (IsChar) {
            // Text that starts with "[ and ends with ]" is never passed to the char helper.
            if ((!Extensions.StartsWithOrdinal(expression, "\"[") || !Extensions.EndsWithOrdinal(expression, "]\"")) && TryCoerceToChar(ref expression, IsNullable)) {
                return true;
            }
        } else if (IsIntegral) {
            if (TryCoerceToIntegral(ref expression, TypeName, TypeKind, isExplicit, false, IsNullable)) {
                return true;
            }
        } else if (IsEnum) {
            if (TryCoerceToEnum(ref expression, TypeName, isExplicit, IsNullable)) {
                return true;
            }
        } else if (IsDate) {
            if (TryCoerceToDate(ref expression, IsNullable)) {
                return true;
            }
        } else if (IsDecimal) {
            if (TryCoerceToDecimal(ref expression, IsNullable)) {
                return true;
            }
        } else if (IsIntPtr) {
            if (TryCoerceToIntPtr(ref expression, IsNullable)) {
                return true;
            }
        } else if (IsUIntPtr) {
            if (TryCoerceToUIntPtr(ref expression, IsNullable)) {
                return true;
            }
        } else if (IsBoolean) {
            if (TryCoerceToBoolean(ref expression)) {
                return true;
            }
            // For a plain bool target with strict mode off, a nullable-bool source is turned into
            // a comparison that yields bool.
            if (!IsNullable && !LineConversion.IsOptionStrictOn && TryCompareNullableBoolean(ref expression)) {
                return true;
            }
        } else {
            // Reached for object, var and all other types, including delegate targets whose lambda
            // was not wrapped. The only rewrite here is a cast from an object-typed, non-array
            // expression.
            if (ConverterOptions.SuppressCasting) {
                return false;
            }
            if (!IsObject && TypeName != "var") {
                string sourceType, sourceGenerics, sourceArray;
                TypeInference.TryGetExpressionType(expression, true, out sourceType, out sourceGenerics, out sourceArray);
                if (TypeInference.GetDataType(sourceType) == PrimitiveType.Object && sourceArray.Length == 0) {
                    // When IsArrayDeclarationWithoutPointerInitialization reports true, the
                    // expression is parenthesized before the cast is prepended, so the cast covers
                    // all of it. The same pattern recurs in the helpers below.
                    if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(expression)) {
                        expression = "(" + TypeName + ")(" + expression + ")";
                    } else {
                        expression = "(" + TypeName + ")" + expression;
                    }
                    return true;
                }
            }
        }
        return false;
    }
    static string DefaultValueOf(PrimitiveType kind) {
        return DeclarationHelpers.GetDefaultValue(kind);
    }
    /// <summary>
    /// Wraps a lambda that starts with a parenthesized parameter list in a cast to System.Func or
    /// System.Action. The body text after "=&gt;" is looked up with GlobalVars.FindFieldByName, and
    /// that result's signature supplies the type arguments. Without a match, or without "=&gt;"
    /// right after the closing parenthesis, it returns false and leaves the text unchanged.
    /// </summary>
    internal static bool TryWrapLambdaInDelegate(ref string expression) {
        if (Extensions.StartsWith(expression.TrimStart(new char[0]), '(')) {
            int openParen = expression.IndexOf('(');
            int closeParen = BracketHelper.FindMatchingClose(expression, openParen, BracketType.Round);
            if (closeParen > -1 && closeParen + 1 < expression.Length && Extensions.StartsWithOrdinal(expression.Substring(closeParen + 1).TrimStart(new char[0]), "=>")) {
                int arrowIndex = Extensions.IndexOfOrdinal(expression, "=>", closeParen + 1);
                string body = GlobalMembers.GetNextExpression(expression, arrowIndex + 1, OperatorPrecedence.None);
                if (body.Length > 0) {
                    VariableDefinition signature = GlobalVars.FindFieldByName(body);
                    if (signature != null) {
                        // When _g578 is true, Func is used and signature.Type is appended as the
                        // last type argument. Otherwise Action is used with only the _g582 entries
                        // of _g799.
                        string delegateType = "(" + (signature._g578 ? "System.Func" : "System.Action");
                        // Action with no parameters becomes "(System.Action)" with no angle
                        // brackets. Func with no parameters still gets "<" plus its return type,
                        // and the check at the comma step avoids a leading ", ".
                        if (!signature._g578 && signature._g582 == 0) {
                            delegateType += ")";
                        } else {
                            delegateType += "<";
                            int index;
                            for (index = 0; index < signature._g582; index++) {
                                if (index > 0) {
                                    delegateType += ", ";
                                }
                                delegateType = delegateType + signature._g799[index].TypeName + signature._g799[index].GenericSuffix + signature._g799[index].ArraySuffix;
                            }
                            if (signature._g578) {
                                if (signature._g582 > 0) {
                                    delegateType += ", ";
                                }
                                delegateType = delegateType + signature.Type.Text + signature.Type.GenericText + signature.Type._ArrayText;
                            }
                            delegateType += ">)";
                            // Insertions go from right to left, first the ")" after the body and
                            // then the "(" and type at openParen, so the earlier index stays
                            // valid. Example: with one int parameter and a string return, "(x) =>
                            // M" becomes "(System.Func<int, string>)((x) => M)".
                            int bodyIndex = Extensions.IndexOfOrdinal(expression, body, arrowIndex + 1);
                            int bodyEnd = bodyIndex + body.Length;
                            expression = expression.Insert(bodyEnd, ")");
                            expression = expression.Insert(openParen, "(");
                            expression = expression.Insert(openParen, delegateType);
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Runs even in strict mode up to the literal step. A bare numeric literal gets the M suffix,
    /// so " 1.5 " becomes "1.5M".
    /// </summary>
    private static bool TryCoerceToDecimal(ref string expression, bool isNullable) {
        if (!isNullable && expression.Trim() == Keywords.NullLiteral) {
            expression = DefaultValueOf(PrimitiveType.Decimal);
            return true;
        }
        if (NumberUtilities.IsNumber(expression.Trim())) {
            expression = expression.Trim() + "M";
            return true;
        }
        if (LineConversion.IsOptionStrictOn) {
            return false;
        }
        if (ConverterOptions.SuppressCasting) {
            return false;
        }
        PrimitiveType sourceKind = TypeInference.GetExpressionDataType(expression);
        if (sourceKind == PrimitiveType.String) {
            expression = "System.Convert.ToDecimal(" + expression.Trim() + ")";
            return true;
        }
        // Object, double and float sources are wrapped untrimmed, while the string branch above
        // trims first.
        if (sourceKind == PrimitiveType.Object || sourceKind == PrimitiveType.Double || sourceKind == PrimitiveType.Float) {
            expression = "System.Convert.ToDecimal(" + expression + ")";
            return true;
        }
        return false;
    }
    /// <summary>
    /// Rewrites an expression for an integral target. A null literal becomes the int default
    /// whatever the integral target is. Enum sources are cast even in strict mode, because that
    /// test comes before the strict check; only SuppressCasting stops them. Returns false when no
    /// rule applies or the cast is judged unnecessary.
    /// </summary>
    internal static bool TryCoerceToIntegral(ref string expression, string typeName, PrimitiveType targetKind, bool isExplicit, bool skipIntegralCast, bool isNullable) {
        if (!isNullable && expression.Trim() == Keywords.NullLiteral) {
            expression = DefaultValueOf(PrimitiveType.Int);
            return true;
        }
        if (ConverterOptions.SuppressCasting) {
            return false;
        }
        if (CommonConverter.IsEnumExpression(expression)) {
            if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(expression)) {
                expression = "(" + typeName + ")(" + expression + ")";
            } else {
                expression = "(" + typeName + ")" + expression;
            }
            return true;
        }
        if (LineConversion.IsOptionStrictOn) {
            return false;
        }
        PrimitiveType sourceKind = TypeInference.GetExpressionDataType(expression);
        // Boolean sources map literally, with true becoming "-1" and false becoming "0". Any other
        // boolean expression becomes a conditional. For a short target, b becomes "(short)(b ? -1
        // : 0)". Int and long targets get no outer cast.
        if (sourceKind == PrimitiveType.Boolean) {
            if (expression == "true") {
                expression = "-1";
            } else if (expression == "false") {
                expression = "0";
            } else {
                if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(expression)) {
                    expression = "(" + expression + ") ? -1 : 0";
                } else {
                    expression = expression + " ? -1 : 0";
                }
                if (targetKind != PrimitiveType.Int && targetKind != PrimitiveType.Long) {
                    expression = "(" + typeName + ")(" + expression + ")";
                }
            }
            return true;
        }
        // Returns true even when GetConvertMethod gives an empty name for the target kind; in that
        // case the expression is left unchanged.
        if (sourceKind == PrimitiveType.Object) {
            string objectConverter = LineConversion.GetConvertMethod(targetKind);
            if (objectConverter.Length > 0) {
                expression = objectConverter + "(" + expression + ")";
            }
            return true;
        }
        if (sourceKind == PrimitiveType.String) {
            string stringConverter = LineConversion.GetConvertMethod(targetKind);
            if (stringConverter.Length > 0) {
                expression = stringConverter + "(" + expression.Trim() + ")";
            }
            return true;
        }
        // Floating-point and decimal sources are converted only on the implicit path. An explicit
        // conversion of these returns false and is left to the caller.
        if (sourceKind == PrimitiveType.Double || sourceKind == PrimitiveType.Float || sourceKind == PrimitiveType.Decimal) {
            if (!isExplicit) {
                string floatingConverter = LineConversion.GetConvertMethod(targetKind);
                if (floatingConverter.Length > 0) {
                    expression = floatingConverter + "(" + expression + ")";
                    return true;
                }
            }
            return false;
        }
        if (TypeInference.IsIntPtr(sourceKind) || TypeInference.IsUIntPtr(sourceKind)) {
            if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(expression)) {
                expression = "(" + typeName + ")(" + expression + ")";
            } else {
                expression = "(" + typeName + ")" + expression;
            }
            return true;
        }
        // Integral-to-integral path, skipped when skipIntegralCast is set. A target kind of None
        // cannot be cast and returns false.
        if (!skipIntegralCast && TypeInference.IsIntegralType(sourceKind)) {
            if (targetKind == PrimitiveType.None) {
                return false;
            }
            // When neither side is short, byte or sbyte, a call such as "AscW(c)" or
            // "Convert.ToInt32(c)" whose argument is a char expression is replaced by the bare
            // argument. The check that the matching ")" is the last character keeps text like
            // "Asc(a) + 1" intact.
            if (sourceKind != PrimitiveType.Short && sourceKind != PrimitiveType.Byte && sourceKind != PrimitiveType.SByte && targetKind != PrimitiveType.Short && targetKind != PrimitiveType.Byte && targetKind != PrimitiveType.SByte) {
                string text = expression;
                string inner = "";
                if (Extensions.StartsWithOrdinal(text, "Asc(") || Extensions.StartsWithOrdinal(text, "AscW(") || Extensions.StartsWithOrdinal(text, "System.Convert.ToUInt16(") || Extensions.StartsWithOrdinal(text, "System.Convert.ToInt32(") || Extensions.StartsWithOrdinal(text, "System.Convert.ToUInt32(") || Extensions.StartsWithOrdinal(text, "System.Convert.ToInt64(") || Extensions.StartsWithOrdinal(text, "System.Convert.ToUInt64(") || Extensions.StartsWithOrdinal(text, "Convert.ToUInt16(") || Extensions.StartsWithOrdinal(text, "Convert.ToInt32(") || Extensions.StartsWithOrdinal(text, "Convert.ToUInt32(") || Extensions.StartsWithOrdinal(text, "Convert.ToInt64(") || Extensions.StartsWithOrdinal(text, "Convert.ToUInt64(")) {
                    int open = expression.IndexOf('(');
                    int close = BracketHelper.FindMatchingClose(expression, open, BracketType.Round);
                    if (close > -1 && close == expression.Length - 1) {
                        string argument = BracketHelper.GetBracketContents(expression, open, close).Trim();
                        if (TypeInference.IsCharExpression(argument)) {
                            inner = argument;
                        }
                    }
                }
                if (inner.Length > 0) {
                    expression = inner;
                    return true;
                }
            }
            PrimitiveType literalKind;
            bool literalFits;
            // An integer literal is left unchanged on the explicit path, and also when
            // IsIntegerLiteral reports that it does not fit. A literal that fits continues to the
            // cast decision.
            if (NumberUtilities.IsIntegerLiteral(expression, out literalKind, out literalFits)) {
                if (isExplicit) {
                    return false;
                }
                if (!literalFits) {
                    return false;
                }
            }
            bool needsCast = false;
            // On the explicit path a cast is added only between ulong and int, long or short, in
            // either direction. On the implicit path any non-widening pair is cast, so a long
            // variable assigned to int becomes "(int)x".
            if (isExplicit) {
                if (targetKind == PrimitiveType.UnsignedLong && (sourceKind == PrimitiveType.Int || sourceKind == PrimitiveType.Long || sourceKind == PrimitiveType.Short)) {
                    needsCast = true;
                }
                if (sourceKind == PrimitiveType.UnsignedLong && (targetKind == PrimitiveType.Int || targetKind == PrimitiveType.Long || targetKind == PrimitiveType.Short)) {
                    needsCast = true;
                }
            } else {
                needsCast = !TypeInference.IsWideningConversion(sourceKind, targetKind);
            }
            if (needsCast) {
                if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(expression)) {
                    expression = "(" + typeName + ")(" + expression + ")";
                } else {
                    expression = "(" + typeName + ")" + expression;
                }
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// A null literal becomes "0". Strict mode or SuppressCasting stops every other rewrite.
    /// </summary>
    internal static bool TryCoerceToEnum(ref string expression, string typeName, bool isExplicit, bool isNullable) {
        if (!isNullable && expression.Trim() == Keywords.NullLiteral) {
            expression = "0";
            return true;
        }
        if (LineConversion.IsOptionStrictOn) {
            return false;
        }
        if (ConverterOptions.SuppressCasting) {
            return false;
        }
        // An integral expression of exactly "0" is left as is. Other integral expressions are cast
        // on the implicit path only, and on the explicit path they fall through to the checks
        // below.
        if (TypeInference.HasIntegralType(expression)) {
            if (expression.Trim() == "0") {
                return false;
            }
            if (!isExplicit) {
                if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(expression)) {
                    expression = "(" + typeName + ")(" + expression + ")";
                } else {
                    expression = "(" + typeName + ")" + expression;
                }
                return true;
            }
        }
        // Skipped when the text already mentions the enum's simple name followed by a dot. For
        // "Ns.Color", "Color.Red" is not rewritten. Otherwise a string becomes
        // "(Ns.Color)System.Convert.ToInt32(s)", and an object is cast directly.
        if (!expression.Contains(IdentifierHelper.GetTrailingIdentifier(typeName) + ".")) {
            PrimitiveType sourceKind = TypeInference.GetExpressionDataType(expression);
            if (sourceKind == PrimitiveType.String) {
                expression = "(" + typeName + ")System.Convert.ToInt32(" + expression + ")";
                return true;
            }
            if (sourceKind == PrimitiveType.Object) {
                if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(expression)) {
                    expression = "(" + typeName + ")(" + expression + ")";
                } else {
                    expression = "(" + typeName + ")" + expression;
                }
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// A null literal is never rewritten. convertBoolean decides whether a boolean source gets
    /// ".ToString()" or is left to the caller. The char-array and concatenation steps do not
    /// consult strict mode, while the object, boolean, numeric and enum steps decline under it.
    /// </summary>
    internal static bool TryCoerceToString(ref string expression, bool convertBoolean, bool reserved) {
        if (expression.Trim() == Keywords.NullLiteral) {
            return false;
        }
        PrimitiveType sourceKind;
        string sourceType, sourceGenerics, sourceArray;
        if (TypeInference.TryGetExpressionType(expression, true, out sourceType, out sourceGenerics, out sourceArray)) {
            sourceKind = TypeInference.GetDataType(sourceType);
        } else {
            sourceKind = PrimitiveType.None;
        }
        // A char array source becomes a new string built from it. This runs before the
        // SuppressCasting check.
        if (sourceKind == PrimitiveType.Char && sourceArray.Length > 0) {
            expression = "new string(" + expression + ")";
            return true;
        }
        if (ConverterOptions.SuppressCasting) {
            return false;
        }
        if (sourceKind == PrimitiveType.Object) {
            if (LineConversion.IsOptionStrictOn) {
                return false;
            }
            expression = "System.Convert.ToString(" + expression + ")";
            return true;
        }
        if (sourceKind == PrimitiveType.Boolean) {
            if (LineConversion.IsOptionStrictOn) {
                return false;
            }
            if (convertBoolean) {
                expression = expression + ".ToString()";
                return true;
            }
            return false;
        }
        if (TypeInference.IsNumericType(sourceKind)) {
            if (LineConversion.IsOptionStrictOn) {
                return false;
            }
            // A literal recognized by IsTypedNumber is put in double quotes, becoming a string
            // literal of the same text; other numeric expressions get ".ToString()".
            if (NumberUtilities.IsTypedNumber(expression)) {
                expression = "\"" + expression + "\"";
            } else if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(expression)) {
                expression = "(" + expression + ").ToString()";
            } else {
                expression = expression + ".ToString()";
            }
            return true;
        }
        if (CommonConverter.IsEnumExpression(expression)) {
            if (LineConversion.IsOptionStrictOn) {
                return false;
            }
            // Enum values are cast to int before ToString, so the number is produced, not the
            // member name.
            expression = "((int)" + expression + ").ToString()";
            return true;
        }
        // Scans a '+' chain split outside brackets and rebuilds it part by part. Char parts are
        // made into strings, a char literal by requoting the text between its first and last
        // characters. The scan gives up on any part that is not char, string or numeric, and on
        // char mixed with string. It also gives up when two adjacent numbers meet a string on
        // either side.
        bool allNumeric = true;
        bool lastWasNumeric = false;
        bool numericAfterNumeric = false;
        bool hasString = false;
        bool hasChar = false;
        string result = "";
        string[] parts = StringFunctions.SplitOutsideBrackets(expression, '+', false);
        for (int index = 0; index < parts.Length; index++) {
            if (index > 0) {
                result += " + ";
            }
            string part = parts[index].Trim();
            PrimitiveType partKind = TypeInference.GetExpressionDataType(part);
            if (partKind == PrimitiveType.Char) {
                hasChar = true;
                allNumeric = false;
                if (hasString) {
                    return false;
                }
                VisualBasic.ConvertVBConstantsToCSharpConstants(ref part, ConverterOptions.ConvertVbCrLf == "NewLine");
                if (StringFunctions.IsCharLiteral(part)) {
                    result = result + "\"" + part.Substring(1, part.Length - 2) + "\"";
                } else if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(part)) {
                    result = result + "(" + part + ").ToString()";
                } else {
                    result = result + part + ".ToString()";
                }
            } else if (partKind == PrimitiveType.String) {
                if (hasChar) {
                    return false;
                }
                if (numericAfterNumeric) {
                    return false;
                }
                hasString = true;
                lastWasNumeric = false;
                allNumeric = false;
                result += part;
            } else if (TypeInference.IsNumericType(partKind)) {
                if (lastWasNumeric) {
                    if (hasString) {
                        return false;
                    }
                    numericAfterNumeric = true;
                } else {
                    lastWasNumeric = true;
                }
                result += part;
            } else {
                return false;
            }
        }
        // allNumeric stays true only when every part was numeric. A single part gets
        // ".ToString()". A sum such as "1 + 2" becomes "System.Convert.ToString(1 + 2)" so the
        // addition happens before conversion.
        if (allNumeric) {
            if (LineConversion.IsOptionStrictOn) {
                return false;
            }
            if (parts.Length == 1) {
                if (NumberUtilities.IsTypedNumber(expression)) {
                    expression = expression + ".ToString()";
                } else if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(expression)) {
                    expression = "(" + expression + ").ToString()";
                } else {
                    expression = expression + ".ToString()";
                }
            } else {
                expression = "System.Convert.ToString(" + expression + ")";
            }
            return true;
        }
        // Parts are trimmed and rejoined with " + ", so spacing changes alone count as a rewrite.
        // "s+n" becomes "s + n" and returns true.
        if (expression != result) {
            expression = result;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Decimal sources are converted even in strict mode, because that test comes before the strict
    /// check. Object and string sources are converted only when strict mode is off.
    /// </summary>
    private static bool TryCoerceToDouble(ref string expression, bool isNullable) {
        string trimmed = expression.Trim();
        if (!isNullable && trimmed == Keywords.NullLiteral) {
            expression = DefaultValueOf(PrimitiveType.Double);
            return true;
        }
        if (ConverterOptions.SuppressCasting) {
            return false;
        }
        PrimitiveType sourceKind = TypeInference.GetExpressionDataType(trimmed);
        if (sourceKind == PrimitiveType.Decimal) {
            expression = "System.Convert.ToDouble(" + trimmed + ")";
            return true;
        }
        if (LineConversion.IsOptionStrictOn) {
            return false;
        }
        if (sourceKind == PrimitiveType.Object) {
            expression = "System.Convert.ToDouble(" + trimmed + ")";
            return true;
        }
        if (sourceKind == PrimitiveType.String) {
            expression = "System.Convert.ToDouble(" + trimmed + ")";
            return true;
        }
        return false;
    }
    private static bool TryCoerceToFloat(ref string expression, bool isNullable) {
        string trimmed = expression.Trim();
        if (!isNullable && trimmed == Keywords.NullLiteral) {
            expression = DefaultValueOf(PrimitiveType.Float);
            return true;
        }
        // An integer literal is left unchanged and returns false. Any other numeric literal gets
        // the F suffix, so "1.5" becomes "1.5F". Both tests run before SuppressCasting is checked.
        if (NumberUtilities.IsIntegerLiteral(trimmed)) {
            return false;
        }
        if (NumberUtilities.IsNumber(trimmed)) {
            expression = trimmed + "F";
            return true;
        }
        if (ConverterOptions.SuppressCasting) {
            return false;
        }
        PrimitiveType sourceKind = TypeInference.GetExpressionDataType(trimmed);
        // Double and decimal sources get a (float) cast even in strict mode. Object and string
        // sources use Convert.ToSingle only when strict mode is off.
        if (sourceKind == PrimitiveType.Double || sourceKind == PrimitiveType.Decimal) {
            if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(expression)) {
                expression = "(float)(" + expression + ")";
            } else {
                expression = "(float)" + expression;
            }
            return true;
        }
        if (LineConversion.IsOptionStrictOn) {
            return false;
        }
        if (sourceKind == PrimitiveType.Object) {
            expression = "System.Convert.ToSingle(" + trimmed + ")";
            return true;
        }
        if (sourceKind == PrimitiveType.String) {
            expression = "System.Convert.ToSingle(" + trimmed + ")";
            return true;
        }
        return false;
    }
    /// <summary>
    /// Ignores strict mode and SuppressCasting, and tries these rewrites in order. A one-character
    /// string literal gets a "c" suffix unless it already ends in c or C. An empty string or
    /// vbNullChar becomes the null-character literal. Any other string expression is indexed with
    /// "[0]". Finally known constants are converted, and the method returns true only if that
    /// changed the text.
    /// </summary>
    internal static bool TryCoerceToChar(ref string expression, bool isNullable) {
        if (!isNullable && expression.Trim() == Keywords.NullLiteral) {
            expression = DefaultValueOf(PrimitiveType.Char);
            return true;
        }
        if (StringFunctions.IsCharStringLiteral(expression) && !Extensions.EndsWith(expression.TrimEnd(new char[0]), 'c') && !Extensions.EndsWith(expression.TrimEnd(new char[0]), 'C')) {
            expression = expression + "c";
            return true;
        }
        if (expression == "\"\"" || expression == "vbNullChar" || expression == "Microsoft.VisualBasic.Constants.vbNullChar") {
            expression = "\"\\0\"c";
            return true;
        }
        if (TypeInference.IsStringExpression(expression) && !StringFunctions.IsCharStringLiteral(expression)) {
            expression = expression + "[0]";
            return true;
        }
        string original = expression;
        VisualBasic.ConvertVBConstantsToCSharpConstants(ref expression, ConverterOptions.ConvertVbCrLf == "NewLine");
        if (expression != original) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// A literal "0" becomes false and any other integer literal becomes true. Numeric, nullable
    /// numeric and enum expressions become a "!= 0" test.
    /// </summary>
    internal static bool TryCoerceToBoolean(ref string expression) {
        if (LineConversion.IsOptionStrictOn) {
            return false;
        }
        if (expression.Trim() == "0") {
            expression = "false";
            return true;
        }
        if (NumberUtilities.IsIntegerLiteral(expression)) {
            expression = "true";
            return true;
        }
        if (TypeInference.IsNumericType(TypeInference.GetExpressionDataType(expression)) || TypeInference.IsNullableNumericExpression(expression) || CommonConverter.IsEnumExpression(expression)) {
            // Text containing &, | or ^ is parenthesized because these operators bind looser than
            // != in C#. "x & 1 != 0" would group as "x & (1 != 0)".
            if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(expression) || expression.IndexOf('&') > -1 || expression.IndexOf('|') > -1 || expression.IndexOf('^') > -1) {
                expression = "(" + expression + ") != 0";
            } else {
                expression = expression + " != 0";
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Only string and object sources are rewritten, through System.Convert.ToDateTime. Other kinds
    /// return false.
    /// </summary>
    private static bool TryCoerceToDate(ref string expression, bool isNullable) {
        if (!isNullable && expression.Trim() == Keywords.NullLiteral) {
            expression = DefaultValueOf(PrimitiveType.Date);
            return true;
        }
        if (LineConversion.IsOptionStrictOn) {
            return false;
        }
        if (ConverterOptions.SuppressCasting) {
            return false;
        }
        PrimitiveType sourceKind = TypeInference.GetExpressionDataType(expression.Trim());
        if (sourceKind == PrimitiveType.String || sourceKind == PrimitiveType.Object) {
            expression = "System.Convert.ToDateTime(" + expression + ")";
            return true;
        }
        return false;
    }
    /// <summary>
    /// With strict mode and SuppressCasting both off, any integral expression is cast to
    /// System.IntPtr. The UIntPtr helper below follows the same steps.
    /// </summary>
    internal static bool TryCoerceToIntPtr(ref string expression, bool isNullable) {
        if (!isNullable && expression.Trim() == Keywords.NullLiteral) {
            expression = DefaultValueOf(PrimitiveType.IntPtr);
            return true;
        }
        if (LineConversion.IsOptionStrictOn) {
            return false;
        }
        if (ConverterOptions.SuppressCasting) {
            return false;
        }
        if (TypeInference.IsIntegralExpression(expression)) {
            expression = "(System.IntPtr)" + expression;
            return true;
        }
        return false;
    }
    internal static bool TryCoerceToUIntPtr(ref string expression, bool isNullable) {
        if (!isNullable && expression.Trim() == Keywords.NullLiteral) {
            expression = DefaultValueOf(PrimitiveType.UIntPtr);
            return true;
        }
        if (LineConversion.IsOptionStrictOn) {
            return false;
        }
        if (ConverterOptions.SuppressCasting) {
            return false;
        }
        if (TypeInference.IsIntegralExpression(expression)) {
            expression = "(System.UIntPtr)" + expression;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Accepts only an expression whose type, after leading '!' and spaces are stripped, is a
    /// nullable whose base kind is Boolean, with no array suffix. Comparing with a constant yields
    /// a plain bool. "!flag" becomes "flag == false" and "flag" becomes "flag == true".
    /// </summary>
    internal static bool TryCompareNullableBoolean(ref string expression) {
        string exprType, exprGenerics, exprArray;
        if (TypeInference.TryGetExpressionType(expression.TrimStart(new char[] {
            '!',
            ' '
        }), true, out exprType, out exprGenerics, out exprArray) && exprGenerics.Length > 0 && exprArray.Length == 0 && TypeInference.IsNullableTypeName(exprType) && TypeInference.GetDataType(StaticVars.GetBaseTypeNameFromKey(exprGenerics)) == PrimitiveType.Boolean) {
            if (Extensions.StartsWith(expression.TrimStart(new char[] {
                ' '
            }), '!')) {
                expression = expression.TrimStart(new char[] {
                    '!',
                    ' '
                }) + " == false";
            } else {
                expression = expression + " == true";
            }
            return true;
        }
        return false;
    }
}
