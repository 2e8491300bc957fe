/*
 * Holds static tables of Visual Basic runtime members and rewrites one line of converted code at a
 * time, in place, through ref string parameters. The static constructor fills the tables once. The
 * Qualify methods use them to turn bare or partly qualified uses into the full
 * "Microsoft.VisualBasic.<Module>.<Name>" form. The Convert and Fill methods then search for those
 * full forms and replace them with framework calls, casts, member accesses or helper-class calls,
 * chosen by ConversionSettings.Target, so qualification has to run before them. State shared
 * across calls is the fileSystemImported flag, set by NoteImport and cleared by ResetImports, and
 * three enum lookup caches that are never cleared. Most methods return early when the line has no
 * '.' or '(' because the patterns they look for contain one.
 */
using System.Collections.Generic;

internal static class ConvertVB_StringsAndInfo
{
    /// <summary>
    /// Set by NoteImport and read only by ConvertFileSystemCalls, where it allows unqualified names
    /// such as CombinePath or ReadAllText to be renamed. It stays true for every later line until
    /// ResetImports clears it.
    /// </summary>
    private static bool fileSystemImported = false;

	/// <summary>
	/// One runtime member that can appear in converted code. Methods and properties use the
	/// six-argument constructor; constants use the two-argument one.
	/// </summary>
	private class VBMember
	{
		/// <summary>
		/// The bare member name as written in source, such as "Left" or "vbCrLf"; the Qualify loops
		/// search the line for it.
		/// </summary>
		internal string Name;
		internal string ContainerName;
		/// <summary>
		/// Passed to StripQualifier and FlagQualifier as the container text that may sit between
		/// "VisualBasic." and the member name.
		/// </summary>
		internal string ShortContainerName;
		/// <summary>
		/// Passed to ProhibitedWords.IsProhibited by QualifyMethods and QualifyProperties; it stays
		/// null for constants.
		/// </summary>
		internal MethodSignature Signature;
		/// <summary>
		/// Set only by the six-argument constructor; constants keep the default false.
		/// </summary>
		internal bool HasNoParameters;

		/// <summary>
		/// Arguments are the name, its container, the largest and smallest argument counts, whether
		/// it returns a value, and whether it is a property.
		/// </summary>
		internal VBMember(string name, string containerName, int maximumArguments, int minimumArguments, bool isFunction, bool isProperty)
		{
			Name = name;
			ContainerName = containerName;
			ShortContainerName = Syntax.GetLastSegment(ContainerName);
			// For example, Beep and FreeFile are registered with a maximum of 0, so this flag is
			// true for them.
			HasNoParameters = maximumArguments == 0;
			// The fourth argument is true whenever at least one argument is allowed; the remaining
			// counts go to the signature unchanged.
			Signature = new MethodSignature(isFunction, false, isProperty, (maximumArguments > 0), maximumArguments, minimumArguments, false);
		}

		/// <summary>
		/// Constants need only a name and a container, so Signature stays null and HasNoParameters
		/// stays false.
		/// </summary>
		internal VBMember(string name, string containerName)
		{
			Name = name;
			ContainerName = containerName;
			ShortContainerName = Syntax.GetLastSegment(ContainerName);
		}
	}

	/// <summary>
	/// Runtime functions and subs, searched in list order by QualifyMethods.
	/// </summary>
	private static List<VBMember> methods = new List<VBMember>();
	/// <summary>
	/// Runtime constants, read by IsConstant and QualifyConstants; every entry's name begins with
	/// "vb".
	/// </summary>
	private static List<VBMember> constants = new List<VBMember>();
	/// <summary>
	/// ControlChars and DateAndTime properties that QualifyProperties qualifies without appending
	/// "()".
	/// </summary>
	private static List<VBMember> properties = new List<VBMember>();
	/// <summary>
	/// Type names that QualifyObjectTypes prefixes with "Microsoft.VisualBasic."; Initialize adds
	/// only ErrObject.
	/// </summary>
	private static List<string> objectTypes = new List<string>();
	/// <summary>
	/// Enum names directly under Microsoft.VisualBasic; QualifyEnums reads only this list, while
	/// both enum lookups read all four lists.
	/// </summary>
	private static List<string> vbEnums = new List<string>();
	private static List<string> fileIOEnums = new List<string>();
	private static List<string> applicationServicesEnums = new List<string>();
	private static List<string> loggingEnums = new List<string>();
	/// <summary>
	/// Namespace segments that QualifyNamespaces prefixes with "Microsoft.VisualBasic." when they
	/// are used unqualified.
	/// </summary>
	private static List<string> subNamespaces = new List<string>();
	/// <summary>
	/// Caches the result of IsQualifiedEnumReference for each dotted name, whether true or false,
	/// so a repeated check skips the four list scans.
	/// </summary>
	private static System.Collections.Generic.Dictionary<string, bool> qualifiedEnumCache = new System.Collections.Generic.Dictionary<string, bool>();
	/// <summary>
	/// Maps a name that TryGetEnumName matched to the canonical enum name from the tables. Keys
	/// keep their original case, so "tristate" and "TriState" are stored separately.
	/// </summary>
	private static System.Collections.Generic.Dictionary<string, string> enumNameCache = new System.Collections.Generic.Dictionary<string, string>();
	/// <summary>
	/// Names that TryGetEnumName found in no list, so later calls return false without scanning.
	/// </summary>
	private static System.Collections.Generic.HashSet<string> nonEnumNames = new System.Collections.Generic.HashSet<string>();
	/// <summary>
	/// Lower-case names that ConvertVB6Prefix routes to "Support."; the lookup lowercases the
	/// identifier first, so new entries must also be lower case.
	/// </summary>
	private static readonly System.Collections.Generic.HashSet<string> vb6SupportMethods = new System.Collections.Generic.HashSet<string> {"copyarray", "cursortoipicture", "eqv", "fontchangebold", "fontchangegdicharset", "fontchangeitalic", "fontchangename", "fontchangesize", "fontchangestrikeout", "fontchangeunderline", "fonttoifont", "format", "frompixelsuserheight", "frompixelsuserwidth", "frompixelsuserx", "frompixelsusery", "frompixelsx", "frompixelsy", "getactivecontrol", "getcancel", "getdefault", "getexename", "gethinstance", "getitemdata", "getitemstring", "getpath", "icontoipicture", "ifonttofont", "ifonttoipicture", "imagetoipicture", "imagetoipicturedisp", "imp", "ipicturedisptoimage", "ipicturetoimage", "loadresdata", "loadrespicture", "loadresstring", "pixelstotwipsx", "pixelstotwipsy", "sendkeys", "setcancel", "setdefault", "setitemdata", "setitemstring", "setresourcebasename", "showform", "tablayout", "topixelsuserheight", "topixelsuserwidth", "topixelsuserx", "topixelsusery", "topixelsx", "topixelsy", "twipsperpixelsx", "twipsperpixelsy", "twipstopixelsx", "twipstopixelsy", "validatecontrols", "whatsthismode", "zorder"};

	/// <summary>
	/// Records whether the FileIO.FileSystem module is imported so that ConvertFileSystemCalls may
	/// rename unqualified calls.
	/// </summary>
	internal static void NoteImport(string importName)
	{
		// Exact, case-sensitive comparison: only this full name sets the flag, and no other import
		// clears it.
		if (importName == "Microsoft.VisualBasic.FileIO.FileSystem")
		{
			fileSystemImported = true;
		}
	}

	/// <summary>
	/// Clears the import flag so that unqualified FileIO names in later lines are no longer
	/// renamed.
	/// </summary>
	internal static void ResetImports()
	{
		fileSystemImported = false;
	}

	/// <summary>
	/// Runs Initialize once before any static member is first used, so every table is full before
	/// the first lookup.
	/// </summary>
	static ConvertVB_StringsAndInfo()
	{
		Initialize();
	}

	/// <summary>
	/// Removes runtime qualifiers in front of a name so the Qualify loops can find one bare form
	/// and qualify it again. For name "Left" and container "Strings",
	/// "Microsoft.VisualBasic.Strings.Left(s, 2)" becomes "Left(s, 2)".
	/// </summary>
	private static void StripQualifier(ref string line, string name, string container)
	{
		// Every pattern removed below contains a dot, so a line without one has nothing to strip.
		if (StringSearch.IndexOfChar(line, '.') == -1)
		{
			return;
		}

		// These first two forms cover a name placed directly under VisualBasic, which is how enum,
		// object type and namespace names are written.
		CodeText.ReplaceCode(ref line, "Microsoft.VisualBasic." + name, name, true, false, false);
		CodeText.ReplaceCode(ref line, "VisualBasic." + name, name, true, false, false);

		// Containers are tried longest form first. If "Strings.Left" were replaced before
		// "Microsoft.VisualBasic.Strings.Left", the line would be left with
		// "Microsoft.VisualBasic.Left", which the earlier steps have already passed. An empty
		// container, as the type and namespace qualifiers pass, skips this block.
		if (container.Length > 0 && CodeText.IndexOfCode(line, container, 0) > -1)
		{
			CodeText.ReplaceCode(ref line, "Microsoft.VisualBasic." + container + "." + name, name, true, false, false);
			CodeText.ReplaceCode(ref line, "VisualBasic." + container + "." + name, name, true, false, false);
			CodeText.ReplaceCode(ref line, container + "." + name, name, true, false, false);
		}
	}

	/// <summary>
	/// Uses the same patterns and order as StripQualifier, but replaces each with the marker prefix
	/// instead of deleting it. For example, "VisualBasic.Strings.Left(s, 1)" becomes
	/// "DorbevoTempFlag_.Left(s, 1)" when the container is "Strings".
	/// </summary>
	private static void FlagQualifier(ref string line, string name, string container)
	{
		if (StringSearch.IndexOfChar(line, '.') == -1)
		{
			return;
		}

		// The temporary DorbevoTempFlag_ prefix marks runtime-qualified uses of a name that a
		// user symbol also has. The qualify loops search for the flagged form and replace it with
		// the full runtime name.
		CodeText.ReplaceCode(ref line, "Microsoft.VisualBasic." + name, "DorbevoTempFlag_." + name, true, false, false);
		CodeText.ReplaceCode(ref line, "VisualBasic." + name, "DorbevoTempFlag_." + name, true, false, false);

		// The longest container form is replaced first here too, so that no partial
		// "Microsoft.VisualBasic." prefix is left in front of the marker.
		if (container.Length > 0 && CodeText.IndexOfCode(line, container, 0) > -1)
		{
			CodeText.ReplaceCode(ref line, "Microsoft.VisualBasic." + container + "." + name, "DorbevoTempFlag_." + name, true, false, false);
			CodeText.ReplaceCode(ref line, "VisualBasic." + container + "." + name, "DorbevoTempFlag_." + name, true, false, false);
			CodeText.ReplaceCode(ref line, container + "." + name, "DorbevoTempFlag_." + name, true, false, false);
		}
	}

