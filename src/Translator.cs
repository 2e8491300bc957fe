/*
 * Holds the settings of one conversion run (project name, root namespace, target framework,
 * language version and project type) together with the ProjectConversionSettings built from them.
 * The constructor and UpdateSettings both derive the parsed framework version, the normalized
 * project type and the language version name, then rebuild the shared settings object. That object
 * stays null for snippet and single-file conversions. GetProjectSettings returns the shared object
 * unless a per-file override applies, in which case it builds a separate one.
 * RequiresSpecialHandling and Clone read this state without changing it.
 */
using System.Collections.Generic;
using System;
using ConverterCore;

internal class Translator
{

	internal string Name;
	internal bool ConvertAllFiles, ConvertReferences;
	internal bool HasRootNamespace;
	internal string RootNamespace;
	internal string TargetFramework;
	internal FrameworkVersion TargetFrameworkVersion;
	internal string LanguageVersion;
	internal string ProjectType, NormalizedProjectType;
	internal string LanguageVersionName;

	internal HashSet<FrameworkVersion> AdditionalFrameworkVersions = new HashSet<FrameworkVersion>();

	internal ConversionOptions Options;

	private ProjectConversionSettings projectSettings;

	internal Translator (string name, bool convertAllFiles, bool convertReferences, string rootNamespace, string targetFramework, string projectType, string languageVersion, ConversionOptions options)
	{
		// An empty root namespace means there is none; a null one throws here, since Length is
		// read on it.
		Name = name; ConvertAllFiles = convertAllFiles; ConvertReferences = convertReferences; HasRootNamespace = rootNamespace.Length > 0; RootNamespace = rootNamespace; TargetFramework = targetFramework; TargetFrameworkVersion = FrameworkVersions.Parse(TargetFramework);
		ProjectType = projectType; LanguageVersion = languageVersion; Options = options;

		NormalizedProjectType = ProjectTypes.Normalize(ProjectType);
		LanguageVersionName = LanguageVersions.GetName(LanguageVersion);

		CreateProjectSettings();

	}

	private void CreateProjectSettings()
	{
		if (Options.IsSnippet || Options.IsSingleFile)
		{
			projectSettings = null;
			return;
		}

		// The two fields are passed by ref, so the settings constructor can write new values back
		// into TargetFramework and LanguageVersion.
		projectSettings = new ProjectConversionSettings(ref TargetFramework, ref LanguageVersion, ProjectType);
	}

	internal ProjectConversionSettings GetProjectSettings (string fileName, string projectName, out bool overridden)
	{
		// Local copies go to the override lookup, so an override changes only the settings
		// returned by this call and leaves the fields as they are.
		string targetFramework = TargetFramework, languageVersion = LanguageVersion, projectType = ProjectType;

		if (LanguageVersions.TryGetOverride(projectName, Options, fileName, ref targetFramework, ref languageVersion, ref projectType))
		{
			overridden = true;
			return new ProjectConversionSettings(ref targetFramework, ref languageVersion, projectType);
		}

		overridden = false;

		// Without an override every file shares this one settings object, which is null in snippet
		// or single-file mode.
		return projectSettings;

	}

	internal ProjectConversionSettings GetDefaultProjectSettings ()
	{
		return projectSettings;
	}

	internal void UpdateSettings (string targetFramework, string languageVersion, string projectType)
	{
		Options.CurrentIndex = -1;

		// TargetFrameworkVersion is recomputed here from the new target framework, as in the
		// constructor.
		TargetFramework = targetFramework; TargetFrameworkVersion = FrameworkVersions.Parse(TargetFramework); LanguageVersion = languageVersion; ProjectType = projectType;

		NormalizedProjectType = ProjectTypes.Normalize(ProjectType);
		LanguageVersionName = LanguageVersions.GetName(LanguageVersion);

		CreateProjectSettings();

	}

	internal bool RequiresSpecialHandling
	{
		get
		{

			if (Options.IsSingleFile || Options.IsSnippet)
				return true;

			// Conditions are tested in order and the first match returns true; the result is false
			// only when none of them holds.
			if (HasRootNamespace || ConvertReferences || ConvertAllFiles)
				return true;

			if (projectSettings != null)
			{
				if (projectSettings.UsesMyApplication || projectSettings.UsesMyComputer || projectSettings.UsesMyResources || projectSettings.UsesMySettings || projectSettings.UsesMyUser || projectSettings.UsesMyWebServices || projectSettings.UsesMyForms || projectSettings.UsesMyLog)
					return true;

				if (projectSettings.HasProjectImports || projectSettings.HasOptionStrictOff || projectSettings.HasOptionExplicitOff)
					return true;

				if (projectSettings.HasOptionCompareText)
					return true;
			}

			return false;

		}
	}

	internal Translator Clone
	{
		get
		{

			// MemberwiseClone is shallow: the copy shares AdditionalFrameworkVersions and the
			// project settings object with this instance, and only Options is replaced by a clone
			// of its own.
			Translator copy = (Translator) this.MemberwiseClone();

			if (Options != null)
				copy.Options = Options.Clone;

			return copy;

		}
	}

}
