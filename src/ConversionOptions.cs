/*
 * Holds the settings for one conversion run: flags passed to the constructor, prefix and cast
 * strings set afterwards, and type mappings parsed from text. ApplyTypeMappings walks the mappings
 * and rewrites converted content in place. For each one it qualifies the mapped type name with the
 * Global keyword, then passes every Global access to CodeConverter.ReplaceMemberAccess with the
 * mapping's priority, options and qualifier. The same goes for super or Base.Item, depending on
 * the source language. Clone copies the options and swaps in ListHelper.Clone's result for the
 * mapping list.
 */
using System.Collections.Generic;

internal class ConversionOptions
{
    internal bool PointerReferenceExpressionsOnly;
    internal bool EnsureNoStandardErrors;
    internal bool AddConvertedComment;
    internal bool AdditionalOption1;
    internal bool AdditionalOption2;
    /// <summary>
    /// Null when the mapping text is empty. ApplyTypeMappings treats null as nothing to do.
    /// </summary>
    internal List<TypeMapping> TypeMappings;
    internal string TypeMappingText = "";
    private string _refParameterPrefix = "";
    private string _uniqueRefParameterPrefix = "";
    private string _uniqueIdentifierInfo = "";
    private string _anyCast = "";

    internal ConversionOptions(string costing, bool ptrRefExprsOnly, bool ensureNoStdErrors, bool addConvertedComment, string anyCast)
    {
        // The costing argument is the raw mapping text, kept here and parsed below only when it is
        // non-empty.
        TypeMappingText = costing;
        PointerReferenceExpressionsOnly = ptrRefExprsOnly;
        EnsureNoStandardErrors = ensureNoStdErrors;
        AddConvertedComment = addConvertedComment;
        _anyCast = anyCast;

        if (TypeMappingText.Length > 0)
            TypeMappings = TypeMappingParser.Parse(TypeMappingText, TypeMappingText);
    }

    internal ConversionOptions Clone
    {
        get
        {
            // MemberwiseClone copies the bools and strings and would share the list reference, so
            // the list field is replaced next.
            ConversionOptions copy = (ConversionOptions)MemberwiseClone();
            copy.TypeMappings = ListHelper.Clone<TypeMapping>(TypeMappings, null);
            return copy;
        }
    }

    internal string RefParameterPrefix
    {
        get
        {
            return _refParameterPrefix;
        }
        set
        {
            _refParameterPrefix = value;
        }
    }

    internal string UniqueRefParameterPrefix
    {
        get
        {
            return _uniqueRefParameterPrefix;
        }
        set
        {
            _uniqueRefParameterPrefix = value;
        }
    }

    internal string UniqueIdentifierInfo
    {
        get
        {
            return _uniqueIdentifierInfo;
        }
        set
        {
            _uniqueIdentifierInfo = value;
        }
    }

    internal string AnyCast
    {
        get
        {
            return _anyCast;
        }
        set
        {
            _anyCast = value;
        }
    }

    internal void ApplyTypeMappings(ref string content, bool maintainRegions)
    {
        if (TypeMappings == null)
            return;

        foreach (var item in TypeMappings)
        {
            // Without braces, this if guards only the nested if. The member-access loops below run
            // for every mapping, blank names included.
            if (!StringHelper.IsBlank(item.TypeName)) //not blank
                if (CodeSearch.FindWord(content, "select " + item.TypeName, 0) == -1)
                {
                    // Prefixes every whole-word use of the type name with Global. The next two
                    // lines undo that inside a generic argument such as <Name> and right after
                    // New, leaving the bare name there. All three are skipped when the content
                    // contains 'select Name'.
                    CodeSearch.ReplaceWord(ref content, item.TypeName, Keywords.Global + "." + item.TypeName, true, false, true);
                    CodeSearch.Replace(ref content, "<" + Keywords.Global + "." + item.TypeName + ">", "<" + item.TypeName + ">", true, false, true);
                    CodeSearch.ReplaceWord(ref content, Keywords.New + " " + Keywords.Global + "." + item.TypeName, Keywords.New + " " + item.TypeName, true, false, true);
                }

            // pos is passed by ref, so ReplaceMemberAccess can move it. The next search starts one
            // past wherever it leaves pos, so the same Global is never matched twice.
            for (int pos = -1; (pos = CodeSearch.FindWord(content, Keywords.Global, pos + 1, false, true, false)) > -1; )
            {
                int posEnd = pos + Keywords.Global.Length;
                CodeConverter.ReplaceMemberAccess(ref content, Keywords.Global, ref pos, ref posEnd, item.Priority, item.Options, item.TypeName, false, maintainRegions, item.IsGeneric, item.Qualifier, false);
            }

            if (App.SourceLanguage == CodeLanguage.JavaCode)
            {
                for (int pos = -1; (pos = CodeSearch.FindWord(content, "super", pos + 1, false, true, false)) > -1; )
                {
                    int posEnd = pos + "super".Length;
                    CodeConverter.ReplaceMemberAccess(ref content, "super", ref pos, ref posEnd, item.Priority, item.Options, item.TypeName, false, maintainRegions, item.IsGeneric, item.Qualifier, false);
                }
            }
            else
                for (int pos = -1; (pos = CodeSearch.FindWord(content, Keywords.Base + ".Item", pos + 1, false, true, false)) > -1; )
                {
                    // The search requires Base followed by .Item, but posEnd spans only the Base
                    // keyword, so only Base is handed over as the accessed expression.
                    int posEnd = pos + Keywords.Base.Length;
                    CodeConverter.ReplaceMemberAccess(ref content, Keywords.Base, ref pos, ref posEnd, item.Priority, item.Options, item.TypeName, false, maintainRegions, item.IsGeneric, item.Qualifier, false);
                }
        }
    }
}
