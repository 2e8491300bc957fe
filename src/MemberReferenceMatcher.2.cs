/*
 * Decides whether an occurrence of an identifier or type name in a line of code is a reference the
 * caller should act on, and returns the span it covers. _g588 and _g589 find each occurrence with
 * StringFunctions.IndexOfInCode and pass it to _g586 or _g587. Those read any dotted qualifier,
 * ask ElvaLin_g590 whether the context rules the occurrence out, work out where the reference ends
 * and, for qualified matches, ask _g593 whether the qualifier fits the class being converted.
 * ElvaLin_g590 and _g593 store their answers in two static dictionaries that only _g67 empties.
 * Anything they read that is not in their keys, such as GlobalVars lookups or App languages, must
 * therefore stay the same between clears. _g591 and _g592 are separate: they split an expression
 * into qualifier and member name, and test its bracket and argument shape against a member kind
 * and an argument range.
 */
using System;
using System.Collections.Generic;
using Copyright_LorriVik;
using InstantCSharp;
using LorriVik;

internal static class MemberReferenceMatcher
{
#region FindIdStatement
	/// <summary>
	/// Tests the single occurrence of identifier at position and returns true when it is accepted.
	/// startIndex is then the start of its qualifier, or position when there is no qualifier, and
	/// endIndex is just past the reference. On false the out values may hold partial results and
	/// should not be used; endIndex, for example, is already set before the qualifier checks run.
	/// </summary>
	internal static bool _g586(string code, string identifier, int position, DimConversionTypes scope, bool isStatic, string className, bool isGenericClass, string baseClassNames, bool isInvocation, out string qualifier, out string trailingText, string containingClassName, out int startIndex, out int endIndex, LanguageMapTable memberInfo, bool allowParentheses, bool checkAssignment, CodeOrigin codeOrigin, bool rejectArguments = false)
	{
		trailingText = "";
		startIndex = -1;
		endIndex = -1;

		bool IsPattern;

		// A dotted occurrence takes its qualifier from GlobalMembers.GetIncrementOperand. An
		// undotted occurrence at Global scope is rejected at once, but a dotted one at Global
		// scope goes on.
		if (IdentifierHelper.IsPrecededByDot(code, position))
		{
			qualifier = GlobalMembers.GetIncrementOperand(code, position);

			IsPattern = true;
		}
		else
		{
			if (scope == DimConversionTypes.Global)
			{
				qualifier = "";

				return false;
			}

			qualifier = "";

			IsPattern = false;
		}

		// ElvaLin_g590 returns true to reject; passing isTypeName false makes it apply the member
		// rules driven by memberInfo, such as argument counts.
		if (ElvaLin_g590(code, position, identifier, qualifier, false, allowParentheses, checkAssignment, codeOrigin, scope, memberInfo, isStatic, rejectArguments))
		{
			return false;
		}

		if (isInvocation)
		{
			// For an invocation followed by "(", the argument list is normally part of the span.
			// Example: code "x.Foo(a, b)", position 2, identifier "Foo": the "(" is at 5 and its
			// match at 10, so endIndex is 11.
			if (position + identifier.Length < code.Length && StringFunctions.NextNonWhitespaceChar(code, position + identifier.Length) == '(')
			{
				int openParen;

				openParen = code.IndexOf('(', position + identifier.Length);

				// When memberInfo.indentSize is 0, only an empty "()" is taken into the span; a
				// non-empty argument list is left out and endIndex stops right after the name.
				if (memberInfo != null && memberInfo.indentSize == 0)
				{
					if (StringFunctions.NextNonWhitespaceChar(code, openParen + 1) == ')')
					{
						endIndex = 1 + code.IndexOf(')', openParen + 1);
					}
					else
					{
						endIndex = position + identifier.Length;
					}
				}
				else
				{
					// FindMatchingClose returning -1 gives endIndex 0, which is not past position,
					// so an unbalanced call is rejected.
					endIndex = 1 + BracketHelper.FindMatchingClose(code, openParen, BracketType.Round);

					if (endIndex <= position)
					{
						return false;
					}
				}
			}
			else
			{
				endIndex = position + identifier.Length;
			}
		}
		else
		{
			// Other references get their end, and any trailingText, from
			// cGeneral2.GetMemberReferenceEnd; an end at or before position means there is no
			// reference.
			endIndex = cGeneral2.GetMemberReferenceEnd(code, identifier, position, false, out trailingText);

			if (endIndex <= position)
			{
				return false;
			}
		}

		// Qualifier checks are skipped for objectOriented members and apply to others only at
		// ClassLevel or Global scope. Without a className the qualifier goes to
		// IsExcludedQualifier, otherwise to _g593, which returns true to reject.
		if (IsPattern)
		{
			if (memberInfo == null || !memberInfo.objectOriented)
			{
				if (scope == DimConversionTypes.ClassLevel || scope == DimConversionTypes.Global)
				{
					if (qualifier.Length == 0)
					{
						return false;
					}

					if (className.Length == 0)
					{
						if (IsExcludedQualifier(code, qualifier, identifier, position))
						{
							return false;
						}
					}
					else if (_g593(scope, className, isGenericClass, baseClassNames, isStatic, qualifier, containingClassName, codeOrigin, memberInfo == null ? "" : memberInfo.converterPluginVersion))
					{
						return false;
					}
				}
			}

			// startIndex is the last place the qualifier text occurs before the name, so the span
			// starts at the qualifier; e.g. "x.Foo" gives 0.
			startIndex = Extensions.LastIndexOfOrdinal(code, qualifier, position - 1);
		}
		else
		{
			startIndex = position;
		}

		return true;
	}

	/// <summary>
	/// Type-name counterpart of _g586 with the same qualifier, rejection and _g593 steps, with
	/// these differences: Global scope is always rejected, ElvaLin_g590 gets isTypeName true and no
	/// memberInfo, _g593 gets an empty arraySuffix, and there is no invocation handling.
	/// </summary>
	internal static bool _g587(string code, string typeName, int position, DimConversionTypes scope, bool isStatic, string className, bool isGenericClass, string baseClassNames, out string qualifier, string containingClassName, out int startIndex, out int endIndex, bool allowParentheses, bool checkAssignment, CodeOrigin codeOrigin)
	{
		startIndex = -1;
		endIndex = -1;

		bool IsPattern;

		if (IdentifierHelper.IsPrecededByDot(code, position))
		{
			if (scope == DimConversionTypes.Global)
			{
				qualifier = "";

				return false;
			}

			qualifier = GlobalMembers.GetIncrementOperand(code, position);

			IsPattern = true;
		}
		else
		{
			if (scope == DimConversionTypes.Global)
			{
				qualifier = "";

				return false;
			}

			qualifier = "";

			IsPattern = false;
		}

		if (ElvaLin_g590(code, position, typeName, qualifier, true, allowParentheses, checkAssignment, codeOrigin, scope, null, isStatic, false))
		{
			return false;
		}

		if (IsPattern)
		{
			if (scope == DimConversionTypes.ClassLevel || scope == DimConversionTypes.Global)
			{
				if (qualifier.Length == 0)
				{
					return false;
				}

				if (className.Length == 0)
				{
					if (IsExcludedQualifier(code, qualifier, typeName, position))
					{
						return false;
					}
				}
				else if (_g593(scope, className, isGenericClass, baseClassNames, isStatic, qualifier, containingClassName, codeOrigin, ""))
				{
					return false;
				}
			}

			startIndex = Extensions.LastIndexOfOrdinal(code, qualifier, position - 1);
		}
		else
		{
			startIndex = position;
		}

		// endIndex never includes generic arguments or parentheses after the type name; e.g.
		// typeName "List" at position 4 gives endIndex 8.
		endIndex = position + typeName.Length;

		return true;
	}

