/// <summary>
/// Sets up and tears down the shared registries, stores and timer around a conversion run, and
/// rewrites type keywords and attribute text into C# form. Initialize resets the registries, starts
/// the timer and loads the type mapper. Complete finishes the type and literal passes and stops the
/// timer. OpenStores and Close bracket use of the symbol stores. ConvertAttributes pulls attribute
/// text out of the code, filters and joins it, then runs it through the same operator, expression
/// and keyword passes used elsewhere, including ConvertTypeKeywords.
/// </summary>
internal static class ConversionSetup
{
	internal const string GlobalStartMarker = "DorbevoGlobalStart";
	internal const string GlobalEndMarker = "DorbevoGlobalEnd";

	internal static void Initialize()
	{
		SymbolTable.Reset();
		ProjectInfo.Initialize();
		ImportTable.Reset();
		ClassRegistry.Reset();
		EventRegistry.Reset();
		WithBlockTracker.Reset();
		EnumRegistry.Reset();
		MethodRegistry.Reset();
		TypeConverter.Reset();
		LineMap.ResetAll();
		// The timer starts after every reset, so reset work is not counted in the run time.
		ConversionTimer.Begin();
		TypeMapper.Load();
	}
	internal static void Complete()
	{
		TypeConverter.Complete();
		StringLiteralStore.Complete();
		ConversionTimer.End();
	}
	internal static void OpenStores()
	{
		SymbolStores.Primary.Open();
		SymbolStores.Secondary.Open();
		SymbolTable.OpenStores();
	}
	internal static void Close()
	{
		SymbolStores.Primary.Close();
		SymbolStores.Secondary.Close();
		SymbolTable.Close();
		LocalRegistry.Close();
		ModuleRegistry.Close();
	}
	internal static void Cleanup()
	{
		WithBlockTracker.Cleanup();
		LabelTracker.Cleanup();
	}
	internal static void ConvertTypeKeywords(ref string code)
	{
		// The type-name pass runs before the keyword swaps below.
		TypeConverter.ConvertTypeNames(ref code);
		TextReplacer.ReplaceWord(ref code, "Integer", "int", true, false, false);
		TextReplacer.ReplaceWord(ref code, "UInteger", "uint", true, false, false);
		TextReplacer.ReplaceWord(ref code, "Boolean", "bool", true, false, false);
		TextReplacer.ReplaceWord(ref code, "Single", "float", true, false, false);
		// The Date target name comes from TypeMapper, which Initialize loads.
		TextReplacer.ReplaceWord(ref code, "Date", TypeMapper.GetTypeName(KnownType.DateTime), true, false, false);
		TextReplacer.ReplaceWord(ref code, "Double", "double", true, false, true);
		TextReplacer.ReplaceWord(ref code, "String", "string", true, false, true);
		TextReplacer.ReplaceWord(ref code, "Object", "object", true, false, true);
		TextReplacer.ReplaceWord(ref code, "Short", "short", true, false, true);
		TextReplacer.ReplaceWord(ref code, "UShort", "ushort", true, false, true);
		TextReplacer.ReplaceWord(ref code, "Long", "long", true, false, true);
		TextReplacer.ReplaceWord(ref code, "ULong", "ulong", true, false, true);
		TextReplacer.ReplaceWord(ref code, "Decimal", "decimal", true, false, true);
		TextReplacer.ReplaceWord(ref code, "Char", "char", true, false, true);
		TextReplacer.ReplaceWord(ref code, "Byte", "byte", true, false, true);
		TextReplacer.ReplaceWord(ref code, "SByte", "sbyte", true, false, true);
	}
	internal static void ConvertAttributes(ref string code, out string attributes)
	{
		string attributeText;
		AttributeExtractor.Extract(ref code, out attributeText);
		TextReplacer.ReplaceWord(ref attributeText, "assembly: GUID", "assembly: Guid", false);
		TextReplacer.ReplaceWord(ref attributeText, "Assembly:", "assembly:", false);
		TextReplacer.ReplaceWord(ref attributeText, "Assembly:", "", true, false, true);
		TextReplacer.ReplaceWord(ref attributeText, "DebuggerHidden()", "System.Diagnostics.DebuggerHidden()", false);
		// Each comma-separated piece is treated as one attribute and is either kept or dropped.
		string[] parts = TextReplacer.Split(attributeText, ',', false);
		attributes = "[";
		// Counts kept pieces only, so a separator is added before every kept piece except the
		// first. For example, "A", "HideModuleName", "B" gives "[A, B]".
		int count = 0;
		for (int i = 0; i < parts.Length; i++)
		{
			bool skip = false;
			if (TextSearch.IndexOf(parts[i].ToUpper(), "HideModuleName".ToUpper()) > -1)
			{
				skip = true;
			}
			else
			{
				if (TextSearch.IndexOf(parts[i].ToUpper(), "My.MySettingsProperty.get_Settings".ToUpper()) > -1)
				{
					skip = true;
				}
				else
				{
					count++;
					// Whitespace is stripped first, so "Target := x" still matches.
					if (TextSearch.IndexOf(TextSearch.StripWhitespace(parts[i]).ToUpper(), "Target:=".ToUpper()) > -1)
					{
						parts[i] = parts[i].Replace(".Settings", ".Properties.Settings");
						parts[i] = parts[i].Replace(".MySettings", ".Properties.Settings");
						parts[i] = parts[i].Replace("My.Resources.Resources", "Properties.Resources");
					}
					TextReplacer.ReplaceText(ref parts[i], ":=", " dotequalstemp ", true);
				}
			}
			if (!skip)
			{
				if (count > 1)
				{
					attributes += ", ";
				}
				attributes += parts[i].Trim();
			}
		}
		// If every piece was dropped, the result is empty rather than "[]".
		if (count == 0)
		{
			attributes = "";
			return;
		}
		attributes += "]";
		// Literals are protected before the "&" and operator rewrites, so those passes leave text
		// inside quotes alone; restoring comes last.
		StringLiteralStore.ProtectStrings(ref attributes, false);
		// Hex prefixes must be rewritten before the next line turns every "&" into "+". Otherwise
		// "&H1F" would become "+H1F".
		TextReplacer.ReplaceText(ref attributes, "&H", "0X", true, true, false);
		TextReplacer.ReplaceText(ref attributes, "&", "+", true);
		OperatorConverter.ConvertOperators(ref attributes, false);
		if (ConversionOptions.ConvertMyNamespace)
		{
			MyNamespaceConverter.Convert(ref attributes, "");
		}
		ExpressionConverter.Convert(ref attributes);
		OperatorConverter.ConvertCasts(ref attributes);
		ConvertTypeKeywords(ref attributes);
		TextReplacer.ReplaceText(ref attributes, " dotequalstemp ", "=", true);
		StringLiteralStore.RestoreStrings(ref attributes, false);
	}
}