	/// <summary>
	/// Linear, case-sensitive scan of the constants table. A bare name must equal a constant's
	/// name. A dotted name may also match the full qualified name or any dotted tail of it:
	/// "Constants.vbCr" matches because "Microsoft.VisualBasic.Constants.vbCr" ends with
	/// ".Constants.vbCr".
	/// </summary>
	internal static bool IsConstant(string name)
	{
		foreach (VBMember constant in constants)
		{
			// The bare-name test comes first, so an undotted name never reaches the qualified
			// comparisons.
			if (constant.Name == name)
			{
				return true;
			}

			// Only dotted input can be a qualified form, so undotted names skip building the two
			// qualified strings.
			if (StringSearch.IndexOfChar(name, '.') > -1)
			{
				if (constant.ContainerName + "." + constant.Name == name || StringSearch.EndsWithText(constant.ContainerName + "." + constant.Name, "." + name))
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// True only when a dotted name carries a Visual Basic qualifier, as judged by
	/// VBNames.HasVisualBasicQualifier, and contains an enum name from any of the four lists
	/// followed by a dot. For example, "Microsoft.VisualBasic.FirstDayOfWeek.Sunday" contains
	/// "FirstDayOfWeek." and so returns true.
	/// </summary>
	internal static bool IsQualifiedEnumReference(string name)
	{
		if (StringSearch.IndexOfChar(name, '.') == -1)
		{
			return false;
		}

		// The cache check follows the dot test, so undotted names are neither looked up nor
		// stored.
		if (qualifiedEnumCache.ContainsKey(name))
		{
			return qualifiedEnumCache[name];
		}

		// Without a Visual Basic qualifier, a dotted name such as "MyEnum.CompareMethod.Text" goes
		// straight to the false result.
		if (VBNames.HasVisualBasicQualifier(name))
		{
			// The lists are searched in turn and the first hit returns. Each test is a substring
			// search, so the enum name may sit anywhere after the qualifier.
			for (int index = 0; index < vbEnums.Count; index++)
			{
				if (CodeText.IndexOfCode(name, vbEnums[index] + ".", 0) > -1)
				{
					// Dictionary.Add throws on a duplicate key; this guard keeps the insert from
					// failing if the entry already exists.
					if (!qualifiedEnumCache.ContainsKey(name))
					{
						qualifiedEnumCache.Add(name, true);
					}

					return true;
				}
			}

			for (int index = 0; index < fileIOEnums.Count; index++)
			{
				if (CodeText.IndexOfCode(name, fileIOEnums[index] + ".", 0) > -1)
				{
					if (!qualifiedEnumCache.ContainsKey(name))
					{
						qualifiedEnumCache.Add(name, true);
					}

					return true;
				}
			}

			for (int index = 0; index < applicationServicesEnums.Count; index++)
			{
				if (CodeText.IndexOfCode(name, applicationServicesEnums[index] + ".", 0) > -1)
				{
					if (!qualifiedEnumCache.ContainsKey(name))
					{
						qualifiedEnumCache.Add(name, true);
					}

					return true;
				}
			}

			for (int index = 0; index < loggingEnums.Count; index++)
			{
				if (CodeText.IndexOfCode(name, loggingEnums[index] + ".", 0) > -1)
				{
					if (!qualifiedEnumCache.ContainsKey(name))
					{
						qualifiedEnumCache.Add(name, true);
					}

					return true;
				}
			}
		}

		// Misses are cached as false, so the next call for the same name returns at the cache
		// check.
		if (!qualifiedEnumCache.ContainsKey(name))
		{
			qualifiedEnumCache.Add(name, false);
		}

		return false;
	}

	/// <summary>
	/// Fixed list of constants whose values belong to a runtime enum. Matching is exact and
	/// case-sensitive, so only the bare name or the full "Microsoft.VisualBasic.Constants." form is
	/// recognised.
	/// </summary>
	internal static bool IsEnumValuedConstant(string name)
	{
		switch (name)
		{
			// Constants of the variable type enumeration:
			case "vbArray" :
			case "Microsoft.VisualBasic.Constants.vbArray" :
			case "vbBoolean" :
			case "Microsoft.VisualBasic.Constants.vbBoolean" :
			case "vbByte" :
			case "Microsoft.VisualBasic.Constants.vbByte" :
			case "vbCurrency" :
			case "Microsoft.VisualBasic.Constants.vbCurrency" :
			case "vbDate" :
			case "Microsoft.VisualBasic.Constants.vbDate" :
			case "vbDecimal" :
			case "Microsoft.VisualBasic.Constants.vbDecimal" :
			case "vbDouble" :
			case "Microsoft.VisualBasic.Constants.vbDouble" :
			case "vbEmpty" :
			case "Microsoft.VisualBasic.Constants.vbEmpty" :
			case "vbInteger" :
			case "Microsoft.VisualBasic.Constants.vbInteger" :
			case "vbLong" :
			case "Microsoft.VisualBasic.Constants.vbLong" :
			case "vbNull" :
			case "Microsoft.VisualBasic.Constants.vbNull" :
			case "vbObject" :
			case "Microsoft.VisualBasic.Constants.vbObject" :
			case "vbSingle" :
			case "Microsoft.VisualBasic.Constants.vbSingle" :
			case "vbString" :
			case "Microsoft.VisualBasic.Constants.vbString" :
			case "vbUserDefinedType" :
			case "Microsoft.VisualBasic.Constants.vbUserDefinedType" :
			case "vbVariant" :
			case "Microsoft.VisualBasic.Constants.vbVariant" :
			// Constants of the string conversion enumeration:
			case "vbHiragana" :
			case "Microsoft.VisualBasic.Constants.vbHiragana" :
			case "vbKatakana" :
			case "Microsoft.VisualBasic.Constants.vbKatakana" :
			case "vbLinguisticCasing" :
			case "Microsoft.VisualBasic.Constants.vbLinguisticCasing" :
			case "vbNarrow" :
			case "Microsoft.VisualBasic.Constants.vbNarrow" :
			case "vbLowerCase" :
			case "Microsoft.VisualBasic.Constants.vbLowerCase" :
			case "vbProperCase" :
			case "Microsoft.VisualBasic.Constants.vbProperCase" :
			case "vbSimplifiedChinese" :
			case "Microsoft.VisualBasic.Constants.vbSimplifiedChinese" :
			case "vbTraditionalChinese" :
			case "Microsoft.VisualBasic.Constants.vbTraditionalChinese" :
			case "vbUpperCase" :
			case "Microsoft.VisualBasic.Constants.vbUpperCase" :
			case "vbWide" :
			case "Microsoft.VisualBasic.Constants.vbWide" :
			// Constants of FileAttribute:
			case "vbArchive" :
			case "Microsoft.VisualBasic.Constants.vbArchive" :
			case "vbDirectory" :
			case "Microsoft.VisualBasic.Constants.vbDirectory" :
			case "vbHidden" :
			case "Microsoft.VisualBasic.Constants.vbHidden" :
			case "vbNormal" :
			case "Microsoft.VisualBasic.Constants.vbNormal" :
			case "vbReadOnly" :
			case "Microsoft.VisualBasic.Constants.vbReadOnly" :
			case "vbSystem" :
			case "Microsoft.VisualBasic.Constants.vbSystem" :
			case "vbVolume" :
			case "Microsoft.VisualBasic.Constants.vbVolume" :
			// Constants of CompareMethod:
			case "vbBinaryCompare" :
			case "Microsoft.VisualBasic.Constants.vbBinaryCompare" :
			case "vbTextCompare" :
			case "Microsoft.VisualBasic.Constants.vbTextCompare" :
			// Constants of TriState:
			case "vbFalse" :
			case "Microsoft.VisualBasic.Constants.vbFalse" :
			case "vbTrue" :
			case "Microsoft.VisualBasic.Constants.vbTrue" :
			case "vbUseDefault" :
			case "Microsoft.VisualBasic.Constants.vbUseDefault" :
				return true;

			// Everything else returns false, including other constants such as vbCrLf or vbYes and
			// partial forms such as "Constants.vbTrue".
			default :
				return false;
		}
	}

	/// <summary>
	/// Finds the canonical enum name for a name that is an enum name itself, or is one written as
	/// "Microsoft.VisualBasic.&lt;Enum&gt;", ignoring case. For example,
	/// "microsoft.visualbasic.tristate" yields "TriState". Every list is tested with the same
	/// "Microsoft.VisualBasic." prefix, so "Microsoft.VisualBasic.FileIO.SearchOption" is not
	/// matched by the qualified test.
	/// </summary>
	internal static bool TryGetEnumName(string name, out string enumName)
	{
		// Both caches are checked before any scan, so each distinct input string is scanned at
		// most once.
		if (enumNameCache.ContainsKey(name))
		{
			enumName = enumNameCache[name];
			return true;
		}
		else if (nonEnumNames.Contains(name))
		{
			enumName = "";
			return false;
		}

		for (int index = 0; index < vbEnums.Count; index++)
		{
			// The qualified comparison is built only for dotted input; an undotted name can match
			// only the bare enum name.
			if (CodeText.EqualsIgnoreCase(vbEnums[index], name) || (StringSearch.IndexOfChar(name, '.') > -1 && CodeText.EqualsIgnoreCase("Microsoft.VisualBasic." + vbEnums[index], name)))
			{
				enumName = vbEnums[index];

				if (!enumNameCache.ContainsKey(name))
				{
					enumNameCache.Add(name, enumName);
				}

				return true;
			}
		}

		for (int index = 0; index < fileIOEnums.Count; index++)
		{
			if (CodeText.EqualsIgnoreCase(fileIOEnums[index], name) || (StringSearch.IndexOfChar(name, '.') > -1 && CodeText.EqualsIgnoreCase("Microsoft.VisualBasic." + fileIOEnums[index], name)))
			{
				enumName = fileIOEnums[index];

				if (!enumNameCache.ContainsKey(name))
				{
					enumNameCache.Add(name, enumName);
				}

				return true;
			}
		}

		for (int index = 0; index < applicationServicesEnums.Count; index++)
		{
			if (CodeText.EqualsIgnoreCase(applicationServicesEnums[index], name) || (StringSearch.IndexOfChar(name, '.') > -1 && CodeText.EqualsIgnoreCase("Microsoft.VisualBasic." + applicationServicesEnums[index], name)))
			{
				enumName = applicationServicesEnums[index];

				if (!enumNameCache.ContainsKey(name))
				{
					enumNameCache.Add(name, enumName);
				}

				return true;
			}
		}

		for (int index = 0; index < loggingEnums.Count; index++)
		{
			if (CodeText.EqualsIgnoreCase(loggingEnums[index], name) || (StringSearch.IndexOfChar(name, '.') > -1 && CodeText.EqualsIgnoreCase("Microsoft.VisualBasic." + loggingEnums[index], name)))
			{
				enumName = loggingEnums[index];

				if (!enumNameCache.ContainsKey(name))
				{
					enumNameCache.Add(name, enumName);
				}

				return true;
			}
		}

		// The result is recorded as a miss so that later calls return at the top.
		if (!nonEnumNames.Contains(name))
		{
			nonEnumNames.Add(name);
		}

		// The out parameter must be assigned on every path, so a failed lookup returns an empty
		// name.
		enumName = "";
		return false;
	}

    /// <summary>
    /// Fills every lookup table once; the static constructor is its only caller. Each six-argument
    /// entry gives the name, container, maximum and minimum argument counts, whether it returns a
    /// value, and whether it is a property.
    /// </summary>
    private static void Initialize()
	{
		// For example, InStr is registered with a maximum of 4 and a minimum of 2 arguments as a
		// function; these counts end up in the Signature that ProhibitedWords.IsProhibited
		// receives.
		methods.Add(new VBMember("Asc", "Microsoft.VisualBasic.Strings", 1, 1, true, false));
		methods.Add(new VBMember("AscW", "Microsoft.VisualBasic.Strings", 1, 1, true, false));
		methods.Add(new VBMember("Chr", "Microsoft.VisualBasic.Strings", 1, 1, true, false));
		methods.Add(new VBMember("ChrW", "Microsoft.VisualBasic.Strings", 1, 1, true, false));
		methods.Add(new VBMember("Filter", "Microsoft.VisualBasic.Strings", 5, 2, true, false));
		methods.Add(new VBMember("Format", "Microsoft.VisualBasic.Strings", 2, 1, true, false));
		methods.Add(new VBMember("FormatCurrency", "Microsoft.VisualBasic.Strings", 5, 1, true, false));
		methods.Add(new VBMember("FormatDateTime", "Microsoft.VisualBasic.Strings", 2, 1, true, false));
		methods.Add(new VBMember("FormatNumber", "Microsoft.VisualBasic.Strings", 5, 1, true, false));
		methods.Add(new VBMember("FormatPercent", "Microsoft.VisualBasic.Strings", 5, 1, true, false));
		methods.Add(new VBMember("GetChar", "Microsoft.VisualBasic.Strings", 2, 2, true, false));
		methods.Add(new VBMember("InStr", "Microsoft.VisualBasic.Strings", 4, 2, true, false));
		methods.Add(new VBMember("InStrRev", "Microsoft.VisualBasic.Strings", 4, 2, true, false));
		methods.Add(new VBMember("Join", "Microsoft.VisualBasic.Strings", 2, 1, true, false));
		methods.Add(new VBMember("LCase", "Microsoft.VisualBasic.Strings", 1, 1, true, false));
		methods.Add(new VBMember("Left", "Microsoft.VisualBasic.Strings", 2, 2, true, false));
		methods.Add(new VBMember("Len", "Microsoft.VisualBasic.Strings", 1, 1, true, false));
		methods.Add(new VBMember("LSet", "Microsoft.VisualBasic.Strings", 2, 2, true, false));
		methods.Add(new VBMember("LTrim", "Microsoft.VisualBasic.Strings", 1, 1, true, false));
		methods.Add(new VBMember("Mid", "Microsoft.VisualBasic.Strings", 3, 2, true, false));
		methods.Add(new VBMember("Replace", "Microsoft.VisualBasic.Strings", 6, 3, true, false));
		methods.Add(new VBMember("Right", "Microsoft.VisualBasic.Strings", 2, 2, true, false));
		methods.Add(new VBMember("RSet", "Microsoft.VisualBasic.Strings", 2, 2, true, false));
		methods.Add(new VBMember("RTrim", "Microsoft.VisualBasic.Strings", 1, 1, true, false));
		methods.Add(new VBMember("Space", "Microsoft.VisualBasic.Strings", 1, 1, true, false));
		methods.Add(new VBMember("Split", "Microsoft.VisualBasic.Strings", 4, 1, true, false));
		methods.Add(new VBMember("StrComp", "Microsoft.VisualBasic.Strings", 3, 2, true, false));
		methods.Add(new VBMember("StrConv", "Microsoft.VisualBasic.Strings", 3, 2, true, false));
		methods.Add(new VBMember("StrDup", "Microsoft.VisualBasic.Strings", 2, 2, true, false));
		methods.Add(new VBMember("StrReverse", "Microsoft.VisualBasic.Strings", 1, 1, true, false));
		methods.Add(new VBMember("Trim", "Microsoft.VisualBasic.Strings", 1, 1, true, false));
		methods.Add(new VBMember("UCase", "Microsoft.VisualBasic.Strings", 1, 1, true, false));
		methods.Add(new VBMember("AppActivate", "Microsoft.VisualBasic.Interaction", 1, 1, false, false));
		methods.Add(new VBMember("Beep", "Microsoft.VisualBasic.Interaction", 0, 0, false, false));
		methods.Add(new VBMember("DeleteSetting", "Microsoft.VisualBasic.Interaction", 3, 1, false, false));
		methods.Add(new VBMember("SaveSetting", "Microsoft.VisualBasic.Interaction", 4, 4, false, false));
		methods.Add(new VBMember("CallByName", "Microsoft.VisualBasic.Interaction", 4, 4, true, false));
		// Choose, FileClose, Print, PrintLine, Write and WriteLine are all registered with 10 as
		// their maximum argument count.
		methods.Add(new VBMember("Choose", "Microsoft.VisualBasic.Interaction", 10, 2, true, false));
		methods.Add(new VBMember("Command", "Microsoft.VisualBasic.Interaction", 0, 0, true, false));
		methods.Add(new VBMember("CreateObject", "Microsoft.VisualBasic.Interaction", 2, 1, true, false));
		methods.Add(new VBMember("Environ", "Microsoft.VisualBasic.Interaction", 1, 1, true, false));
		methods.Add(new VBMember("GetAllSettings", "Microsoft.VisualBasic.Interaction", 2, 2, true, false));
		// GetObject, CurDir, Dir, TAB, ErrorToString, Randomize and Rnd have a minimum of 0, so
		// they may be called with no arguments.
		methods.Add(new VBMember("GetObject", "Microsoft.VisualBasic.Interaction", 2, 0, true, false));
		methods.Add(new VBMember("GetSetting", "Microsoft.VisualBasic.Interaction", 4, 3, true, false));
		methods.Add(new VBMember("IIf", "Microsoft.VisualBasic.Interaction", 3, 3, true, false));
		methods.Add(new VBMember("InputBox", "Microsoft.VisualBasic.Interaction", 5, 1, true, false));
		methods.Add(new VBMember("MsgBox", "Microsoft.VisualBasic.Interaction", 3, 1, true, false));
		methods.Add(new VBMember("Partition", "Microsoft.VisualBasic.Interaction", 4, 4, true, false));
		methods.Add(new VBMember("Shell", "Microsoft.VisualBasic.Interaction", 4, 1, true, false));
		// Err is registered as a function with no arguments, so QualifyMethods rewrites a bare
		// "Err.Number" written in this exact case into
		// "Microsoft.VisualBasic.Information.Err().Number".
		methods.Add(new VBMember("Err", "Microsoft.VisualBasic.Information", 0, 0, true, false));
		methods.Add(new VBMember("IsArray", "Microsoft.VisualBasic.Information", 1, 1, true, false));
		methods.Add(new VBMember("IsDate", "Microsoft.VisualBasic.Information", 1, 1, true, false));
		methods.Add(new VBMember("IsError", "Microsoft.VisualBasic.Information", 1, 1, true, false));
		methods.Add(new VBMember("IsNumeric", "Microsoft.VisualBasic.Information", 1, 1, true, false));
		methods.Add(new VBMember("IsReference", "Microsoft.VisualBasic.Information", 1, 1, true, false));
		methods.Add(new VBMember("QBColor", "Microsoft.VisualBasic.Information", 1, 1, true, false));
		methods.Add(new VBMember("RGB", "Microsoft.VisualBasic.Information", 3, 3, true, false));
		methods.Add(new VBMember("SystemTypeName", "Microsoft.VisualBasic.Information", 1, 1, true, false));
		methods.Add(new VBMember("TypeName", "Microsoft.VisualBasic.Information", 1, 1, true, false));
		methods.Add(new VBMember("VarType", "Microsoft.VisualBasic.Information", 1, 1, true, false));
		methods.Add(new VBMember("VbTypeName", "Microsoft.VisualBasic.Information", 1, 1, true, false));
		methods.Add(new VBMember("UBound", "Microsoft.VisualBasic.Information", 2, 1, true, false));
		methods.Add(new VBMember("LBound", "Microsoft.VisualBasic.Information", 2, 1, true, false));
		methods.Add(new VBMember("IsNothing", "Microsoft.VisualBasic.Information", 1, 1, true, false));
		methods.Add(new VBMember("IsDBNull", "Microsoft.VisualBasic.Information", 1, 1, true, false));
		methods.Add(new VBMember("DDB", "Microsoft.VisualBasic.Financial", 5, 4, true, false));
		methods.Add(new VBMember("FV", "Microsoft.VisualBasic.Financial", 5, 3, true, false));
		methods.Add(new VBMember("IPmt", "Microsoft.VisualBasic.Financial", 6, 4, true, false));
		methods.Add(new VBMember("IRR", "Microsoft.VisualBasic.Financial", 2, 1, true, false));
		methods.Add(new VBMember("MIRR", "Microsoft.VisualBasic.Financial", 3, 3, true, false));
		methods.Add(new VBMember("NPer", "Microsoft.VisualBasic.Financial", 5, 3, true, false));
		methods.Add(new VBMember("NPV", "Microsoft.VisualBasic.Financial", 2, 2, true, false));
		methods.Add(new VBMember("Pmt", "Microsoft.VisualBasic.Financial", 5, 3, true, false));
		methods.Add(new VBMember("PPmt", "Microsoft.VisualBasic.Financial", 6, 4, true, false));
		methods.Add(new VBMember("PV", "Microsoft.VisualBasic.Financial", 5, 3, true, false));
		methods.Add(new VBMember("Rate", "Microsoft.VisualBasic.Financial", 6, 3, true, false));
		methods.Add(new VBMember("SLN", "Microsoft.VisualBasic.Financial", 3, 3, true, false));
		methods.Add(new VBMember("SYD", "Microsoft.VisualBasic.Financial", 4, 4, true, false));
		methods.Add(new VBMember("ChDir", "Microsoft.VisualBasic.FileSystem", 1, 1, false, false));
		methods.Add(new VBMember("ChDrive", "Microsoft.VisualBasic.FileSystem", 1, 1, false, false));
		methods.Add(new VBMember("CurDir", "Microsoft.VisualBasic.FileSystem", 1, 0, true, false));
		methods.Add(new VBMember("Dir", "Microsoft.VisualBasic.FileSystem", 2, 0, true, false));
		methods.Add(new VBMember("EOF", "Microsoft.VisualBasic.FileSystem", 1, 1, true, false));
		methods.Add(new VBMember("FileAttr", "Microsoft.VisualBasic.FileSystem", 1, 1, true, false));
		methods.Add(new VBMember("FileClose", "Microsoft.VisualBasic.FileSystem", 10, 0, false, false));
		methods.Add(new VBMember("FileCopy", "Microsoft.VisualBasic.FileSystem", 2, 2, false, false));
		methods.Add(new VBMember("FileDateTime", "Microsoft.VisualBasic.FileSystem", 1, 1, true, false));
		methods.Add(new VBMember("FileGet", "Microsoft.VisualBasic.FileSystem", 3, 2, false, false));
		methods.Add(new VBMember("FileGetObject", "Microsoft.VisualBasic.FileSystem", 3, 2, false, false));
		methods.Add(new VBMember("FileLen", "Microsoft.VisualBasic.FileSystem", 1, 1, true, false));
		methods.Add(new VBMember("FileOpen", "Microsoft.VisualBasic.FileSystem", 6, 3, false, false));
		methods.Add(new VBMember("FilePut", "Microsoft.VisualBasic.FileSystem", 3, 2, false, false));
		methods.Add(new VBMember("FilePutObject", "Microsoft.VisualBasic.FileSystem", 3, 2, false, false));
		methods.Add(new VBMember("FileWidth", "Microsoft.VisualBasic.FileSystem", 2, 2, false, false));
		methods.Add(new VBMember("FreeFile", "Microsoft.VisualBasic.FileSystem", 0, 0, true, false));
		methods.Add(new VBMember("GetAttr", "Microsoft.VisualBasic.FileSystem", 1, 1, true, false));
		methods.Add(new VBMember("InputString", "Microsoft.VisualBasic.FileSystem", 2, 2, true, false));
		methods.Add(new VBMember("LineInput", "Microsoft.VisualBasic.FileSystem", 1, 1, true, false));
		methods.Add(new VBMember("Loc", "Microsoft.VisualBasic.FileSystem", 1, 1, true, false));
		methods.Add(new VBMember("LOF", "Microsoft.VisualBasic.FileSystem", 1, 1, true, false));
		methods.Add(new VBMember("Input", "Microsoft.VisualBasic.FileSystem", 2, 2, false, false));
		methods.Add(new VBMember("Kill", "Microsoft.VisualBasic.FileSystem", 1, 1, false, false));
		methods.Add(new VBMember("MkDir", "Microsoft.VisualBasic.FileSystem", 1, 1, false, false));
		methods.Add(new VBMember("Print", "Microsoft.VisualBasic.FileSystem", 10, 1, false, false));
		methods.Add(new VBMember("PrintLine", "Microsoft.VisualBasic.FileSystem", 10, 1, false, false));
		methods.Add(new VBMember("Rename", "Microsoft.VisualBasic.FileSystem", 2, 2, false, false));
		methods.Add(new VBMember("Reset", "Microsoft.VisualBasic.FileSystem", 0, 0, false, false));
		methods.Add(new VBMember("RmDir", "Microsoft.VisualBasic.FileSystem", 1, 1, false, false));
		methods.Add(new VBMember("Seek", "Microsoft.VisualBasic.FileSystem", 1, 1, true, false));
		methods.Add(new VBMember("SetAttr", "Microsoft.VisualBasic.FileSystem", 2, 2, false, false));
		methods.Add(new VBMember("SPC", "Microsoft.VisualBasic.FileSystem", 1, 1, true, false));
		methods.Add(new VBMember("TAB", "Microsoft.VisualBasic.FileSystem", 1, 0, true, false));
		methods.Add(new VBMember("Unlock", "Microsoft.VisualBasic.FileSystem", 3, 1, false, false));
		methods.Add(new VBMember("Write", "Microsoft.VisualBasic.FileSystem", 10, 1, false, false));
		methods.Add(new VBMember("WriteLine", "Microsoft.VisualBasic.FileSystem", 10, 1, false, false));
		methods.Add(new VBMember("DateAdd", "Microsoft.VisualBasic.DateAndTime", 3, 3, true, false));
		methods.Add(new VBMember("DateDiff", "Microsoft.VisualBasic.DateAndTime", 5, 3, true, false));
		methods.Add(new VBMember("DatePart", "Microsoft.VisualBasic.DateAndTime", 4, 2, true, false));
		methods.Add(new VBMember("DateSerial", "Microsoft.VisualBasic.DateAndTime", 3, 3, true, false));
		methods.Add(new VBMember("DateValue", "Microsoft.VisualBasic.DateAndTime", 1, 1, true, false));
		methods.Add(new VBMember("Day", "Microsoft.VisualBasic.DateAndTime", 1, 1, true, false));
		methods.Add(new VBMember("Hour", "Microsoft.VisualBasic.DateAndTime", 1, 1, true, false));
		methods.Add(new VBMember("Minute", "Microsoft.VisualBasic.DateAndTime", 1, 1, true, false));
		methods.Add(new VBMember("Month", "Microsoft.VisualBasic.DateAndTime", 1, 1, true, false));
		methods.Add(new VBMember("MonthName", "Microsoft.VisualBasic.DateAndTime", 2, 1, true, false));
		methods.Add(new VBMember("Second", "Microsoft.VisualBasic.DateAndTime", 1, 1, true, false));
		methods.Add(new VBMember("TimeSerial", "Microsoft.VisualBasic.DateAndTime", 3, 3, true, false));
		methods.Add(new VBMember("TimeValue", "Microsoft.VisualBasic.DateAndTime", 1, 1, true, false));
		methods.Add(new VBMember("Weekday", "Microsoft.VisualBasic.DateAndTime", 2, 1, true, false));
		methods.Add(new VBMember("WeekdayName", "Microsoft.VisualBasic.DateAndTime", 3, 1, true, false));
		methods.Add(new VBMember("Year", "Microsoft.VisualBasic.DateAndTime", 1, 1, true, false));
		methods.Add(new VBMember("ErrorToString", "Microsoft.VisualBasic.Conversion", 1, 0, true, false));
		methods.Add(new VBMember("Val", "Microsoft.VisualBasic.Conversion", 1, 1, true, false));
		methods.Add(new VBMember("Hex", "Microsoft.VisualBasic.Conversion", 1, 1, true, false));
		methods.Add(new VBMember("Oct", "Microsoft.VisualBasic.Conversion", 1, 1, true, false));
		methods.Add(new VBMember("Str", "Microsoft.VisualBasic.Conversion", 1, 1, true, false));
		methods.Add(new VBMember("Int", "Microsoft.VisualBasic.Conversion", 1, 1, true, false));
		methods.Add(new VBMember("Fix", "Microsoft.VisualBasic.Conversion", 1, 1, true, false));
		methods.Add(new VBMember("CTypeDynamic", "Microsoft.VisualBasic.Conversion", 2, 1, true, false));
		methods.Add(new VBMember("Randomize", "Microsoft.VisualBasic.VBMath", 1, 0, false, false));
		methods.Add(new VBMember("Rnd", "Microsoft.VisualBasic.VBMath", 1, 0, true, false));
		// Properties all have zero arguments and the property flag set; these names are what
		// QualifyProperties and ConvertControlChars search for.
		properties.Add(new VBMember("Tab", "Microsoft.VisualBasic.ControlChars", 0, 0, false, true));
		properties.Add(new VBMember("VerticalTab", "Microsoft.VisualBasic.ControlChars", 0, 0, false, true));
		properties.Add(new VBMember("FormFeed", "Microsoft.VisualBasic.ControlChars", 0, 0, false, true));
		properties.Add(new VBMember("Back", "Microsoft.VisualBasic.ControlChars", 0, 0, false, true));
		properties.Add(new VBMember("NullChar", "Microsoft.VisualBasic.ControlChars", 0, 0, false, true));
		properties.Add(new VBMember("Cr", "Microsoft.VisualBasic.ControlChars", 0, 0, false, true));
		properties.Add(new VBMember("Lf", "Microsoft.VisualBasic.ControlChars", 0, 0, false, true));
		properties.Add(new VBMember("Quote", "Microsoft.VisualBasic.ControlChars", 0, 0, false, true));
		properties.Add(new VBMember("NewLine", "Microsoft.VisualBasic.ControlChars", 0, 0, false, true));
		properties.Add(new VBMember("CrLf", "Microsoft.VisualBasic.ControlChars", 0, 0, false, true));
		properties.Add(new VBMember("DateString", "Microsoft.VisualBasic.DateAndTime", 0, 0, false, true));
		properties.Add(new VBMember("Now", "Microsoft.VisualBasic.DateAndTime", 0, 0, false, true));
		properties.Add(new VBMember("TimeOfDay", "Microsoft.VisualBasic.DateAndTime", 0, 0, false, true));
		properties.Add(new VBMember("TimeString", "Microsoft.VisualBasic.DateAndTime", 0, 0, false, true));
		properties.Add(new VBMember("Today", "Microsoft.VisualBasic.DateAndTime", 0, 0, false, true));
		// Constants use the short constructor. Each name begins with "vb", which the early exit in
		// QualifyConstants relies on.
		constants.Add(new VBMember("vbAbort", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbAbortRetryIgnore", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbApplicationModal", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbArchive", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbArray", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbBinaryCompare", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbBoolean", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbByte", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbCancel", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbCritical", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbCurrency", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbDate", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbDecimal", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbDefaultButton1", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbDefaultButton2", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbDefaultButton3", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbDirectory", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbDouble", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbEmpty", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbExclamation", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbFalse", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbFirstFourDays", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbFirstFullWeek", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbFirstJan1", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbFriday", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbGeneralDate", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbGet", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbHidden", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbHide", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbHiragana", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbIgnore", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbInformation", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbInteger", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbKatakana", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbLet", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbLinguisticCasing", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbLong", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbLongDate", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbLongTime", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbLowerCase", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbMaximizedFocus", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbMethod", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbMinimizedFocus", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbMinimizedNoFocus", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbMonday", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbMsgBoxHelp", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbMsgBoxRight", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbMsgBoxRtlReading", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbMsgBoxSetForeground", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbNarrow", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbNo", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbNormal", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbNormalFocus", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbNormalNoFocus", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbNull", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbNullString", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbObject", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbObjectError", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbOK", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbOKCancel", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbOKOnly", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbProperCase", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbQuestion", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbReadOnly", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbRetry", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbRetryCancel", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbSaturday", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbSet", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbShortDate", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbShortTime", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbSimplifiedChinese", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbSingle", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbString", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbSunday", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbSystem", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbSystemModal", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbTextCompare", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbThursday", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbTraditionalChinese", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbTrue", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbTuesday", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbUpperCase", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbUseDefault", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbUserDefinedType", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbUseSystem", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbUseSystemDayOfWeek", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbVariant", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbVolume", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbWednesday", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbWide", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbYes", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbYesNo", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbYesNoCancel", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbTab", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbVerticalTab", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbFormFeed", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbBack", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbNullChar", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbCr", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbLf", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbNewLine", "Microsoft.VisualBasic.Constants"));
		constants.Add(new VBMember("vbCrLf", "Microsoft.VisualBasic.Constants"));
		// Only these four segments are qualified by QualifyNamespaces, and the segment equal to
		// the caller's current namespace is skipped there.
		subNamespaces.Add("Devices");
		subNamespaces.Add("ApplicationServices");
		subNamespaces.Add("FileIO");
		subNamespaces.Add("Logging");
		// ErrObject is the only type QualifyObjectTypes handles.
		objectTypes.Add("ErrObject");
		// Enums directly under Microsoft.VisualBasic; QualifyEnums prefixes unqualified uses of
		// these names.
		vbEnums.Add("AppWinStyle");
		vbEnums.Add("AudioPlayMode");
		vbEnums.Add("CallType");
		vbEnums.Add("CompareMethod");
		vbEnums.Add("DateFormat");
		vbEnums.Add("DateInterval");
		vbEnums.Add("DueDate");
		vbEnums.Add("FirstDayOfWeek");
		vbEnums.Add("FirstWeekOfYear");
		vbEnums.Add("FileAttribute");
		vbEnums.Add("MsgBoxResult");
		vbEnums.Add("MsgBoxStyle");
		vbEnums.Add("OpenAccess");
		vbEnums.Add("OpenMode");
		vbEnums.Add("OpenShare");
		vbEnums.Add("TriState");
		vbEnums.Add("VariantType");
		vbEnums.Add("VbStrConv");
		// The FileIO, ApplicationServices and Logging enum lists are used only by
		// IsQualifiedEnumReference and TryGetEnumName.
		fileIOEnums.Add("UICancelOption");
		fileIOEnums.Add("RecycleOption");
		fileIOEnums.Add("UIOption");
		fileIOEnums.Add("SearchOption");
		fileIOEnums.Add("FieldType");
		fileIOEnums.Add("DeleteDirectoryOption");
		applicationServicesEnums.Add("AuthenticationMode");
		applicationServicesEnums.Add("BuiltInRole");
		applicationServicesEnums.Add("ShutdownMode");
		loggingEnums.Add("DiskSpaceExhaustedOption");
		loggingEnums.Add("LogFileCreationScheduleOption");
		loggingEnums.Add("LogFileLocation");
	}

	/// <summary>
	/// Adds the CallToVBErrFunction note when the line holds the fully qualified Err function,
	/// which is the form QualifyMethods produces.
	/// </summary>
	internal static void NoteErrUsage(string line)
	{
		if (StringSearch.IndexOfChar(line, '.') > -1 && CodeText.IndexOfCode(line, "Microsoft.VisualBasic.Information.Err", 0) > -1)
		{
			ConversionNotes.Add(ConversionNote.CallToVBErrFunction);
		}
	}

	/// <summary>
	/// Rewrites each "Microsoft.VisualBasic.&lt;module&gt;.&lt;method&gt;(arg)" call as a member
	/// access on its argument and returns whether anything changed. With "Str", "Conversion",
	/// "ToString()", TypeKind.None and no conversion, "Microsoft.VisualBasic.Conversion.Str(5)"
	/// becomes "(5).ToString()". Matches are processed right to left, so an edit never shifts a
	/// match that has not yet been handled.
	/// </summary>
	internal static bool ConvertToMemberAccess(ref string line, string methodName, string moduleName, string memberName, TypeKind requiredType, string conversion, bool coalesceNull)
	{
		if (StringSearch.IndexOfChar(line, '(') == -1)
		{
			return false;
		}

		if (StringSearch.IndexOfChar(line, '.') == -1)
		{
			return false;
		}

		// A cheap test on the bare method name, made before the qualified name is built and
		// searched for.
		if (CodeText.IndexOfCode(line, methodName, 0) == -1)
		{
			return false;
		}

		methodName = "Microsoft.VisualBasic." + moduleName + "." + methodName;

		// A line shorter than the qualified name cannot contain a call to it.
		if (line.Length < methodName.Length)
		{
			return false;
		}

		bool changed = false;

		int position = line.Length;
		// Starting from line.Length and searching before position - 1 each time means replacement
		// text at or after position is never searched again. A match at index 0 ends the loop once
		// it has been handled.
		while (position > 0 && (position = CodeText.LastIndexOfCode(line, methodName + "(", position - 1)) > -1)
		{
			int argumentStart = position + methodName.Length;

			string argument = Brackets.GetContents(line, argumentStart, BracketKind.Round).Trim();

			// An empty argument list leaves the call unchanged, and the loop moves on to earlier
			// matches.
			if (argument.Length != 0)
			{
				TypeKind argumentType;

				bool isExpression;

				// A literal is given a type only when a string is required; otherwise it gets
				// TypeKind.None. That makes literals match when the required type is None, as for
				// Str, and take the conversion branches when it is something else, such as Date.
				if (Syntax.IsLiteral(argument))
				{
					isExpression = false;

					if (requiredType == TypeKind.String)
					{
						argumentType = TypeInference.InferType(argument);
					}
					else
					{
						argumentType = TypeKind.None;
					}
				}
				else
				{
					isExpression = true;
					argumentType = TypeInference.InferType(argument);
				}

				int closing = Brackets.FindClosing(line, argumentStart, BracketKind.Round);

				// A non-literal argument of the required type is used as the receiver directly;
				// for example, "Year(d)" with d inferred as Date becomes "d.Year". The coalescing
				// form "(x ?? string.Empty).member" is used only when coalesceNull is true.
				if (isExpression && argumentType == requiredType)
				{
					if (coalesceNull)
					{
						CodeText.ReplaceAt(ref line, position, 1 + closing - position, "(" + argument + " ?? string.Empty)." + memberName);
					}
					else
					{
						CodeText.ReplaceAt(ref line, position, 1 + closing - position, argument + "." + memberName);
					}
				}
				else if (argumentType == requiredType)
				{
					CodeText.ReplaceAt(ref line, position, 1 + closing - position, "(" + argument + ")." + memberName);
				}
				else if (ConversionSettings.Target == TargetLanguage.JavaCode && StringSearch.EndsWithChar(conversion, '('))
				{
					conversion = conversion.TrimEnd('(');
					CodeText.ReplaceAt(ref line, position, 1 + closing - position, conversion + "(" + argument + ")." + memberName);
				}
				else if (StringSearch.IndexOfText(conversion, "Convert.To") > -1 || (ConversionSettings.Target == TargetLanguage.CPlusCode && StringSearch.IndexOfText(conversion, "Convert::To") > -1))
				{
					CodeText.ReplaceAt(ref line, position, 1 + closing - position, conversion + "(" + argument + ")." + memberName);
				}
				else if (conversion.Length > 0)
				{
					CodeText.ReplaceAt(ref line, position, 1 + closing - position, "((" + conversion + ")(" + argument + "))." + memberName);
				}
				else
				{
					CodeText.ReplaceAt(ref line, position, 1 + closing - position, "(" + argument + ")." + memberName);
				}

				changed = true;
			}
		}

		return changed;
	}

	/// <summary>
	/// Renames each qualified "Microsoft.VisualBasic.&lt;module&gt;.&lt;method&gt;(" call to
	/// replacement, optionally appending argumentSuffix inside the parentheses and callSuffix after
	/// them. With replacement "Bar", argumentSuffix ", 1" and callSuffix ".Trim()",
	/// "Microsoft.VisualBasic.Strings.Foo(a)" becomes "Bar(a, 1).Trim()".
	/// </summary>
	internal static bool RenameMethodCall(ref string line, string methodName, string moduleName, string replacement, string argumentSuffix, string callSuffix)
	{
		if (StringSearch.IndexOfChar(line, '(') == -1)
		{
			return false;
		}

		if (StringSearch.IndexOfChar(line, '.') == -1)
		{
			return false;
		}

		if (CodeText.IndexOfCode(line, methodName, 0) == -1)
		{
			return false;
		}

		methodName = "Microsoft.VisualBasic." + moduleName + "." + methodName;

		if (line.Length < methodName.Length)
		{
			return false;
		}

		bool changed = false;

		int position = line.Length;
		// The search runs from the right, as in ConvertToMemberAccess, so each edit changes only
		// text to the right of matches that have not been handled yet.
		while (position > 0 && (position = CodeText.LastIndexOfCode(line, methodName + "(", position - 1)) > -1)
		{
			int argumentStart = position + methodName.Length;

			// The closing parenthesis is found only when a suffix needs it.
			if (callSuffix.Length > 0 || argumentSuffix.Length > 0)
			{
				int closing = Brackets.FindClosing(line, argumentStart, BracketKind.Round);

				if (callSuffix.Length > 0)
				{
					// The call suffix is inserted first. It goes after closing, so closing still
					// points at the same ')' for the argument edit that follows.
					line = line.Insert(closing + 1, callSuffix);
				}

				if (argumentSuffix.Length > 0)
				{
					// The argument list is trimmed before the suffix is appended, so padding
					// spaces inside the parentheses are dropped.
					string arguments = Brackets.GetContents(line, argumentStart, closing).Trim();

					string newArguments = arguments + argumentSuffix;

					CodeText.ReplaceAt(ref line, argumentStart + 1, closing - argumentStart - 1, newArguments);
				}
			}

			// The name is replaced last, because replacing it changes the offsets of everything to
			// its right, including argumentStart and closing.
			CodeText.ReplaceAt(ref line, position, methodName.Length, replacement);

			changed = true;
		}

		return changed;
	}

    /// <summary>
    /// Turns "Microsoft.VisualBasic.Conversion.Hex(n)" into the Convert name from FrameworkNames
    /// plus ".ToString(n, 16).ToUpper()". A non-integer argument is first wrapped in ToInt64,
    /// giving "Convert.ToString(Convert.ToInt64(x), 16).ToUpper()" when that name is "Convert".
    /// </summary>
    private static void ConvertHex(ref string line)
	{
		if (StringSearch.IndexOfChar(line, '(') == -1)
		{
			return;
		}

		if (StringSearch.IndexOfChar(line, '.') == -1)
		{
			return;
		}

		if (line.Length < "Microsoft.VisualBasic.Conversion.Hex".Length)
		{
			return;
		}

		int position = line.Length;
		while (position > 0 && (position = CodeText.LastIndexOfCode(line, "Microsoft.VisualBasic.Conversion.Hex(", position - 1)) > -1)
		{
			// The search pattern ends in "(", so argumentStart is the index of the opening
			// parenthesis.
			int argumentStart = position + "Microsoft.VisualBasic.Conversion.Hex".Length;

			int closing = Brackets.FindClosing(line, argumentStart, BracketKind.Round);

			// .NET's Convert.ToString with base 16 writes lowercase digits, and Hex returns
			// uppercase, hence the ToUpper call. Inserting it after closing keeps closing valid
			// for the argument edit below.
			line = line.Insert(closing + 1, ".ToUpper()");

			string argument = Brackets.GetContents(line, argumentStart, closing).Trim();

			string typeName = TypeInference.GetExpressionTypeName(argument, true);

			// TypeInference decides whether the argument already has an integer type; anything
			// else, such as a Double or an unknown expression, gets the ToInt64 wrap.
			if (!TypeInference.IsIntegerType(typeName))
			{
				argument = FrameworkNames.Get(FrameworkType.Convert) + ".ToInt64(" + argument + ")";
			}

			string newArguments = argument + ", 16";

			CodeText.ReplaceAt(ref line, argumentStart + 1, closing - argumentStart - 1, newArguments);

			CodeText.ReplaceAt(ref line, position, "Microsoft.VisualBasic.Conversion.Hex".Length, FrameworkNames.Get(FrameworkType.Convert) + ".ToString");
		}
	}

    /// <summary>
    /// Same rewrite as ConvertHex with base 8 and no case change, since octal digits have no
    /// letters: "Oct(n)" becomes "Convert.ToString(n, 8)" when the framework name is "Convert".
    /// </summary>
    private static void ConvertOct(ref string line)
	{
		if (StringSearch.IndexOfChar(line, '(') == -1)
		{
			return;
		}

		if (StringSearch.IndexOfChar(line, '.') == -1)
		{
			return;
		}

		if (line.Length < "Microsoft.VisualBasic.Conversion.Oct".Length)
		{
			return;
		}

		int position = line.Length;
		while (position > 0 && (position = CodeText.LastIndexOfCode(line, "Microsoft.VisualBasic.Conversion.Oct(", position - 1)) > -1)
		{
			int argumentStart = position + "Microsoft.VisualBasic.Conversion.Oct".Length;

			int closing = Brackets.FindClosing(line, argumentStart, BracketKind.Round);

			string argument = Brackets.GetContents(line, argumentStart, closing).Trim();

			string typeName = TypeInference.GetExpressionTypeName(argument, true);
			if (!TypeInference.IsIntegerType(typeName))
			{
				argument = FrameworkNames.Get(FrameworkType.Convert) + ".ToInt64(" + argument + ")";
			}

			// The base is appended as a second argument before the name is replaced, so
			// argumentStart and closing are still correct for this edit.
			string newArguments = argument + ", 8";

			CodeText.ReplaceAt(ref line, argumentStart + 1, closing - argumentStart - 1, newArguments);

			CodeText.ReplaceAt(ref line, position, "Microsoft.VisualBasic.Conversion.Oct".Length, FrameworkNames.Get(FrameworkType.Convert) + ".ToString");
		}
	}

    private static void ConvertInt(ref string line)
	{
		if (StringSearch.IndexOfChar(line, '(') == -1)
		{
			return;
		}

		if (StringSearch.IndexOfChar(line, '.') == -1)
		{
			return;
		}

		if (line.Length < "Microsoft.VisualBasic.Conversion.Int".Length)
		{
			return;
		}

		int position = -1;
		// The scan runs forward. Each replacement starts with a cast or the Math name, not the
		// search text, so continuing from position + 1 never finds the same call again.
		while ((position = CodeText.IndexOfWord(line, "Microsoft.VisualBasic.Conversion.Int(", position + 1)) > -1)
		{
			int open = StringSearch.IndexOfChar(line, '(', position);

			int closing = Brackets.FindClosing(line, open, BracketKind.Round);
			// Unbalanced parentheses stop the whole scan, since no later match can be located
			// reliably.
			if (closing <= -1)
			{
				break;
			}

			// A match preceded by "new" is skipped and left unchanged.
			if (CodeText.EndsWithIgnoreCase(line.Substring(0, position).TrimEnd(), "new"))
			{
				continue;
			}

			string argument = Brackets.GetContents(line, open, closing).Trim();

			// Empty calls and calls with more than one argument are left unchanged.
			if (argument.Length == 0 || CodeText.SplitArguments(argument, ',', false).Length != 1)
			{
				continue;
			}

			string typeName, typeModifier, typeSuffix;
			string resultCast = "";
			string argumentCast = "";
			// With no declared type known, the argument is converted to double before flooring and
			// the result is converted to Int32.
			if (!TypeInference.TryGetDeclaredType(argument, true, out typeName, out typeModifier, out typeSuffix))
			{
				argumentCast = FrameworkNames.Get(FrameworkType.Convert) + ".ToDouble";
				resultCast = FrameworkNames.Get(FrameworkType.Convert) + ".ToInt32";
			}
			else
			{
				TypeKind argumentKind = TypeInference.GetTypeKind(typeName);

				// Java decimals are cast to double for flooring and the result is cast back to
				// java.math.BigDecimal.
				if (argumentKind == TypeKind.Decimal && ConversionSettings.Target == TargetLanguage.JavaCode)
				{
					argumentCast = "(double)";
					resultCast = "(java.math.BigDecimal)";
				}
				else if (argumentKind != TypeKind.Double && argumentKind != TypeKind.Decimal)
				{
					TypeKind argumentTarget, resultTarget;

					switch (argumentKind)
					{
						// Signed integer kinds keep their own type as the result, and the argument
						// is cast to double except on Java. For a C# Long argument, the argument
						// is cast to double and the result is cast back to Long.
						case TypeKind.Int :
						case TypeKind.Long :
						case TypeKind.Short :
						{
							if (ConversionSettings.Target == TargetLanguage.JavaCode)
							{
								argumentTarget = TypeKind.None;
							}
							else
							{
								argumentTarget = TypeKind.Double;
							}

							resultTarget = argumentKind;
							break;
						}

						case TypeKind.Float :
						{
							argumentTarget = TypeKind.None;
							resultTarget = argumentKind;
							break;
						}

						// Byte and SByte results widen to Short; UnsignedShort widens to Int,
						// UnsignedInt to Long and UnsignedLong to Decimal.
						case TypeKind.Byte :
						case TypeKind.SByte :
						{
							if (ConversionSettings.Target == TargetLanguage.JavaCode)
							{
								argumentTarget = TypeKind.None;
							}
							else
							{
								argumentTarget = TypeKind.Double;
							}

							resultTarget = TypeKind.Short;
							break;
						}

						case TypeKind.UnsignedShort :
						{
							if (ConversionSettings.Target == TargetLanguage.JavaCode)
							{
								argumentTarget = TypeKind.None;
							}
							else
							{
								argumentTarget = TypeKind.Double;
							}

							resultTarget = TypeKind.Int;
							break;
						}

						case TypeKind.UnsignedInt :
						{
							if (ConversionSettings.Target == TargetLanguage.JavaCode)
							{
								argumentTarget = TypeKind.None;
							}
							else
							{
								argumentTarget = TypeKind.Double;
							}

							resultTarget = TypeKind.Long;
							break;
						}

						case TypeKind.UnsignedLong :
						{
							if (ConversionSettings.Target == TargetLanguage.JavaCode)
							{
								argumentTarget = TypeKind.None;
							}
							else
							{
								argumentTarget = TypeKind.Double;
							}

							resultTarget = TypeKind.Decimal;
							break;
						}

						// A String argument is converted to double and the result is left uncast;
						// an Object argument gets a double argument and an Int result.
						case TypeKind.String :
						{
							argumentTarget = TypeKind.Double;
							resultTarget = TypeKind.None;
							break;
						}

						case TypeKind.Object :
						{
							argumentTarget = TypeKind.Double;
							resultTarget = TypeKind.Int;
							break;
						}

						default :
						{
							argumentTarget = TypeKind.Double;
							resultTarget = TypeKind.None;
							break;
						}
					}

					// Java always uses a parenthesised keyword cast. Integer kinds going to double
					// use "(keyword)" in C# and "safe_cast<keyword>" in C++. Every other case uses
					// the conversion prefix from Casts.
					if (argumentTarget != TypeKind.None)
					{
						if (ConversionSettings.Target == TargetLanguage.JavaCode)
						{
							argumentCast = "(" + TypeInference.GetTypeKeyword(argumentTarget) + ")";
						}
						else if (argumentTarget == TypeKind.Double && TypeInference.IsIntegerType(argumentKind))
						{
							if (ConversionSettings.Target == TargetLanguage.CPlusCode)
							{
								argumentCast = "safe_cast<" + TypeInference.GetTypeKeyword(argumentTarget) + ">";
							}
							else
							{
								argumentCast = "(" + TypeInference.GetTypeKeyword(argumentTarget) + ")";
							}
						}
						else
						{
							argumentCast = Casts.GetConversionPrefix(argumentTarget);
						}
					}

					// A TypeKind.None result target leaves resultCast empty, so the call is not
					// wrapped.
					if (resultTarget != TypeKind.None)
					{
						if (ConversionSettings.Target == TargetLanguage.JavaCode)
						{
							resultCast = "(" + TypeInference.GetTypeKeyword(resultTarget) + ")";
						}
						else
						{
							resultCast = Casts.GetConversionPrefix(resultTarget);
						}
					}
				}
			}

			// The extra ")" goes in at closing, just before the original ')', so it sits at
			// closing while the original moves one place right. That keeps the span open + 1 ..
			// closing - 1 on the argument for the next edit, and this ")" later closes the "("
			// added with the result cast.
			if (resultCast.Length > 0)
			{
				line = line.Insert(closing, ")");
			}

			// A cast starting with "(" is put directly in front of the argument, with parentheses
			// around the argument only if Syntax.NeedsParentheses asks for them. Any other prefix,
			// such as a conversion function or safe_cast, always gets parentheses.
			if (argumentCast.Length > 0)
			{
				if (StringSearch.StartsWithChar(argumentCast, '('))
				{
					if (Syntax.NeedsParentheses(argument))
					{
						CodeText.ReplaceAt(ref line, open + 1, closing - open - 1, argumentCast + "(" + argument + ")");
					}
					else
					{
						CodeText.ReplaceAt(ref line, open + 1, closing - open - 1, argumentCast + argument);
					}
				}
				else
				{
					CodeText.ReplaceAt(ref line, open + 1, closing - open - 1, argumentCast + "(" + argument + ")");
				}
			}

			// The name is replaced last, because it sits before every other edit and its length
			// change would shift them.
			if (resultCast.Length > 0)
			{
				CodeText.ReplaceAt(ref line, position, "Microsoft.VisualBasic.Conversion.Int".Length, resultCast + "(" + FrameworkNames.Get(FrameworkType.Math) + ".Floor");
			}
			else
			{
				CodeText.ReplaceAt(ref line, position, "Microsoft.VisualBasic.Conversion.Int".Length, FrameworkNames.Get(FrameworkType.Math) + ".Floor");
			}
		}
	}

    /// <summary>
    /// Replaces the name of each single-argument "Microsoft.VisualBasic.Conversion.Fix(x)" call
    /// with an int cast and keeps the original parentheses. "Fix(d)" becomes "(int)(d)", or
    /// "safe_cast&lt;int&gt;(d)" for C++.
    /// </summary>
    private static void ConvertFix(ref string line)
	{
		if (StringSearch.IndexOfChar(line, '(') == -1)
		{
			return;
		}

		if (StringSearch.IndexOfChar(line, '.') == -1)
		{
			return;
		}

		if (line.Length < "Microsoft.VisualBasic.Conversion.Fix".Length)
		{
			return;
		}

		int position = -1;

		while ((position = CodeText.IndexOfWord(line, "Microsoft.VisualBasic.Conversion.Fix(", position + 1)) > -1)
		{
			int open = StringSearch.IndexOfChar(line, '(', position);

			int closing = Brackets.FindClosing(line, open, BracketKind.Round);
			if (closing <= -1)
			{
				break;
			}

			string argument = Brackets.GetContents(line, open, closing).Trim();

			if (argument.Length == 0 || CodeText.SplitArguments(argument, ',', false).Length != 1)
			{
				continue;
			}

			// Only the name text is replaced, so the call's own parentheses become the parentheses
			// around the cast operand.
			if (ConversionSettings.Target == TargetLanguage.CPlusCode)
			{
				CodeText.ReplaceAt(ref line, position, "Microsoft.VisualBasic.Conversion.Fix".Length, "safe_cast<int>");
			}
			else
			{
				CodeText.ReplaceAt(ref line, position, "Microsoft.VisualBasic.Conversion.Fix".Length, "(int)");
			}
		}
	}

    /// <summary>
    /// Handles "VB6." prefixes. An unqualified "VB6." becomes "Support." before a name in
    /// vb6SupportMethods and is removed otherwise, so "VB6.TwipsToPixelsX(w)" becomes
    /// "Support.TwipsToPixelsX(w)" and "VB6.Foo" becomes "Foo". A qualified "X.VB6.Format" becomes
    /// "X.VB6.Support.Format", and other qualified names are left as they are.
    /// </summary>
    private static void ConvertVB6Prefix(ref string line)
	{
		if (StringSearch.IndexOfChar(line, '.') == -1)
		{
			return;
		}

		int position = -1;
		// The length test keeps the next start index inside the string. Each pass resumes one past
		// the last match, which after a removal is the first character of the name just exposed.
		while (line.Length > position + 1 && (position = CodeText.IndexOfCode(line, "VB6.", position + 1)) > -1)
		{
			string name = VBNames.GetLeadingIdentifier(line.Substring(position + "VB6.".Length));

			// VBNames.IsQualified decides whether something precedes "VB6."; the remaining prefix
			// is kept in that case.
			if (VBNames.IsQualified(line, position))
			{
				if (vb6SupportMethods.Contains(name.ToLower()))
				{
					line = line.Insert(position + "VB6.".Length, "Support.");
				}
			}
			else
			{
				// The support-name lookup lowercases the identifier, so "TwipsToPixelsX" and
				// "twipstopixelsx" are treated alike.
				if (vb6SupportMethods.Contains(name.ToLower()))
				{
					CodeText.ReplaceAt(ref line, position, "VB6.".Length, "Support.");
				}
				else
				{
					line = line.Remove(position, "VB6.".Length);
				}
			}
		}
	}

	/// <summary>
	/// Writes out default values for optional parameters of qualified runtime calls so each call
	/// carries its full argument list. compareMethod is inserted wherever a compare argument is
	/// filled, and skipCompareArguments leaves InStr and StrComp unchanged. Each
	/// FillOptionalArguments call names the method, how many leading arguments it requires, the
	/// defaults for the rest, and which argument index, if any, is passed by ref.
	/// </summary>
	internal static void AddOptionalArguments(ref string line, string compareMethod, bool skipCompareArguments)
	{
		if (StringSearch.IndexOfChar(line, '(') == -1 || StringSearch.IndexOfChar(line, '.') == -1)
		{
			return;
		}

		// Every pattern below contains "VisualBasic", so lines without it are skipped at once.
		if (CodeText.IndexOfCode(line, "VisualBasic", 0) == -1)
		{
			return;
		}

		// For example, "Microsoft.VisualBasic.DateAndTime.DateDiff(i, a, b)" gains ",
		// Microsoft.VisualBasic.FirstDayOfWeek.Sunday,
		// Microsoft.VisualBasic.FirstWeekOfYear.Jan1".
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.DateAndTime.DateDiff", 3, new string[]{"Microsoft.VisualBasic.FirstDayOfWeek.Sunday", "Microsoft.VisualBasic.FirstWeekOfYear.Jan1"}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.DateAndTime.DatePart", 2, new string[]{"Microsoft.VisualBasic.FirstDayOfWeek.Sunday", "Microsoft.VisualBasic.FirstWeekOfYear.Jan1"}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.DateAndTime.MonthName", 1, new string[]{"false"}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.DateAndTime.Weekday", 1, new string[]{"Microsoft.VisualBasic.FirstDayOfWeek.Sunday"}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.DateAndTime.WeekdayName", 1, new string[]{"false", "Microsoft.VisualBasic.FirstDayOfWeek.System"}, -1);
		// A line holding an empty .DIR() or .DIR( ) call gets no FileAttribute default for any Dir
		// call on it.
		if (CodeText.IndexOfCode(line, ".DIR()", 0) == -1 && CodeText.IndexOfCode(line, ".DIR( )", 0) == -1)
		{
			FillOptionalArguments(ref line, "Microsoft.VisualBasic.FileSystem.Dir", 1, new string[]{"Microsoft.VisualBasic.FileAttribute.Normal"}, -1);
		}

		// Index 1 is the record variable, so "FileGet(1, buf)" becomes "FileGet(1, ref buf, -1)",
		// except for C++, which gets no "ref".
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.FileSystem.FileGet", 2, new string[]{"-1"}, 1);

		// Only the first FileGet call on the line is checked. When it has exactly three arguments
		// and the variable, with any "ref " removed, is a string, ", false" is added as a fourth
		// argument.
		int position = CodeText.IndexOfWord(line, "Microsoft.VisualBasic.FileSystem.FileGet(", 0, false, true);
		if (position > -1)
		{
			int open = StringSearch.IndexOfChar(line, '(', position);
			int closing = Brackets.FindClosing(line, open, BracketKind.Round);

			string arguments = Brackets.GetContents(line, open, closing).Trim();
			if (arguments.Length > 0)
			{
				string[] parts = CodeText.SplitArguments(arguments, ',', false);

				if (parts.Length == 3)
				{
					string variable = parts[1].Trim();

					if (StringSearch.StartsWithText(variable, "ref "))
					{
						variable = variable.Substring("ref ".Length);
					}

					if (TypeInference.IsString(variable))
					{
						line = line.Insert(closing, ", false");
					}
				}
			}
		}

		FillOptionalArguments(ref line, "Microsoft.VisualBasic.FileSystem.FileGetObject", 2, new string[]{"-1"}, 1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.FileSystem.FileOpen", 3, new string[]{"Microsoft.VisualBasic.OpenAccess.@Default", "Microsoft.VisualBasic.OpenShare.Default", "-1"}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.FileSystem.FilePut", 2, new string[]{"-1"}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.FileSystem.FilePutObject", 2, new string[]{"-1"}, -1);
		// With requiredCount -1 and no defaults, the argument count is unchanged and the only
		// effect is "ref " on index 1; NPV is handled the same way.
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.FileSystem.Input", -1, new string[0], 1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.Financial.DDB", 4, new string[]{"2.0"}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.Financial.FV", 3, new string[]{"0.0", "Microsoft.VisualBasic.DueDate.EndOfPeriod"}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.Financial.IPmt", 4, new string[]{"0.0", "Microsoft.VisualBasic.DueDate.EndOfPeriod"}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.Financial.IRR", 1, new string[]{"0.1"}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.Financial.NPer", 3, new string[]{"0.0", "Microsoft.VisualBasic.DueDate.EndOfPeriod"}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.Financial.NPV", -1, new string[0], 1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.Financial.Pmt", 3, new string[]{"0.0", "Microsoft.VisualBasic.DueDate.EndOfPeriod"}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.Financial.PPmt", 4, new string[]{"0.0", "Microsoft.VisualBasic.DueDate.EndOfPeriod"}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.Financial.PV", 3, new string[]{"0.0", "Microsoft.VisualBasic.DueDate.EndOfPeriod"}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.Financial.Rate", 3, new string[]{"0.0", "Microsoft.VisualBasic.DueDate.EndOfPeriod", "0.1"}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.Interaction.CreateObject", 1, new string[]{"\"\""}, -1);
		// Both parameters are optional, so "GetObject()" is filled to "GetObject(null, null)" and
		// "GetObject(p)" to "GetObject(p, null)".
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.Interaction.GetObject", 0, new string[]{"null", "null"}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.Interaction.InputBox", 1, new string[]{"\"\"", "\"\"", "-1", "-1"}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.Interaction.Shell", 1, new string[]{"Microsoft.VisualBasic.AppWinStyle.MinimizedFocus", "false", "-1"}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.Interaction.GetSetting", 3, new string[]{"\"\""}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.Interaction.DeleteSetting", 1, new string[]{"null", "null"}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.Strings.Filter", 2, new string[]{"true", compareMethod}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.Strings.Format", 1, new string[]{"\"\""}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.Strings.FormatCurrency", 1, new string[]{"-1", "Microsoft.VisualBasic.TriState.UseDefault", "Microsoft.VisualBasic.TriState.UseDefault", "Microsoft.VisualBasic.TriState.UseDefault"}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.Strings.FormatDateTime", 1, new string[]{"Microsoft.VisualBasic.DateFormat.GeneralDate"}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.Strings.FormatNumber", 1, new string[]{"-1", "Microsoft.VisualBasic.TriState.UseDefault", "Microsoft.VisualBasic.TriState.UseDefault", "Microsoft.VisualBasic.TriState.UseDefault"}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.Strings.FormatPercent", 1, new string[]{"-1", "Microsoft.VisualBasic.TriState.UseDefault", "Microsoft.VisualBasic.TriState.UseDefault", "Microsoft.VisualBasic.TriState.UseDefault"}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.Strings.InStrRev", 2, new string[]{"-1", compareMethod}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.Strings.Join", 1, new string[]{"\" \""}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.Strings.Split", 1, new string[]{"\" \"", "-1", compareMethod}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.Strings.StrConv", 2, new string[]{"0"}, -1);
		FillOptionalArguments(ref line, "Microsoft.VisualBasic.Strings.Replace", 3, new string[]{"1", "-1", compareMethod}, -1);
		// When the caller sets this flag, InStr and StrComp receive no compare argument.
		if (!skipCompareArguments)
		{
			AddInStrCompareArgument(ref line, compareMethod);
			FillOptionalArguments(ref line, "Microsoft.VisualBasic.Strings.StrComp", 2, new string[]{compareMethod}, -1);
		}
	}

    /// <summary>
    /// Appends ", " + compareMethod to each InStr call whose last argument does not already name a
    /// compare mode. "InStr(s, x)" becomes "InStr(s, x, &lt;compareMethod&gt;)". The pattern ends
    /// in "(", so InStrRev calls do not match.
    /// </summary>
    private static void AddInStrCompareArgument(ref string line, string compareMethod)
	{
		if (line.Length < "Microsoft.VisualBasic.Strings.InStr".Length)
		{
			return;
		}

		int position = -1;
		// Scans forward, resuming one past each match; appending inside the parentheses never
		// creates another "InStr(" at or after that point.
		while (line.Length > position + 1 && (position = CodeText.IndexOfCode(line, "Microsoft.VisualBasic.Strings.InStr(", position + 1)) > -1)
		{
			int argumentStart = position + "Microsoft.VisualBasic.Strings.InStr".Length;

			string arguments = Brackets.GetContents(line, argumentStart, BracketKind.Round).Trim();

			if (arguments.Length == 0)
			{
				continue;
			}

			string[] parts = CodeText.SplitArguments(arguments, ',', false);

			// A last argument mentioning "CompareMethod.", vbBinaryCompare or vbTextCompare counts
			// as an existing compare mode, and the call is skipped.
			if (CodeText.IndexOfCode(parts[parts.Length - 1], "CompareMethod.", 0) != -1 || CodeText.IndexOfCode(parts[parts.Length - 1], "vbBinaryCompare", 0) != -1 || CodeText.IndexOfCode(parts[parts.Length - 1], "vbTextCompare", 0) != -1)
			{
				continue;
			}

			int closing = Brackets.FindClosing(line, argumentStart, BracketKind.Round);

			// The argument count is not checked, so a three-argument "InStr(1, s, x)" also becomes
			// four arguments.
			string newArguments = arguments + ", " + compareMethod;

			CodeText.ReplaceAt(ref line, argumentStart + 1, closing - argumentStart - 1, newArguments);
		}
	}

    /// <summary>
    /// Rebuilds the argument list of each call to methodName. Blank slots and missing trailing
    /// slots are filled from defaults, and "ref " is added at refIndex. For
    /// "Microsoft.VisualBasic.Strings.Replace(s, a, b)", with requiredCount 3 and defaults "1",
    /// "-1" and cm, the result is "(s, a, b, 1, -1, cm)".
    /// </summary>
    private static void FillOptionalArguments(ref string line, string methodName, int requiredCount, string[] defaults, int refIndex)
	{
		if (StringSearch.IndexOfChar(line, '(') == -1)
		{
			return;
		}

		// Saves time when unnecessary:
		if (line.Length < methodName.Length)
		{
			return;
		}

		int position = -1;
		while (line.Length > position + 1 && (position = CodeText.IndexOfCode(line, methodName + "(", position + 1)) > -1)
		{
			int argumentStart = position + methodName.Length;

			string arguments = Brackets.GetContents(line, argumentStart, BracketKind.Round).Trim();

			// An empty list is left alone when arguments are required; with requiredCount 0, as
			// for GetObject, it is filled.
			if (arguments.Length == 0 && requiredCount > 0)
			{
				continue;
			}

			string[] parts = CodeText.SplitArguments(arguments, ',', false);

			if (parts.Length < requiredCount)
			{
				continue;
			}

			int count = parts.Length;

			int defaultCount = defaults.Length;

			//  Either allow only the minimum number, or allow as many optional ones as exist:
			int total;

			// With no defaults, the list keeps its own length and the rebuild only trims parts and
			// adds "ref ".
			if (defaultCount == 0)
			{
				total = count;
			}
			else
			{
				total = requiredCount + defaultCount;
			}

			string newArguments = "";

			for (int index = 0; index < total; index++)
			{
				if (index > 0)
				{
					newArguments += ", ";
				}

				// A blank slot inside the written arguments takes the default at the same offset
				// past the required ones. For "Split(s, , 2)", slot 1 gets the " " separator
				// default.
				if (index < count)
				{
					if (parts[index].Length == 0)
					{
						newArguments += defaults[index - requiredCount];
					}
					else
					{
						// C++ output never gets the "ref " prefix; every other target does at
						// refIndex.
						if (refIndex == index && ConversionSettings.Target != TargetLanguage.CPlusCode)
						{
							newArguments = newArguments + "ref " + parts[index].Trim();
						}
						else
						{
							newArguments += parts[index].Trim();
						}
					}
				}
				else
				{
					newArguments += defaults[index - requiredCount];
				}
			}

			// The closing parenthesis is found only now; the line has not changed since
			// argumentStart was taken, so the span still covers the old arguments.
			int closing = Brackets.FindClosing(line, argumentStart, BracketKind.Round);

			CodeText.ReplaceAt(ref line, argumentStart + 1, closing - argumentStart - 1, newArguments);
		}
	}

	/// <summary>
	/// Types are qualified before namespace segments.
	/// </summary>
	internal static void QualifyTypesAndNamespaces(ref string line, string currentNamespace)
	{
		QualifyTypes(ref line);

		QualifyNamespaces(ref line, currentNamespace);
	}

	internal static void QualifyTypes(ref string line)
	{
		QualifyObjectTypes(ref line);

		QualifyEnums(ref line);
	}

	/// <summary>
	/// VB6 prefixes are settled before methods, properties and constants are qualified, so the
	/// method pass sees the final prefix; constants run last.
	/// </summary>
	internal static void QualifyMembers(ref string line, bool checkDeclarations)
	{
		ConvertVB6Prefix(ref line);

		QualifyMethods(ref line, checkDeclarations);

		QualifyProperties(ref line, checkDeclarations);

		QualifyConstants(ref line, checkDeclarations);
	}

    /// <summary>
    /// Qualifies each bare use of a table method with its full container, for example "x = Left(s,
    /// 2)" becomes "x = Microsoft.VisualBasic.Strings.Left(s, 2)". Partly qualified uses are first
    /// stripped or flagged, so every spelling ends up in the same full form. Uses that
    /// ProhibitedWords.IsProhibited rejects for this signature are skipped.
    /// </summary>
    private static void QualifyMethods(ref string line, bool checkDeclarations)
	{
		for (int index = 0; index < methods.Count; index++)
		{
			if (CodeText.IndexOfCode(line, methods[index].Name, 0) > -1)
			{
				string name = methods[index].Name;

				// A name followed by " In " is skipped for the whole line, as in a For Each
				// variable named like a runtime method.
				if (CodeText.IndexOfWord(line, name + " In ", 0) > -1)
				{
					continue;
				}

				string originalName = name;

				// A clash with any user method, property, field or type takes the marker route;
				// otherwise the qualifiers are removed.
				if (UserSymbols.IsMethod(name) || UserSymbols.IsProperty(name) || UserSymbols.IsField(name) || UserSymbols.IsType(name))
				{
					// The name clashes with a user symbol, so qualified uses are marked with
					// DorbevoTempFlag_ rather than stripped. Only those marked uses are then
					// qualified back to the runtime module, and the user's own unqualified symbol
					// is left alone.
					FlagQualifier(ref line, name, methods[index].ShortContainerName);
					name = "DorbevoTempFlag_." + name;
				}
				else
				{
					StripQualifier(ref line, name, methods[index].ShortContainerName);
				}

				int position = line.Length;
				while (position > 0 && (position = CodeText.LastIndexOfCode(line, name, position - 1)) > -1)
				{
					// A Mid call with nothing but whitespace before it on the line is left
					// unqualified.
					if (name == "Mid")
					{
						if (position == 0 || line.Substring(0, position).Trim().Length == 0)
						{
							continue;
						}
					}

					// The same-case test compares the matched text with the table name exactly;
					// the search itself may have matched a different case.
					bool followedByParenthesis = CodeText.NextNonSpaceChar(line, position + name.Length) == '(';
					bool caseDiffers = line.Substring(position, name.Length) != name;

					// A call with parentheses is qualified in any case. A use without parentheses
					// is qualified only when its case matches exactly, so "err.Number" is left
					// alone while "Err.Number" is qualified.
					if (!caseDiffers || followedByParenthesis)
					{
						if (!ProhibitedWords.IsProhibited(line, position, name, "", false, false, checkDeclarations, CodeOrigin.CustomAssemblyCode, ReferenceScope.Global, methods[index].Signature, true))
						{
							if (followedByParenthesis)
							{
								// The whole matched text, including any marker prefix, is
								// replaced, and the replacement uses originalName, so no marker
								// survives.
								CodeText.ReplaceAt(ref line, position, name.Length, methods[index].ContainerName + "." + originalName);
							}
							else
							{
								// A function used without parentheses gets "()" added, for example
								// "Err.Number" becomes
								// "Microsoft.VisualBasic.Information.Err().Number".
								CodeText.ReplaceAt(ref line, position, name.Length, methods[index].ContainerName + "." + originalName + "()");
							}
						}
					}
				}
			}
		}
	}

    /// <summary>
    /// Qualifies runtime constants in the same way as QualifyMethods, with no argument handling and
    /// no signature.
    /// </summary>
    private static void QualifyConstants(ref string line, bool checkDeclarations)
	{
		// Every constant name starts with "vb", so a line without that text cannot contain one.
		if (StringSearch.IndexOfText(line, "vb") == -1)
		{
			return;
		}

		for (int index = 0; index < constants.Count; index++)
		{
			string originalName;

			if (CodeText.IndexOfCode(line, constants[index].Name, 0) > -1)
			{
				string name = constants[index].Name;
				originalName = name;

				// Only user types and fields count as a clash here, not user methods or
				// properties.
				if (UserSymbols.IsType(name) || UserSymbols.IsField(name))
				{
					FlagQualifier(ref line, name, constants[index].ShortContainerName);
					name = "DorbevoTempFlag_." + name;
				}
				else
				{
					StripQualifier(ref line, name, constants[index].ShortContainerName);
				}

				int position = line.Length;
				while (position > 0 && (position = CodeText.LastIndexOfCode(line, name, position - 1)) > -1)
				{
					// A line consisting only of the constant is replaced outright without the
					// IsProhibited check. For example, "vbCrLf" becomes
					// "Microsoft.VisualBasic.Constants.vbCrLf". Such a match is at index 0, so the
					// loop then ends.
					if (CodeText.EqualsIgnoreCase(line, name))
					{
						line = constants[index].ContainerName + "." + originalName;
					}
					else if (!ProhibitedWords.IsProhibited(line, position, name, "", true, false, checkDeclarations, CodeOrigin.CustomAssemblyCode, ReferenceScope.Global, null, true))
					{
						CodeText.ReplaceAt(ref line, position, name.Length, constants[index].ContainerName + "." + originalName);
					}
				}
			}
		}
	}

    /// <summary>
    /// Qualifies ControlChars and DateAndTime properties. For example, "d = Now" becomes "d =
    /// Microsoft.VisualBasic.DateAndTime.Now". Unlike methods, no "()" is appended.
    /// </summary>
    private static void QualifyProperties(ref string line, bool checkDeclarations)
	{
		for (int index = 0; index < properties.Count; index++)
		{
			string originalName;

			if (CodeText.IndexOfCode(line, properties[index].Name, 0) > -1)
			{
				string name = properties[index].Name;

				// As for methods, a name followed by " In " is skipped for the whole line.
				if (CodeText.IndexOfWord(line, name + " In ", 0) > -1)
				{
					continue;
				}

				originalName = name;

				if (UserSymbols.IsType(name) || UserSymbols.IsField(name))
				{
					FlagQualifier(ref line, name, properties[index].ShortContainerName);
					name = "DorbevoTempFlag_." + name;
				}
				else
				{
					StripQualifier(ref line, name, properties[index].ShortContainerName);
				}

				int position = line.Length;
				while (position > 0 && (position = CodeText.LastIndexOfCode(line, name, position - 1)) > -1)
				{
					if (CodeText.EqualsIgnoreCase(line, name))
					{
						line = properties[index].ContainerName + "." + originalName;
					}
					else if (!ProhibitedWords.IsProhibited(line, position, name, "", false, false, checkDeclarations, CodeOrigin.CustomAssemblyCode, ReferenceScope.Global, properties[index].Signature, true))
					{
						CodeText.ReplaceAt(ref line, position, name.Length, properties[index].ContainerName + "." + originalName);
					}
				}
			}
		}
	}

    /// <summary>
    /// Prefixes unqualified uses of the four sub-namespace segments with "Microsoft.VisualBasic.",
    /// for example "FileIO.SearchOption" becomes "Microsoft.VisualBasic.FileIO.SearchOption". The
    /// search pattern includes the trailing dot, so only the segment used as a qualifier is
    /// matched.
    /// </summary>
    private static void QualifyNamespaces(ref string line, string currentNamespace)
	{
		for (int index = 0; index < subNamespaces.Count; index++)
		{
			// The segment equal to the caller's current namespace is never qualified.
			if (subNamespaces[index] == currentNamespace)
			{
				continue;
			}

			if (CodeText.IndexOfCode(line, subNamespaces[index], 0) > -1)
			{
				string name = subNamespaces[index];

				string originalName = name;

				if (ProjectNamespaces.IsDeclared(name) || UserSymbols.IsType(name) || UserSymbols.IsField(name) || UserSymbols.IsMethod(name))
				{
					FlagQualifier(ref line, name, "");
					name = "DorbevoTempFlag_." + name;
				}
				else
				{
					// With an empty container, StripQualifier turns
					// "Microsoft.VisualBasic.FileIO." into "FileIO." because the name passed here
					// already ends in a dot.
					StripQualifier(ref line, name + ".", "");
				}

				int position = line.Length;
				while (position > 0 && (position = CodeText.LastIndexOfCode(line, name + ".", position - 1)) > -1)
				{
					// A segment that is itself qualified, such as "My.FileIO.", is left alone.
					if (!VBNames.IsQualified(line, position))
					{
						if (position + name.Length < line.Length)
						{
							int next = CodeText.NextNonSpaceChar(line, position + name.Length);

							switch (next)
							{
								case '(' :
								case '[' :
								{
									continue;
								}
							}
						}

						CodeText.ReplaceAt(ref line, position, name.Length, "Microsoft.VisualBasic." + originalName);
					}
				}
			}
		}
	}

    /// <summary>
    /// Same procedure as QualifyNamespaces, applied to the vbEnums names only. For example,
    /// "CompareMethod.Text" becomes "Microsoft.VisualBasic.CompareMethod.Text".
    /// </summary>
    private static void QualifyEnums(ref string line)
	{
		for (int index = 0; index < vbEnums.Count; index++)
		{
			if (CodeText.IndexOfCode(line, vbEnums[index], 0) > -1)
			{
				string name = vbEnums[index];
				string originalName = name;

				if (ProjectNamespaces.IsDeclared(name) || UserSymbols.IsType(name) || UserSymbols.IsField(name) || UserSymbols.IsMethod(name))
				{
					FlagQualifier(ref line, name, "");
					name = "DorbevoTempFlag_." + name;
				}
				else
				{
					StripQualifier(ref line, name, "");
				}

				int position = line.Length;
				while (position > 0 && (position = CodeText.LastIndexOfCode(line, name, position - 1)) > -1)
				{
					// Qualified uses are left alone, and so is a name followed by "(" or "[",
					// which the switch below skips.
					if (!VBNames.IsQualified(line, position))
					{
						if (position + name.Length < line.Length)
						{
							int next = CodeText.NextNonSpaceChar(line, position + name.Length);

							switch (next)
							{
								case '(' :
								case '[' :
								{
									continue;
								}
							}
						}

						CodeText.ReplaceAt(ref line, position, name.Length, "Microsoft.VisualBasic." + originalName);
					}
				}
			}
		}
	}

    /// <summary>
    /// Same procedure as QualifyEnums, applied to objectTypes, so "Dim e As ErrObject" becomes "Dim
    /// e As Microsoft.VisualBasic.ErrObject".
    /// </summary>
    private static void QualifyObjectTypes(ref string line)
	{
		for (int index = 0; index < objectTypes.Count; index++)
		{
			if (CodeText.IndexOfCode(line, objectTypes[index], 0) > -1)
			{
				string name = objectTypes[index];
				string originalName = name;

				if (ProjectNamespaces.IsDeclared(name) || UserSymbols.IsType(name) || UserSymbols.IsField(name) || UserSymbols.IsMethod(name))
				{
					FlagQualifier(ref line, name, "");
					name = "DorbevoTempFlag_." + name;
				}
				else
				{
					StripQualifier(ref line, name, "");
				}

				int position = line.Length;
				while (position > 0 && (position = CodeText.LastIndexOfCode(line, name, position - 1)) > -1)
				{
					if (!VBNames.IsQualified(line, position))
					{
						if (position + name.Length < line.Length)
						{
							int next = CodeText.NextNonSpaceChar(line, position + name.Length);

							switch (next)
							{
								case '(' :
								case '[' :
								{
									continue;
								}
							}
						}

						CodeText.ReplaceAt(ref line, position, name.Length, "Microsoft.VisualBasic." + originalName);
					}
				}
			}
		}
	}

	/// <summary>
	/// Maps the old FileSystem module calls and the FileIO.FileSystem calls onto System.IO. Each
	/// FileIO member is tried in three forms: fully qualified when the line mentions
	/// Microsoft.VisualBasic, "FileSystem." when TypeInference reports FileSystem as an alias of
	/// the module, and unqualified when the module has been imported.
	/// </summary>
	internal static void ConvertFileSystemCalls(ref string line)
	{
		// The three checks are made once on the line as given and are not recomputed after edits,
		// so text added by one step does not enable later steps.
		bool hasDot = StringSearch.IndexOfChar(line, '.') > -1;

		bool hasVisualBasic = StringSearch.IndexOfText(line, "Microsoft.VisualBasic") > -1;

		bool hasParenthesis = StringSearch.IndexOfChar(line, '(') > -1;

		if (hasDot)
		{
			// Special directories become framework calls, using "::" separators for C++. For
			// example, "Microsoft.VisualBasic.FileIO.SpecialDirectories.Temp" becomes
			// "System.IO.Path.GetTempPath()".
			if (hasVisualBasic && StringSearch.IndexOfText(line, "SpecialDirectories") > -1)
			{
				bool isCPlus = ConversionSettings.Target == TargetLanguage.CPlusCode;
				CodeText.ReplaceCodeIgnoreCase(ref line, "Microsoft.VisualBasic.FileIO.SpecialDirectories.Temp", isCPlus ? "System::IO::Path::GetTempPath()" : "System.IO.Path.GetTempPath()", true, false, true);
				CodeText.ReplaceCodeIgnoreCase(ref line, "Microsoft.VisualBasic.FileIO.SpecialDirectories.Desktop", isCPlus ? "Environment::GetFolderPath(Environment::SpecialFolder::Desktop)" : "Environment.GetFolderPath(Environment.SpecialFolder.Desktop)", true, false, true);
				CodeText.ReplaceCodeIgnoreCase(ref line, "Microsoft.VisualBasic.FileIO.SpecialDirectories.MyDocuments", isCPlus ? "Environment::GetFolderPath(Environment::SpecialFolder::MyDocuments)" : "Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)", true, false, true);
				CodeText.ReplaceCodeIgnoreCase(ref line, "Microsoft.VisualBasic.FileIO.SpecialDirectories.MyMusic", isCPlus ? "Environment::GetFolderPath(Environment::SpecialFolder::MyMusic)" : "Environment.GetFolderPath(Environment.SpecialFolder.MyMusic)", true, false, true);
				CodeText.ReplaceCodeIgnoreCase(ref line, "Microsoft.VisualBasic.FileIO.SpecialDirectories.MyPictures", isCPlus ? "Environment::GetFolderPath(Environment::SpecialFolder::MyPictures)" : "Environment.GetFolderPath(Environment.SpecialFolder.MyPictures)", true, false, true);
				CodeText.ReplaceCodeIgnoreCase(ref line, "Microsoft.VisualBasic.FileIO.SpecialDirectories.ProgramFiles", isCPlus ? "Environment::GetFolderPath(Environment::SpecialFolder::ProgramFiles)" : "Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles)", true, false, true);
				CodeText.ReplaceCodeIgnoreCase(ref line, "Microsoft.VisualBasic.FileIO.SpecialDirectories.Programs", isCPlus ? "Environment::GetFolderPath(Environment::SpecialFolder::Programs)" : "Environment.GetFolderPath(Environment.SpecialFolder.Programs)", true, false, true);
			}
		}

		if (hasDot)
		{
			if (hasVisualBasic && StringSearch.IndexOfText(line, "Microsoft.VisualBasic.FileSystem") > -1)
			{
				// The numeric last argument of each CallConverter.RenameCall is passed through
				// unchanged.
				CallConverter.RenameCall(ref line, "Microsoft.VisualBasic.FileSystem.ChDir", "System.IO.Directory.SetCurrentDirectory", 1);
				CallConverter.RenameCall(ref line, "Microsoft.VisualBasic.FileSystem.CurDir", "System.IO.Directory.GetCurrentDirectory", 0);

				if (hasParenthesis)
				{
					// Only the first FileCopy call is converted. Adding ", true" gives File.Copy's
					// overwrite argument, so "FileCopy(a, b)" becomes "System.IO.File.Copy(a, b,
					// true)".
					int copyPosition = CodeText.IndexOfWord(line, "Microsoft.VisualBasic.FileSystem.FileCopy(", 0);
					if (copyPosition > -1)
					{
						int copyOpen = StringSearch.IndexOfChar(line, '(', copyPosition);
						int copyClose = Brackets.FindClosing(line, copyOpen, BracketKind.Round);
						if (copyClose > -1)
						{
							// The argument is inserted before the name is replaced, so copyClose
							// is still correct.
							line = line.Insert(copyClose, ", true");

							CodeText.ReplaceAt(ref line, copyPosition, "Microsoft.VisualBasic.FileSystem.FileCopy".Length, "System.IO.File.Copy");
						}
					}
				}

				CallConverter.RenameCall(ref line, "Microsoft.VisualBasic.FileSystem.FileDateTime", "System.IO.File.GetLastWriteTime", 1);

				if (hasParenthesis)
				{
					// Only the first FileLen call is rewritten, as a length read, for example
					// "(new System.IO.FileInfo(f)).Length".
					int lengthPosition = CodeText.IndexOfWord(line, "Microsoft.VisualBasic.FileSystem.FileLen(", 0);
					if (lengthPosition > -1)
					{
						int lengthOpen = StringSearch.IndexOfChar(line, '(', lengthPosition);
						int lengthClose = Brackets.FindClosing(line, lengthOpen, BracketKind.Round);
						if (lengthClose > -1)
						{
							string fileName = Brackets.GetContents(line, lengthOpen, lengthClose).Trim();
							CodeText.ReplaceAt(ref line, lengthPosition, 1 + lengthClose - lengthPosition, "(new System.IO.FileInfo(" + fileName + ")).Length");
						}
					}
				}

				// Kill can take wildcard patterns, so a line containing '*' or '?' keeps its Kill
				// call.
				if (StringSearch.IndexOfChar(line, '*') == -1 && StringSearch.IndexOfChar(line, '?') == -1)
				{
					CallConverter.RenameCall(ref line, "Microsoft.VisualBasic.FileSystem.Kill", "System.IO.File.Delete", 1);
				}

				CallConverter.RenameCall(ref line, "Microsoft.VisualBasic.FileSystem.MkDir", "System.IO.Directory.CreateDirectory", 1);
				CallConverter.RenameCall(ref line, "Microsoft.VisualBasic.FileSystem.RmDir", "System.IO.Directory.Delete", 1);
			}
		}

		// True only when the line has a dot and TypeInference reports FileSystem as an alias of
		// the FileIO module.
		bool fileSystemAlias = hasDot && TypeInference.IsAliasOf("FileSystem", "Microsoft.VisualBasic.FileIO.FileSystem");

		if (hasParenthesis)
		{
			if (hasDot)
			{
				if (hasVisualBasic)
				{
					CallConverter.RenameCall(ref line, "Microsoft.VisualBasic.FileIO.FileSystem.CombinePath", "System.IO.Path.Combine", 2);
				}

				if (fileSystemAlias)
				{
					CallConverter.RenameCall(ref line, "FileSystem.CombinePath", "System.IO.Path.Combine", 2);
				}
			}

			// Unqualified names are renamed only after NoteImport has seen the FileIO.FileSystem
			// import.
			if (fileSystemImported)
			{
				CallConverter.RenameCall(ref line, "CombinePath", "System.IO.Path.Combine", 2);
			}
		}

		if (hasParenthesis)
		{
			if (hasDot)
			{
				if (hasVisualBasic)
				{
					// CopyFile is renamed twice, once with 2 and once with 3 as the numeric
					// argument to RenameCall.
					CallConverter.RenameCall(ref line, "Microsoft.VisualBasic.FileIO.FileSystem.CopyFile", "System.IO.File.Copy", 2);
					CallConverter.RenameCall(ref line, "Microsoft.VisualBasic.FileIO.FileSystem.CopyFile", "System.IO.File.Copy", 3);
				}

				if (fileSystemAlias)
				{
					CallConverter.RenameCall(ref line, "FileSystem.CopyFile", "System.IO.File.Copy", 2);
					CallConverter.RenameCall(ref line, "FileSystem.CopyFile", "System.IO.File.Copy", 3);
				}
			}

			if (fileSystemImported)
			{
				CallConverter.RenameCall(ref line, "CopyFile", "System.IO.File.Copy", 2);
				CallConverter.RenameCall(ref line, "CopyFile", "System.IO.File.Copy", 3);
			}
		}

		if (hasParenthesis)
		{
			if (hasDot)
			{
				if (hasVisualBasic)
				{
					CallConverter.RenameCall(ref line, "Microsoft.VisualBasic.FileIO.FileSystem.CreateDirectory", "System.IO.Directory.CreateDirectory", 1);
				}

				if (fileSystemAlias)
				{
					CallConverter.RenameCall(ref line, "FileSystem.CreateDirectory", "System.IO.Directory.CreateDirectory", 1);
				}
			}

			if (fileSystemImported)
			{
				CallConverter.RenameCall(ref line, "CreateDirectory", "System.IO.Directory.CreateDirectory", 1);
			}
		}

		if (hasDot)
		{
			if (hasVisualBasic)
			{
				// CurrentDirectory is converted by CallConverter.ConvertProperty, which receives
				// the setter and getter calls to use.
				CallConverter.ConvertProperty(ref line, "", "Microsoft.VisualBasic.FileIO.FileSystem.CurrentDirectory", "System.IO.Directory.SetCurrentDirectory", "System.IO.Directory.GetCurrentDirectory", true);
			}

			if (fileSystemAlias)
			{
				CallConverter.ConvertProperty(ref line, "", "FileSystem.CurrentDirectory", "System.IO.Directory.SetCurrentDirectory", "System.IO.Directory.GetCurrentDirectory", true);
			}
		}

		if (fileSystemImported)
		{
			CallConverter.ConvertProperty(ref line, "", "CurrentDirectory", "System.IO.Directory.SetCurrentDirectory", "System.IO.Directory.GetCurrentDirectory", true);
		}

		if (hasDot)
		{
			if (hasVisualBasic)
			{
				if (hasParenthesis)
				{
					CallConverter.RenameCall(ref line, "Microsoft.VisualBasic.FileIO.FileSystem.DeleteDirectory", "System.IO.Directory.Delete", 2);
				}
			}

			// DeleteDirectoryOption values become the boolean that Directory.Delete takes for
			// recursion: ThrowIfDirectoryNonEmpty becomes false and DeleteAllContents becomes
			// true. The longest spelling is replaced first, so no prefix such as
			// "Microsoft.VisualBasic.FileIO." is left in front of a boolean. These replacements
			// need only a dot on the line.
			CodeText.ReplaceCodeIgnoreCase(ref line, "Microsoft.VisualBasic.FileIO.DeleteDirectoryOption.ThrowIfDirectoryNonEmpty", "false", true, false, true);
			CodeText.ReplaceCodeIgnoreCase(ref line, "Microsoft.VisualBasic.FileIO.DeleteDirectoryOption.DeleteAllContents", "true", true, false, true);
			CodeText.ReplaceCodeIgnoreCase(ref line, "FileIO.DeleteDirectoryOption.ThrowIfDirectoryNonEmpty", "false", true, false, true);
			CodeText.ReplaceCodeIgnoreCase(ref line, "DeleteDirectoryOption.ThrowIfDirectoryNonEmpty", "false", true, false, true);
			CodeText.ReplaceCodeIgnoreCase(ref line, "FileIO.DeleteDirectoryOption.DeleteAllContents", "true", true, false, true);
			CodeText.ReplaceCodeIgnoreCase(ref line, "DeleteDirectoryOption.DeleteAllContents", "true", true, false, true);

			if (fileSystemAlias)
			{
				if (hasParenthesis)
				{
					CallConverter.RenameCall(ref line, "FileSystem.DeleteDirectory", "System.IO.Directory.Delete", 2);
				}
			}
		}

		if (fileSystemImported)
		{
			if (hasParenthesis)
			{
				CallConverter.RenameCall(ref line, "DeleteDirectory", "System.IO.Directory.Delete", 2);
			}
		}

		if (hasParenthesis)
		{
			if (hasDot)
			{
				if (hasVisualBasic)
				{
					CallConverter.RenameCall(ref line, "Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile", "System.IO.File.Delete", 1);
				}

				if (fileSystemAlias)
				{
					CallConverter.RenameCall(ref line, "FileSystem.DeleteFile", "System.IO.File.Delete", 1);
				}
			}

			if (fileSystemImported)
			{
				CallConverter.RenameCall(ref line, "DeleteFile", "System.IO.File.Delete", 1);
			}
		}

		if (hasParenthesis)
		{
			if (hasDot)
			{
				if (hasVisualBasic)
				{
					CallConverter.RenameCall(ref line, "Microsoft.VisualBasic.FileIO.FileSystem.DirectoryExists", "System.IO.Directory.Exists", 1);
				}

				if (fileSystemAlias)
				{
					CallConverter.RenameCall(ref line, "FileSystem.DirectoryExists", "System.IO.Directory.Exists", 1);
				}
			}

			if (fileSystemImported)
			{
				CallConverter.RenameCall(ref line, "DirectoryExists", "System.IO.Directory.Exists", 1);
			}
		}

		if (hasParenthesis)
		{
			if (hasDot)
			{
				if (hasVisualBasic)
				{
					CallConverter.RenameCall(ref line, "Microsoft.VisualBasic.FileIO.FileSystem.FileExists", "System.IO.File.Exists", 1);
				}

				if (fileSystemAlias)
				{
					CallConverter.RenameCall(ref line, "FileSystem.FileExists", "System.IO.File.Exists", 1);
				}
			}

			if (fileSystemImported)
			{
				CallConverter.RenameCall(ref line, "FileExists", "System.IO.File.Exists", 1);
			}
		}

		if (hasParenthesis)
		{
			if (hasDot)
			{
				if (hasVisualBasic)
				{
					CallConverter.RenameCall(ref line, "Microsoft.VisualBasic.FileIO.FileSystem.GetDirectoryInfo", "new System.IO.DirectoryInfo", 1);
				}

				if (fileSystemAlias)
				{
					CallConverter.RenameCall(ref line, "FileSystem.GetDirectoryInfo", "new System.IO.DirectoryInfo", 1);
				}
			}

			if (fileSystemImported)
			{
				CallConverter.RenameCall(ref line, "GetDirectoryInfo", "new System.IO.DirectoryInfo", 1);
			}
		}

		if (hasParenthesis)
		{
			if (hasDot)
			{
				if (hasVisualBasic)
				{
					CallConverter.RenameCall(ref line, "Microsoft.VisualBasic.FileIO.FileSystem.GetDriveInfo", "new System.IO.DriveInfo", 1);
				}

				if (fileSystemAlias)
				{
					CallConverter.RenameCall(ref line, "FileSystem.GetDriveInfo", "new System.IO.DriveInfo", 1);
				}
			}

			if (fileSystemImported)
			{
				CallConverter.RenameCall(ref line, "GetDriveInfo", "new System.IO.DriveInfo", 1);
			}
		}

		if (hasParenthesis)
		{
			if (hasDot)
			{
				if (hasVisualBasic)
				{
					CallConverter.RenameCall(ref line, "Microsoft.VisualBasic.FileIO.FileSystem.GetFileInfo", "new System.IO.FileInfo", 1);
				}

				if (fileSystemAlias)
				{
					CallConverter.RenameCall(ref line, "FileSystem.GetFileInfo", "new System.IO.FileInfo", 1);
				}
			}

			if (fileSystemImported)
			{
				CallConverter.RenameCall(ref line, "GetFileInfo", "new System.IO.FileInfo", 1);
			}
		}

		if (hasParenthesis)
		{
			if (hasDot)
			{
				if (hasVisualBasic)
				{
					CallConverter.RenameCall(ref line, "Microsoft.VisualBasic.FileIO.FileSystem.GetName", "System.IO.Path.GetFileName", 1);
				}

				if (fileSystemAlias)
				{
					CallConverter.RenameCall(ref line, "FileSystem.GetName", "System.IO.Path.GetFileName", 1);
				}
			}

			if (fileSystemImported)
			{
				CallConverter.RenameCall(ref line, "GetName", "System.IO.Path.GetFileName", 1);
			}
		}

		if (hasParenthesis)
		{
			if (hasDot)
			{
				if (hasVisualBasic)
				{
					CallConverter.RenameCall(ref line, "Microsoft.VisualBasic.FileIO.FileSystem.GetParentPath", "System.IO.Path.GetDirectoryName", 1);
				}

				if (fileSystemAlias)
				{
					CallConverter.RenameCall(ref line, "FileSystem.GetParentPath", "System.IO.Path.GetDirectoryName", 1);
				}
			}

			if (fileSystemImported)
			{
				CallConverter.RenameCall(ref line, "GetParentPath", "System.IO.Path.GetDirectoryName", 1);
			}
		}

		if (hasDot)
		{
			if (hasVisualBasic)
			{
				CallConverter.RenameCall(ref line, "Microsoft.VisualBasic.FileIO.FileSystem.GetTempFileName", "System.IO.Path.GetTempFileName", 0);
			}

			if (fileSystemAlias)
			{
				CallConverter.RenameCall(ref line, "FileSystem.GetTempFileName", "System.IO.Path.GetTempFileName", 0);
			}
		}

		if (fileSystemImported)
		{
			CallConverter.RenameCall(ref line, "GetTempFileName", "System.IO.Path.GetTempFileName", 0);
		}

		if (hasParenthesis)
		{
			if (hasDot)
			{
				if (hasVisualBasic)
				{
					CallConverter.RenameCall(ref line, "Microsoft.VisualBasic.FileIO.FileSystem.MoveDirectory", "System.IO.Directory.Move", 2);
				}

				if (fileSystemAlias)
				{
					CallConverter.RenameCall(ref line, "FileSystem.MoveDirectory", "System.IO.Directory.Move", 2);
				}
			}

			if (fileSystemImported)
			{
				CallConverter.RenameCall(ref line, "MoveDirectory", "System.IO.Directory.Move", 2);
			}
		}

		if (hasParenthesis)
		{
			if (hasDot)
			{
				if (hasVisualBasic)
				{
					CallConverter.RenameCall(ref line, "Microsoft.VisualBasic.FileIO.FileSystem.MoveFile", "System.IO.File.Move", 2);
				}

				if (fileSystemAlias)
				{
					CallConverter.RenameCall(ref line, "FileSystem.MoveFile", "System.IO.File.Move", 2);
				}
			}

			if (fileSystemImported)
			{
				CallConverter.RenameCall(ref line, "MoveFile", "System.IO.File.Move", 2);
			}
		}

		// Replaces OpenTextFileReader calls with a StreamReader constructor.
		// "OpenTextFileReader(p)" becomes "new System.IO.StreamReader(p,
		// System.Text.Encoding.UTF8, true)", and "(p, enc)" becomes "(p, enc, true)", where true
		// asks StreamReader to detect the encoding from a byte order mark.
		if (hasParenthesis)
		{
			int readerPosition = -1;

			while ((readerPosition = CodeText.IndexOfCode(line, "OpenTextFileReader(", readerPosition + 1, false, true)) > -1)
			{
				int readerStart;

				if (VBNames.IsQualified(line, readerPosition))
				{
					// An empty qualifier stops the reader scan entirely.
					string qualifier = Syntax.GetQualifier(line, readerPosition);

					if (qualifier.Length == 0)
					{
						break;
					}

					// Any qualifier other than the full module name, or "FileSystem" when it is an
					// alias, belongs to some other object, and the call is skipped.
					if (qualifier != "Microsoft.VisualBasic.FileIO.FileSystem" && (!fileSystemAlias || qualifier != "FileSystem"))
					{
						continue;
					}

					// The replacement starts at the qualifier, so the qualifier, the name and the
					// arguments are all replaced together.
					readerStart = StringSearch.LastIndexOfText(line, qualifier, readerPosition);
				}
				else
				{
					// An unqualified call is converted only when the module is imported.
					if (!fileSystemImported)
					{
						continue;
					}

					readerStart = readerPosition;
				}

				int readerOpen = StringSearch.IndexOfChar(line, '(', readerPosition);

				int readerClose = Brackets.FindClosing(line, readerOpen, BracketKind.Round);
				if (readerClose > -1)
				{
					string readerArguments = Brackets.GetContents(line, readerOpen, readerClose).Trim();
					if (readerArguments.Length > 0)
					{
						string[] readerParts = CodeText.SplitArguments(readerArguments, ',', false);

						// Calls with other argument counts keep their original form.
						if (readerParts.Length == 1)
						{
							CodeText.ReplaceAt(ref line, readerStart, 1 + readerClose - readerStart, "new System.IO.StreamReader(" + readerArguments + ", System.Text.Encoding.UTF8, true)");
						}
						else if (readerParts.Length == 2)
						{
							CodeText.ReplaceAt(ref line, readerStart, 1 + readerClose - readerStart, "new System.IO.StreamReader(" + readerArguments + ", true)");
						}
					}
				}
			}

			// Writers follow the same qualifier rules as readers. "OpenTextFileWriter(p, append)"
			// becomes "new System.IO.StreamWriter(p, append, System.Text.Encoding.UTF8)", and a
			// three-argument call keeps its own encoding.
			int writerPosition = -1;

			while ((writerPosition = CodeText.IndexOfCode(line, "OpenTextFileWriter(", writerPosition + 1, false, true)) > -1)
			{
				int writerStart;

				if (VBNames.IsQualified(line, writerPosition))
				{
					string qualifier = Syntax.GetQualifier(line, writerPosition);

					if (qualifier.Length == 0)
					{
						break;
					}

					if (qualifier != "Microsoft.VisualBasic.FileIO.FileSystem" && (!fileSystemAlias || qualifier != "FileSystem"))
					{
						continue;
					}

					writerStart = StringSearch.LastIndexOfText(line, qualifier, writerPosition);
				}
				else
				{
					if (!fileSystemImported)
					{
						continue;
					}

					writerStart = writerPosition;
				}

				int writerOpen = StringSearch.IndexOfChar(line, '(', writerPosition);

				int writerClose = Brackets.FindClosing(line, writerOpen, BracketKind.Round);
				if (writerClose > -1)
				{
					string writerArguments = Brackets.GetContents(line, writerOpen, writerClose).Trim();
					if (writerArguments.Length > 0)
					{
						string[] writerParts = CodeText.SplitArguments(writerArguments, ',', false);

						// Two arguments are the path and the append flag; UTF8 is added as the
						// encoding.
						if (writerParts.Length == 2)
						{
							CodeText.ReplaceAt(ref line, writerStart, 1 + writerClose - writerStart, "new System.IO.StreamWriter(" + writerArguments + ", System.Text.Encoding.UTF8)");
						}
						else if (writerParts.Length == 3)
						{
							CodeText.ReplaceAt(ref line, writerStart, 1 + writerClose - writerStart, "new System.IO.StreamWriter(" + writerArguments + ")");
						}
					}
				}
			}
		}

		if (hasParenthesis)
		{
			if (hasDot)
			{
				if (hasVisualBasic)
				{
					CallConverter.RenameCall(ref line, "Microsoft.VisualBasic.FileIO.FileSystem.ReadAllBytes", "System.IO.File.ReadAllBytes", 1);
				}

				if (fileSystemAlias)
				{
					CallConverter.RenameCall(ref line, "FileSystem.ReadAllBytes", "System.IO.File.ReadAllBytes", 1);
				}
			}

			if (fileSystemImported)
			{
				CallConverter.RenameCall(ref line, "ReadAllBytes", "System.IO.File.ReadAllBytes", 1);
			}
		}

		if (hasParenthesis)
		{
			if (hasDot)
			{
				if (hasVisualBasic)
				{
					CallConverter.RenameCall(ref line, "Microsoft.VisualBasic.FileIO.FileSystem.ReadAllText", "System.IO.File.ReadAllText", 1);
				}

				if (fileSystemAlias)
				{
					CallConverter.RenameCall(ref line, "FileSystem.ReadAllText", "System.IO.File.ReadAllText", 1);
				}
			}

			if (fileSystemImported)
			{
				CallConverter.RenameCall(ref line, "ReadAllText", "System.IO.File.ReadAllText", 1);
			}
		}
	}

	/// <summary>
	/// Rewrites each single-argument Environ call whose argument TypeInference reports as a string
	/// into System.Environment.GetEnvironmentVariable. A numeric Environ(index) call is left as it
	/// is.
	/// </summary>
	internal static void ConvertEnviron(ref string line)
	{
		if (StringSearch.IndexOfChar(line, '.') == -1)
		{
			return;
		}

		if (StringSearch.IndexOfChar(line, '(') == -1)
		{
			return;
		}

		if (line.Length < "Microsoft.VisualBasic.Interaction.Environ".Length)
		{
			return;
		}

		int position = -1;
		while (line.Length > position + 1 && (position = CodeText.IndexOfWord(line, "Microsoft.VisualBasic.Interaction.Environ(", position + 1)) > -1)
		{
			int argumentStart = position + "Microsoft.VisualBasic.Interaction.Environ".Length;

			string arguments = Brackets.GetContents(line, argumentStart, BracketKind.Round).Trim();

			if (arguments.Length == 0)
			{
				continue;
			}

			string[] parts = CodeText.SplitArguments(arguments, ',', false);

			// Only the name is replaced; the argument and parentheses stay as written.
			if (parts.Length == 1)
			{
				int closing = Brackets.FindClosing(line, argumentStart, BracketKind.Round);

				if (TypeInference.IsString(arguments))
				{
					CodeText.ReplaceAt(ref line, position, "Microsoft.VisualBasic.Interaction.Environ".Length, "System.Environment.GetEnvironmentVariable");
				}
			}
		}
	}

    /// <summary>
    /// Maps message box results and the matching constants onto DialogResult members, then rewrites
    /// the first qualified MsgBox call on the line as System.Windows.Forms.MessageBox.Show. Visual
    /// Basic's prompt, style, title order becomes Show's text, caption, buttons order.
    /// </summary>
    internal static void ConvertMsgBox(ref string line)
	{
		if (StringSearch.IndexOfChar(line, '.') == -1)
		{
			return;
		}

		// For example, "Microsoft.VisualBasic.MsgBoxResult.Yes" becomes "DialogResult.Yes".
		if (line.Length > "Microsoft.VisualBasic.MsgBoxResult.".Length && CodeText.IndexOfCode(line, "MsgBoxResult", 0) > -1)
		{
			CodeText.ReplaceCode(ref line, "Microsoft.VisualBasic.MsgBoxResult.OK", "DialogResult.OK", false);
			CodeText.ReplaceCode(ref line, "Microsoft.VisualBasic.MsgBoxResult.Cancel", "DialogResult.Cancel", false);
			CodeText.ReplaceCode(ref line, "Microsoft.VisualBasic.MsgBoxResult.Ignore", "DialogResult.Ignore", false);
			CodeText.ReplaceCode(ref line, "Microsoft.VisualBasic.MsgBoxResult.Yes", "DialogResult.Yes", false);
			CodeText.ReplaceCode(ref line, "Microsoft.VisualBasic.MsgBoxResult.No", "DialogResult.No", false);
			CodeText.ReplaceCode(ref line, "Microsoft.VisualBasic.MsgBoxResult.Retry", "DialogResult.Retry", false);
			CodeText.ReplaceCode(ref line, "Microsoft.VisualBasic.MsgBoxResult.Abort", "DialogResult.Abort", false);
		}

		// vbOK, vbCancel, vbIgnore, vbYes, vbNo, vbRetry and vbAbort in their full form also
		// become DialogResult members.
		if (line.Length > "Microsoft.VisualBasic.Constants.".Length && CodeText.IndexOfCode(line, "Constants", 0) > -1)
		{
			CodeText.ReplaceCode(ref line, "Microsoft.VisualBasic.Constants.vbOK", "DialogResult.OK", true);
			CodeText.ReplaceCode(ref line, "Microsoft.VisualBasic.Constants.vbCancel", "DialogResult.Cancel", true);
			CodeText.ReplaceCode(ref line, "Microsoft.VisualBasic.Constants.vbIgnore", "DialogResult.Ignore", true);
			CodeText.ReplaceCode(ref line, "Microsoft.VisualBasic.Constants.vbYes", "DialogResult.Yes", true);
			CodeText.ReplaceCode(ref line, "Microsoft.VisualBasic.Constants.vbNo", "DialogResult.No", true);
			CodeText.ReplaceCode(ref line, "Microsoft.VisualBasic.Constants.vbRetry", "DialogResult.Retry", true);
			CodeText.ReplaceCode(ref line, "Microsoft.VisualBasic.Constants.vbAbort", "DialogResult.Abort", true);
		}

		// Only the first MsgBox call is handled; any further calls on the line are not rewritten.
		int position = CodeText.IndexOfCode(line, "Microsoft.VisualBasic.Interaction.MsgBox(", 0);

		if (position > -1)
		{
			int open = StringSearch.IndexOfChar(line, '(', position);

			string arguments = Brackets.GetContents(line, open, BracketKind.Round).Trim();

			if (arguments.Length == 0)
			{
				return;
			}

			string[] parts = CodeText.SplitArguments(arguments, ',', false);

			string prompt = "";
			string title = "";
			string style = "";
			string buttons = "";
			string newArguments = "";

			switch (parts.Length)
			{
				// A single prompt is passed through untrimmed, giving "MessageBox.Show(prompt)".
				case 1 :
				{
					newArguments = parts[0];
					break;
				}

				// With a prompt and a style, the caption is an empty string written for the target
				// language: "String::Empty" for C++, "string.Empty" for C# and "\"\"" for Java.
				case 2 :
				{
					prompt = parts[0].Trim();
					style = parts[1].Trim();
					buttons = MessageBoxStyles.Convert(style);
					// If MessageBoxStyles.Convert cannot map the style, the MsgBox call is left
					// unconverted, though the constant replacements above have already been made.
					if (buttons.Length == 0)
					{
						return;
					}

					if (ConversionSettings.Target == TargetLanguage.CPlusCode)
					{
						newArguments = prompt + ", String::Empty, " + buttons;
					}
					else if (ConversionSettings.Target == TargetLanguage.CSharpCode)
					{
						newArguments = prompt + ", string.Empty, " + buttons;
					}
					else if (ConversionSettings.Target == TargetLanguage.JavaCode)
					{
						newArguments = prompt + ", \"\", " + buttons;
					}

					break;
				}

				// Three arguments are reordered. For example, MsgBox("Hi", vbYesNo, "T") becomes
				// MessageBox.Show("Hi", "T", <converted buttons>).
				case 3 :
				{
					prompt = parts[0].Trim();
					style = parts[1].Trim();
					title = parts[2].Trim();
					// A blank style slot, as in MsgBox(p, , t), gives just prompt and title.
					if (style.Length > 0)
					{
						buttons = MessageBoxStyles.Convert(style);
						if (buttons.Length == 0)
						{
							return;
						}

						newArguments = prompt + ", " + title + ", " + buttons;
					}
					else
					{
						newArguments = prompt + ", " + title;
					}

					break;
				}
			}

			int closing = Brackets.FindClosing(line, open, BracketKind.Round);

			// The replacement spans from the qualified name through the closing parenthesis.
			CodeText.ReplaceAt(ref line, position, 1 + closing - position, "System.Windows.Forms.MessageBox.Show(" + newArguments + ")");
		}
	}

	/// <summary>
	/// Replaces each "Microsoft.VisualBasic.&lt;module&gt;.&lt;method&gt;(args)" with "(args ==
	/// comparand)". For example, method "IsNothing", module "Information" and comparand "null" turn
	/// "IsNothing(x)" into "(x == null)". The arguments are copied as a single block, and empty
	/// calls are skipped.
	/// </summary>
	internal static void ConvertToComparison(ref string line, string methodName, string moduleName, string comparand)
	{
		if (StringSearch.IndexOfChar(line, '(') == -1)
		{
			return;
		}

		if (StringSearch.IndexOfChar(line, '.') == -1)
		{
			return;
		}

		if (CodeText.IndexOfCode(line, methodName, 0) == -1)
		{
			return;
		}

		methodName = "Microsoft.VisualBasic." + moduleName + "." + methodName;

		// Saves time when unnecessary:
		if (line.Length < methodName.Length)
		{
			return;
		}

		int position = -1;
		while (line.Length > position + 1 && (position = CodeText.IndexOfWord(line, methodName + "(", position + 1)) > -1)
		{
			int argumentStart = position + methodName.Length;

			string arguments = Brackets.GetContents(line, argumentStart, BracketKind.Round).Trim();

			if (arguments.Length == 0)
			{
				continue;
			}

			// The outer parentheses keep the comparison grouped wherever the call stood in a
			// larger expression.
			string comparison = "(" + arguments + " == " + comparand + ")";

			int closing = Brackets.FindClosing(line, argumentStart, BracketKind.Round);

			CodeText.ReplaceAt(ref line, position, 1 + closing - position, comparison);
		}
	}

    /// <summary>
    /// Rewrites DatePart calls as a property read on the date, for example DatePart("yyyy", d)
    /// becomes "d.Year". It runs right to left, so earlier matches stay at their indexes.
    /// </summary>
    private static void ConvertDatePart(ref string line)
	{
		if (StringSearch.IndexOfChar(line, '(') == -1)
		{
			return;
		}

		if (StringSearch.IndexOfChar(line, '.') == -1)
		{
			return;
		}

		if (line.Length < "Microsoft.VisualBasic.DateAndTime.DatePart".Length)
		{
			return;
		}

		int position = line.Length;
		while (position > 0 && (position = CodeText.LastIndexOfCode(line, "Microsoft.VisualBasic.DateAndTime.DatePart(", position - 1)) > -1)
		{
			int argumentStart = position + "Microsoft.VisualBasic.DateAndTime.DatePart".Length;

			string arguments = Brackets.GetContents(line, argumentStart, BracketKind.Round).Trim();

			if (arguments.Length == 0)
			{
				continue;
			}

			string[] parts = CodeText.SplitArguments(arguments, ',', false);

			// Two to four arguments are accepted, but a third or fourth argument must be the
			// Sunday and Jan1 defaults that AddOptionalArguments writes; any other week setting
			// leaves the call unchanged.
			if (parts.Length >= 2 && parts.Length <= 4)
			{
				// EndsWithIgnoreCase accepts these defaults in any qualified spelling.
				if (parts.Length >= 3 && !(CodeText.EndsWithIgnoreCase(parts[2], "FirstDayOfWeek.Sunday", true, false)))
				{
					continue;
				}

				if (parts.Length >= 4 && !(CodeText.EndsWithIgnoreCase(parts[3], "FirstWeekOfYear.Jan1", true, false)))
				{
					continue;
				}

				string interval = parts[0];

				string property = "";

				bool isStringInterval;

				// String codes are compared ignoring case: "d" is day, "h" hour, "n" minute, "m"
				// month, "s" second and "yyyy" year. Any other code, such as "q" or "ww", leaves
				// the call unchanged.
				if (CodeText.IsStringLiteral(interval))
				{
					isStringInterval = true;
					if (CodeText.EqualsIgnoreCase(interval, "\"D\""))
					{
						property = "Day";
					}
					else if (CodeText.EqualsIgnoreCase(interval, "\"H\""))
					{
						property = "Hour";
					}
					else if (CodeText.EqualsIgnoreCase(interval, "\"N\""))
					{
						property = "Minute";
					}
					else if (CodeText.EqualsIgnoreCase(interval, "\"M\""))
					{
						property = "Month";
					}
					else if (CodeText.EqualsIgnoreCase(interval, "\"S\""))
					{
						property = "Second";
					}
					else if (CodeText.EqualsIgnoreCase(interval, "\"YYYY\""))
					{
						property = "Year";
					}
					else
					{
						continue;
					}
				}
				else
				{
					// An enum interval is recognised by its trailing "DateInterval.<Member>" text,
					// so any qualifier in front of it is accepted.
					isStringInterval = false;

					if (CodeText.EndsWithIgnoreCase(interval, "DateInterval.Day", true, false))
					{
						property = "Day";
					}
					else if (CodeText.EndsWithIgnoreCase(interval, "DateInterval.Hour", true, false))
					{
						property = "Hour";
					}
					else if (CodeText.EndsWithIgnoreCase(interval, "DateInterval.Minute", true, false))
					{
						property = "Minute";
					}
					else if (CodeText.EndsWithIgnoreCase(interval, "DateInterval.Month", true, false))
					{
						property = "Month";
					}
					else if (CodeText.EndsWithIgnoreCase(interval, "DateInterval.Second", true, false))
					{
						property = "Second";
					}
					else if (CodeText.EndsWithIgnoreCase(interval, "DateInterval.Year", true, false))
					{
						property = "Year";
					}
					else
					{
						continue;
					}
				}

				string date = parts[1].Trim();

				int closing = Brackets.FindClosing(line, argumentStart, BracketKind.Round);

				// With a string interval, a date not inferred as Date is converted first, for
				// example "Convert.ToDateTime(s).Month". Enum intervals always use the date
				// expression as written.
				if (isStringInterval && TypeInference.InferType(date) != TypeKind.Date)
				{
					CodeText.ReplaceAt(ref line, position, 1 + closing - position, FrameworkNames.Get(FrameworkType.Convert) + ".ToDateTime(" + date + ")." + property);
				}
				else
				{
					CodeText.ReplaceAt(ref line, position, 1 + closing - position, date + "." + property);
				}
			}
		}
	}

    /// <summary>
    /// Rewrites three-argument DateAdd calls as a DateTime Add method on the date. For example,
    /// DateAdd("d", 1, d) becomes "d.AddDays(1)". Calls with other argument counts, or intervals
    /// outside day, hour, minute, month, second and year, are left unchanged.
    /// </summary>
    private static void ConvertDateAdd(ref string line)
	{
		if (StringSearch.IndexOfChar(line, '(') == -1)
		{
			return;
		}

		if (StringSearch.IndexOfChar(line, '.') == -1)
		{
			return;
		}

		if (line.Length < "Microsoft.VisualBasic.DateAndTime.DateAdd".Length)
		{
			return;
		}

		int position = line.Length;
		while (position > 0 && (position = CodeText.LastIndexOfCode(line, "Microsoft.VisualBasic.DateAndTime.DateAdd(", position - 1)) > -1)
		{
			int argumentStart = position + "Microsoft.VisualBasic.DateAndTime.DateAdd".Length;

			string arguments = Brackets.GetContents(line, argumentStart, BracketKind.Round).Trim();

			if (arguments.Length == 0)
			{
				continue;
			}

			string[] parts = CodeText.SplitArguments(arguments, ',', false);

			// Only the interval, amount and date form is handled.
			if (parts.Length != 3)
			{
				continue;
			}

			string interval = parts[0];

			string method = "";

			bool isStringInterval;

			// The interval codes and enum names map exactly as in ConvertDatePart, but to AddDays,
			// AddHours, AddMinutes, AddMonths, AddSeconds and AddYears.
			if (CodeText.IsStringLiteral(interval))
			{
				isStringInterval = true;
				if (CodeText.EqualsIgnoreCase(interval, "\"D\""))
				{
					method = "AddDays";
				}
				else if (CodeText.EqualsIgnoreCase(interval, "\"H\""))
				{
					method = "AddHours";
				}
				else if (CodeText.EqualsIgnoreCase(interval, "\"N\""))
				{
					method = "AddMinutes";
				}
				else if (CodeText.EqualsIgnoreCase(interval, "\"M\""))
				{
					method = "AddMonths";
				}
				else if (CodeText.EqualsIgnoreCase(interval, "\"S\""))
				{
					method = "AddSeconds";
				}
				else if (CodeText.EqualsIgnoreCase(interval, "\"YYYY\""))
				{
					method = "AddYears";
				}
				else
				{
					continue;
				}
			}
			else
			{
				isStringInterval = false;

				if (CodeText.EndsWithIgnoreCase(interval, "DateInterval.Day", true, false))
				{
					method = "AddDays";
				}
				else if (CodeText.EndsWithIgnoreCase(interval, "DateInterval.Hour", true, false))
				{
					method = "AddHours";
				}
				else if (CodeText.EndsWithIgnoreCase(interval, "DateInterval.Minute", true, false))
				{
					method = "AddMinutes";
				}
				else if (CodeText.EndsWithIgnoreCase(interval, "DateInterval.Month", true, false))
				{
					method = "AddMonths";
				}
				else if (CodeText.EndsWithIgnoreCase(interval, "DateInterval.Second", true, false))
				{
					method = "AddSeconds";
				}
				else if (CodeText.EndsWithIgnoreCase(interval, "DateInterval.Year", true, false))
				{
					method = "AddYears";
				}
				else
				{
					continue;
				}
			}

			string amount = parts[1].Trim();

			// DateTime.AddMonths and AddYears take an int, unlike the other Add methods, which
			// take a double. So "DateAdd(\"m\", n, d)" becomes "d.AddMonths((int)(n))", while an
			// integer literal amount is kept as written.
			if (method == "AddMonths" || method == "AddYears")
			{
				// Convert to int, but avoid unnecessary casts:
				if (!Literals.IsIntegerLiteral(amount))
				{
					amount = "(int)(" + amount + ")";
				}
			}

			string date = parts[2].Trim();

			int closing = Brackets.FindClosing(line, argumentStart, BracketKind.Round);

			// A string interval with a date not inferred as Date goes through the ToDateTime
			// conversion, as in ConvertDatePart.
			if (isStringInterval && TypeInference.InferType(date) != TypeKind.Date)
			{
				CodeText.ReplaceAt(ref line, position, 1 + closing - position, FrameworkNames.Get(FrameworkType.Convert) + ".ToDateTime(" + date + ")." + method + "(" + amount + ")");
			}
			else
			{
				CodeText.ReplaceAt(ref line, position, 1 + closing - position, date + "." + method + "(" + amount + ")");
			}
		}
	}

    /// <summary>
    /// Runs the Hex, Oct, Fix and Int rewrites on the line, then turns Str calls into a ToString
    /// member access, for example "Str(n)" becomes "(n).ToString()".
    /// </summary>
    internal static void ConvertConversionFunctions(ref string line)
	{
		// Saves time when unnecessary:
		if (StringSearch.IndexOfChar(line, '(') == -1)
		{
			return;
		}

		// Each rewrite looks only for its own qualified name, so the order among these four calls
		// has no effect on one another's matches.
		ConvertHex(ref line);
		ConvertOct(ref line);
		ConvertFix(ref line);
		ConvertInt(ref line);

		// TypeKind.None with no conversion makes every argument fall to a parenthesised receiver,
		// "(arg).ToString()", whether it is a literal or not.
		ConvertToMemberAccess(ref line, "Str", "Conversion", "ToString()", TypeKind.None, "", false);
	}

	/// <summary>
	/// Converts the qualified DateAndTime members to DateTime members and methods. The DateTime and
	/// Convert names come from FrameworkNames, except for DateSerial, which is written as "new
	/// DateTime".
	/// </summary>
	internal static void ConvertDateFunctions(ref string line)
	{
		// Saves time when unnecessary:
		if (StringSearch.IndexOfChar(line, '.') == -1)
		{
			return;
		}

		string dateTimeName = FrameworkNames.Get(FrameworkType.DateTime);
		string convertName = FrameworkNames.Get(FrameworkType.Convert);

		// DateSerial(y, m, d) keeps its arguments, which then feed the DateTime constructor's
		// year, month and day parameters.
		CodeText.ReplaceCodeIgnoreCase(ref line, "Microsoft.VisualBasic.DateAndTime.DateSerial", "new DateTime", true, false, true);
		ReplaceQualifiedMember(ref line, "Now", "DateAndTime", dateTimeName + ".Now");
		ReplaceQualifiedMember(ref line, "Today", "DateAndTime", dateTimeName + ".Today");

		// "DateValue(s)" becomes "DateTime.Parse(s).Date", keeping only the date part just as
		// DateValue returns only a date.
		if (StringSearch.IndexOfChar(line, '(') > -1)
		{
			int position = -1;
			while ((position = CodeText.IndexOfWord(line, "Microsoft.VisualBasic.DateAndTime.DateValue(", position + 1, false, true)) > -1)
			{
				int open = StringSearch.IndexOfChar(line, '(', position);

				int closing = Brackets.FindClosing(line, open, BracketKind.Round);
				if (closing > -1)
				{
					// ".Date" is appended before the name is replaced, so closing still points at
					// the right character.
					line = line.Insert(closing + 1, ".Date");

					CodeText.ReplaceAt(ref line, position, "Microsoft.VisualBasic.DateAndTime.DateValue".Length, dateTimeName + ".Parse");
				}
			}
		}

		// DateAdd and DatePart are rewritten before the Year-to-Second member accesses below.
		ConvertDateAdd(ref line);

		ConvertDatePart(ref line);

		// For example, "Year(d)" with d inferred as Date becomes "d.Year", while a string argument
		// s becomes "Convert.ToDateTime(s).Year".
		ConvertToMemberAccess(ref line, "Year", "DateAndTime", "Year", TypeKind.Date, convertName + ".ToDateTime", false);
		ConvertToMemberAccess(ref line, "Month", "DateAndTime", "Month", TypeKind.Date, convertName + ".ToDateTime", false);
		ConvertToMemberAccess(ref line, "Day", "DateAndTime", "Day", TypeKind.Date, convertName + ".ToDateTime", false);
		ConvertToMemberAccess(ref line, "Hour", "DateAndTime", "Hour", TypeKind.Date, convertName + ".ToDateTime", false);
		ConvertToMemberAccess(ref line, "Minute", "DateAndTime", "Minute", TypeKind.Date, convertName + ".ToDateTime", false);
		ConvertToMemberAccess(ref line, "Second", "DateAndTime", "Second", TypeKind.Date, convertName + ".ToDateTime", false);
	}

	/// <summary>
	/// Replaces control-character constants, ControlChars members and Chr or char-cast forms of the
	/// same codes with escape literals. ControlChars members and the Chr forms become char literals
	/// such as '\t'; vb constants become string literals such as "\t". Newline constants depend on
	/// the target language and useEnvironmentNewLine.
	/// </summary>
	internal static void ConvertControlChars(ref string line, bool useEnvironmentNewLine)
	{
		// Bare constants and properties are qualified first, with declarations not checked, so
		// that ReplaceQualifiedMember finds the full forms below.
		QualifyConstants(ref line, false);
		QualifyProperties(ref line, false);

		// For example, "Microsoft.VisualBasic.ControlChars.Tab" becomes the C char literal '\t'.
		ReplaceQualifiedMember(ref line, "Tab", "ControlChars", "'\\t'");
		ReplaceQualifiedMember(ref line, "VerticalTab", "ControlChars", "'\\v'");
		ReplaceQualifiedMember(ref line, "FormFeed", "ControlChars", "'\\f'");
		ReplaceQualifiedMember(ref line, "Back", "ControlChars", "'\\b'");
		ReplaceQualifiedMember(ref line, "NullChar", "ControlChars", "'\\0'");
		ReplaceQualifiedMember(ref line, "Cr", "ControlChars", "'\\r'");
		ReplaceQualifiedMember(ref line, "Lf", "ControlChars", "'\\n'");
		ReplaceQualifiedMember(ref line, "Quote", "ControlChars", "\"\"\"\"c");

		if (StringSearch.IndexOfChar(line, '(') > -1)
		{
			// Casts of the codes 9, 11, 12, 8, 0, 13 and 10 to char become the matching escape,
			// both with and without parentheses around the number.
			if (CodeText.IndexOfWord(line, "(char)", 0) > -1)
			{
				CodeText.ReplaceCode(ref line, "(char)(9)", "'\\t'", true);
				CodeText.ReplaceCode(ref line, "(char)(11)", "'\\v'", true);
				CodeText.ReplaceCode(ref line, "(char)(12)", "'\\f'", true);
				CodeText.ReplaceCode(ref line, "(char)(8)", "'\\b'", true);
				CodeText.ReplaceCode(ref line, "(char)(0)", "'\\0'", true);
				CodeText.ReplaceCode(ref line, "(char)(13)", "'\\r'", true);
				CodeText.ReplaceCode(ref line, "(char)(10)", "'\\n'", true);

				CodeText.ReplaceCode(ref line, "(char)9", "'\\t'", true);
				CodeText.ReplaceCode(ref line, "(char)11", "'\\v'", true);
				CodeText.ReplaceCode(ref line, "(char)12", "'\\f'", true);
				CodeText.ReplaceCode(ref line, "(char)8", "'\\b'", true);
				CodeText.ReplaceCode(ref line, "(char)0", "'\\0'", true);
				CodeText.ReplaceCode(ref line, "(char)13", "'\\r'", true);
				CodeText.ReplaceCode(ref line, "(char)10", "'\\n'", true);
			}

			// Chr calls with the same codes become the same char escapes, both bare and qualified
			// with Microsoft.VisualBasic.Strings.
			if (CodeText.IndexOfWord(line, "Chr(", 0) > -1)
			{
				CodeText.ReplaceCodeIgnoreCase(ref line, "Chr(9)", "'\\t'", true);
				CodeText.ReplaceCodeIgnoreCase(ref line, "Chr(11)", "'\\v'", true);
				CodeText.ReplaceCodeIgnoreCase(ref line, "Chr(12)", "'\\f'", true);
				CodeText.ReplaceCodeIgnoreCase(ref line, "Chr(8)", "'\\b'", true);
				CodeText.ReplaceCodeIgnoreCase(ref line, "Chr(0)", "'\\0'", true);
				CodeText.ReplaceCodeIgnoreCase(ref line, "Chr(13)", "'\\r'", true);
				CodeText.ReplaceCodeIgnoreCase(ref line, "Chr(10)", "'\\n'", true);
			}

			if (StringSearch.IndexOfChar(line, '.') > -1 && CodeText.IndexOfWord(line, "Microsoft.VisualBasic.Strings", 0) > -1)
			{
				CodeText.ReplaceCodeIgnoreCase(ref line, "Microsoft.VisualBasic.Strings.Chr(9)", "'\\t'", true);
				CodeText.ReplaceCodeIgnoreCase(ref line, "Microsoft.VisualBasic.Strings.Chr(11)", "'\\v'", true);
				CodeText.ReplaceCodeIgnoreCase(ref line, "Microsoft.VisualBasic.Strings.Chr(12)", "'\\f'", true);
				CodeText.ReplaceCodeIgnoreCase(ref line, "Microsoft.VisualBasic.Strings.Chr(8)", "'\\b'", true);
				CodeText.ReplaceCodeIgnoreCase(ref line, "Microsoft.VisualBasic.Strings.Chr(0)", "'\\0'", true);
				CodeText.ReplaceCodeIgnoreCase(ref line, "Microsoft.VisualBasic.Strings.Chr(13)", "'\\r'", true);
				CodeText.ReplaceCodeIgnoreCase(ref line, "Microsoft.VisualBasic.Strings.Chr(10)", "'\\n'", true);
			}
		}

		// vbNullString becomes the target's empty-string keyword from TargetKeywords rather than
		// an escape.
		ReplaceQualifiedMember(ref line, "vbTab", "Constants", "\"\\t\"");
		ReplaceQualifiedMember(ref line, "vbVerticalTab", "Constants", "\"\\v\"");
		ReplaceQualifiedMember(ref line, "vbFormFeed", "Constants", "\"\\f\"");
		ReplaceQualifiedMember(ref line, "vbBack", "Constants", "\"\\b\"");
		ReplaceQualifiedMember(ref line, "vbNullChar", "Constants", "\"\\0\"");
		ReplaceQualifiedMember(ref line, "vbNullString", "Constants", TargetKeywords.StringEmpty);
		ReplaceQualifiedMember(ref line, "vbCr", "Constants", "\"\\r\"");
		ReplaceQualifiedMember(ref line, "vbLf", "Constants", "\"\\n\"");

		// Java gets a literal "\r\n" for every newline form; other targets use Environment.NewLine
		// for vbNewLine and ControlChars.NewLine.
		if (ConversionSettings.Target == TargetLanguage.JavaCode)
		{
			ReplaceQualifiedMember(ref line, "vbNewLine", "Constants", "\"\\r\\n\"");
			ReplaceQualifiedMember(ref line, "NewLine", "ControlChars", "\"\\r\\n\"");

			ReplaceQualifiedMember(ref line, "vbCrLf", "Constants", "\"\\r\\n\"");
			ReplaceQualifiedMember(ref line, "CrLf", "ControlChars", "\"\\r\\n\"");
		}
		else
		{
			ReplaceQualifiedMember(ref line, "vbNewLine", "Constants", "Environment.NewLine");
			ReplaceQualifiedMember(ref line, "NewLine", "ControlChars", "Environment.NewLine");

			// vbCrLf and CrLf become Environment.NewLine only when the caller asks for it;
			// otherwise they become the literal "\r\n".
			if (useEnvironmentNewLine)
			{
				ReplaceQualifiedMember(ref line, "vbCrLf", "Constants", "Environment.NewLine");
				ReplaceQualifiedMember(ref line, "CrLf", "ControlChars", "Environment.NewLine");
			}
			else
			{
				ReplaceQualifiedMember(ref line, "vbCrLf", "Constants", "\"\\r\\n\"");
				ReplaceQualifiedMember(ref line, "CrLf", "ControlChars", "\"\\r\\n\"");
			}
		}
	}

    /// <summary>
    /// Replaces each "Microsoft.VisualBasic.&lt;module&gt;.&lt;member&gt;" occurrence with
    /// replacement, removing any surrounding call that Casts.RemoveCall finds first. For example,
    /// member "vbTab" in "Constants" with replacement "\"\\t\"" turns the qualified constant into
    /// the string literal "\t".
    /// </summary>
    private static void ReplaceQualifiedMember(ref string line, string memberName, string moduleName, string replacement)
	{
		// A cheap test on the bare member before the qualified name is built.
		if (CodeText.IndexOfCode(line, memberName, 0) == -1)
		{
			return;
		}

		memberName = "Microsoft.VisualBasic." + moduleName + "." + memberName;

		if (line.Length < memberName.Length)
		{
			return;
		}

		int position = -1;
		// The scan runs forward from one past each match; the replacement text does not contain
		// the qualified name, so it is not found again.
		while (line.Length > position + 1 && (position = CodeText.IndexOfWord(line, memberName, position + 1)) > -1)
		{
			// The call is removed before the name is replaced, at the same position, since both
			// edits use that index.
			Casts.RemoveCall(ref line, memberName, position);

			CodeText.ReplaceAt(ref line, position, memberName.Length, replacement);
		}
	}

	/// <summary>
	/// Redirects single-argument Val calls to the Val method of the helper class named by
	/// HelperClasses.SimulateClassName and records ValClass in HelperUsage. Calls with no arguments
	/// or several arguments are left unchanged.
	/// </summary>
	internal static void ConvertVal(ref string line)
	{
		// Saves time when unnecessary:
		if (StringSearch.IndexOfChar(line, '(') == -1)
		{
			return;
		}

		if (StringSearch.IndexOfChar(line, '.') == -1)
		{
			return;
		}

		// Saves time when unnecessary:
		if (line.Length < "Microsoft.VisualBasic.Conversion.Val".Length)
		{
			return;
		}

		int position = -1;
		while ((position = CodeText.IndexOfWord(line, "Microsoft.VisualBasic.Conversion.Val(", position + 1, false, false)) > -1)
		{
			int argumentStart = position + "Microsoft.VisualBasic.Conversion.Val".Length;

			string arguments = Brackets.GetContents(line, argumentStart, BracketKind.Round).Trim();

			if (arguments.Length == 0)
			{
				continue;
			}

			string[] parts = CodeText.SplitArguments(arguments, ',', false);

			// Only the name is replaced; the argument stays in its own parentheses.
			if (parts.Length == 1)
			{
				CodeText.ReplaceAt(ref line, position, "Microsoft.VisualBasic.Conversion.Val".Length, HelperClasses.SimulateClassName + ".Val");

				HelperUsage.Add(HelperClass.ValClass);
			}
		}
	}

	/// <summary>
	/// Same procedure as ConvertVal, redirecting single-argument IsNumeric calls to the helper's
	/// IsNumeric and recording IsNumericClass.
	/// </summary>
	internal static void ConvertIsNumeric(ref string line)
	{
		// Saves time when unnecessary:
		if (StringSearch.IndexOfChar(line, '(') == -1)
		{
			return;
		}

		if (StringSearch.IndexOfChar(line, '.') == -1)
		{
			return;
		}

		// Saves time when unnecessary:
		if (line.Length < "Microsoft.VisualBasic.Information.IsNumeric".Length)
		{
			return;
		}

		int position = -1;
		while ((position = CodeText.IndexOfWord(line, "Microsoft.VisualBasic.Information.IsNumeric(", position + 1, false, false)) > -1)
		{
			int argumentStart = position + "Microsoft.VisualBasic.Information.IsNumeric".Length;

			string arguments = Brackets.GetContents(line, argumentStart, BracketKind.Round).Trim();

			if (arguments.Length == 0)
			{
				continue;
			}

			string[] parts = CodeText.SplitArguments(arguments, ',', false);

			if (parts.Length == 1)
			{
				CodeText.ReplaceAt(ref line, position, "Microsoft.VisualBasic.Information.IsNumeric".Length, HelperClasses.SimulateClassName + ".IsNumeric");

				HelperUsage.Add(HelperClass.IsNumericClass);
			}
		}
	}

    /// <summary>
    /// Same procedure as ConvertVal, redirecting single-argument IsDate calls to the helper's
    /// IsDate and recording IsDateClass.
    /// </summary>
    internal static void ConvertIsDate(ref string line)
	{
		// Saves time when unnecessary:
		if (StringSearch.IndexOfChar(line, '(') == -1)
		{
			return;
		}

		if (StringSearch.IndexOfChar(line, '.') == -1)
		{
			return;
		}

		// Saves time when unnecessary:
		if (line.Length < "Microsoft.VisualBasic.Information.IsDate".Length)
		{
			return;
		}

		int position = -1;
		while ((position = CodeText.IndexOfWord(line, "Microsoft.VisualBasic.Information.IsDate(", position + 1, false, false)) > -1)
		{
			int argumentStart = position + "Microsoft.VisualBasic.Information.IsDate".Length;

			string arguments = Brackets.GetContents(line, argumentStart, BracketKind.Round).Trim();

			if (arguments.Length == 0)
			{
				continue;
			}

			string[] parts = CodeText.SplitArguments(arguments, ',', false);

			if (parts.Length == 1)
			{
				CodeText.ReplaceAt(ref line, position, "Microsoft.VisualBasic.Information.IsDate".Length, HelperClasses.SimulateClassName + ".IsDate");

				HelperUsage.Add(HelperClass.IsDateClass);
			}
		}
	}

    /// <summary>
    /// Redirects three-argument DateDiff calls to the helper's DateDiff, converting the interval to
    /// the helper's DateInterval member. For example, DateDiff("ww", a, b) becomes
    /// "&lt;helper&gt;.DateDiff(&lt;helper&gt;.DateInterval.WeekOfYear, a, b)", and DateDiffClass
    /// is recorded in HelperUsage.
    /// </summary>
    internal static void ConvertDateDiff(ref string line)
	{
		// Saves time when unnecessary:
		if (StringSearch.IndexOfChar(line, '(') == -1)
		{
			return;
		}

		if (StringSearch.IndexOfChar(line, '.') == -1)
		{
			return;
		}

		// Saves time when unnecessary:
		if (line.Length < "Microsoft.VisualBasic.DateAndTime.DateDiff".Length)
		{
			return;
		}

		int position = -1;
		while ((position = CodeText.IndexOfWord(line, "Microsoft.VisualBasic.DateAndTime.DateDiff(", position + 1, false, false)) > -1)
		{
			int argumentStart = position + "Microsoft.VisualBasic.DateAndTime.DateDiff".Length;

			string arguments = Brackets.GetContents(line, argumentStart, BracketKind.Round).Trim();

			if (arguments.Length == 0)
			{
				continue;
			}

			string[] parts = CodeText.SplitArguments(arguments, ',', false);

			// Calls that already carry the FirstDayOfWeek and FirstWeekOfYear arguments, as
			// AddOptionalArguments writes them, have five parts and are left unchanged.
			if (parts.Length != 3)
			{
				continue;
			}

			string interval;
			string intervalText = parts[0].Trim();

			// The full enum prefix is shortened so that a single case label covers both
			// "Microsoft.VisualBasic.DateInterval.Day" and "DateInterval.Day".
			intervalText = intervalText.Replace("Microsoft.VisualBasic.DateInterval.", "DateInterval.");

			// String codes match in all lower or all upper case only, so a mixed-case code such as
			// "Ww" is not recognised. Note that "y" maps to DayOfYear and "yyyy" to Year.
			switch (intervalText)
			{
				case "\"d\"" :
				case "\"D\"" :
				case "DateInterval.Day" :
				{
					interval = HelperClasses.SimulateClassName + ".DateInterval.Day";
					break;
				}

				case "\"y\"" :
				case "\"Y\"" :
				case "DateInterval.DayOfYear" :
				{
					interval = HelperClasses.SimulateClassName + ".DateInterval.DayOfYear";
					break;
				}

				case "\"h\"" :
				case "\"H\"" :
				case "DateInterval.Hour" :
				{
					interval = HelperClasses.SimulateClassName + ".DateInterval.Hour";
					break;
				}

				case "\"n\"" :
				case "\"N\"" :
				case "DateInterval.Minute" :
				{
					interval = HelperClasses.SimulateClassName + ".DateInterval.Minute";
					break;
				}

				case "\"m\"" :
				case "\"M\"" :
				case "DateInterval.Month" :
				{
					interval = HelperClasses.SimulateClassName + ".DateInterval.Month";
					break;
				}

				case "\"q\"" :
				case "\"Q\"" :
				case "DateInterval.Quarter" :
				{
					interval = HelperClasses.SimulateClassName + ".DateInterval.Quarter";
					break;
				}

				case "\"s\"" :
				case "\"S\"" :
				case "DateInterval.Second" :
				{
					interval = HelperClasses.SimulateClassName + ".DateInterval.Second";
					break;
				}

				case "\"w\"" :
				case "\"W\"" :
				case "DateInterval.Weekday" :
				{
					interval = HelperClasses.SimulateClassName + ".DateInterval.Weekday";
					break;
				}

				case "\"ww\"" :
				case "\"WW\"" :
				case "DateInterval.WeekOfYear" :
				{
					interval = HelperClasses.SimulateClassName + ".DateInterval.WeekOfYear";
					break;
				}

				case "\"yyyy\"" :
				case "\"YYYY\"" :
				case "DateInterval.Year" :
				{
					interval = HelperClasses.SimulateClassName + ".DateInterval.Year";
					break;
				}

				// An unrecognised interval, such as a variable, is passed through unchanged as the
				// first argument.
				default :
				{
					interval = intervalText;
					break;
				}
			}

			// The new argument list is the interval followed by the two trimmed dates.
			string newArguments = "(" + interval;

			for (int index = 1; index < 3; index++)
			{
				newArguments += ", ";
				newArguments += parts[index].Trim();
			}

			newArguments += ")";

			int closing = Brackets.FindClosing(line, argumentStart, BracketKind.Round);

			// The replacement spans from the qualified name through the closing parenthesis, so
			// the whole call is replaced in one edit.
			CodeText.ReplaceAt(ref line, position, 1 + closing - position, HelperClasses.SimulateClassName + ".DateDiff" + newArguments);

			HelperUsage.Add(HelperClass.DateDiffClass);
		}
	}
}