	/// <summary>
	/// Returns the index of the first accepted occurrence of identifier, or -1; the out values come
	/// from the _g586 call that accepted it. The search begins at startPosition + 1, so pass -1 to
	/// include index 0.
	/// </summary>
	internal static int _g588(string code, string identifier, DimConversionTypes scope, int startPosition, bool isStatic, string className, bool isGenericClass, string baseClassNames, bool isInvocation, out string qualifier, out string trailingText, string containingClassName, out int startIndex, out int endIndex, LanguageMapTable memberInfo, bool allowParentheses, bool checkAssignment, CodeOrigin codeOrigin, bool rejectArguments = false)
	{
		qualifier = "";
		trailingText = "";
		startIndex = -1;
		endIndex = -1;

		bool isSpecialIdentifier = _g1497.Copyright_LorriVik_g1500(identifier);

		int index = startPosition;
		// Each rejected occurrence is skipped by searching again from index + 1. When nothing is
		// accepted, the out values hold whatever the last rejected attempt left (or their initial
		// values if there were no occurrences), so check for -1 first.
		while ((index = StringFunctions.IndexOfInCode(code, identifier, index + 1, false, isSpecialIdentifier, false)) > -1)
		{
			if (_g586(code, identifier, index, scope, isStatic, className, isGenericClass, baseClassNames, isInvocation, out qualifier, out trailingText, containingClassName, out startIndex, out endIndex, memberInfo, allowParentheses, checkAssignment, codeOrigin, rejectArguments))
			{
				return index;
			}
		}

		return -1;
	}

	/// <summary>
	/// Same scan as _g588, but for type names, testing each occurrence with _g587.
	/// </summary>
	internal static int _g589(string code, string typeName, DimConversionTypes scope, int startPosition, bool isStatic, string className, bool isGenericClass, string baseClassNames, out string qualifier, string containingClassName, out int startIndex, out int endIndex, bool allowParentheses, bool checkAssignment, CodeOrigin codeOrigin)
	{
		qualifier = "";
		startIndex = -1;
		endIndex = -1;

		bool isSpecialIdentifier = _g1497.Copyright_LorriVik_g1500(typeName);

		int index = startPosition;
		while ((index = StringFunctions.IndexOfInCode(code, typeName, index + 1, false, isSpecialIdentifier, false)) > -1)
		{
			if (_g587(code, typeName, index, scope, isStatic, className, isGenericClass, baseClassNames, out qualifier, containingClassName, out startIndex, out endIndex, allowParentheses, checkAssignment, codeOrigin))
			{
				return index;
			}
		}

		return -1;
	}
#endregion FindIdStatement

#region CheckCode
	/// <summary>
	/// Empties both result caches. Their keys leave out GlobalVars state, App.SourceLanguage and
	/// App.TargetLanguage, so this must be called whenever those change, or old answers are
	/// returned.
	/// </summary>
	internal static void _g67()
	{
		_checkCache.Clear();
		_qualifierCache.Clear();
	}

