/*
 * Holds one project's conversion settings: target framework, language version and output type
 * names with their derived descriptions, namespace and VB6 flags, and a ProjectOptions object. The
 * constructor and UpdateVersions both rebuild the cached default LanguageFeatureSet. GetFeatureSet
 * returns that set unless LanguageVersions.TryOverride reports a per-file override from the code,
 * options and file name. HasNonDefaultSettings summarises the options and that cached set, and
 * DeepCopy clones the object with its own Options.
 */
using System;
using System.Collections.Generic;

class Conversion
{
    public string Name;
    public bool IsVB6Conversion;
    public bool ConvertNamespaces;
    public bool HasTargetRootNamespace;
    public String TargetRootNamespace;
    public string TargetFrameworkName;
    public FrameworkVersion TargetFramework;
    public string LanguageVersionName;
    public string OutputTypeName;
    public string OutputTypeDescription;
    public string LanguageVersionDescription;
    public bool HasLanguageVersionName;
    public bool HasOutputTypeName;
    public bool SetAsStartupProject;
    public ProjectOptions Options;
    /// <summary>
    /// Default feature set built from the three current names. CreateFeatureSet replaces it rather
    /// than changing it, so a set handed out earlier keeps the settings it was built with.
    /// </summary>
    private LanguageFeatureSet featureSet;
    public HashSet<FrameworkVersion> AdditionalTargetFrameworks = new HashSet<FrameworkVersion>();

    public Conversion(String namespaceRootName, Boolean isVB6Conversion, Boolean convertNamespaces, String targetRootNamespace, String targetFrameworkName, String outputTypeName, String languageVersionName, ProjectOptions options, Boolean setAsStartupProject)
    {
        Name = namespaceRootName;
        IsVB6Conversion = isVB6Conversion;
        ConvertNamespaces = convertNamespaces;
        // An empty target namespace means none. The Length checks here and below need non-null
        // strings.
        HasTargetRootNamespace = targetRootNamespace.Length > 0;
        TargetRootNamespace = targetRootNamespace;
        TargetFrameworkName = targetFrameworkName;
        // UpdateVersions stores both the framework name and TargetFramework again.
        TargetFramework = FrameworkVersions.FromName(TargetFrameworkName);
        OutputTypeName = outputTypeName;
        LanguageVersionName = languageVersionName;
        HasLanguageVersionName = languageVersionName.Length > 0;
        HasOutputTypeName = outputTypeName.Length > 0;
        SetAsStartupProject = setAsStartupProject;
        Options = options;
        OutputTypeDescription = OutputTypes.GetDescription(OutputTypeName);
        LanguageVersionDescription = LanguageVersions.GetDescription(LanguageVersionName);
        CreateFeatureSet();
    }

    private void CreateFeatureSet()
    {
        featureSet = new LanguageFeatureSet(TargetFrameworkName, LanguageVersionName, OutputTypeName);
    }

    /// <summary>
    /// Copies the names into locals so that TryOverride can change them by ref without altering
    /// this object. On success a new set is built from the changed names; otherwise the shared
    /// cached default is returned.
    /// </summary>
    public LanguageFeatureSet GetFeatureSet(string fileName, string code, out bool overridden)
    {
        string frameworkName = TargetFrameworkName;
        string languageVersionName = LanguageVersionName;
        string outputTypeName = OutputTypeName;
        if (LanguageVersions.TryOverride(code, Options, fileName, ref frameworkName, ref languageVersionName, ref outputTypeName))
        {
            overridden = true;
            return new LanguageFeatureSet(frameworkName, languageVersionName, outputTypeName);
        }
        overridden = false;
        return featureSet;
    }

    public LanguageFeatureSet GetDefaultFeatureSet()
    {
        return featureSet;
    }

    /// <summary>
    /// Replaces the three names, recomputes TargetFramework and both descriptions from them, and
    /// rebuilds the default feature set, so later GetFeatureSet calls start from the new values.
    /// </summary>
    public void UpdateVersions(string targetFrameworkName, string languageVersionName, string outputTypeName)
    {
        Options.CachedIndex = -1;
        TargetFrameworkName = targetFrameworkName;
        TargetFramework = FrameworkVersions.FromName(TargetFrameworkName);
        LanguageVersionName = languageVersionName;
        OutputTypeName = outputTypeName;
        OutputTypeDescription = OutputTypes.GetDescription(OutputTypeName);
        LanguageVersionDescription = LanguageVersions.GetDescription(LanguageVersionName);
        CreateFeatureSet();
    }

    public bool HasNonDefaultSettings
    {
        get
        {
            if (Options.HasCustomOptions || Options.HasCustomReplacements)
                return true;
            if (HasTargetRootNamespace || ConvertNamespaces || IsVB6Conversion)
                return true;
            // A null feature set counts as default. Otherwise, any one of the listed language
            // features in use is enough to return true.
            if (featureSet != null)
            {
                if (featureSet.UseExpressionBodiedMembers || featureSet.UseStringInterpolation || featureSet.UseNameofOperator || featureSet.UseNullConditionalOperator || featureSet.UseAutoPropertyInitializers || featureSet.UseExceptionFilters || featureSet.UseLocalFunctions || featureSet.UseTuples)
                    return true;
                if (featureSet.UseOutVariables || featureSet.UsePatternMatching || featureSet.UseDiscards)
                    return true;
                if (featureSet.UseDefaultLiterals)
                    return true;
            }
            return false;
        }
    }

    public Conversion DeepCopy
    {
        get
        {
            // MemberwiseClone copies fields by reference, so the copy shares featureSet and the
            // AdditionalTargetFrameworks set with this object. Only Options, when present, gets
            // its own deep copy.
            Conversion copy = (Conversion)MemberwiseClone();
            if (Options != null)
                copy.Options = Options.DeepCopy;
            return copy;
        }
    }
}
