/*
 * Each member asks a fixed series of converters in turn and returns as soon as one answers, so the
 * order of the checks decides which converter's result is used. UsesVbNamespaceMember and
 * GetVbNamespaceMemberUsages first run CommentRemover.RemoveComments, then give every converter
 * both the code and a copy from CodeLineHelper.StripStringLiterals. ReturnsVbNamespaceType falls
 * back to unwrapping a DirectCast or CType call and judging its target type through
 * IsVbNamespaceType. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorriVik;

#pragma warning disable 109
#pragma warning disable 1591

    // Left out of the build: these members of CommonConverter have no caller in the program, and
    // they rest on a VB-namespace converter layer (InteractionConverter, VbNamespaceConverters,
    // ConversionFunctionConverter, TypeNameConverter, DeclarationConverter) that no file holds.
    internal static partial class CommonConverter
    {
        internal static bool UsesVbNamespaceMember(string vbCode)
        {
            // Empty or whitespace-only code returns false before any converter is asked.
            if (vbCode.Trim().Length == 0)
            {
                return false;
            }

            // vbCode is passed to this method by value, so RemoveComments changes only the local
            // copy and not the caller's string.
            CommentRemover.RemoveComments(ref vbCode);
            string strippedCode = CodeLineHelper.StripStringLiterals(vbCode);
            if (InteractionConverter.UsesVbNamespaceMember(vbCode, strippedCode))
            {
                return true;
            }

            if (VbNamespaceConverters.StringsConverter.UsesVbNamespaceMember(vbCode, strippedCode))
            {
                return true;
            }

            if (VbNamespaceConverters.DateAndTimeConverter.UsesVbNamespaceMember(vbCode, strippedCode))
            {
                return true;
            }

            return false;
        }

        internal static List<VbNamespaceMemberUsage> GetVbNamespaceMemberUsages(string vbCode)
        {
            CommentRemover.RemoveComments(ref vbCode);
            string strippedCode = CodeLineHelper.StripStringLiterals(vbCode);
            List<VbNamespaceMemberUsage> usages = InteractionConverter.GetVbNamespaceMemberUsages(vbCode, strippedCode);
            // The first non-null list wins, even an empty one; lists from later converters are
            // never merged in.
            if (usages != null)
            {
                return usages;
            }

            usages = VbNamespaceConverters.StringsConverter.GetVbNamespaceMemberUsages(vbCode, strippedCode);
            if (usages != null)
            {
                return usages;
            }

            usages = VbNamespaceConverters.DateAndTimeConverter.GetVbNamespaceMemberUsages(vbCode, strippedCode);
            if (usages != null)
            {
                return usages;
            }

            // Null means no converter returned a list, which differs from an empty list returned
            // by one of them.
            return null;
        }

        internal static bool ReturnsVbNamespaceType(string expression)
        {
            if (DeclarationConverter.ReturnsVbNamespaceType(expression))
            {
                return true;
            }

            if (VbNamespaceConverters.StringsConverter.ReturnsVbNamespaceType(expression))
            {
                return true;
            }

            if (VbNamespaceConverters.DateAndTimeConverter.ReturnsVbNamespaceType(expression))
            {
                return true;
            }

            if (ConversionFunctionConverter.ReturnsVbNamespaceType(expression) || ConversionFunctionConverter.IsVbNamespaceMember(expression))
            {
                return true;
            }

            // The prefix check is ordinal, so "ctype(" or text with leading spaces is not
            // unwrapped. For example, "CType(value, SomeEnum)" splits into "value" and "
            // SomeEnum", and the trimmed second part is tested.
            if (Extensions.StartsWithOrdinal(expression, "DirectCast(") || Extensions.StartsWithOrdinal(expression, "CType("))
            {
                int openIndex = expression.IndexOf('(');
                int closeIndex = BracketHelper.FindMatchingClose(expression, openIndex, BracketType.Round);
                // An unbalanced bracket gives -1, and the expression is then judged false.
                if (closeIndex > -1)
                {
                    string arguments = BracketHelper.GetBracketContents(expression, openIndex, BracketType.Round).Trim();
                    if (arguments.Length > 0)
                    {
                        string[] argumentList = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
                        // Only a call with exactly two arguments is unwrapped.
                        if (argumentList.Length == 2 && IsVbNamespaceType(argumentList[1].Trim()))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        internal static bool IsVbNamespaceType(string typeName)
        {
            if (TypeNameConverter.IsVbNamespaceType(typeName))
            {
                return true;
            }

            // Any type that AssemblyTypes or ProjectTypes reports as an enum counts here.
            if (FrameworkTypeInfo.AssemblyTypes.IsEnumType(typeName))
            {
                return true;
            }

            if (FrameworkTypeInfo.ProjectTypes.IsEnumType(typeName))
            {
                return true;
            }

            string csTypeName;
            // Only the bool result is used; csTypeName is discarded.
            if (ConversionFunctionConverter.IsVbNamespaceType(typeName, out csTypeName))
            {
                return true;
            }

            return false;
        }
    }