	/// <summary>
	/// Returns true when the context around the occurrence rules it out and false when it may
	/// stand, storing each answer in _checkCache. It works on a local copy of code, from which a
	/// generic or "(Of" list right after the name may be cut, so later checks see "Foo&lt;T&gt;(x)"
	/// as "Foo(x)". Most checks follow one pattern: detect a context, cache true, return.
	/// </summary>
	internal static bool ElvaLin_g590(string code, int position, string identifier, string qualifier, bool isTypeName, bool allowParentheses, bool checkAssignment, CodeOrigin codeOrigin, DimConversionTypes scope, LanguageMapTable memberInfo, bool isStatic, bool rejectArguments = false)
	{
		// The key joins values with no separator, so different inputs can in principle yield the
		// same string; it also leaves out qualifier, so calls differing only in that share one
		// cached result.
		string cacheKey = Convert.ToString(code) + Convert.ToString(identifier) + Convert.ToString(position) + Convert.ToString(isTypeName) + Convert.ToString((int)codeOrigin) + Convert.ToString((int)scope) + Convert.ToString(isStatic);

		cacheKey += Convert.ToString(allowParentheses) + Convert.ToString(checkAssignment) + Convert.ToString(rejectArguments);

		if (memberInfo != null)
		{
			cacheKey += Convert.ToString(memberInfo.GetHashCode());
		}

		bool cachedResult;

		if (_checkCache.TryGetValue(cacheKey, out cachedResult))
		{
			return cachedResult;
		}

		// endPosition is the index just past the name; e.g. "Foo" at 4 gives 7.
		int endPosition = position + identifier.Length;

		char FollowingChar;

		if (endPosition < code.Length)
		{
			FollowingChar = StringFunctions.NextNonWhitespaceChar(code, endPosition);

			// A generic argument list rejects when memberInfo is null or has namespaceImports.
			// Otherwise it is cut out, so FollowingChar becomes the character after the closing
			// ">". Positions before openAngle, including position and endPosition, stay valid
			// after the Remove.
			if (FollowingChar == '<')
			{
				int openAngle, closeAngle;

				openAngle = code.IndexOf('<', endPosition);

				closeAngle = BracketHelper.FindGenericClose(code, openAngle);

				if (closeAngle > -1)
				{
					if (memberInfo == null || memberInfo.namespaceImports)
					{
						_checkCache.Add(cacheKey, true);
						return true;
					}

					code = code.Remove(openAngle, 1 + closeAngle - openAngle);

					FollowingChar = StringFunctions.NextNonWhitespaceChar(code, endPosition);
				}
			}
			else if (FollowingChar == '(')
			{
				// "(Of ...)" type arguments get the same treatment as "<...>"; if no matching ")"
				// is found, the text is kept and FollowingChar stays "(".
				if (StringFunctions.StartsWithWord(code.Substring(endPosition).TrimStart(), "(Of ", false, false))
				{
					if (memberInfo == null || memberInfo.namespaceImports)
					{
						_checkCache.Add(cacheKey, true);
						return true;
					}

					int openParen, closeParen;

					openParen = code.IndexOf('(', endPosition);

					closeParen = BracketHelper.FindMatchingClose(code, openParen, BracketType.Round);

					if (closeParen > -1)
					{
						code = code.Remove(openParen, 1 + closeParen - openParen);

						FollowingChar = StringFunctions.NextNonWhitespaceChar(code, endPosition);
					}
				}
			}
			else if (FollowingChar == ':')
			{
				// A name followed by ":=" is a named argument, not a reference.
				if (Extensions.StartsWithOrdinal(code.Substring(endPosition).TrimStart(), ":="))
				{
					_checkCache.Add(cacheKey, true);
					return true;
				}
			}
		}
		else
		{
			FollowingChar = '\0';
		}

		int equalsPosition;

		// equalsPosition is the first "=" that IndexOfInCode finds anywhere in code. For members
		// only occurrences to its right are kept. In "a = Foo" the "=" is at 2 and Foo at 4, so it
		// passes; code with no "=" rejects every member.
		if (checkAssignment)
		{
			equalsPosition = StringFunctions.IndexOfInCode(code, '=', 0, false);

			if (isTypeName)
			{
				if (App.TargetLanguage != CodeLanguage.VBCode)
				{
					if (equalsPosition > -1)
					{
						// Before the "=" and not followed by "=" or ",", a type name is taken to
						// be the target of an assignment and is rejected; the check is skipped
						// when App.TargetLanguage is VbCode.
						if (position < equalsPosition && FollowingChar != '=' && FollowingChar != ',')
						{
							_checkCache.Add(cacheKey, true);
							return true;
						}
					}
					else
					{
						// With no "=" at all, a type name passes only when followed by the end of
						// code, ";" or ","; e.g. "Foo x" is rejected because "x" follows.
						switch (FollowingChar)
						{
							case '\0':
							case ';':
							case ',':
								break;
							default:
								_checkCache.Add(cacheKey, true);
								return true;
						}
					}
				}
			}
			else
			{
				if (equalsPosition == -1 || position < equalsPosition)
				{
					_checkCache.Add(cacheKey, true);
					return true;
				}
			}
		}

		bool PattrnIsQualified;
		int qualifierStart;
		string precedingWord;

		// PattrnIsQualified follows from the qualifier the caller passed in. precedingWord is the
		// qualified identifier just before the name, or before its qualifier, and qualifierStart
		// is where the reference begins.
		if (position > 1)
		{
			PattrnIsQualified = qualifier.Length > 0;

			if (PattrnIsQualified)
			{
				qualifierStart = Extensions.LastIndexOfOrdinal(code, qualifier, position - 1);

				// For a qualified match, precedingWord is looked up only for objectOriented
				// members and is otherwise empty.
				if (!PattrnIsQualified || (memberInfo != null && memberInfo.objectOriented))
				{
					precedingWord = IdentifierHelper.GetTrailingQualifiedIdentifier(code.Substring(0, qualifierStart));
				}
				else
				{
					precedingWord = "";
				}

				// A qualifier of exactly "System" rejects. So does one starting with "System.",
				// unless codeOrigin is SystemAssemblyCode. The first-letter test avoids these
				// comparisons for other qualifiers.
				if (qualifier[0] == 'S')
				{
					if (qualifier == "System")
					{
						_checkCache.Add(cacheKey, true);
						return true;
					}

					if (codeOrigin != CodeOrigin.SystemAssemblyCode && qualifier.IndexOf('.') > -1 && Extensions.StartsWithOrdinal(qualifier, "System."))
					{
						_checkCache.Add(cacheKey, true);
						return true;
					}
				}
			}
			else
			{
				PattrnIsQualified = false;

				precedingWord = IdentifierHelper.GetTrailingQualifiedIdentifier(code.Substring(0, position));

				qualifierStart = position;
			}
		}
		else
		{
			PattrnIsQualified = false;
			precedingWord = "";
			qualifierStart = position;
		}

		// objectOriented members are accepted only right after the new keyword, or as "this",
		// "super" or "base" at the start of the trimmed code; every other context rejects.
		if (memberInfo != null && memberInfo.objectOriented)
		{
			if (precedingWord.Length == 0)
			{
				switch (identifier)
				{
					case "this":
					case "super":
					case "base":
						if (Extensions.StartsWithOrdinal(code.TrimStart(), identifier))
						{
							break;
						}
						else
						{
							_checkCache.Add(cacheKey, true);
							return true;
						}
					default:
						_checkCache.Add(cacheKey, true);
						return true;
				}
			}
			else if (precedingWord != Keywords.NewKeyword)
			{
				_checkCache.Add(cacheKey, true);
				return true;
			}
		}

		string wordText;
		int keywordPosition, argumentsStart;

		// An unqualified name right after a declaration modifier, "as", "addressof" or "of" is
		// rejected. So is one after the new keyword, for members that are not objectOriented.
		if (precedingWord.Length > 0 && !PattrnIsQualified)
		{
			if (C_Sharp_Keywords.IsConvertedCodeKeyword(precedingWord))
			{
				if (memberInfo == null || !memberInfo.objectOriented)
				{
					if (precedingWord == Keywords.NewKeyword)
					{
						_checkCache.Add(cacheKey, true);
						return true;
					}
				}

				switch (precedingWord)
				{
					case "private":
					case "public":
					case "protected":
					case "static":
					case "const":
					case "abstract":
						_checkCache.Add(cacheKey, true);
						return true;
					case "internal":
					case "readonly":
					case "as":
					case "sealed":
					case "override":
						_checkCache.Add(cacheKey, true);
						return true;
				}
			}

			if (StringFunctions.EqualsIgnoreCase(precedingWord, "addressof"))
			{
				_checkCache.Add(cacheKey, true);
				return true;
			}

			if (StringFunctions.EqualsIgnoreCase(precedingWord, "of"))
			{
				_checkCache.Add(cacheKey, true);
				return true;
			}

			// After "is" or "isnot", the occurrence rejects when the text at position is spelled
			// differently from identifier and Keywords.TypeOf appears earlier in code.
			if (StringFunctions.EqualsIgnoreCase(precedingWord, "is") || StringFunctions.EqualsIgnoreCase(precedingWord, "isnot"))
			{
				wordText = code.Substring(position, identifier.Length);

				if (wordText != identifier)
				{
					keywordPosition = StringFunctions.IndexOfUnqualifiedWord(code, Keywords.TypeOf, 0);

					if (keywordPosition > -1 && keywordPosition < position)
					{
						_checkCache.Add(cacheKey, true);
						return true;
					}
				}
			}
		}

		if (!PattrnIsQualified)
		{
			// These shape checks run for type names, for members with namespaceImports, and for
			// members with mapRowNum 0.
			if (isTypeName || (memberInfo != null && memberInfo.namespaceImports) || (memberInfo != null && memberInfo.mapRowNum == 0))
			{
				if (position > 1 && CSharpMethods.IsCastTargetType(code, identifier, position))
				{
					_checkCache.Add(cacheKey, true);
					return true;
				}

				char TknChar;

				if (position > 2)
				{
					TknChar = StringFunctions.PreviousNonWhitespaceChar(code, position - 1);

					// A name on the right of "==" or "!=" in a Keywords.TypeOf test is rejected
					// when the text between Keywords.TypeOf and the operator is a single
					// identifier. LastIndexOf('=') - 1 points at the first character of the
					// two-character operator, so leftOperand is everything before it.
					if (TknChar == '=')
					{
						string leftText;

						leftText = code.Substring(0, position).TrimEnd();

						if (Extensions.EndsWithOrdinal(leftText, "==") || Extensions.EndsWithOrdinal(leftText, "!="))
						{
							keywordPosition = StringFunctions.IndexOfUnqualifiedWord(leftText, Keywords.TypeOf, 0);

							if (keywordPosition > -1)
							{
								equalsPosition = leftText.LastIndexOf('=') - 1;

								string leftOperand;
								leftOperand = leftText.Substring(0, equalsPosition).TrimEnd();

								if (IdentifierHelper.IsValidIdentifier(leftOperand.Substring(keywordPosition + Keywords.TypeOf.Length).Trim()))
								{
									_checkCache.Add(cacheKey, true);
									return true;
								}
							}
						}
					}
					else if (isTypeName && TknChar == '(')
					{
						// A type name directly after Keywords.Default followed by "(", or after
						// "foreach (", is rejected.
						string leftOperand;
						leftOperand = code.Substring(0, position).TrimEnd();

						if (StringFunctions.EndsWithWord(leftOperand, Keywords.Default + "("))
						{
							_checkCache.Add(cacheKey, true);
							return true;
						}

						if (StringFunctions.EndsWithWord(leftOperand, "foreach ("))
						{
							_checkCache.Add(cacheKey, true);
							return true;
						}
					}
				}

				if (endPosition < code.Length)
				{
					// When followed by ">", "," or "<", a name inside angle brackets that comes
					// after "<" or "," is a generic type argument and is rejected.
					if (FollowingChar == '>' || FollowingChar == ',' || FollowingChar == '<')
					{
						if (code.IndexOf('<') > -1 && position > 0 && BracketHelper.IsInsideBrackets(code, position, BracketType.Angle))
						{
							TknChar = StringFunctions.PreviousNonWhitespaceChar(code, position - 1);

							if (TknChar == '<' || TknChar == ',')
							{
								_checkCache.Add(cacheKey, true);
								return true;
							}
						}
					}
					else if (FollowingChar == ')')
					{
						// "(Name)" followed by an identifier that is not a keyword reads as a
						// cast, as in "(Foo)x", and is rejected.
						if (position > 0)
						{
							TknChar = StringFunctions.PreviousNonWhitespaceChar(code, position - 1);

							if (TknChar == '(')
							{
								int closeParen;

								closeParen = code.IndexOf(')', endPosition);

								if (closeParen + 1 < code.Length && IdentifierHelper.IsIdentifierStart(StringFunctions.NextNonWhitespaceChar(code, closeParen + 1)))
								{
									string nextWord;
									nextWord = IdentifierHelper.GetLeadingQualifiedIdentifier(code.Substring(closeParen + 1));

									if (!C_Sharp_Keywords.IsConvertedCodeKeyword(nextWord) && !C_Sharp_Keywords.IsCSharpKeywordInViewersOnlyCase(nextWord))
									{
										_checkCache.Add(cacheKey, true);
										return true;
									}
								}
							}
						}
					}
				}

				// The typeof(, GetType(, "::typeid" and ".class" operand contexts reject, each
				// only when its language is App.SourceLanguage or App.TargetLanguage. "x.typeof("
				// and "x.GetType(" are excluded because there the word is a member call.
				if (position > 1)
				{
					if (App.SourceLanguage == CodeLanguage.CSharpCode || App.TargetLanguage == CodeLanguage.CSharpCode)
					{
						if (StringFunctions.PreviousNonWhitespaceChar(code, position - 1) == '(' && Extensions.EndsWithOrdinal(code.Substring(0, position), "typeof(") && !Extensions.EndsWithOrdinal(code.Substring(0, position), ".typeof("))
						{
							_checkCache.Add(cacheKey, true);
							return true;
						}
					}

					if (App.SourceLanguage == CodeLanguage.VBCode || App.TargetLanguage == CodeLanguage.VBCode)
					{
						if (StringFunctions.PreviousNonWhitespaceChar(code, position - 1) == '(' && Extensions.EndsWithOrdinal(code.Substring(0, position), "GetType(") && !Extensions.EndsWithOrdinal(code.Substring(0, position), ".GetType("))
						{
							_checkCache.Add(cacheKey, true);
							return true;
						}
					}

					if (App.SourceLanguage == CodeLanguage.CPlusCode || App.TargetLanguage == CodeLanguage.CPlusCode)
					{
						if (endPosition < code.Length && code[endPosition] == ':' && Extensions.StartsWithOrdinal(code.Substring(endPosition), "::typeid"))
						{
							_checkCache.Add(cacheKey, true);
							return true;
						}
					}

					if (App.SourceLanguage == CodeLanguage.JavaCode || App.TargetLanguage == CodeLanguage.JavaCode)
					{
						if (endPosition < code.Length && code[endPosition] == '.' && Extensions.StartsWithOrdinal(code.Substring(endPosition), ".class"))
						{
							_checkCache.Add(cacheKey, true);
							return true;
						}
					}

					// With no word before it, a name followed directly by another word passes only
					// if that word is an operator accepted for the target language, or one
					// accepted for any language below. For C#, "Foo is Bar" passes but "Foo Bar"
					// rejects.
					if (precedingWord.Length == 0 && IdentifierHelper.IsIdentifierLetter(FollowingChar))
					{
						wordText = IdentifierHelper.GetLeadingQualifiedIdentifier(code.Substring(endPosition));

						if (wordText.Length == 0)
						{
							// This early return is not stored in _checkCache, so the same input
							// repeats the work on later calls.
							return true;
						}

						bool OperatorIsValid = false;

						if (App.TargetLanguage == CodeLanguage.CSharpCode)
						{
							if (wordText == "is" || wordText == "as" || wordText == "in")
							{
								OperatorIsValid = true;
							}
						}
						else if (App.TargetLanguage == CodeLanguage.VBCode)
						{
							switch (wordText)
							{
								case "Is":
								case "IsNot":
								case "Or":
								case "OrElse":
								case "And":
								case "AndAlso":
								case "Then":
								case "In":
								case "As":
									OperatorIsValid = true;
									break;
							}
						}
						else if (App.TargetLanguage == CodeLanguage.JavaCode)
						{
							if (wordText == "instanceof" || wordText == "is")
							{
								OperatorIsValid = true;
							}
						}
						else if (App.TargetLanguage == CodeLanguage.CPlusCode)
						{
							if (wordText == "in")
							{
								OperatorIsValid = true;
							}
						}

						if (!OperatorIsValid)
						{
							// "Is", "IsNot" and "DorbevoIntDiv" are accepted whatever the target
							// language.
							if (wordText == "Is" || wordText == "IsNot")
							{
								OperatorIsValid = true;
							}
							else if (wordText == "DorbevoIntDiv")
							{
								OperatorIsValid = true;
							}
						}

						if (!OperatorIsValid)
						{
							_checkCache.Add(cacheKey, true);
							return true;
						}
					}
				}
			}
		}

		if (isTypeName)
		{
			if (FollowingChar == '(' && !allowParentheses)
			{
				_checkCache.Add(cacheKey, true);
				return true;
			}

			// At class level an unqualified name that GlobalVars.IsLocal matches is rejected as a type
			// name.
			if (!PattrnIsQualified && scope == DimConversionTypes.ClassLevel && GlobalVars.IsLocal(identifier))
			{
				_checkCache.Add(cacheKey, true);
				return true;
			}
		}

		// From here memberInfo's flags decide; none of these checks run for a type name, which has
		// no memberInfo.
		if (memberInfo != null)
		{
			if (qualifierStart > 0)
			{
				// For members with none of namespaceImports, locatorOption or objectOriented, a
				// reference must start the code or follow only "for(" (spaces ignored); any other
				// text before it rejects.
				if (!memberInfo.namespaceImports && !memberInfo.locatorOption && !memberInfo.objectOriented)
				{
					string precedingText;
					precedingText = code.Substring(0, qualifierStart).Trim();

					if (precedingText.Length > 0)
					{
						if (precedingText.IndexOf('(') == -1 || Extensions.RemoveWhiteSpace(precedingText) != "for(")
						{
							_checkCache.Add(cacheKey, true);
							return true;
						}
					}
				}

				// For members that are not objectOriented, a reference right after the new keyword
				// rejects.
				if (!memberInfo.objectOriented && Extensions.EndsWithOrdinal(code.Substring(0, qualifierStart).TrimEnd(), Keywords.NewKeyword))
				{
					_checkCache.Add(cacheKey, true);
					return true;
				}
			}

			// The parenthesis and variable checks below run only when memberInfo.removeBOM is
			// false.
			if (!memberInfo.removeBOM)
			{
				if (FollowingChar == '(')
				{
					if (allowParentheses)
					{
						argumentsStart = code.IndexOf('(', position);

						int argumentsEnd = BracketHelper.FindMatchingClose(code, argumentsStart, BracketType.Round);

						// With allowParentheses, a call with arguments rejects when
						// rejectArguments is set. It also rejects when the text from
						// qualifierStart to the last ")" of its chain of call parentheses is as
						// long as the whole trimmed code, meaning the call forms the entire
						// statement.
						if (argumentsEnd > -1 && BracketHelper.GetBracketContents(code, argumentsStart, argumentsEnd).Trim().Length > 0)
						{
							if (rejectArguments)
							{
								_checkCache.Add(cacheKey, true);
								return true;
							}

							int lastParen = BracketHelper.FindMatchingCloseOfChain(code, argumentsStart, BracketType.Round);

							if (code.Substring(qualifierStart, 1 + lastParen - qualifierStart).Length == code.Trim().Length)
							{
								_checkCache.Add(cacheKey, true);
								return true;
							}
						}
					}
				}

				// Without allowParentheses, non-empty parentheses reject and empty ones skip the
				// variable checks. With allowParentheses, or with no "(", the qualified or
				// unqualified variable checks below run instead.
				if (FollowingChar == '(' && !allowParentheses)
				{
					int openParen;

					openParen = code.IndexOf('(', position);

					if (BracketHelper.GetBracketContents(code, openParen, BracketType.Round).Trim().Length > 0)
					{
						_checkCache.Add(cacheKey, true);
						return true;
					}
				}
				else if (PattrnIsQualified)
				{
					// A qualified name whose full text from qualifierStart, such as "obj.Foo", is
					// known to GlobalVars.IsVariable rejects.
					string qualifiedText;
					qualifiedText = code.Substring(qualifierStart, endPosition - qualifierStart);

					if (GlobalVars.IsVariable(qualifiedText))
					{
						_checkCache.Add(cacheKey, true);
						return true;
					}
				}
				else
				{
					// An unqualified name that GlobalVars knows as a local or as a class member
					// rejects.
					if (GlobalVars.IsLocal(identifier))
					{
						_checkCache.Add(cacheKey, true);
						return true;
					}

					bool ignored;

					if (GlobalVars.IsClassMember(identifier, out ignored))
					{
						_checkCache.Add(cacheKey, true);
						return true;
					}
				}
			}

			// A member whose ElvaLin_g580 and _g581 flags are both set is handled like a
			// non-ElvaLin_g580 member in the comparisons and argument checks below.
			bool isIndexerProperty = (memberInfo.namespaceImports && memberInfo.removeBOM);

			// This block runs for members without namespaceImports, and for those that have both
			// namespaceImports and removeBOM.
			if (!memberInfo.namespaceImports || isIndexerProperty)
			{
				if (code.Length > endPosition)
				{
					string remainingText;
					remainingText = code.Substring(endPosition).Trim();

					// Checks the text after the name. "==", "!=", "<=" or ">=" rejects unless
					// locatorOption or isIndexerProperty is set; any other two-character operator
					// ending in "=", such as "+=", rejects; a lone "=" rejects. E.g. "Foo = 1"
					// leaves "= 1", whose second character is a space, so the last case applies.
					if (remainingText.Length >= 2)
					{
						if (remainingText[1] == '=')
						{
							if (remainingText[0] == '=' || remainingText[0] == '!' || remainingText[0] == '<' || remainingText[0] == '>')
							{
								if (!memberInfo.locatorOption && !isIndexerProperty)
								{
									_checkCache.Add(cacheKey, true);
									return true;
								}
							}
							else
							{
								_checkCache.Add(cacheKey, true);
								return true;
							}
						}
						else if (remainingText[0] == '=')
						{
							_checkCache.Add(cacheKey, true);
							return true;
						}
					}

					int callParen;
					string callText;

					// callParen is the "(" of an argument list found by
					// GlobalMembers.GetInitializerStartIndex, or -1 when there is none.
					callParen = GlobalMembers.GetInitializerStartIndex(code, position, identifier, out callText);

					if (callParen > -1)
					{
						// Argument counts are checked only when indentSize is positive, with
						// mapRowNum as the minimum and indentSize as the maximum. E.g. with
						// mapRowNum 1 and indentSize 2, "Foo(a, b, c)" counts 3 and rejects, and
						// "Foo()" counts 0 and rejects.
						if (memberInfo.indentSize > 0)
						{
							int callCloseParen = BracketHelper.FindMatchingClose(code, callParen, BracketType.Round);

							string argumentText;
							argumentText = BracketHelper.GetBracketContents(code, callParen, callCloseParen).Trim();

							int ArgCount;

							if (argumentText.Length == 0)
							{
								ArgCount = 0;
							}
							else
							{
								// Arguments are split on commas by _g1332.ElvaLin_g1370; e.g. "a,
								// f(b, c)" counts as 2 if that split skips nested commas.
								ArgCount = StringFunctions.SplitOutsideBrackets(argumentText, ',', false).Length;
							}

							// When ElvaLin_g270 is set only the minimum _g269 is enforced, so any
							// larger count passes; otherwise the count must fall within
							// _g269.._g582.
							if (memberInfo.defaultInstanceAtRuntime)
							{
								if (ArgCount < memberInfo.mapRowNum)
								{
									_checkCache.Add(cacheKey, true);
									return true;
								}
							}
							else if (ArgCount > memberInfo.indentSize || ArgCount < memberInfo.mapRowNum)
							{
								_checkCache.Add(cacheKey, true);
								return true;
							}
						}

						// A member access right after the call, as in "Foo(x).Bar", rejects unless
						// locatorOption or isIndexerProperty is set.
						if (!memberInfo.locatorOption && !isIndexerProperty)
						{
							int callEnd = BracketHelper.FindMatchingClose(code, callParen, BracketType.Round);

							if (callEnd > -1 && callEnd + 1 < code.Length && code[callEnd + 1] == '.')
							{
								_checkCache.Add(cacheKey, true);
								return true;
							}
						}
					}
					else
					{
						// With no argument list, a member that needs arguments (mapRowNum above 0)
						// rejects, and so does one with neither locatorOption nor
						// namespaceImports.
						if (memberInfo.mapRowNum > 0)
						{
							_checkCache.Add(cacheKey, true);
							return true;
						}

						if (!memberInfo.locatorOption && !memberInfo.namespaceImports)
						{
							_checkCache.Add(cacheKey, true);
							return true;
						}
					}
				}
				else if (memberInfo.removeBOM && memberInfo.mapRowNum > 0)
				{
					// When the name ends the code, a removeBOM member with mapRowNum above 0
					// rejects, since no argument list follows.
					_checkCache.Add(cacheKey, true);
					return true;
				}
			}
		}

		// Only an occurrence that passed every check is cached and returned as false.
		_checkCache.Add(cacheKey, false);

		return false;
	}

