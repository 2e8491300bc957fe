/*
 * Redirects uses of registered types to a lazily created static instance and emits that instance's
 * property. Register records a type under a name key, and AddMemberName records member names for
 * the entry keyed by the current type nesting. ConvertLine scans each line for uses of a
 * registered type and appends ".DefaultInstance" where the type stands in for an object. The first
 * such rewrite with recordUsage set marks the entry Used and declares a field through GlobalVars.
 * AppendDefaultInstanceProperty later writes the property body once per entry inside the matching
 * class, and all state is static until Reset clears the entries.
 */
using System;
using Object = System.Object;

static class DefaultInstanceConverter
{
	/// <summary>
	/// Members that stay on the type itself when written as Type.Member and are never redirected to
	/// the default instance; the set uses the default comparer, so matching is case-sensitive.
	/// </summary>
	private static readonly System.Collections.Generic.HashSet<string> staticFormMembers;
	/// <summary>
	/// Keyed by the name given to Register; ConvertLine compares the keys with identifiers through
	/// TypeInference.TypeNamesMatch, and AddMemberName looks them up by the current type nesting.
	/// </summary>
	private static System.Collections.Generic.Dictionary<string, DefaultInstanceEntry> entries;
	/// <summary>
	/// True only while ConvertLine's AddField call runs; the finally block resets it even if that
	/// call throws.
	/// </summary>
	internal static bool AddingDefaultInstanceProperty;

	static DefaultInstanceConverter()
	{
		staticFormMembers = new System.Collections.Generic.HashSet<string>();
		entries = new System.Collections.Generic.Dictionary<string, DefaultInstanceEntry>();
		staticFormMembers.Add("ActiveForm");
		staticFormMembers.Add("CheckForIllegalCrossThreadCalls");
		staticFormMembers.Add("ControlAccessibleObject");
		staticFormMembers.Add("ControlCollection");
		staticFormMembers.Add("DefaultBackColor");
		staticFormMembers.Add("DefaultFont");
		staticFormMembers.Add("DefaultForeColor");
		staticFormMembers.Add("DockPaddingEdges");
		staticFormMembers.Add("DockPaddingEdgesConverter");
		staticFormMembers.Add("Equals");
		staticFormMembers.Add("FromChildHandle");
		staticFormMembers.Add("FromHandle");
		staticFormMembers.Add("IsKeyLocked");
		staticFormMembers.Add("IsMnemonic");
		staticFormMembers.Add("ModifierKeys");
		staticFormMembers.Add("MouseButtons");
		staticFormMembers.Add("MousePosition");
		staticFormMembers.Add("ReferenceEquals");
	}

	/// <summary>
	/// Drops every entry together with its Used and Written marks and member names;
	/// staticFormMembers keeps what the static constructor added.
	/// </summary>
	internal static void Reset()
	{
		entries.Clear();
	}

	internal static string DefaultInstanceName
	{
		get
		{
			return "DefaultInstance";
		}
	}

	/// <summary>
	/// The first registration for a name wins; a later call with the same name is ignored, even
	/// with a different type name.
	/// </summary>
	internal static void Register(string typeName, string name)
	{
		if (! entries.ContainsKey(name))
		{
			entries.Add(name, new DefaultInstanceEntry(typeName));
		}
	}

	internal static void AddMemberName(string memberName)
	{
		// Names are stored lower-cased and only for an entry whose key equals the current type
		// nesting, so ConvertLine's suffix test is case-insensitive; for any other current type
		// the call does nothing.
		string className = PreprocessDirectiveStack.TypeAndNamespaceNesting;
		if (entries.ContainsKey(className) && ! entries[className].MemberNames.Contains(memberName.ToLower()))
		{
			entries[className].MemberNames.Add(memberName.ToLower());
		}
	}

