/*
 * Holds the converter's user options as static properties, each tied to a string key. Getters pass
 * the key and a text default to TorbeLio.GetOptionValue and parse the text back into bool or int;
 * setters write text back with TorbeLio.SetOptionValue. Three message prefixes are also cached in
 * static fields, loaded once by the static constructor and refreshed only by their setters. The
 * tag and renaming setters normalise input before storing it, and the TabSize setter also rebuilds
 * SharedHelpers.Indent, which the line-breaking code uses for every indent. BreakLongLine reads
 * the break options on each call to split one line into several, and the two preview methods
 * render samples of the same layouts.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Options live in an external store read through TorbeLio; every getter reads it again on
/// each call, so a stored change shows up without a restart.
/// </summary>
internal static class ConverterSettings
{
     /// <summary>
     /// Cached prefix texts. Unlike the ...Option properties, these do not re-read the store, so
     /// they change only when the static constructor runs or when a ...Option setter is called.
     /// </summary>
     internal static string WarningMessage;
     internal static string NoteMessage;
     internal static string ToDoMessage;

     /// <summary>
     /// Static field initializers, including the Default...Message values, run before this body in
     /// the C# type initializer, so each getter already has its fallback text when it is read here.
     /// </summary>
     static ConverterSettings()
     {
          NoteMessage = NoteMessageOption;
          WarningMessage = WarningMessageOption;
          ToDoMessage = ToDoMessageOption;
     }

     #region Options - Slash n line endings

     private const string SlashNLineEndingsKey = "Slash n line endings";
     internal static bool UseSlashNLineEndings
     {
          // Booleans are stored as lower-case "true" or "false". Convert.ToBoolean parses these
          // case-insensitively, and stored text that is neither throws FormatException.
          get { return Convert.ToBoolean(TorbeLio.GetOptionValue(SlashNLineEndingsKey, "false")); }   
          set { TorbeLio.SetOptionValue(SlashNLineEndingsKey, value.ToString().ToLower()); }   
     }
     #endregion

     #region Additional Assemblies

     private const string AdditionalAssembliesKey = "Snippet additional assemblies";
     internal static string AdditionalAssemblies
     {
          // The default is the empty string, and the stored text is returned without any parsing.
          get { return TorbeLio.GetOptionValue(AdditionalAssembliesKey, ""); }
          set { TorbeLio.SetOptionValue(AdditionalAssembliesKey, value); }
     }
     #endregion
     #region Global Usings (was Additional Namespaces)
     /// <summary>
     /// The fixed set of namespaces that can be toggled one by one; a name outside this list is
     /// never reported as selected.
     /// </summary>
     internal static readonly List<string> DefaultNamespaces = new List<string>() { "System", "System.Collections", "System.Collections.Generic", "System.ComponentModel", "System.Configuration", "System.Data", "System.Diagnostics", "System.Drawing", "System.IO", "System.Linq", "System.Text", "System.Threading", "System.Threading.Tasks", "System.Web", "System.Xml" };
     private const string DefaultNamespaceKeyPrefix = "Snippet default namespace:";

     /// <summary>
     /// Each listed namespace has its own key made of the prefix plus the name, e.g. "Snippet
     /// default namespace:System.Linq". With nothing stored it counts as selected, because the
     /// default text is true.ToString(), "True", which Convert.ToBoolean accepts.
     /// </summary>
     internal static bool IsDefaultNamespaceSelected(string namespaceName)
     {
          if (DefaultNamespaces.Contains(namespaceName))
               return Convert.ToBoolean(TorbeLio.GetOptionValue(DefaultNamespaceKeyPrefix + namespaceName, true.ToString()));
          else
               return false;
     }
     /// <summary>
     /// Writes under the same prefixed key without checking DefaultNamespaces, so a name outside
     /// the list can be stored, but IsDefaultNamespaceSelected still returns false for it.
     /// </summary>
     internal static void SetDefaultNamespaceSelected(string namespaceName, bool selected)
     {
          TorbeLio.SetOptionValue(DefaultNamespaceKeyPrefix + namespaceName, selected.ToString().ToLower());
     }

     private const string AdditionalNamespacesKey = "Snippet additional namespaces";
     /// <summary>
     /// Free text holding one namespace per line, in the form IsAdditionalNamespace reads.
     /// </summary>
     internal static string AdditionalNamespaces
     {
          get { return TorbeLio.GetOptionValue(AdditionalNamespacesKey, ""); }
          set { TorbeLio.SetOptionValue(AdditionalNamespacesKey, value); }
     }
     /// <summary>
     /// Matches whole lines only. Each line from StringFunctions.SplitLines is trimmed and compared
     /// by exact, case-sensitive equality, so a stored line "  MyLib " matches "MyLib" but not
     /// "mylib" or "MyLib.Sub". Blank lines and an empty store give false.
     /// </summary>
     internal static bool IsAdditionalNamespace(string namespaceName)
     {
          string additional = AdditionalNamespaces;
          if (additional.Length > 0)
          {
               var entries = StringFunctions.SplitLines(additional);
               foreach (var entry in entries)
               {
                    var trimmed = entry.Trim();
                    if (trimmed.Length > 0 && trimmed == namespaceName)
                         return true;
               }
          }
          return false;
     }
     #endregion

     #region Options - Previously Selected Tabs (Region - Integer)
     private const string LastMainTabKey = "Last main tab";
     internal static int LastMainTab
     {
          // A missing key yields tab 0; stored text that is not an integer makes int.Parse throw
          // FormatException.
          get { return int.Parse(TorbeLio.GetOptionValue(LastMainTabKey, "0")); }
          set { TorbeLio.SetOptionValue(LastMainTabKey, value.ToString()); }
     }
     private const string LastOptionTabKey = "Last option tab";
     internal static int LastOptionTab
     {
          get { return int.Parse(TorbeLio.GetOptionValue(LastOptionTabKey, "0")); }
          set { TorbeLio.SetOptionValue(LastOptionTabKey, value.ToString()); }
     }
     #endregion

     #region Messages - Notes (Region - String)
     /// <summary>
     /// Serves both as the getter's fallback and as the replacement for an empty value in the
     /// setter; it ends in a space so message text can follow directly.
     /// </summary>
     private static readonly string DefaultNoteMessage = App.ProductName.ToUpper() + " NOTE: ";
     private const string NoteMessageKey = "Note message";
     internal static string NoteMessageOption
     {
          // Reads the store only and leaves the cached NoteMessage field untouched.
          get { return TorbeLio.GetOptionValue(NoteMessageKey, DefaultNoteMessage); }
          set
          {
               // An empty value is replaced by the default before both caching and storing, so a
               // value set through this property never leaves an empty note prefix.
               if (value.Length > 0)
                    NoteMessage = value;
               else
                    NoteMessage = DefaultNoteMessage;

               TorbeLio.SetOptionValue(NoteMessageKey, NoteMessage);
          }
     }
     #endregion
     #region Messages - Warnings (Region - String)

     private static readonly string DefaultWarningMessage = App.ProductName.ToUpper() + " WARNING: ";
     private const string WarningMessageKey = "Warning message";
     internal static string WarningMessageOption
     {
          get { return TorbeLio.GetOptionValue(WarningMessageKey, DefaultWarningMessage); }
          set
          {
               // Same rule as the note setter: empty input falls back to the default, and the
               // cache and the store receive the same text.
               if (value.Length > 0)
                    WarningMessage = value;
               else
                    WarningMessage = DefaultWarningMessage;

               TorbeLio.SetOptionValue(WarningMessageKey, WarningMessage);
          }
     }
     #endregion
     #region Messages - ToDo (Task list tag ) (Region - String)

     private static readonly string DefaultToDoMessage = App.ProductName.ToUpper() + " TODO TASK: ";
     private const string ToDoMessageKey = "ToDo message";
     internal static string ToDoMessageOption
     {
          get { return TorbeLio.GetOptionValue(ToDoMessageKey, DefaultToDoMessage); }
          set
          {
               // Same rule as the note setter: empty input falls back to the default, and the
               // cache and the store receive the same text.
               if (value.Length > 0)
                    ToDoMessage = value;
               else
                    ToDoMessage = DefaultToDoMessage;

               TorbeLio.SetOptionValue(ToDoMessageKey, ToDoMessage);
          }
     }
     #endregion

     #region Omit From Convert Tag

     private const string OmitFromConversionTagKey = "Omit from conversion tag";
     internal static string OmitFromConversionTag
     {
          get { return TorbeLio.GetOptionValue(OmitFromConversionTagKey, ""); }
          set {
               var tags = value;
               tags = Extensions.RemoveWhiteSpace(tags);
               // An input that ends up empty skips the split and is stored as the empty string,
               // which is also the getter's default.
               if (tags.Length > 0)
               {
                    // Splits on ';', trims each part, and drops empty parts and a lone ".". A
                    // separator is added after every kept part except at the last index, so a
                    // dropped final part leaves a trailing ';' that TrimEnd removes. Example:
                    // "a;;.;b" keeps "a" and "b" and stores "a;b", while "a;." builds "a;" and
                    // stores "a".
                    var parts = tags.Split(';');
                    tags = "";
                    for (var i = 0; i < parts.Length; i++)
                    {
                         parts[i] = parts[i].Trim();
                         if (parts[i].Length == 0 || parts[i] == ".")
                              continue;

                         tags += parts[i];

                         if (i < parts.Length - 1)
                              tags += ";";
                    }

                    tags = tags.TrimEnd(';');
               }
               TorbeLio.SetOptionValue(OmitFromConversionTagKey, tags);
          }
     }

     #endregion

     #region Copy Without Convert Tag

     private const string CopyUnconvertedKey = "Copy unconverted";
     internal static string CopyUnconvertedTag
     {
          get { return TorbeLio.GetOptionValue(CopyUnconvertedKey, ""); }
          set {
               var tags = value;
               // Same normalisation as OmitFromConversionTag: "x;;." builds "x;" and is stored as
               // "x".
               tags = Extensions.RemoveWhiteSpace(tags);
               if (tags.Length > 0)
               {
                    var parts = tags.Split(';');
                    tags = "";
                    for (var i = 0; i < parts.Length; i++)
                    {
                         parts[i] = parts[i].Trim();
                         if (parts[i].Length == 0 || parts[i] == ".")
                              continue;

                         tags += parts[i];

                         if (i < parts.Length - 1)
                              tags += ";";
                    }

                    tags = tags.TrimEnd(';');
               }
               TorbeLio.SetOptionValue(CopyUnconvertedKey, tags);
          }
     }

     #endregion

     #region Code Formatting

     private const string TabSizeKey = "Tab Size";
     internal static int TabSize // Tab size or spaces to use for code formatting
     {
          // Defaults to 4. The getter only reads the store, so SharedHelpers.Indent changes only
          // through the setter.
          get { return int.Parse(TorbeLio.GetOptionValue(TabSizeKey, "4")); }
          set
          {
               TorbeLio.SetOptionValue(TabSizeKey, value.ToString());
               // Rebuilds the indent unit that BreakLongLine adds to each piece it inserts; e.g.
               // value 2 gives two spaces. PadLeft throws ArgumentOutOfRangeException for a
               // negative value.
               global::SharedHelpers.Indent = "".PadLeft(value, ' ');
          }
     }
     private const string LeadingWhiteSpaceTabsKey = "Leading White Space Tabs";
     internal static bool LeadingWhiteSpaceTabs // Keep the leading white space before each line tabbed.
     {
          get { return Convert.ToBoolean(TorbeLio.GetOptionValue(LeadingWhiteSpaceTabsKey, "true")); }
          set { TorbeLio.SetOptionValue(LeadingWhiteSpaceTabsKey, value.ToString().ToLower()); }
     }

     #endregion

     #region Snippet Processing

     #region Code in comments

     private const string CodeInCommentsTagKey = "Code in Comments Tag";
     internal static string CodeInCommentsTag // Convert code in comments
     {
          get { return TorbeLio.GetOptionValue(CodeInCommentsTagKey, ""); }
          set { TorbeLio.SetOptionValue(CodeInCommentsTagKey, value); }
     }
     #endregion
     #region Copied Back Tokens (Was Renaming Tokens)

     internal static string ApplyRenamingToken(string name)
     {
          if (RenamingTokenIsSuffix)
               return name + RenamingToken;
          else
          {
               if (Extensions.StartsWith(name, '@'))
                    return RenamingToken + name.Substring(1);
               else
                    return RenamingToken + name;
          }
     }
     private const string RenamingTokenKey = "Renaming Token";
     internal static string RenamingToken
     {
          get { return TorbeLio.GetOptionValue(RenamingTokenKey, DefaultRenamingToken); }
          set
          {
               var token = value;
               // An empty token is replaced by DefaultRenamingToken before storing, so a value set
               // here never makes ApplyRenamingToken add nothing.
               if (token.Length == 0)
                    token = DefaultRenamingToken;

               TorbeLio.SetOptionValue(RenamingTokenKey, token);
          }
     }
     private const string DefaultRenamingToken = "_Renamed";
     private const string RenamingSuffixKey = "Renaming Suffix";
     internal static bool RenamingTokenIsSuffix // Whether to put the renaming token on the front or end
     {
          get { return Convert.ToBoolean(TorbeLio.GetOptionValue(RenamingSuffixKey, "true")); }
          set { TorbeLio.SetOptionValue(RenamingSuffixKey, value.ToString().ToLower()); }
     }
     #endregion

     #region Bypass upgrade notification

     private const string BypassUpgradeNotificationKey = "Bypass upgrade notification";
     internal static bool BypassUpgradeNotification
     {
          get { return Convert.ToBoolean(TorbeLio.GetOptionValue(BypassUpgradeNotificationKey, "false")); }
          set { TorbeLio.SetOptionValue(BypassUpgradeNotificationKey, value.ToString().ToLower()); }
     }

     #endregion

     private const string DefaultFileEncodingInitializedKey = "Default File Encoding Initialized";
     internal static bool DefaultFileEncodingInitialized // Initial Configuration
     {
          // Reads false for as long as the key is absent from the store.
          get { return Convert.ToBoolean(TorbeLio.GetOptionValue(DefaultFileEncodingInitializedKey, "false")); }
          set { TorbeLio.SetOptionValue(DefaultFileEncodingInitializedKey, value.ToString().ToLower()); }
     }

     internal const int Utf8CodePage = 65001;
     internal const int AnsiCodePage = 1252;
     private const string InputFileEncodingDefaultKey = "Input File Encoding Default";
     internal static int InputFileEncodingDefault
     {
          get {
               // Stored as a code page number; when nothing is stored the default is Utf8CodePage.
               return int.Parse(TorbeLio.GetOptionValue(InputFileEncodingDefaultKey, Utf8CodePage.ToString())); }
          set { TorbeLio.SetOptionValue(InputFileEncodingDefaultKey, value.ToString()); }
     }
     private const string IncludeUtf8BomKey = "Include UTF8 BOM";
     internal static bool IncludeUtf8Bom
     {
          get { return Convert.ToBoolean(TorbeLio.GetOptionValue(IncludeUtf8BomKey, "true")); }
          set { TorbeLio.SetOptionValue(IncludeUtf8BomKey, value.ToString().ToLower()); }
     }

     #endregion

     #region Break Control Structures Formatting

     /// <summary>
     /// All the break options below are read by BreakLongLine on every call, so a stored change
     /// applies to the next line it processes.
     /// </summary>
     private const string BreakControlStructuresKey = "Break control structures";
     internal static bool BreakControlStructures
     {
          get { return Convert.ToBoolean(TorbeLio.GetOptionValue(BreakControlStructuresKey, "false")); }
          set { TorbeLio.SetOptionValue(BreakControlStructuresKey, value.ToString().ToLower()); }
     }
     private const string BreakControlStructuresOpsAtStartKey = "Break control structures logical ops at start";
     internal static bool BreakControlStructuresOpsAtStart
     {
          get { return Convert.ToBoolean(TorbeLio.GetOptionValue(BreakControlStructuresOpsAtStartKey, "true")); }
          set { TorbeLio.SetOptionValue(BreakControlStructuresOpsAtStartKey, value.ToString().ToLower()); }
     }
     private const string BreakControlStructuresFirstOnNewLineKey = "Break control structures first condition on new line";
     internal static bool BreakControlStructuresFirstOnNewLine
     {
          get { return Convert.ToBoolean(TorbeLio.GetOptionValue(BreakControlStructuresFirstOnNewLineKey, "false")); }
          set { TorbeLio.SetOptionValue(BreakControlStructuresFirstOnNewLineKey, value.ToString().ToLower()); }
     }
     private const string BreakControlStructuresCloseOnNewLineKey = "Break control structures closing parenthesis on new line";
     internal static bool BreakControlStructuresCloseOnNewLine
     {
          get { return Convert.ToBoolean(TorbeLio.GetOptionValue(BreakControlStructuresCloseOnNewLineKey, "false")); }
          set { TorbeLio.SetOptionValue(BreakControlStructuresCloseOnNewLineKey, value.ToString().ToLower()); }
     }
     private const string BreakControlStructuresIndentCloseKey = "Break control structures indent closing parenthesis";
     internal static bool BreakControlStructuresIndentClose
     {
          get { return Convert.ToBoolean(TorbeLio.GetOptionValue(BreakControlStructuresIndentCloseKey, "true")); }
          set { TorbeLio.SetOptionValue(BreakControlStructuresIndentCloseKey, value.ToString().ToLower()); }
     }
     private const string BreakControlStructuresMinConditionsKey = "Break control structures minimum conditions";
     internal static int BreakControlStructuresMinConditions
     {
          // Minimum count of top-level && and || conditions before a control structure is split;
          // defaults to 2.
          get { return int.Parse(TorbeLio.GetOptionValue(BreakControlStructuresMinConditionsKey, "2")); }
          set { TorbeLio.SetOptionValue(BreakControlStructuresMinConditionsKey, value.ToString()); }
     }
     private const string BreakControlStructuresMinLineLengthKey = "Break control structures minimum line length";
     internal static int BreakControlStructuresMinLineLength
     {
          // Line length in characters, counting leading whitespace, at which a control-structure
          // line counts as long; defaults to 10.
          get { return int.Parse(TorbeLio.GetOptionValue(BreakControlStructuresMinLineLengthKey, "10")); }
          set { TorbeLio.SetOptionValue(BreakControlStructuresMinLineLengthKey, value.ToString()); }
     }
     private const string BreakControlStructuresRequireBothKey = "Break control structures require both conditions";
     internal static bool BreakControlStructuresRequireBoth
     {
          // When true, a line is split only if it is both long and has enough conditions; when
          // false, either one is enough.
          get { return Convert.ToBoolean(TorbeLio.GetOptionValue(BreakControlStructuresRequireBothKey, "true")); }
          set { TorbeLio.SetOptionValue(BreakControlStructuresRequireBothKey, value.ToString().ToLower()); }
     }

     /// <summary>
     /// Builds a sample if statement from the passed settings, not the stored ones. The broken form
     /// appears only when breaking is on, minConditions is exactly 2 and minLineLength is below 30.
     /// Example: opsAtStart true, firstOnNewLine false, closeOnNewLine true, indentClose false
     /// gives "if (conditionOne", then "\t&amp;&amp; conditionTwo", then ")" on three lines.
     /// </summary>
     internal static string GetControlStructurePreview(bool breakEnabled, bool opsAtStart, bool firstOnNewLine, bool closeOnNewLine, bool indentClose, int minConditions, int minLineLength)
     {
          if (breakEnabled && minConditions == 2 && minLineLength < 30)
          {
               if (opsAtStart) // no space before operator
                    return "if (" + (firstOnNewLine ? StringFunctions.NewLine + "\tconditionOne" : "conditionOne") + StringFunctions.NewLine + "\t&& conditionTwo" + (closeOnNewLine ? StringFunctions.NewLine + (indentClose ? "\t" : "") : "") + ")";
               else
                    return "if (" + (firstOnNewLine ? StringFunctions.NewLine + "\tconditionOne" : "conditionOne") + " &&" + StringFunctions.NewLine + "\tconditionTwo" + (closeOnNewLine ? StringFunctions.NewLine + (indentClose ? "\t" : "") : "") + ")";
          }
          else
               return "if (conditionOne && conditionTwo)";
     }

     #endregion

     #region Break Method Arg Lines Formatting

     private const string BreakMethodsKey = "Break methods on parameters or arguments";
     internal static bool BreakMethods
     {
          get { return Convert.ToBoolean(TorbeLio.GetOptionValue(BreakMethodsKey, "false")); }
          set { TorbeLio.SetOptionValue(BreakMethodsKey, value.ToString().ToLower()); }
     }
     private const string BreakMethodsFirstOnNewLineKey = "Break methods first item on new line";
     internal static bool BreakMethodsFirstOnNewLine
     {
          get { return Convert.ToBoolean(TorbeLio.GetOptionValue(BreakMethodsFirstOnNewLineKey, "false")); }
          set { TorbeLio.SetOptionValue(BreakMethodsFirstOnNewLineKey, value.ToString().ToLower()); }
     }
     private const string BreakMethodsCloseOnNewLineKey = "Break methods closing parenthesis on new line";
     internal static bool BreakMethodsCloseOnNewLine
     {
          get { return Convert.ToBoolean(TorbeLio.GetOptionValue(BreakMethodsCloseOnNewLineKey, "false")); }
          set { TorbeLio.SetOptionValue(BreakMethodsCloseOnNewLineKey, value.ToString().ToLower()); }
     }
     private const string BreakMethodsIndentCloseKey = "Break method indent closing parenthesis";
     internal static bool BreakMethodsIndentClose
     {
          get { return Convert.ToBoolean(TorbeLio.GetOptionValue(BreakMethodsIndentCloseKey, "true")); }
          set { TorbeLio.SetOptionValue(BreakMethodsIndentCloseKey, value.ToString().ToLower()); }
     }
     private const string BreakMethodsMinItemsKey = "Break method minimum items";
     internal static int BreakMethodsMinItems
     {
          get { return int.Parse(TorbeLio.GetOptionValue(BreakMethodsMinItemsKey, "2")); }
          set { TorbeLio.SetOptionValue(BreakMethodsMinItemsKey, value.ToString()); }
     }
     private const string BreakMethodsMinLineLengthKey = "Break method minimum line length";
     internal static int BreakMethodsMinLineLength
     {
          get { return int.Parse(TorbeLio.GetOptionValue(BreakMethodsMinLineLengthKey, "10")); }
          set { TorbeLio.SetOptionValue(BreakMethodsMinLineLengthKey, value.ToString()); }
     }
     private const string BreakMethodsRequireBothKey = "Break methods require both conditions";
     internal static bool BreakMethodsRequireBoth
     {
          get { return Convert.ToBoolean(TorbeLio.GetOptionValue(BreakMethodsRequireBothKey, "true")); }
          set { TorbeLio.SetOptionValue(BreakMethodsRequireBothKey, value.ToString().ToLower()); }
     }

     /// <summary>
     /// Uses the same pattern as the control-structure preview, with minItems exactly 2 and
     /// minLineLength below 20 as the thresholds. A ';' is appended unless App.TargetLanguage is
     /// CodeLanguage.VBCode, so with breaking off the result is "method(argOne, argTwo);".
     /// </summary>
     internal static string GetMethodPreview(bool breakEnabled, bool firstOnNewLine, bool closeOnNewLine, bool indentClose, int minItems, int minLineLength)
     {
          if (breakEnabled && minItems == 2 && minLineLength < 20)
          {
               return "method(" + (firstOnNewLine ? StringFunctions.NewLine + "\targOne," : "argOne") + StringFunctions.NewLine + "\targTwo" + (closeOnNewLine ? StringFunctions.NewLine + (indentClose ? "\t" : "") : "") + ")" + (App.TargetLanguage == CodeLanguage.VBCode ? "" : ";");
          }
          else
               return "method(argOne, argTwo)" + (App.TargetLanguage == CodeLanguage.VBCode ? "" : ";");
     }

     #endregion

     /// <summary>
     /// Holds the first character of &amp;&amp; and ||; the scan in BreakLongLine checks that the
     /// following character matches it.
     /// </summary>
     private static readonly char[] LogicalOperatorChars = new char[] { '&', '|' };

     /// <summary>
     /// Splits one line into several. Through ref, line is rewritten to its first piece, and the
     /// remaining pieces are inserted into lines in order just after lineIndex, the position of
     /// line in lines. Control-structure splitting is tried first and returns as soon as it splits.
     /// Otherwise, method argument lists are split. Inserted lines are not processed again by this
     /// call.
     /// </summary>
     internal static void BreakLongLine(ref string line, List<string> lines, int lineIndex)
     {

          int insertAt;

          insertAt = lineIndex;
          if (BreakControlStructures) // Break apart control structures
          {
               // With RequireBoth set, a short line is rejected here before any scanning; without
               // it, length is combined with the condition count after the scan.
               var lineIsLong = line.Length >= BreakControlStructuresMinLineLength;
               if (!BreakControlStructuresRequireBoth || lineIsLong)
               {
                    if (line.Contains("&&") | line.Contains("||"))
                    {
                         var trimmedLine = Extensions.RemoveWhiteSpace(line);
                         // Matching runs on the whitespace-free text, so "else if (" and "} while
                         // (" are recognised whatever their spacing. The first '(' in the original
                         // line is then the condition's opening parenthesis.
                         if (Extensions.StartsWithOrdinal(trimmedLine, "if(") | Extensions.StartsWithOrdinal(trimmedLine, "elseif(") | Extensions.StartsWithOrdinal(trimmedLine, "while(") | Extensions.StartsWithOrdinal(trimmedLine, "}while("))
                         {
                              var open = line.IndexOf('(');
                              var close = BracketHelper.FindMatchingClose(line, open, BracketType.Round);
                              // Without a matching ')' on this line the method returns with the
                              // line unchanged, which also skips method-argument splitting.
                              if (close == -1)
                                   return;
                              var do_while = Extensions.StartsWithOrdinal(trimmedLine, "}while(");
                              var cond_lines = new List<string>();
                              // prev holds the index of the latest top-level operator. cond_lines
                              // collects each middle condition; the first condition goes into
                              // addOpenParen and the last into close_cond.
                              var prev = 0;
                              // count the conditions
                              var cond = 1;
                              var addOpenParen = "";
                              var leadingWhiteSpace = StringFunctions.GetLeadingWhitespace(line);

                              var opPositionNext = 0;
                              // Each search starts two characters past the last hit, stepping over
                              // the second character of a pair; the first search starts at index
                              // 2.
                              while ((opPositionNext = line.IndexOfAny(LogicalOperatorChars, opPositionNext + 2)) > -1)
                              {
                                   if (opPositionNext + 1 >= line.Length)
                                        break;
                                   var ampOrPipe = line[opPositionNext];
                                   if ((ampOrPipe == '&' && line[opPositionNext + 1] == '&') | (ampOrPipe == '|' && line[opPositionNext + 1] == '|'))
                                   {
                                        // Only operators at depth 1, as given by
                                        // BracketHelper.GetNestingDepth, split the line, so &&
                                        // inside a nested call stays with its condition. For a
                                        // do-while, depth is measured on the trimmed text without
                                        // its first character.
                                        if (!do_while && BracketHelper.GetNestingDepth(line, opPositionNext) == 1 || do_while && BracketHelper.GetNestingDepth(line.Trim().Substring(1), opPositionNext) == 1)
                                        {
                                             // Every operator after the first adds the condition
                                             // since prev. With OpsAtStart the piece starts with
                                             // the previous operator and stops before the
                                             // character preceding this one, e.g. "&& b".
                                             // Otherwise it starts after the previous operator and
                                             // includes this one, e.g. "b ||".
                                             cond += 1;
                                             // The first top-level operator fixes the head line.
                                             // With FirstOnNewLine, the head ends at '(' and the
                                             // first condition gets its own indented line, with
                                             // the operator at its end unless OpsAtStart.
                                             // Otherwise the head holds the first condition, cut
                                             // before the operator with OpsAtStart or after it
                                             // without.
                                             if (cond == 2)
                                             {
                                                  if (BreakControlStructuresFirstOnNewLine)
                                                  {
                                                       addOpenParen = line.Substring(0, open + 1);
                                                       if (BreakControlStructuresOpsAtStart)
                                                            cond_lines.Add(leadingWhiteSpace + SharedHelpers.Indent + line.Substring(open + 1, opPositionNext - open - 1).TrimEnd());
                                                       else
                                                            cond_lines.Add(leadingWhiteSpace + SharedHelpers.Indent + line.Substring(open + 1, opPositionNext + 2 - open - 1).TrimStart().TrimEnd());
                                                  }
                                                  else if (BreakControlStructuresOpsAtStart)
                                                       addOpenParen = line.Substring(0, opPositionNext).TrimEnd();
                                                  else
                                                       addOpenParen = line.Substring(0, opPositionNext + 2);
                                             }
                                             else if (BreakControlStructuresOpsAtStart)
                                                  cond_lines.Add(leadingWhiteSpace + SharedHelpers.Indent + line.Substring(prev, opPositionNext - prev - 1).TrimEnd());
                                             else
                                                  cond_lines.Add(leadingWhiteSpace + SharedHelpers.Indent + line.Substring(prev + 2, 1 + opPositionNext + 2 - (prev + 2)).TrimStart().TrimEnd());
                                             // The next middle piece and close_cond both start
                                             // from this operator.
                                             prev = opPositionNext;
                                        }
                                   }
                              }

                              // RequireBoth needs a long line and at least
                              // BreakControlStructuresMinConditions conditions; without it, either
                              // is enough. Example with OpsAtStart, the other options at their
                              // defaults and a four-space indent: "if (a && b || c)" has 16
                              // characters and 3 conditions, so line becomes "if (a", and then "
                              // && b" and "    || c)" are inserted.
                              if (BreakControlStructuresRequireBoth && lineIsLong != false && cond >= BreakControlStructuresMinConditions || !BreakControlStructuresRequireBoth && (lineIsLong || cond >= BreakControlStructuresMinConditions))
                              {
                                   foreach (var ln in cond_lines)
                                   {
                                        insertAt += 1;
                                        lines.Insert(insertAt, ln);
                                   }
                                   string close_cond;
                                   // The last condition runs from prev to the end of the line, so
                                   // it still holds the closing ')' and any text after it, which
                                   // the checks below strip and add back.
                                   if (BreakControlStructuresOpsAtStart)
                                        close_cond = leadingWhiteSpace + SharedHelpers.Indent + line.Substring(prev);
                                   else
                                        close_cond = leadingWhiteSpace + SharedHelpers.Indent + line.Substring(prev + 2).TrimStart().TrimEnd();

                                   var add_open_curly = false;
                                   var last_line_semi = false;
                                   // A trailing ')' is dropped. A ") {" ending is cut at the last
                                   // ')' and " {" is added back later. A do-while's ");" is cut
                                   // and its ';' is added back.
                                   if (Extensions.EndsWith(close_cond, ')'))
                                        close_cond = close_cond.Substring(0, close_cond.Length - 1);
                                   else if (Extensions.EndsWith(close_cond, '{') && Extensions.EndsWithOrdinal(Extensions.RemoveWhiteSpace(close_cond), "){"))
                                   {
                                        var olc = close_cond.LastIndexOf(')');
                                        close_cond = close_cond.Substring(0, olc);
                                        add_open_curly = true;
                                   }
                                   else if (do_while && Extensions.EndsWith(close_cond, ';'))
                                   {
                                        var cls = close_cond.LastIndexOf(')');
                                        close_cond = close_cond.Substring(0, cls);
                                        last_line_semi = true;
                                   }
                                   // The head built during the scan replaces the caller's line
                                   // through ref.
                                   line = addOpenParen;
                                   // With CloseOnNewLine, the ')' gets its own line, indented by
                                   // one unit only when BreakControlStructuresIndentClose is set.
                                   if (BreakControlStructuresCloseOnNewLine)
                                   {
                                        insertAt += 1;
                                        lines.Insert(insertAt, close_cond);
                                        insertAt += 1;
                                        lines.Insert(insertAt, leadingWhiteSpace + (BreakControlStructuresIndentClose ? SharedHelpers.Indent : "") + ")" + (last_line_semi ? ";" : "") + (add_open_curly ? " {" : ""));
                                   }
                                   else
                                   {
                                        insertAt += 1;
                                        lines.Insert(insertAt, close_cond + ")" + (last_line_semi ? ";" : "") + (add_open_curly ? " {" : ""));
                                   }

                                   // Returning here stops method-argument splitting from also
                                   // acting on the rewritten head.
                                   return;
                              }
                         }
                    }
               }
          }

          #region Method Calls
          // Reached when control-structure splitting is off, does not match the line, or its
          // thresholds are not met.
          if (BreakMethods) // Break apart method call arguments
          {
               var lineIsLong = line.Length >= BreakMethodsMinLineLength;
               if (!BreakMethodsRequireBoth || lineIsLong)
               {
                    var open = -1;

                    // Each '(' found by StringFunctions.IndexOfInCode is tried in turn. After a
                    // split, line is the shortened head, so the search continues only inside it.
                    // insertAt is reset to lineIndex for each '(', so pieces from a later split go
                    // directly after lineIndex, ahead of pieces inserted earlier.
                    while ((open = StringFunctions.IndexOfInCode(line, '(', open + 1)) > -1)
                    {
                         insertAt = lineIndex;
                         var cls = BracketHelper.FindMatchingClose(line, open, BracketType.Round);
                         // A '(' without a match is skipped and the search moves on.
                         if (cls > -1)
                         {
                              var mi = BracketHelper.GetBracketContents(line, open, cls).Trim();
                              // Empty argument lists such as "()" are left unchanged.
                              if (mi.Length > 0)
                              {
                                   var items = StringFunctions.SplitOutsideBrackets(mi, ',');
                                   // Same threshold rule as for control structures, with the item
                                   // count from StringFunctions.SplitOutsideBrackets in place of
                                   // the condition count.
                                   if (BreakMethodsRequireBoth && lineIsLong != false && items.Length >= BreakMethodsMinItems || !BreakMethodsRequireBoth && (lineIsLong || items.Length >= BreakMethodsMinItems))
                                   {
                                        var leadingWhiteSpace = StringFunctions.GetLeadingWhitespace(line);
                                        // Everything after the matching ')', such as ";", is kept
                                        // and attached again after the closing parenthesis.
                                        var close = line.Substring(cls + 1);
                                        // With FirstOnNewLine, only the text up to and including
                                        // '(' stays on line and every item gets its own indented
                                        // line. Otherwise the first item stays on line, followed
                                        // by a comma.
                                        if (BreakMethodsFirstOnNewLine)
                                        {
                                             line = line.Substring(0, open + 1);
                                             for (var i = 0; i < items.Length; i++)
                                             {
                                                  insertAt += 1;
                                                  if (i == items.Length - 1)
                                                  {
                                                       // With CloseOnNewLine, the last item has no ')'. A
                                                       // separate ')' line carries the trailing text and is
                                                       // indented one unit only when
                                                       // BreakMethodsIndentClose is set.
                                                       if (BreakMethodsCloseOnNewLine)
                                                       {
                                                            lines.Insert(insertAt, leadingWhiteSpace + SharedHelpers.Indent + items[i].Trim());
                                                            insertAt += 1;
                                                            if (BreakMethodsIndentClose)
                                                                 lines.Insert(insertAt, leadingWhiteSpace + SharedHelpers.Indent + ")" + close);
                                                            else
                                                                 lines.Insert(insertAt, leadingWhiteSpace + ")" + close);
                                                       }
                                                       else
                                                            lines.Insert(insertAt, leadingWhiteSpace + SharedHelpers.Indent + items[i].Trim() + ")" + close);
                                                  }
                                                  else
                                                       lines.Insert(insertAt, leadingWhiteSpace + SharedHelpers.Indent + items[i].Trim() + ",");
                                             }
                                        }
                                        else
                                        {
                                             // Example with defaults and a four-space indent:
                                             // "Foo(a, b, c);" has 13 characters and 3 items, so
                                             // it becomes "Foo(a,", then "    b,", then "    c);".
                                             line = line.Substring(0, open + 1) + items[0].Trim() + ",";
                                             for (var i = 1; i < items.Length; i++)
                                             {
                                                  insertAt += 1;
                                                  if (i == items.Length - 1)
                                                  {
                                                       if (BreakMethodsCloseOnNewLine)
                                                       {
                                                            lines.Insert(insertAt, leadingWhiteSpace + SharedHelpers.Indent + items[i].Trim());
                                                            insertAt += 1;
                                                            if (BreakMethodsIndentClose)
                                                                 lines.Insert(insertAt, leadingWhiteSpace + SharedHelpers.Indent + ")" + close);
                                                            else
                                                                 lines.Insert(insertAt, leadingWhiteSpace + ")" + close);
                                                       }
                                                       else
                                                            lines.Insert(insertAt, leadingWhiteSpace + SharedHelpers.Indent + items[i].Trim() + ")" + close);
                                                  }
                                                  else
                                                       lines.Insert(insertAt, leadingWhiteSpace + SharedHelpers.Indent + items[i].Trim() + ",");
                                             }
                                        }
                                   }
                              }
                         }
                    }
               }
          }
          #endregion
     }
}