	/// <summary>
	/// Splits expression into a member name and its qualifier. On return, expression is trimmed and
	/// has any trailing ElementAt or ElementAtOrDefault call removed, and isElementAt says whether
	/// that happened. Outputs stay empty or false when the text is not a plain member access. E.g.
	/// "list.Items[0]" loses "[0]" and the last dot is at 4; if the expression helpers take "Items"
	/// and "list" as the two sides, memberName is "Items", qualifier "list" and isQualified true.
	/// </summary>
	internal static void _g591(ref string expression, out string memberName, out string qualifier, out bool isQualified, out bool isElementAt)
	{
		memberName = "";
		qualifier = "";
		isQualified = false;
		isElementAt = false;

		expression = expression.Trim();

		if (expression.Length == 0)
		{
			return;
		}

		isElementAt = StripElementAt(ref expression);

		char FirstChar;

		FirstChar = expression[0];

		if (!(IdentifierHelper.IsIdentifierStart(FirstChar) || FirstChar == '('))
		{
			return;
		}

		// A parenthesised start followed by an identifier, as in "(T)x", is a cast and gives no
		// member name.
		if (FirstChar == '(')
		{
			int IndexOfCloseParen;

			IndexOfCloseParen = BracketHelper.FindMatchingClose(expression, 0, BracketType.Round);

			if (IndexOfCloseParen > -1 && IndexOfCloseParen < expression.Length - 1)
			{
				char nextChar;
				nextChar = StringFunctions.NextNonWhitespaceChar(expression, IndexOfCloseParen + 1);

				if (IdentifierHelper.IsIdentifierStart(nextChar))
				{
					return;
				}
			}
		}

		string baseExpression;

		baseExpression = expression;

		char LastChar;

		LastChar = baseExpression[baseExpression.Length - 1];

		// Strips, in order, trailing indexers, then a call's parentheses, then generic "<...>" or
		// "(Of ...)" type arguments, so the member name ends up as the last text. An indexer or
		// call whose opening bracket is at 0 or unmatched stops the parse.
		if (LastChar == ']')
		{
			int IndexOfOpenBkt;

			IndexOfOpenBkt = BracketHelper.FindMatchingOpenOfChain(baseExpression, baseExpression.Length - 1, BracketType.Square);

			if (IndexOfOpenBkt > 0)
			{
				baseExpression = baseExpression.Substring(0, IndexOfOpenBkt).TrimEnd();
			}
			else
			{
				return;
			}
		}

		LastChar = baseExpression[baseExpression.Length - 1];

		int openParen;

		if (LastChar == ')')
		{
			openParen = BracketHelper.FindMatchingOpen(baseExpression, baseExpression.Length - 1, BracketType.Round);

			if (openParen > 0)
			{
				baseExpression = baseExpression.Substring(0, openParen).TrimEnd();
			}
			else
			{
				return;
			}
		}

		if (baseExpression.Length > 0)
		{
			LastChar = baseExpression[baseExpression.Length - 1];

			int openAngle;

			if (LastChar == '>')
			{
				openAngle = BracketHelper.FindGenericOpen(baseExpression, baseExpression.Length - 1);

				if (openAngle > -1)
				{
					baseExpression = baseExpression.Substring(0, openAngle).TrimEnd();
				}
			}
			else if (LastChar == ')')
			{
				openParen = BracketHelper.FindMatchingOpen(baseExpression, baseExpression.Length - 1, BracketType.Round);

				if (openParen > -1 && Extensions.StartsWithOrdinal(baseExpression.Substring(openParen), "(Of "))
				{
					baseExpression = baseExpression.Substring(0, openParen).TrimEnd();
				}
			}
		}


		int lastDot;

		lastDot = StringFunctions.LastIndexOfInCode(baseExpression, '.', baseExpression.Length - 1);

		if (lastDot > -1)
		{
			// The last dot counts only when the text after it is one whole expression. The
			// qualifier must then cover all the text before the dot; if it is shorter, as it would
			// be for "a + b.c", memberName is cleared.
			if (GlobalMembers.GetNextExpression(baseExpression, lastDot, OperatorPrecedence.None) == baseExpression.Substring(lastDot + 1))
			{
				memberName = IdentifierHelper.GetLeadingIdentifier(baseExpression.Substring(lastDot + 1));

				qualifier = GlobalMembers.GetLastExpression(baseExpression, lastDot, OperatorPrecedence.None);

				if (qualifier.Length > 0)
				{
					if (qualifier.Length < baseExpression.Substring(0, lastDot).Length)
					{
						memberName = "";
						return;
					}

					isQualified = true;

					// When the qualifier opens with a parenthesised group followed by more text
					// and the whitespace test holds, the qualifier is cut to the text after that
					// group.
					if (qualifier[0] == '(' && StringFunctions.NextNonWhitespaceChar(qualifier, 0) != '(')
					{
						int closeParen = BracketHelper.FindMatchingClose(qualifier, 0, BracketType.Round);

						if (closeParen > -1 && closeParen != qualifier.Length - 1 && closeParen + 1 < qualifier.Length)
						{
							qualifier = qualifier.Substring(closeParen + 1).Trim();
							return;
						}
					}
				}
			}
		}
		else
		{
			// With no dot, the expression gives a member name only when it is one whole
			// expression.
			if (GlobalMembers.GetNextExpression(baseExpression, -1, OperatorPrecedence.None) == baseExpression)
			{
				memberName = IdentifierHelper.GetLeadingIdentifier(baseExpression);
			}
		}
	}