	/// <summary>
	/// For each entry it runs two passes: a whole-line check for an assignment ending in the type
	/// name, then a scan of every in-code occurrence. With recordUsage false, the first whole-line
	/// rewrite ends the method at once.
	/// </summary>
	internal static void ConvertLine(ref string line, bool recordUsage)
	{
		DefaultInstanceEntry entry;
		bool modified;
		string typeName;
		int equalsPos;
		string left;
		int typePos;
		int typeEndPos;
		bool insert;
		int memberStart;
		string suffix;
		string precedingText;
		char prevChar;
		int declPos;
		int openPos;
		char lastChar;
		string prefix;
		int parenPos;

		foreach (string name in entries.Keys)
		{
			entry = entries[name];
			modified = false;
			typeName = entry.TypeName;
			// An entry is skipped when its type name is also a class member or local name, since
			// the text then does not refer to the type.
			if (! GlobalVars.IsClassMember(typeName) && ! GlobalVars.IsLocal(typeName))
			{
				equalsPos = line.IndexOf('=');
				// Matches a line such as "x = Form2": an '=' is present, the text from it does not
				// start with "= " plus the new keyword, and the line ends with the type name as a
				// word. If the trailing identifier matches the key, the line becomes "x =
				// Form2.DefaultInstance".
				if (equalsPos > - 1 && ! Extensions.StartsWithOrdinal(line.Substring(equalsPos), "= " + Keywords.NewKeyword) && StringFunctions.EndsWithWord(line, typeName, false, false))
				{
					left = IdentifierHelper.GetTrailingQualifiedIdentifier(line);
					if (TypeInference.TypeNamesMatch(left, name))
					{
						line = line + "." + DefaultInstanceName;
						if (recordUsage)
						{
							if (!entry.Used)
							{
								entry.Used = true;
								modified = true;
							}
						}
						else
						{
							// Without recordUsage the rewritten line is final and no further
							// entries or occurrences are examined.
							return;
						}
					}
				}
				// Starting at -1 makes the first search begin at 0, and each later one begins one
				// past the previous hit in the possibly lengthened line. The ".DefaultInstance"
				// appended above is found again here, but the suffix test skips it.
				typePos = - 1;
				while ((typePos = StringFunctions.IndexOfInCode(line, typeName, typePos + 1, false, true, false)) > - 1)
				{
					typeEndPos = typePos + typeName.Length;
					insert = false;
					if (typeEndPos < line.Length && StringFunctions.NextNonWhitespaceChar(line, typeEndPos) == '.')
					{
						memberStart = typeEndPos + 1;
						suffix = IdentifierHelper.GetLeadingIdentifier(line.Substring(memberStart));
						// Type.Member is redirected unless the member is already DefaultInstance,
						// a static form member, or a recorded member name. For example,
						// "Form2.Show()" becomes "Form2.DefaultInstance.Show()", while
						// "Form2.ActiveForm" stays.
						if (suffix.Length > 0 && suffix != DefaultInstanceName && ! staticFormMembers.Contains(suffix) && (entry.MemberNames.Count == 0 || !entry.MemberNames.Contains(suffix.ToLower())))
						{
							insert = true;
						}
					}
					else if (typePos > 0)
					{
						precedingText = line.Substring(0, typePos).TrimEnd(null);
						// A type name after Dim or the new keyword is a declaration or a
						// construction, so this occurrence is left alone and the scan moves on.
						if (StringFunctions.EndsWithWord(precedingText, Keywords.Dim) || StringFunctions.EndsWithWord(precedingText, Keywords.NewKeyword))
						{
							continue;
						}
						prevChar = StringFunctions.PreviousNonWhitespaceChar(line, typePos - 1);
						// Only a type name that ends the line right after '=' is treated as an
						// assigned value.
						if (prevChar == '=' && typeEndPos == line.Length)
						{
							// the type name is being assigned
							// determine if this is a plain assignment rather than a comparison
							declPos = line.LastIndexOf('=', typePos - 1);
							// The character before that '=' must not be another '=', so "a ==
							// Form2" is left unchanged.
							if (line[declPos - 1] != '=')
							{
								insert = true;
							}
						}
						else if (prevChar == ',')
						{
							// After a comma, the occurrence counts as an argument only when its
							// enclosing round bracket follows an identifier character, as in
							// "Show(x, Form2)".
							if (BracketHelper.IsInsideBrackets(line,typePos, BracketType.Round))
							{
								openPos = BracketHelper.FindEnclosingOpenBracket(line,typePos, BracketType.Round);
								lastChar = StringFunctions.PreviousNonWhitespaceChar(line, openPos - 1);
								if (IdentifierHelper.IsIdentifierLetter(lastChar) || Char.IsDigit(lastChar) || lastChar == '_')
								{
									// the type name is being passed as an argument to a method
									insert = true;
									prefix = line.Substring(0, openPos).TrimEnd(null);
									// A prefix ending with one of CSharpMethods.CastOperators
									// means the bracket belongs to a cast operator rather than a
									// call, so insertion is cancelled.
									foreach (string keyword in CSharpMethods.CastOperators)
									{
										if (StringFunctions.EndsWithWord(prefix, keyword))
										{
											insert = false;
											break;
										}
									}
								}
							}
						}
						else if (prevChar == '(')
						{
							// After '(', the occurrence is the first argument of a call; calls
							// ending in GetType, using or foreach are excluded, so
							// "GetType(Form2)" stays unchanged.
							parenPos = line.LastIndexOf('(', typePos - 1);
							lastChar = StringFunctions.PreviousNonWhitespaceChar(line, parenPos - 1);
							if (IdentifierHelper.IsIdentifierLetter(lastChar) || Char.IsDigit(lastChar) || lastChar == '_')
							{
								string prefix2 = line.Substring(0, parenPos).TrimEnd(null);
								if (! StringFunctions.EndsWithWord(prefix2, "GetType") && ! StringFunctions.EndsWithWord(prefix2, "using") && ! StringFunctions.EndsWithWord(prefix2, "foreach"))
								{
									insert = true;
								}
							}
						}
					}
					if (insert)
					{
						// The identifier ending at the type name must match the entry's key and
						// must not be known member text, so a member or another type sharing the
						// last name is not rewritten.
						string qualifiedName = IdentifierHelper.GetTrailingQualifiedIdentifier(line.Substring(0, typeEndPos));
						if (TypeInference.TypeNamesMatch(qualifiedName, name) && GlobalVars.LookupMemberText(qualifiedName).Length == 0)
						{
							line = line.Insert(typeEndPos, "." + DefaultInstanceName);
							// modified is set only when Used first flips, so the field below is
							// added at most once per entry until Reset.
							if (recordUsage && !entry.Used)
							{
								entry.Used = true;
								modified = true;
							}
						}
					}
				}

				// Add the default instance property to the type
				if (modified)
				{
					AddingDefaultInstanceProperty = true;
					try
					{
						// The text handed to AddField uses the "Public Shared ReadOnly Property
						// ... As Type" form; the C# body itself is written later by
						// AppendDefaultInstanceProperty.
						string property = "Public Shared ReadOnly Property " + DefaultInstanceName + "() As " + typeName;
						GlobalVars.AddField("Public", DefaultInstanceName, typeName, property, false, false, false, false, false, false);
					}
					finally
					{
						AddingDefaultInstanceProperty = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Handles only the first entry that is Used, not yet Written, and has a type name equal to
	/// className that matches its key. For it, writes a private static backing field and a static
	/// property that creates the instance on demand.
	/// </summary>
	internal static void AppendDefaultInstanceProperty(System.Text.StringBuilder output, string className, string indent)
	{
		foreach (string name in entries.Keys)
		{
			if (entries[name].Used && ! entries[name].Written)
			{
				string typeName = entries[name].TypeName;
				if (typeName == className && TypeInference.TypeNamesMatch(className, name))
				{
					// Insert the declaration of the lazy instantiation property at the current position:
					if (CodeDetailsPass.ConstructorCount > 0 && !CodeDetailsPass.HasParameterlessConstructor)
					{
						// The getter calls a parameterless constructor, so a type that has
						// constructors but none parameterless gets no property, and its entry
						// stays unwritten.
						return;
					}
					string innerIndent = indent + SharedHelpers.Indent;
					string fieldName = "_" + DefaultInstanceName;
					output.Append(StringFunctions.NewLine);
					output.Append(StringFunctions.NewLine + innerIndent + "private static " + typeName + " " + fieldName + ";");
					output.Append(StringFunctions.NewLine + innerIndent + "public static " + typeName + " " + DefaultInstanceName);
					output.Append(StringFunctions.NewLine + innerIndent + "{");
					output.Append(StringFunctions.NewLine + innerIndent + SharedHelpers.Indent + "get");
					output.Append(StringFunctions.NewLine + innerIndent + SharedHelpers.Indent + "{");
					// For typeName Form2 the getter tests "_DefaultInstance == null ||
					// _DefaultInstance.IsDisposed" and then assigns "new Form2()", so a disposed
					// instance is replaced on the next access.
					output.Append(StringFunctions.NewLine + innerIndent + SharedHelpers.Indent + SharedHelpers.Indent + "if (" + fieldName + " == null || " + fieldName + ".IsDisposed)");
					output.Append(StringFunctions.NewLine + innerIndent + SharedHelpers.Indent + SharedHelpers.Indent + SharedHelpers.Indent + fieldName + " = new " + typeName + "();");
					output.Append(StringFunctions.NewLine);
					output.Append(StringFunctions.NewLine + innerIndent + SharedHelpers.Indent + SharedHelpers.Indent + "return " + fieldName + ";");
					output.Append(StringFunctions.NewLine + innerIndent + SharedHelpers.Indent + "}");
					output.Append(StringFunctions.NewLine + innerIndent + "}");
					// Marking Written stops a later call for the same class from emitting a second
					// declaration.
					entries[name].Written = true;
					return;
				}
			}
		}
	}

	/// <summary>
	/// Per-entry state: the type name, whether a rewrite recorded a use, whether the property was
	/// emitted, and the lower-cased member names that are never redirected.
	/// </summary>
	private class DefaultInstanceEntry
	{
		internal string TypeName;
		internal bool Used;
		internal bool Written;
		internal System.Collections.Generic.HashSet<string> MemberNames = new System.Collections.Generic.HashSet<string>();

		internal DefaultInstanceEntry(string typeName)
		{
			TypeName = typeName;
		}
	}
}