	/// <summary>
	/// Removes a trailing ".ElementAt(...)" or ".ElementAtOrDefault(...)" call and returns true;
	/// e.g. "x.ElementAt(i)" becomes "x". The longer name needs its own test because text ending in
	/// ".ElementAtOrDefault" does not end in ".ElementAt".
	/// </summary>
	private static bool StripElementAt(ref string expression)
	{
		if (expression.Length > 0 && expression[expression.Length - 1] == ')')
		{
			int openParen;

			openParen = BracketHelper.FindMatchingOpen(expression, expression.Length - 1, BracketType.Round);

			if (openParen > -1)
			{
				if (Extensions.EndsWithOrdinal(expression.Substring(0, openParen), ".ElementAt"))
				{
					int elementAtIndex;

					elementAtIndex = Extensions.LastIndexOfOrdinal(expression, ".ElementAt", openParen);

					expression = expression.Substring(0, elementAtIndex);

					return true;
				}
				else if (Extensions.EndsWithOrdinal(expression.Substring(0, openParen), ".ElementAtOrDefault"))
				{
					int elementAtIndex;

					elementAtIndex = Extensions.LastIndexOfOrdinal(expression, ".ElementAtOrDefault", openParen);

					expression = expression.Substring(0, elementAtIndex);

					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Returns whether expression has the bracket and argument shape allowed for memberKind, with
	/// between minArgs and maxArgs arguments. isIndexed reports a trailing "[...]", or a field or
	/// property with non-empty parentheses. An empty expression returns false.
	/// </summary>
	internal static bool _g592(string expression, MemberCategory memberKind, string memberName, int maxArgs, int minArgs, bool isStatic, out bool isIndexed)
	{
		isIndexed = false;

		if (expression.Length == 0)
		{
			return false;
		}

		int openBracket;

		// isIndexed is set even when the chain's opening bracket is at 0 and nothing is stripped.
		if (expression[expression.Length - 1] == ']')
		{
			openBracket = BracketHelper.FindMatchingOpenOfChain(expression, expression.Length - 1, BracketType.Square);

			if (openBracket > 0)
			{
				expression = expression.Substring(0, openBracket).TrimEnd();
			}

			isIndexed = true;
		}

		bool EndsWithCloseParen;

		EndsWithCloseParen = (expression[expression.Length - 1] == ')');

		// For fields and properties, non-empty parentheses count as indexing and are accepted at
		// once. Empty ones reject a field and let a property go on to the argument checks.
		if (EndsWithCloseParen)
		{
			if (memberKind == MemberCategory.Fields || memberKind == MemberCategory.Properties)
			{
				int openParen;

				openParen = BracketHelper.FindMatchingOpen(expression, expression.Length - 1, BracketType.Round);

				if (openParen == -1)
				{
					return false;
				}

				if (BracketHelper.GetBracketContents(expression, openParen, expression.Length - 1).Trim().Length > 0)
				{
					isIndexed = true;

					return true;
				}

				if (memberKind == MemberCategory.Fields)
				{
					return false;
				}
			}
		}

		if (memberKind == MemberCategory.Methods || memberKind == MemberCategory.Properties)
		{
			if (EndsWithCloseParen)
			{
				int NewParen;

				NewParen = BracketHelper.FindMatchingOpen(expression, expression.Length - 1, BracketType.Round);

				if (NewParen == -1)
				{
					return false;
				}

				int CloseParen;

				// CloseParen is the first "(" of the whole chain of parenthesised groups. When it
				// differs from the last one, the check moves past any "(Of ...)" group to the
				// argument list and drops later groups. E.g. "Foo(a)(b)": the chain starts at 3
				// with its match at 5, so expression becomes "Foo(a)" and "a" is counted.
				CloseParen = BracketHelper.FindMatchingOpenOfChain(expression, expression.Length - 1, BracketType.Round);

				if (NewParen != CloseParen)
				{
					if (Extensions.StartsWithOrdinal(expression.Substring(CloseParen), "(Of "))
					{
						int typeArgumentsEnd;

						typeArgumentsEnd = BracketHelper.FindMatchingClose(expression, CloseParen, BracketType.Round);

						if (typeArgumentsEnd > -1 && StringFunctions.NextNonWhitespaceChar(expression, typeArgumentsEnd + 1) == '(')
						{
							CloseParen = expression.IndexOf('(', typeArgumentsEnd + 1);
						}
					}

					int argumentsEnd;

					argumentsEnd = BracketHelper.FindMatchingClose(expression, CloseParen, BracketType.Round);

					if (argumentsEnd > -1)
					{
						expression = expression.Substring(0, argumentsEnd + 1).TrimEnd();
					}
					else
					{
						return false;
					}
				}

				string arguments;

				arguments = BracketHelper.GetBracketContents(expression, CloseParen, BracketType.Round).Trim();

				if (arguments.Length == 0)
				{
					if (minArgs > 0)
					{
						return false;
					}
				}
				else
				{
					// With maxArgs 0, arguments are allowed only for an indexed property.
					// Otherwise the SplitOutsideBrackets count must lie in minArgs..maxArgs; e.g.
					// "Foo(a,b,c)" with maxArgs 2 fails.
					if (maxArgs == 0)
					{
						if (!isIndexed || memberKind != MemberCategory.Properties)
						{
							return false;
						}
					}
					else
					{
						string[] argumentList;
						argumentList = StringFunctions.SplitOutsideBrackets(arguments, ',', false);

						if (argumentList.Length < minArgs || argumentList.Length > maxArgs)
						{
							return false;
						}
					}
				}
			}
			else if (memberKind == MemberCategory.Methods)
			{
				// A method written without parentheses passes only when it needs no arguments.
				if (minArgs > 0)
				{
					return false;
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Returns true when a qualified match is excluded by the enum-type test on its qualifier.
	/// </summary>
	private static bool IsExcludedQualifier(string code, string qualifier, string identifier, int position)
	{
		char nextChar;
		if (position + identifier.Length < code.Length)
		{
			nextChar = StringFunctions.NextNonWhitespaceChar(code, position + identifier.Length);
		}
		else
		{
			nextChar = '\0';
		}

		// code[position - 2] is the character just before the dot, which is the last character of
		// the qualifier, so a qualifier ending in ")" is never excluded.
		switch (nextChar)
		{
			case '(':
			case '=':
				break;
			default:
				if (position > 1)
				{
					// Unless followed by "(" or "=", a match whose qualifier CommonConverter._g86 accepts
					// is excluded, except when the character two before is ")" or the name is
					// ToString or GetEnumerator.
					if (code[position - 2] != ')' && identifier != "ToString" && identifier != "GetEnumerator" && CommonConverter.IsEnumType(qualifier))
					{
						return true;
					}
				}
				break;
		}

		return false;
	}

	/// <summary>
	/// Returns true when qualifier rules out a match for className and false when it fits; callers
	/// reject on true. Results are stored in _qualifierCache under a key built from every argument,
	/// with "|" before containingClassName.
	/// </summary>
	internal static bool _g593(DimConversionTypes scope, string className, bool isGenericClass, string baseClassNames, bool isStatic, string qualifier, string containingClassName, CodeOrigin codeOrigin, string arraySuffix)
	{
		if (qualifier.Length == 0)
		{
			return true;
		}

		string cacheKey = Convert.ToString(qualifier) + Convert.ToString(className) + Convert.ToString(isGenericClass) + Convert.ToString(baseClassNames) + Convert.ToString((int)codeOrigin) + Convert.ToString((int)scope) + Convert.ToString(isStatic);
		cacheKey += arraySuffix + "|" + containingClassName;
		bool cachedResult;
		if (_qualifierCache.TryGetValue(cacheKey, out cachedResult))
		{
			return cachedResult;
		}

		// A static member reached through a qualifier ending in ")" is rejected.
		if (isStatic && Extensions.EndsWith(qualifier, ')'))
		{
			_qualifierCache.Add(cacheKey, true);
			return true;
		}

		string[] ClassNames;
		// At ClassLevel, a static reference fits when the qualifier names className, is
		// Keywords.ThisReference or Keywords.BaseReference, or names one of the ";"-separated
		// baseClassNames. E.g. "A;B;" is trimmed to "A;B" and split into two names.
		if (scope == DimConversionTypes.ClassLevel)
		{
			if (isStatic)
			{
				if (TypeInference.TypeNamesMatch(qualifier, className))
				{
					_qualifierCache.Add(cacheKey, false);
					return false;
				}

				if (qualifier == Keywords.ThisReference || qualifier == Keywords.BaseReference)
				{
					_qualifierCache.Add(cacheKey, false);
					return false;
				}

				if (baseClassNames.Length > 0)
				{
					ClassNames = StringFunctions.SplitOutsideBrackets(baseClassNames.Trim(new char[] {';'}), ';', false);

					for (int i = 0; i < ClassNames.Length; i++)
					{
						if (TypeInference.TypeNamesMatch(qualifier, ClassNames[i]))
						{
							_qualifierCache.Add(cacheKey, false);
							return false;
						}
					}
				}

				_qualifierCache.Add(cacheKey, true);
				return true;
			}
			else
			{
				if (qualifier == Keywords.ThisReference || qualifier == Keywords.BaseReference)
				{
					_qualifierCache.Add(cacheKey, false);
					return false;
				}

				string resolvedName, resolvedTypeParameters, resolvedSuffix;

				// At ClassLevel, an instance reference fits when the qualifier's inferred type
				// matches PreprocessDirectiveStack.TypeAndNamespaceNesting or inherits from
				// containingClassName; a qualifier whose type cannot be inferred rejects.
				if (TypeInference.TryGetExpressionType(qualifier, false, out resolvedName, out resolvedTypeParameters, out resolvedSuffix))
				{
					if (TypeInference.TypeNamesMatch(resolvedName, PreprocessDirectiveStack.TypeAndNamespaceNesting))
					{
						_qualifierCache.Add(cacheKey, false);
						return false;
					}

					int typeParameterCount;

					typeParameterCount = StaticVars.GetTypeArgumentCount(resolvedTypeParameters);

					if (TypeMembers.InheritsFrom(resolvedName, typeParameterCount, (resolvedTypeParameters.Length > 0), containingClassName, isGenericClass))
					{
						_qualifierCache.Add(cacheKey, false);
						return false;
					}

					_qualifierCache.Add(cacheKey, true);
					return true;
				}
				else
				{
					_qualifierCache.Add(cacheKey, true);
					return true;
				}
			}
		}

		bool NotInNamespace = true;

		// Outside ClassLevel, a static reference fits when the qualifier names className, or names
		// a type that TypeMembers.InheritsFrom relates to className.
		if (isStatic)
		{
			if (TypeInference.TypeNamesMatch(qualifier, className))
			{
				_qualifierCache.Add(cacheKey, false);
				return false;
			}

			if (TypeMembers.InheritsFrom(qualifier, 0, false, className, isGenericClass))
			{
				_qualifierCache.Add(cacheKey, false);
				return false;
			}

			if (!NotInNamespace)
			{
				_qualifierCache.Add(cacheKey, true);
				return true;
			}
		}

		if (!isStatic || NotInNamespace)
		{
			string foundName, foundTypeParameters, foundSuffix;

			// The qualifier's type is inferred, with the second argument true only for
			// SystemAssemblyCode and CustomAssemblyCode origins. Array-ness must agree with
			// arraySuffix (except that an array type fits className "System.Array"), generic-ness
			// must agree with isGenericClass, and the name must match className. Anything else,
			// including a type that cannot be inferred, rejects.
			TypeInference.TryGetExpressionType(qualifier, (codeOrigin == CodeOrigin.SystemAssemblyCode || codeOrigin == CodeOrigin.CustomAssemblyCode), out foundName, out foundTypeParameters, out foundSuffix);

			if (foundName.Length > 0)
			{
				if (foundSuffix.Length > 0 && arraySuffix.Length == 0)
				{
					if (className == "System.Array")
					{
						_qualifierCache.Add(cacheKey, false);
						return false;
					}

					_qualifierCache.Add(cacheKey, true);
					return true;
				}

				if (foundSuffix.Length == 0 && arraySuffix.Length > 0)
				{
					_qualifierCache.Add(cacheKey, true);
					return true;
				}

				if (isGenericClass != foundTypeParameters.Length > 0)
				{
					_qualifierCache.Add(cacheKey, true);
					return true;
				}

				if (TypeInference.TypeNamesMatch(foundName, className))
				{
					_qualifierCache.Add(cacheKey, false);
					return false;
				}
			}

			_qualifierCache.Add(cacheKey, true);
			return true;
		}

		_qualifierCache.Add(cacheKey, false);
		return false;
	}

	/// <summary>
	/// Stores ElvaLin_g590 results keyed on the full code text plus flags. It only grows until _g67
	/// clears it. Dictionary.Add throws on a duplicate key, so entries are added only after a
	/// TryGetValue miss.
	/// </summary>
	static private System.Collections.Generic.Dictionary<string, bool> _checkCache = new System.Collections.Generic.Dictionary<string, bool>();
	/// <summary>
	/// Stores _g593 results; it is also cleared only by _g67.
	/// </summary>
	static private System.Collections.Generic.Dictionary<string, bool> _qualifierCache = new System.Collections.Generic.Dictionary<string, bool>();
#endregion CheckCode
}
