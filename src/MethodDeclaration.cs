/*
 * Holds the parsed state of one Visual Basic method, property, operator or constructor declaration
 * while its line is rewritten into C# declaration text. convert is the main step: it swaps
 * modifiers and keywords, converts the parameter list and return type, and stores flags (kind,
 * getter/setter, indexer, parameterized property, abstract, shared) and the return type parts in
 * fields. The other methods read those fields to emit more code. handleReturnType inserts a
 * temporary return variable, insertSetterMethod adds a Set_ sub, writeInterfaceImplementations
 * writes forwarding interface members, and writeOptionalParameterOverloads writes shorter
 * overloads. convert must therefore run on an instance before those helpers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LorriVik;

internal class MethodDeclaration
{
	/// <summary>
	/// convert resets isFunction, isProperty and isOperator to false and then sets at most one of
	/// them. It tests Function first, then Property, then Operator. All three false means the line
	/// was treated as a Sub.
	/// </summary>
	internal bool isFunction;
	internal bool isProperty;
	internal bool isOperator;
	internal bool isShared;
	/// <summary>
	/// Only set for properties: ReadOnly gives getter only, WriteOnly gives setter only, and
	/// neither keyword gives both. insertSetterMethod, reportParameterizedPropertyConversion and
	/// the overload and implementation writers branch on these two flags.
	/// </summary>
	internal bool hasGetter;
	internal bool hasSetter;
	/// <summary>
	/// convert resets this to false and sets it only when array bounds extraction produced a suffix
	/// for the return type. DefaultReturnValue then returns null instead of a type default.
	/// </summary>
	internal bool hasReturnTypeSuffix;
	internal bool isInterfaceMember;
	internal bool isConstructor;
	internal bool wasConstructor;
	internal bool isIterator;
	internal int startIndex;
	internal bool overloaded;
	internal int endIndex;
	internal bool isGeneric;
	internal int overloadCount;
	/// <summary>
	/// True for a property declared with parameters but without Default. Such a property is emitted
	/// as methods (Set_ sub, overload setters) rather than as a C# property or indexer.
	/// </summary>
	internal bool isParameterizedProperty;
	/// <summary>
	/// Set when the return type came from a type character on the method name. convert strips that
	/// character from the statement, and handleReturnType then also tries the name without its last
	/// character.
	/// </summary>
	internal bool nameHasTypeCharacter;
	internal bool isAsync;
	/// <summary>
	/// Built near the end of convert's Function/Property/Operator branch from the converted type,
	/// type arguments and suffix. It stays null for a Sub, and getVariableType returns it as is.
	/// </summary>
	private ConversionTarget returnTypeInfo;
	/// <summary>
	/// True for a property with parameters and the Default keyword, which convert rewrites as
	/// this[...]. writeInterfaceImplementations can turn it back off and mark the member as a
	/// parameterized property instead.
	/// </summary>
	private bool isIndexer;
	private bool hasOptionalParameters;
	private bool hasParamArray;
	private bool isAbstract;
	private bool isVirtual;
	private bool isOverride;
	private bool isSealed;
	private bool hasNoBody;
	/// <summary>
	/// convert never assigns name. convertConstructorName sets it for constructors, and otherwise
	/// it must be set from outside before the helpers that build Set_, temp and overload names run.
	/// </summary>
	internal string name = "";
	/// <summary>
	/// An empty setterParameterName makes the setter use Keywords.Value, and an empty
	/// setterAccessModifier makes it fall back to accessModifier.
	/// </summary>
	internal string setterParameterName = "";
	internal string setterAccessModifier = "";
	/// <summary>
	/// Raw Visual Basic parameter text from between the outer parentheses, taken before conversion.
	/// When a base variant's ByRef count differs, it is replaced by that variant's text. It is
	/// empty when the list is empty.
	/// </summary>
	internal string parameters = "";
	internal string initialLeadingWhitespace = "";
	private string accessModifier = "";
	private string returnTypeAttributes = "";
	private string convertedReturnType = "";
	private string convertedTypeArguments = "";
	/// <summary>
	/// returnType, returnTypeArguments and returnArrayClause hold Visual Basic text. They are
	/// concatenated back into a VB type in makeArrayStatement and insertSetterMethod.
	/// convertedReturnType, convertedTypeArguments and returnTypeSuffix hold the C# form.
	/// </summary>
	private string returnType = "";
	private string returnTypeSuffix = "";
	private string returnArrayClause = "";
	private string returnTypeArguments = "";

	/// <summary>
	/// Words that prefixParameterAdditions rewrites to name_word inside the statement.
	/// </summary>
	private List<string> parameterAdditions = new List<string>();
	/// <summary>
	/// Body lines queued for the Set_ sub. insertSetterMethod inserts them and then clears the
	/// list. reportParameterizedPropertyConversion and writeInterfaceImplementations can discard
	/// them.
	/// </summary>
	private List<string> extraOverloadAdditions = new List<string>();

	internal MethodDeclaration()
	{
	}

	internal MethodDeclaration clone
	{
		get
		{
			// MemberwiseClone is shallow, so without the next two lines the clone and the original
			// would share both list objects, and additions to one would show up in the other.
			MethodDeclaration result = (MethodDeclaration)this.MemberwiseClone();
			result.parameterAdditions = CollectionExtensions.Copy<string>(parameterAdditions, null);
			result.extraOverloadAdditions = CollectionExtensions.Copy<string>(extraOverloadAdditions, null);
			return result;
		}
	}

	internal void handleReturnType(List<string> intermediateFileContent, int elementStart, ref int arraySubscript, string initialLeadingWhitespace, ConversionState methodInfo)
	{
		// Cleared first so that the length test further down reflects only this call's result.
		methodInfo._g2082 = "";
		methodInfo._g2083 = "";
		if (LineConversion.IsFunctionNameUsedAsVariable(intermediateFileContent, name, elementStart + 1, isProperty))
		{
			methodInfo._g2082 = "temp" + name.TrimStart('@');
			methodInfo._g2083 = makeArrayStatement(methodInfo._g2082, initialLeadingWhitespace);
			if (!isProperty)
			{
				arraySubscript = arraySubscript + 1;
				intermediateFileContent.Insert(arraySubscript, methodInfo._g2083);
			}
		}
		else if (nameHasTypeCharacter)
		{
			// Drops the type character: "Total$" is checked as "Total", which gives "tempTotal".
			// This is tried only when the full name was not found.
			string strippedName = name.Substring(0, name.Length - 1);
			if (LineConversion.IsFunctionNameUsedAsVariable(intermediateFileContent, strippedName, elementStart + 1, isProperty))
			{
				methodInfo._g2082 = "temp" + strippedName.TrimStart('@');
				methodInfo._g2083 = makeArrayStatement(methodInfo._g2082, initialLeadingWhitespace);
				if (!isProperty)
				{
					arraySubscript = arraySubscript + 1;
					intermediateFileContent.Insert(arraySubscript, methodInfo._g2083);
				}
			}
		}
		if (methodInfo._g2082.Length > 0)
		{
			// Registers the temp as a member with the converted return type parts. It passes
			// _g2102._g1479, or an empty string when _g2102 is null, and sets one flag when a
			// return type suffix exists.
			GlobalVars.AddMember(methodInfo._g2082, methodInfo._g2102 == null ? "" : methodInfo._g2102._g1479, false, "", ConvertedReturnType, ConvertedTypeArguments, ReturnTypeSuffix, false, false, (ReturnTypeSuffix.Length > 0), false, false, false, false, false, false, false);
		}
	}

	internal bool HasOptionalParameters
	{
		get
		{
			return hasOptionalParameters;
		}
	}

	internal bool HasParamArray
	{
		get
		{
			return hasParamArray;
		}
	}

	internal string ReturnTypeAttributes
	{
		get
		{
			return returnTypeAttributes;
		}
	}

	internal string ConvertedReturnType
	{
		get
		{
			return convertedReturnType;
		}
	}

	internal string ConvertedTypeArguments
	{
		get
		{
			return convertedTypeArguments;
		}
	}

	internal string ReturnTypeSuffix
	{
		get
		{
			return returnTypeSuffix;
		}
	}

	/// <summary>
	/// Array-like returns (with a suffix) default to null. Other returns take the default for the
	/// converted type and type arguments.
	/// </summary>
	internal string DefaultReturnValue
	{
		get
		{
			if (hasReturnTypeSuffix)
			{
				return Keywords.Null;
			}
			return DeclarationHelpers.GetDefaultValue(convertedReturnType, convertedTypeArguments, false);
		}
	}

	internal void addToParameters(string parameterAddition)
	{
		parameterAdditions.Add(parameterAddition);
	}

	internal void addToOverloads(string extraOverloadAddition)
	{
		extraOverloadAdditions.Add(extraOverloadAddition);
	}

	/// <summary>
	/// Only records a status note; the statement is left unchanged. Getter plus setter gives the
	/// divide-into-two-methods note, setter only gives rewritten-as-set, and getter only gives
	/// rewritten-as-function. Any setter also discards queued setter body lines.
	/// </summary>
	internal void reportParameterizedPropertyConversion(ref string nextStatement)
	{
		if (hasSetter)
		{
			extraOverloadAdditions.Clear();
			if (hasGetter)
			{
				StatusList.AddAStatusMessage(ConversionNote.ParameterizedPropertyDivideIntoTwoMethods);
			}
			else
			{
				StatusList.AddAStatusMessage(ConversionNote.ParameterizedPropertyRewrittenAsSet);
			}
		}
		else
		{
			StatusList.AddAStatusMessage(ConversionNote.ParameterizedPropertyRewrittenAsFunction);
		}
	}

	/// <summary>
	/// Adds a Visual Basic "Sub Set_Name(...)" line after index for a parameterized property, but
	/// only in an interface, when abstract, or when the property has a setter. index ends on the
	/// last inserted line. Body lines and End Sub are added only for concrete members, so interface
	/// and abstract versions get the declaration alone.
	/// </summary>
	internal void insertSetterMethod(string nextStatement, List<string> lines, ref int index, bool isInterfaceDeclaration)
	{
		if (isParameterizedProperty)
		{
			if (isInterfaceDeclaration || isAbstract || hasSetter)
			{
				string leadingWhitespace = StringFunctions.GetLeadingWhitespace(nextStatement);
				string valueName;
				if (setterParameterName.Length > 0)
				{
					valueName = setterParameterName;
				}
				else
				{
					valueName = Keywords.Value;
				}
				string access;
				if (setterAccessModifier.Length > 0)
				{
					access = setterAccessModifier;
				}
				else
				{
					access = accessModifier;
				}
				// Modifier order is access, Shared, NotOverridable, Overrides, Overridable,
				// MustOverride. For example, access "Public" with isShared and isOverride gives
				// "Public Shared Overrides ".
				string modifiers;
				if (access.Length > 0)
				{
					if (isShared)
					{
						modifiers = access + " " + Keywords.Shared + " ";
					}
					else
					{
						modifiers = access + " ";
					}
				}
				else if (isShared)
				{
					modifiers = Keywords.Shared + " ";
				}
				else
				{
					modifiers = "";
				}
				if (isSealed)
				{
					modifiers = modifiers + Keywords.NotOverridable + " ";
				}
				if (isOverride)
				{
					modifiers = modifiers + Keywords.Overrides + " ";
				}
				if (isVirtual)
				{
					modifiers = modifiers + Keywords.Overridable + " ";
				}
				if (isAbstract)
				{
					modifiers = modifiers + Keywords.MustOverride + " ";
				}
				string parameterList = parameters;
				// ByVal is removed from the copied list; the appended value parameter carries its
				// own byval.
				StringFunctions.ReplaceWord(ref parameterList, Keywords.ByVal + " ", "", true);
				int equalsLoc = -1;
				int endLoc, commaLoc;
				// Strips each default value, from "=" up to the next comma or the end, together
				// with one space before it. For example, "x As Integer = 5, y As String" first
				// loses the space, then "= 5", giving "x As Integer, y As String". The loop ends
				// when no "=" remains.
				while ((equalsLoc = parameterList.IndexOf('=')) > -1)
				{
					if (parameterList[equalsLoc - 1] == ' ')
					{
						parameterList = parameterList.Remove(equalsLoc - 1, 1);
						equalsLoc--;
					}
					endLoc = -1;
					commaLoc = parameterList.IndexOf(',', equalsLoc);
					if (commaLoc > -1)
					{
						endLoc = commaLoc;
					}
					else
					{
						endLoc = parameterList.Length;
					}
					if (endLoc <= -1)
					{
						break;
					}
					parameterList = parameterList.Remove(equalsLoc, endLoc - equalsLoc);
				}
				// The value parameter is appended after the index parameters and typed with the
				// property's Visual Basic return type text, including type arguments and array
				// clause.
				string setterDeclaration = leadingWhitespace + modifiers + Keywords.Sub + " " + Keywords.Set + "_" + name + "(" + parameterList + ", byval " + valueName + " as " + returnType + returnTypeArguments + returnArrayClause + ")";
				index = index + 1;
				lines.Insert(index, setterDeclaration);
				if (!isInterfaceDeclaration && !isAbstract)
				{
					foreach (string line in extraOverloadAdditions)
					{
						index = index + 1;
						lines.Insert(index, line);
					}
					extraOverloadAdditions.Clear();
					index = index + 1;
					lines.Insert(index, leadingWhitespace + "End Sub");
				}
			}
		}
	}

	/// <summary>
	/// Builds a Visual Basic Dim line for the temp return variable. If DefaultReturnValue yields
	/// "0" and returnType is "Integer", the result is "Dim tempCount As Integer = 0" with the given
	/// indent. The initializer is left off when the default is empty.
	/// </summary>
	private string makeArrayStatement(string originalArrayName, string initialLeadingWhitespace)
	{
		string defaultValue = DefaultReturnValue;
		string initializer;
		if (defaultValue.Length > 0)
		{
			initializer = " = " + defaultValue;
		}
		else
		{
			initializer = "";
		}
		return initialLeadingWhitespace + "Dim " + originalArrayName + " As " + returnType + returnTypeArguments + returnArrayClause + initializer;
	}

	/// <summary>
	/// Replaces " void New" with the declared class name. With an empty className it writes a
	/// placeholder instead, records a note, sets name to "" (so prefixParameterAdditions does
	/// nothing) and reports missingClassName.
	/// </summary>
	internal void convertConstructorName(ref string nextStatement, string className, out bool missingClassName)
	{
		if (className.Length == 0)
		{
			StringFunctions.ReplaceWord(ref nextStatement, " " + Keywords.Void + " " + Keywords.New, " " + SharedHelpers.ClassNamePlaceholder, false);
			StatusList.AddAStatusMessage(ConversionNote.ConstructorButNoType);
			name = "";
			missingClassName = true;
			return;
		}
		missingClassName = false;
		name = cGeneral2.GetDeclaredName(className);
		StringFunctions.ReplaceWord(ref nextStatement, " " + Keywords.Void + " " + Keywords.New, " " + name, false);
	}

	/// <summary>
	/// Splits the Implements list (commas inside brackets are not separators) and trims each entry.
	/// Each entry's "(Of ...)" clause becomes angle brackets, and the entry is matched against
	/// Default members or inherited interfaces. The statement is then cut just before the
	/// Implements keyword.
	/// </summary>
	internal void handleImplementsClause(ref string nextStatement, out bool hasImplementsClause, out string[] implementedMembers)
	{
		hasImplementsClause = false;
		implementedMembers = null;
		int implementsLoc = StringFunctions.IndexOfUnqualifiedWord(nextStatement, Keywords.Implements + " ", 0);
		if (implementsLoc > -1)
		{
			hasImplementsClause = true;
			// The substring starts right after the keyword, so each entry keeps a leading space
			// until the Trim below.
			string implementsList = nextStatement.Substring(implementsLoc + Keywords.Implements.Length);
			implementedMembers = StringFunctions.SplitOutsideBrackets(implementsList, ',', false);
			for (int i = 0; i < implementedMembers.Length; i++)
			{
				implementedMembers[i] = implementedMembers[i].Trim();
				int dotLoc = implementedMembers[i].LastIndexOf('.');
				string interfaceName;
				if (dotLoc > -1)
				{
					interfaceName = implementedMembers[i].Substring(0, dotLoc);
				}
				else
				{
					return;
				}
				int ofLoc = StringFunctions.IndexOfInCode(implementedMembers[i], "(Of ", 0, false, true, false);
				if (ofLoc > -1)
				{
					int closeLoc = BracketHelper.FindMatchingClose(implementedMembers[i], ofLoc, BracketType.Round);
					if (closeLoc > -1)
					{
						string genericClause = implementedMembers[i].Substring(ofLoc, 1 + closeLoc - ofLoc);
						string convertedGenericClause = InstantCSharp.StaticVars.ConvertOfKeyToAngleBrackets(genericClause);
						StringFunctions.ReplaceAt(ref implementedMembers[i], ofLoc, genericClause.Length, convertedGenericClause);
						// The bracket conversion changes the entry's length, so the last dot is
						// found again before the member name is cut out.
						dotLoc = implementedMembers[i].LastIndexOf('.');
					}
				}
				// For a property line without Default, the interface's indexers are looked up. If
				// one matches the member name, "Property" becomes "Default Property" so convert
				// later treats the member as an indexer.
				if (StringFunctions.IndexOfUnqualifiedWord(nextStatement, Keywords.Property, 0) > -1 && StringFunctions.IndexOfUnqualifiedWord(nextStatement, Keywords.Default, 0) == -1)
				{
					InstantCSharp.StaticVars.SplitTypeNameAndKey(interfaceName, out string interfaceBase, out string interfaceGenerics);
					List<IndexerRecord> defaultMembers = new VariableTypeInfo(interfaceBase, interfaceGenerics, "", false, new IndexPairs(), false).Indexers;
					if (defaultMembers != null)
					{
						string memberName = implementedMembers[i].Substring(dotLoc + 1);
						foreach (IndexerRecord member in defaultMembers)
						{
							if (member.LookFor == memberName)
							{
								StringFunctions.ReplaceWord(ref nextStatement, Keywords.Property, StringFunctions.CapitalizeFirst(Keywords.Default) + " " + StringFunctions.CapitalizeFirst(Keywords.Property), false);
								// Found again because inserting "Default " shifted the text.
								// Without this, the cut at the end of the method would land in the
								// wrong place.
								implementsLoc = StringFunctions.IndexOfUnqualifiedWord(nextStatement, Keywords.Implements + " ", 0);
								break;
							}
						}
					}
				}
				else
				{
					string memberName = implementedMembers[i].Substring(dotLoc + 1);
					// A member name not recorded globally is looked up along the interface's base
					// chain. The entry is rewritten to "Base.Member" for the first base that
					// records it, and the search stops when GetInterfaceBase returns an empty
					// string.
					if (!GlobalVars.HasRecordedName(memberName))
					{
						bool searching = true;
						string namespaceName = interfaceName;
						while (searching)
						{
							string parentNamespace = CodeDetailsPass.GetInterfaceBase(namespaceName);
							if (parentNamespace.Length == 0)
							{
								searching = false;
							}
							else if (GlobalVars.HasRecordedNameInClass(parentNamespace, memberName))
							{
								implementedMembers[i] = parentNamespace + "." + memberName;
								searching = false;
							}
							else
							{
								namespaceName = parentNamespace;
							}
						}
					}
				}
			}
			nextStatement = nextStatement.Substring(0, implementsLoc).TrimEnd(' ');
		}
	}

	/// <summary>
	/// Replaces the finalize text with "~ClassName", or with "~ " plus a placeholder and a note
	/// when the class name is empty.
	/// </summary>
	internal void convertDestructorName(ref string nextStatement, string finalizeText, string className)
	{
		if (className.Length == 0)
		{
			StringFunctions.ReplaceWord(ref nextStatement, finalizeText, "~ " + SharedHelpers.ClassNamePlaceholder, false);
			StatusList.AddAStatusMessage(ConversionNote.DestructorButNoType);
			return;
		}
		StringFunctions.ReplaceWord(ref nextStatement, finalizeText, "~" + className, false);
	}

	/// <summary>
	/// Adds "()" when a method has no parameter list. If " As " comes before any "(", the
	/// parentheses go in front of it, so "Function F As List(Of X)" becomes "Function F() As
	/// List(Of X)". Otherwise they are appended. Properties and indexers are left alone.
	/// </summary>
	internal void addMissingParentheses(ref string nextStatement, bool isFollowup)
	{
		if (isIndexer || isProperty)
		{
			return;
		}
		int asLoc = StringFunctions.IndexOfInCode(nextStatement, " " + Keywords.As + " ", 0);
		if (nextStatement.IndexOf('(') == -1 || asLoc > -1 && asLoc < nextStatement.IndexOf('('))
		{
			if (asLoc > -1)
			{
				nextStatement = nextStatement.Insert(asLoc, "()");
				if (!isFollowup)
				{
					// The stored original line is edited at the same position, which relies on it
					// still matching nextStatement. Follow-up passes skip this so the parentheses
					// are not added twice.
					StatusList.ORIGINAL_LINE_Text = StatusList.ORIGINAL_LINE_Text.Insert(asLoc, "()");
				}
			}
			else
			{
				nextStatement = nextStatement + "()";
				if (!isFollowup)
				{
					StatusList.ORIGINAL_LINE_Text += "()";
				}
			}
		}
	}

	/// <summary>
	/// Each recorded word becomes name_word as a whole word. For example, name "Total" and addition
	/// "count" give "Total_count". Nothing happens while name is empty.
	/// </summary>
	internal void prefixParameterAdditions(ref string nextStatement)
	{
		if (parameterAdditions.Count > 0 && name.Length > 0)
		{
			for (int i = 0; i < parameterAdditions.Count; i++)
			{
				StringFunctions.ReplaceWord(ref nextStatement, parameterAdditions[i], name + "_" + parameterAdditions[i], true, false, true);
			}
		}
	}

	/// <summary>
	/// A CType operator becomes an implicit or explicit conversion named by the converted return
	/// type. Any other operator gets the return type written in front of the Operator keyword.
	/// IsTrue and IsFalse become true and false, and Like only gets a note.
	/// </summary>
	private void convertOperator(ref string nextStatement, StringBuilder extraCode)
	{
		string operatorName = cGeneral2.GetDeclaredName(nextStatement);
		if (StringFunctions.EqualsIgnoreCase(operatorName, "CTYPE"))
		{
			StringFunctions.ReplaceWord(ref nextStatement, Keywords.Widening, Keywords.Implicit, false);
			StringFunctions.ReplaceWord(ref nextStatement, Keywords.Narrowing, Keywords.Explicit, false);
			StringFunctions.ReplaceWord(ref nextStatement, Keywords.Operator + " CType", Keywords.Operator + " " + convertedReturnType + convertedTypeArguments + returnTypeSuffix, false);
			return;
		}
		StringFunctions.ReplaceWord(ref nextStatement, Keywords.Operator, convertedReturnType + convertedTypeArguments + returnTypeSuffix + " " + Keywords.Operator, false);
		if (StringFunctions.IndexOfInCode(nextStatement, Keywords.Operator + " Like", 0) > -1)
		{
			StatusList.AddAStatusMessage(ConversionNote.NoEquivalentToOverloadingLikeOperator);
		}
		else if (StringFunctions.EqualsIgnoreCase(operatorName, "IsTrue"))
		{
			StringFunctions.ReplaceWord(ref nextStatement, Keywords.Operator + " IsTrue", Keywords.Operator + " true", false);
		}
		else if (StringFunctions.EqualsIgnoreCase(operatorName, "IsFalse"))
		{
			StringFunctions.ReplaceWord(ref nextStatement, Keywords.Operator + " IsFalse", Keywords.Operator + " false", false);
		}
		// For a binary "+" with two named operands, an op_Concatenate method is appended to
		// extraCode. It carries the SpecialName attribute and returns left + right. It is skipped
		// when extraCode is null or when either operand name cannot be read.
		if (Extensions.IndexOfOrdinal(nextStatement, Keywords.Operator + " +") > -1 && extraCode != null)
		{
			int openParenLoc = nextStatement.IndexOf('(');
			if (openParenLoc > -1)
			{
				string parameterText = BracketHelper.GetBracketContents(nextStatement, openParenLoc, BracketType.Round).Trim();
				string[] operands = StringFunctions.SplitOutsideBrackets(parameterText, ',', false);
				if (operands.Length == 2)
				{
					string left = IdentifierHelper.GetTrailingIdentifier(operands[0].Trim());
					string right = IdentifierHelper.GetTrailingIdentifier(operands[1].Trim());
					if (left.Length == 0 || right.Length == 0)
					{
						return;
					}
					string leadingWhitespace = StringFunctions.GetLeadingWhitespace(nextStatement);
					string concatenateDeclaration = nextStatement;
					StringFunctions.ReplaceWord(ref concatenateDeclaration, Keywords.Operator + " +", "op_Concatenate", false, false, true);
					StatusList.AddAStatusMessage(extraCode, ConversionNote.ConcatenationOperatorForVBAccess);
					extraCode.Append(StringFunctions.NewLine + leadingWhitespace + "[System.Runtime.CompilerServices.SpecialName]");
					extraCode.Append(StringFunctions.NewLine + concatenateDeclaration);
					extraCode.Append(StringFunctions.NewLine + leadingWhitespace + "{");
					extraCode.Append(StringFunctions.NewLine + leadingWhitespace + SharedHelpers.Indent + "return " + left + " + " + right + ";");
					extraCode.Append(StringFunctions.NewLine + leadingWhitespace + "}");
				}
			}
		}
	}

	/// <summary>
	/// Rewrites one declaration line in place and records its shape in fields. The steps run in
	/// this order: modifiers, Shared/static, the parameter list, the keyword kind, renaming, the
	/// return type, then property specifics. Later steps search for text produced by earlier ones,
	/// for example the C# modifier words and the converted parameter list.
	/// </summary>
	internal void convert(string accessMemberModifier, ref string nextStatement, bool isInterfaceMember, bool isModule, bool isNestedType, bool isDeclareStatement, bool skipDefaultModifiers, bool isExtension, string className, bool isStructure, bool hasNoBody, StringBuilder extraCode, List<string> declareStatementsAndOptionalTypeInfo, int index)
	{
		string convertedArguments = "";
		string keyword = "";
		// Taken before any edits so that generated code can reuse the original indent.
		initialLeadingWhitespace = StringFunctions.GetLeadingWhitespace(nextStatement);
		accessModifier = accessMemberModifier;
		hasReturnTypeSuffix = false;
		this.isInterfaceMember = isInterfaceMember;
		this.hasNoBody = hasNoBody;
		isConstructor = cGeneral2.LineIsConstructor(nextStatement);
		wasConstructor = isConstructor;
		isIterator = LineConversion.RemoveLeadingKeyword(ref nextStatement);
		if (StringFunctions.IndexOfUnqualifiedWord(nextStatement, "Async", 0) > -1)
		{
			isAsync = true;
			StringFunctions.ReplaceWord(ref nextStatement, "Async", "async", false, false, true);
		}
		string trailingComment;
		// The trailing comment is split off so keyword searches cannot match words inside it. It
		// is re-appended at the end.
		GlobalMembers.SplitTrailingComment(ref nextStatement, out trailingComment);
		int mustOverrideLoc = StringFunctions.IndexOfUnqualifiedWord(nextStatement, Keywords.MustOverride + " ", 0);
		// Each modifier is swapped only outside round brackets, so the same word inside a
		// parenthesised list is left untouched.
		if (mustOverrideLoc > -1 && !BracketHelper.IsInsideBrackets(nextStatement, mustOverrideLoc, BracketType.Round))
		{
			StringFunctions.ReplaceWord(ref nextStatement, Keywords.MustOverride + " ", Keywords.Abstract + " ", false);
			isAbstract = true;
		}
		int overridableLoc = StringFunctions.IndexOfUnqualifiedWord(nextStatement, Keywords.Overridable + " ", 0);
		if (overridableLoc > -1 && !BracketHelper.IsInsideBrackets(nextStatement, overridableLoc, BracketType.Round))
		{
			StringFunctions.ReplaceWord(ref nextStatement, Keywords.Overridable + " ", Keywords.Virtual + " ", false);
			isVirtual = true;
		}
		int overridesLoc = StringFunctions.IndexOfUnqualifiedWord(nextStatement, Keywords.Overrides + " ", 0);
		if (overridesLoc > -1 && !BracketHelper.IsInsideBrackets(nextStatement, overridesLoc, BracketType.Round))
		{
			StringFunctions.ReplaceWord(ref nextStatement, Keywords.Overrides + " ", Keywords.Override + " ", false);
			isOverride = true;
		}
		int notOverridableLoc = StringFunctions.IndexOfUnqualifiedWord(nextStatement, Keywords.NotOverridable + " ", 0);
		if (notOverridableLoc > -1 && !BracketHelper.IsInsideBrackets(nextStatement, notOverridableLoc, BracketType.Round))
		{
			StringFunctions.ReplaceWord(ref nextStatement, Keywords.NotOverridable + " ", Keywords.Sealed + " ", false);
			isSealed = true;
		}
		StringFunctions.ReplaceWord(ref nextStatement, Keywords.Overloads + " ", Keywords.Overloads + " ", false);
		// Delegate becomes the C# keyword (the search ignores case and writes the keyword as given).
		StringFunctions.ReplaceWord(ref nextStatement, Keywords.Delegate + " ", Keywords.Delegate + " ", false);
		bool isStaticConstructor = false;
		bool noClassName;
		// An explicit access modifier is replaced by its converted name. Without one, and unless
		// skipDefaultModifiers is set, a default modifier is applied through LineRewriter, except
		// for interface members and static constructors. Structures also pass whether the class
		// name is missing.
		if (accessMemberModifier.Length > 0)
		{
			StringFunctions.ReplaceWord(ref nextStatement, accessMemberModifier + " ", CommonConverter.GetResultTypeName(accessMemberModifier, false) + " ", false);
		}
		else if (!skipDefaultModifiers)
		{
			// A constructor counts as static when it sits in a module or the line itself is
			// Shared.
			isStaticConstructor = isConstructor && (isModule || cGeneral2.LineIsShared(nextStatement));
			if (!isInterfaceMember && !isStaticConstructor)
			{
				if (isStructure)
				{
					noClassName = className.Length == 0;
					LineRewriter._g1617(ref nextStatement, noClassName);
				}
				else
				{
					LineRewriter._g1616(ref nextStatement);
				}
			}
		}
		int sharedLoc = StringFunctions.IndexOfUnqualifiedWord(nextStatement, Keywords.Shared + " ", 0);
		if (sharedLoc > -1 && !BracketHelper.IsInsideBrackets(nextStatement, sharedLoc, BracketType.Round))
		{
			StringFunctions.ReplaceWord(ref nextStatement, Keywords.Shared + " ", Keywords.Static + " ", false);
			isShared = true;
		}
		else
		{
			isShared = false;
		}
		// Module and extension members are forced static unless they are interface members, nested
		// types or already Shared.
		if (isModule || isExtension)
		{
			if (!isShared && !isInterfaceMember && !isNestedType)
			{
				LineRewriter._g1649(ref nextStatement, isStaticConstructor);
				isShared = true;
			}
		}
		LineConversion.NormalizeParenthesisSpacing(ref nextStatement);
		// parameterStart is one past the first "(", and parameterEnd is the last character before
		// its matching ")". For "void F(x)", "(" is at 6, so the start is 7 and the end is 7. For
		// "F()", the end is one less than the start, so the branch below treats the list as empty.
		int parameterStart = nextStatement.IndexOf('(') + 1;
		int parameterEnd = BracketHelper.FindMatchingClose(nextStatement, parameterStart - 1, BracketType.Round) - 1;
		string afterParameters = nextStatement.Substring(parameterEnd + 2);
		// A "<" after the parameter list marks a return type attribute block. It is converted,
		// kept in returnTypeAttributes and removed from the statement.
		if (afterParameters.Trim().IndexOf('<') > -1)
		{
			LineConversion.ConvertAttributeBlock(ref afterParameters, out returnTypeAttributes);
			nextStatement = nextStatement.Substring(0, parameterEnd + 2) + afterParameters;
		}
		int parameterLength;
		VariableDefinition baseMethod;
		if (parameterEnd >= parameterStart)
		{
			parameterLength = 1 + parameterEnd - parameterStart;
			parameters = nextStatement.Substring(parameterStart, parameterLength);
			if (!isInterfaceMember && !isStructure && !hasNoBody && ConverterOptions.MatchBaseMethodSignatures)
			{
				baseMethod = GlobalVars.FindFieldVariant(cGeneral2.GetDeclaredName(nextStatement), parameters);
				// A variant with the same name whose ByRef count differs replaces this parameter
				// text, so the declared signature lines up with the base.
				if (baseMethod != null && StringFunctions.CountOccurrences(parameters, Keywords.ByRef, false, false, false) != StringFunctions.CountOccurrences(baseMethod.Copyright_LorriVik_g1895, Keywords.ByRef, false, false, false))
				{
					parameters = baseMethod.Copyright_LorriVik_g1895;
					StatusList.AddAStatusMessage(ConversionNote.ChangedByRefParamToValueParam);
				}
			}
			convertedArguments = CommonConverter.ConvertVbParameters(parameters, out hasOptionalParameters, out hasParamArray, isDeclareStatement, false, false, declareStatementsAndOptionalTypeInfo, index);
			if (isExtension)
			{
				// Extension methods gain the this modifier on the first converted parameter.
				convertedArguments = Keywords.This + " " + convertedArguments;
			}
			StringFunctions.ReplaceAt(ref nextStatement, parameterStart, parameterLength, convertedArguments);
			if (nextStatement.IndexOf('[') > -1)
			{
				// The converted text may carry ParamArray as a bracketed attribute in one of three
				// spellings; each is turned into the params keyword.
				StringFunctions.ReplaceWord(ref nextStatement, "[@ParamArray]", Keywords.Params, false, false, true);
				StringFunctions.ReplaceWord(ref nextStatement, "[System.ParamArrayAttribute]", Keywords.Params, false, false, true);
				StringFunctions.ReplaceWord(ref nextStatement, "[ParamArrayAttribute]", Keywords.Params, false, false, true);
			}
		}
		else
		{
			parameters = "";
		}
		isFunction = false;
		isProperty = false;
		isOperator = false;
		int functionLoc = StringFunctions.IndexOfUnqualifiedWord(nextStatement, Keywords.Function + " ", 0);
		int propertyLoc, readOnlyLoc, writeOnlyLoc, operatorLoc;
		if (functionLoc > -1 && !BracketHelper.IsInsideBrackets(nextStatement, functionLoc, BracketType.Round))
		{
			keyword = Keywords.Function;
			isFunction = true;
		}
		else
		{
			propertyLoc = StringFunctions.IndexOfUnqualifiedWord(nextStatement, Keywords.Property + " ", 0);
			if (propertyLoc > -1 && !BracketHelper.IsInsideBrackets(nextStatement, propertyLoc, BracketType.Round))
			{
				keyword = Keywords.Property;
				isProperty = true;
				readOnlyLoc = StringFunctions.IndexOfUnqualifiedWord(nextStatement, Keywords.ReadOnly + " ", 0);
				if (readOnlyLoc > -1 && !BracketHelper.IsInsideBrackets(nextStatement, readOnlyLoc, BracketType.Round))
				{
					hasGetter = true;
					hasSetter = false;
					StringFunctions.ReplaceWord(ref nextStatement, Keywords.ReadOnly + " ", "", false);
				}
				else
				{
					writeOnlyLoc = StringFunctions.IndexOfUnqualifiedWord(nextStatement, Keywords.WriteOnly + " ", 0);
					if (writeOnlyLoc > -1 && !BracketHelper.IsInsideBrackets(nextStatement, writeOnlyLoc, BracketType.Round))
					{
						hasSetter = true;
						hasGetter = false;
						StringFunctions.ReplaceWord(ref nextStatement, Keywords.WriteOnly + " ", "", false);
					}
					else
					{
						hasGetter = true;
						hasSetter = true;
					}
				}
			}
			else
			{
				operatorLoc = StringFunctions.IndexOfUnqualifiedWord(nextStatement, Keywords.Operator + " ", 0);
				if (operatorLoc > -1 && !BracketHelper.IsInsideBrackets(nextStatement, operatorLoc, BracketType.Round))
				{
					keyword = Keywords.Operator;
					isOperator = true;
					// Mod and = operators are renamed to their C# tokens % and ==.
					StringFunctions.ReplaceWord(ref nextStatement, Keywords.Operator + " Mod", Keywords.Operator + " %", false);
					StringFunctions.ReplaceWord(ref nextStatement, Keywords.Operator + " =", Keywords.Operator + " ==", false);
				}
				else
				{
					StringFunctions.ReplaceWord(ref nextStatement, Keywords.Sub + " ", Keywords.Void + " ", false);
					keyword = Keywords.Sub;
				}
			}
		}
		string methodName = cGeneral2.GetDeclaredName(nextStatement);
		NamingConflict renamedMember;
		// On a recorded name conflict (constructors excluded), the renaming token is applied and
		// every whole-word use in the statement is renamed.
		if (methodName.Length > 0 && !isConstructor && GlobalVars.TryGetFieldConflict(methodName, out renamedMember))
		{
			GlobalVars.CheckNameConflict(methodName, renamedMember);
			string newName = ConverterSettings.ApplyRenamingToken(methodName);
			StringFunctions.ReplaceWord(ref nextStatement, methodName, newName, false, false, true);
			methodName = newName;
		}
		if (isFunction || isProperty || isOperator)
		{
			bool isTuple, hasTypeCharacter;
			string vbReturnType = cGeneral2.GetReturnType(nextStatement, methodName, out hasTypeCharacter, out isTuple);
			bool isSimpleType;
			// No declared type gives Object. A type character gives the type and strips that
			// character from the name. Both count as simple types that need no generic, array or
			// tuple handling.
			if (vbReturnType.Length == 0)
			{
				isSimpleType = true;
				vbReturnType = Keywords.Object;
			}
			else if (hasTypeCharacter)
			{
				string nameWithoutTypeCharacter = methodName.Substring(0, methodName.Length - 1);
				StringFunctions.ReplaceWord(ref nextStatement, methodName, nameWithoutTypeCharacter, false);
				nameHasTypeCharacter = true;
				isSimpleType = true;
			}
			else
			{
				isSimpleType = false;
			}
			if (isSimpleType)
			{
				convertedReturnType = CommonConverter.ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression(vbReturnType);
				if (isOperator)
				{
					convertOperator(ref nextStatement, extraCode);
				}
				else
				{
					// For a simple type the Function or Property keyword itself becomes the
					// converted type name, which puts the type in front of the name.
					StringFunctions.ReplaceWord(ref nextStatement, keyword, convertedReturnType, false);
				}
			}
			else
			{
				string originalReturnType = vbReturnType;
				// Generic arguments are pulled out of the return type and converted separately.
				// The remaining text is then checked for an array clause and bounds.
				returnTypeArguments = InstantCSharp.StaticVars.GetInstantCSharpCommentFromLine(vbReturnType);
				string typeArguments;
				if (returnTypeArguments.Length > 0)
				{
					LineRewriter.Copyright_LorriVik_g1625(ref vbReturnType, out typeArguments, true, -1, -1);
					convertedTypeArguments = typeArguments;
					TypeInference.IsValueMember(vbReturnType);
				}
				else
				{
					typeArguments = "";
				}
				returnArrayClause = "";
				int arrayOpenLoc, arrayCloseLoc;
				if (!isTuple)
				{
					arrayOpenLoc = vbReturnType.IndexOf('(');
					if (arrayOpenLoc > -1)
					{
						arrayCloseLoc = BracketHelper.FindMatchingClose(vbReturnType, arrayOpenLoc, BracketType.Round);
						if (arrayCloseLoc > -1)
						{
							// The first parenthesised group of the Visual Basic type is kept as
							// the array clause for later Dim and setter text.
							returnArrayClause = vbReturnType.Substring(arrayOpenLoc, 1 + arrayCloseLoc - arrayOpenLoc);
						}
					}
				}
				string typeSuffix = "";
				if (!isTuple)
				{
					LineConversion.ExtractArrayBounds(ref vbReturnType, out typeSuffix, "");
					if (typeSuffix.Length > 0)
					{
						hasReturnTypeSuffix = true;
						returnTypeSuffix = typeSuffix;
					}
				}
				// For a tuple, the elements inside the outer parentheses are converted like a
				// parameter list and wrapped in parentheses.
				if (isTuple)
				{
					bool tupleHasOptional, tupleHasParamArray;
					string tupleElements = BracketHelper.GetBracketContents(vbReturnType, 0, vbReturnType.Length - 1);
					string convertedTupleElements = CommonConverter.ConvertVbParameters(tupleElements, out tupleHasOptional, out tupleHasParamArray, false, false, true, declareStatementsAndOptionalTypeInfo, index);
					convertedReturnType = "(" + convertedTupleElements + ")";
				}
				else
				{
					convertedReturnType = CommonConverter.ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression(vbReturnType);
				}
				// The original "As Type" text is removed, and the keyword is replaced by type,
				// type arguments and suffix.
				StringFunctions.ReplaceWord(ref nextStatement, Keywords.As + " " + originalReturnType, "", false);
				nextStatement = nextStatement.TrimEnd(' ');
				if (isOperator)
				{
					convertOperator(ref nextStatement, extraCode);
				}
				else
				{
					StringFunctions.ReplaceWord(ref nextStatement, keyword, convertedReturnType + typeArguments + typeSuffix, false);
				}
			}
			returnType = vbReturnType;
			returnTypeInfo = new ConversionTarget(convertedReturnType, convertedTypeArguments, returnTypeSuffix);
			if (isProperty)
			{
				if (convertedArguments.Length > 0)
				{
					// "Default Property Item(i As Integer) As String" becomes "Default string
					// Item(int i)" and then "Default string Item this[int i]". Removing "Item "
					// and "Default " then leaves "string this[int i]".
					if (cGeneral2.LineContainsDefault(nextStatement))
					{
						isIndexer = true;
						nextStatement = nextStatement.Replace("(" + convertedArguments + ")", " " + Keywords.This + "[" + convertedArguments + "]");
						int thisLoc = Extensions.IndexOfOrdinal(nextStatement, " " + Keywords.This + "[");
						string propertyName = IdentifierHelper.GetTrailingIdentifier(nextStatement.Substring(0, thisLoc));
						StringFunctions.ReplaceWord(ref nextStatement, propertyName + " " + Keywords.This, Keywords.This, false);
						StringFunctions.ReplaceWord(ref nextStatement, Keywords.Default + " ", "", false);
					}
					else
					{
						isParameterizedProperty = true;
					}
				}
				else
				{
					// A parameterless property loses every "()" in the line.
					nextStatement = nextStatement.Replace("()", "");
				}
				// Bodiless properties that are not parameterized get an accessor list matching
				// hasGetter and hasSetter, such as " {get; set;}".
				if (isInterfaceMember || isAbstract || this.hasNoBody)
				{
					if (!isParameterizedProperty)
					{
						if (hasGetter && hasSetter)
						{
							nextStatement = nextStatement + " {" + Keywords.Get + "; " + Keywords.Set + ";}";
						}
						else if (hasGetter)
						{
							nextStatement = nextStatement + " {" + Keywords.Get + ";}";
						}
						else if (hasSetter)
						{
							nextStatement = nextStatement + " {" + Keywords.Set + ";}";
						}
					}
				}
			}
		}
		if (trailingComment.Length > 0)
		{
			nextStatement = nextStatement + trailingComment;
		}
	}

	/// <summary>
	/// Strips access, sealed, virtual and new words from an explicit implementation copy.
	/// "Protected Friend" is removed before "Friend" and "Protected" so the combined form goes in
	/// one step.
	/// </summary>
	private void removeModifiers(ref string nextStatement)
	{
		StringFunctions.ReplaceWord(ref nextStatement, Keywords.Public + " ", "", false);
		StringFunctions.ReplaceWord(ref nextStatement, Keywords.Private + " ", "", false);
		StringFunctions.ReplaceWord(ref nextStatement, Keywords.Protected + " " + Keywords.Friend + " ", "", false);
		StringFunctions.ReplaceWord(ref nextStatement, Keywords.Friend + " ", "", false);
		StringFunctions.ReplaceWord(ref nextStatement, Keywords.Protected + " ", "", false);
		StringFunctions.ReplaceWord(ref nextStatement, Keywords.Sealed + " ", "", false);
		StringFunctions.ReplaceWord(ref nextStatement, Keywords.Virtual + " ", "", false);
		StringFunctions.ReplaceWord(ref nextStatement, Keywords.New + " ", "", false);
	}

	/// <summary>
	/// For each implemented member, either makes this member public once (same name, implicit
	/// implementation) or appends to extraCode an explicit member that forwards to it.
	/// Parameterized properties are skipped entirely.
	/// </summary>
	internal void writeInterfaceImplementations(ref string nextStatement, string[] implementedMembers, StringBuilder extraCode, int argumentCount, List<ConvertedParameter> parameterInfo)
	{
		if (isParameterizedProperty)
		{
			return;
		}
		bool useAccessorMethods = false;
		bool useExplicitImplementation;
		// Public or unstated access lets the option decide. Any other access forces explicit
		// implementation, since an implicit implementation needs public access in C#.
		if (accessModifier.Length == 0 || accessModifier == "Public")
		{
			useExplicitImplementation = ConverterOptions.ExplicitInterfaceImplementation;
		}
		else
		{
			useExplicitImplementation = true;
		}
		int i;
		bool isQualified;
		string memberName;
		// An implicit indexer that implements a differently named member switches to explicit
		// implementation with get_Name/set_Name accessor calls, which are set up at the end of
		// this method.
		if (isIndexer && !useExplicitImplementation)
		{
			for (i = 0; i < implementedMembers.Length; i++)
			{
				isQualified = implementedMembers[i].LastIndexOf('.') > -1;
				if (isQualified)
				{
					memberName = IdentifierHelper.GetTrailingIdentifier(implementedMembers[i]);
				}
				else
				{
					memberName = implementedMembers[i];
				}
				if (memberName != name)
				{
					useAccessorMethods = true;
					useExplicitImplementation = true;
					break;
				}
			}
		}
		bool madePublic = false;
		for (int j = 0; j < implementedMembers.Length; j++)
		{
			bool qualified = implementedMembers[j].LastIndexOf('.') > -1;
			string implementedName;
			if (qualified)
			{
				implementedName = IdentifierHelper.GetTrailingIdentifier(implementedMembers[j]);
			}
			else
			{
				implementedName = implementedMembers[j];
			}
			if (implementedName == name && !useExplicitImplementation)
			{
				if (!madePublic)
				{
					LineRewriter._g1648(ref nextStatement);
					madePublic = true;
				}
			}
			else
			{
				string implementation = nextStatement;
				string interfaceName;
				int dotLoc;
				if (isIndexer)
				{
					dotLoc = implementedMembers[j].LastIndexOf('.');
					if (dotLoc > -1)
					{
						interfaceName = implementedMembers[j].Substring(0, dotLoc);
					}
					else
					{
						interfaceName = "";
					}
					StringFunctions.ReplaceWord(ref implementation, Keywords.This, interfaceName + "." + Keywords.This);
				}
				else
				{
					StringFunctions.ReplaceWord(ref implementation, name, implementedMembers[j]);
				}
				removeModifiers(ref implementation);
				if (isAbstract)
				{
					StringFunctions.ReplaceWord(ref implementation, Keywords.Abstract + " ", "", false);
				}
				int braceLoc;
				// Bodiless and abstract copies drop their trailing "{...}" accessor list, because
				// a forwarding body is added instead.
				if (hasNoBody || isAbstract)
				{
					if (Extensions.EndsWith(implementation.TrimEnd(), '}'))
					{
						braceLoc = implementation.LastIndexOf('{');
						if (braceLoc > -1)
						{
							implementation = implementation.Substring(0, braceLoc).TrimEnd();
						}
					}
				}
				string leadingWhitespace = StringFunctions.GetLeadingWhitespace(nextStatement);
				string body = StringFunctions.NewLine + implementation + StringFunctions.NewLine + leadingWhitespace + "{";
				if (isProperty)
				{
					string getterExpression, setterStatement;
					if (isIndexer)
					{
						string indexArgument;
						// The index argument is the last identifier before the first "As" in the
						// raw parameter text, so "ByVal index As Integer" gives "index".
						int asLoc = StringFunctions.IndexOfUnqualifiedWord(parameters, Keywords.As, 0);
						if (asLoc > -1)
						{
							indexArgument = IdentifierHelper.GetTrailingIdentifier(parameters.Substring(0, asLoc));
						}
						else
						{
							indexArgument = IdentifierHelper.GetTrailingIdentifier(parameters);
						}
						if (useAccessorMethods)
						{
							getterExpression = Keywords.This + ".get_" + name + "(" + indexArgument + ")";
							setterStatement = Keywords.This + ".set_" + name + "(" + indexArgument + ", " + Keywords.Value + ")";
						}
						else
						{
							getterExpression = Keywords.This + "[" + indexArgument + "]";
							setterStatement = Keywords.This + "[" + indexArgument + "] = " + Keywords.Value;
						}
					}
					else
					{
						getterExpression = Keywords.This + "." + name;
						setterStatement = Keywords.This + "." + name + " = " + Keywords.Value;
					}
					if (hasGetter)
					{
						body = body + StringFunctions.NewLine + leadingWhitespace + SharedHelpers.Indent + Keywords.Get + StringFunctions.NewLine + leadingWhitespace + SharedHelpers.Indent + "{" + StringFunctions.NewLine + leadingWhitespace + SharedHelpers.Indent + SharedHelpers.Indent + Keywords.Return + " " + getterExpression + ";" + StringFunctions.NewLine + leadingWhitespace + SharedHelpers.Indent + "}";
					}
					if (hasSetter)
					{
						body = body + StringFunctions.NewLine + leadingWhitespace + SharedHelpers.Indent + Keywords.Set + StringFunctions.NewLine + leadingWhitespace + SharedHelpers.Indent + "{" + StringFunctions.NewLine + leadingWhitespace + SharedHelpers.Indent + SharedHelpers.Indent + setterStatement + ";" + StringFunctions.NewLine + leadingWhitespace + SharedHelpers.Indent + "}";
					}
				}
				else
				{
					if (isFunction)
					{
						body = body + StringFunctions.NewLine + leadingWhitespace + SharedHelpers.Indent + Keywords.Return + " " + Keywords.This + "." + name + "(";
					}
					else
					{
						body = body + StringFunctions.NewLine + leadingWhitespace + SharedHelpers.Indent + Keywords.This + "." + name + "(";
					}
					// Forwards the first argumentCount parameters by name, with ref or out copied
					// from parameterInfo.
					for (int k = 0; k < argumentCount; k++)
					{
						if (parameterInfo[k].Copyright_LorriVik_g1530)
						{
							body = body + Keywords.Ref + " ";
						}
						else if (parameterInfo[k]._g1531)
						{
							body = body + Keywords.Out + " ";
						}
						body += parameterInfo[k]._g267;
						if (k < argumentCount - 1)
						{
							body += ", ";
						}
					}
					body += ");";
				}
				// Type names in the generated body are converted before the closing brace is
				// added.
				StatementConverter.ConvertTypeNames(ref body);
				body = body + StringFunctions.NewLine + leadingWhitespace + "}";
				extraCode.Append(body);
			}
		}
		if (useAccessorMethods)
		{
			if (hasGetter)
			{
				// The getter indexer "this[...]" becomes "get_Name(...)". The last "]" and its
				// matching "[" are swapped for round brackets. The member is then treated as a
				// parameterized property, and queued setter lines are dropped.
				StringFunctions.ReplaceWord(ref nextStatement, Keywords.This, "get_" + name);
				int closeLoc = nextStatement.LastIndexOf(']');
				int openLoc = BracketHelper.FindMatchingOpen(nextStatement, closeLoc, BracketType.Square);
				StringFunctions.ReplaceAt(ref nextStatement, closeLoc, 1, ")");
				StringFunctions.ReplaceAt(ref nextStatement, openLoc, 1, "(");
			}
			isIndexer = false;
			isParameterizedProperty = true;
			extraOverloadAdditions.Clear();
		}
	}

	/// <summary>
	/// Writes one overload per omissible trailing parameter. optionalCount is the difference of two
	/// counts on the recorded signature. With three parameters and optionalCount 2, it writes
	/// overloads with two and with one parameter, each calling the full member with defaults for
	/// the rest. It returns when no signature is recorded.
	/// </summary>
	internal void writeOptionalParameterOverloads(string declaration, string originalStatement, StringBuilder extraCode, string leadingWhitespace, bool hasImplementsClause, string[] implementedMembers, string attributes)
	{
		VariableDefinition signature = GlobalVars.FindField(name, parameters);
		if (signature == null)
		{
			return;
		}
		StatusList.AddAStatusMessage(ConversionNote.OverloadedMethodsCreated);
		int openLoc;
		string parameterText;
		// When signature._g1893 is set, the list is read from square brackets, and the overloads
		// use brackets and a get block.
		if (signature._g1893)
		{
			openLoc = declaration.IndexOf('[');
			parameterText = BracketHelper.GetBracketContents(declaration, openLoc, BracketType.Square);
		}
		else
		{
			openLoc = declaration.IndexOf('(');
			parameterText = BracketHelper.GetBracketContents(declaration, openLoc, BracketType.Round);
		}
		string[] convertedParameters = StringFunctions.SplitOutsideBrackets(parameterText, ',', false);
		string declarationStart = declaration.Substring(0, openLoc);
		for (int optionalCount = signature._g582 - signature.Copyright_LorriVik_g2400, omitted = 1; omitted <= optionalCount; omitted++)
		{
			// Reset per overload, so temp variable names restart in each generated body.
			SharedHelpers.ResetTempVarCounter();
			if (attributes.Length > 0)
			{
				extraCode.Append(attributes);
			}
			string overloadParameters = "";
			string arguments = "";
			string temporaryDeclarations = "";
			// keptCount is taken from the converted parameter text, not from
			// signature._g582, so both must split into the same number of entries for
			// parameterInfo[k] to line up.
			int keptCount = convertedParameters.Length - omitted;
			int j;
			for (j = 0; j < keptCount; j++)
			{
				if (j == 0)
				{
					overloadParameters += convertedParameters[j].Trim();
					if (signature._g799[j].Copyright_LorriVik_g1530)
					{
						arguments = arguments + Keywords.Ref + " " + signature._g799[j]._g267;
					}
					else
					{
						arguments += signature._g799[j]._g267;
					}
				}
				else
				{
					overloadParameters = overloadParameters + ", " + convertedParameters[j].Trim();
					if (signature._g799[j].Copyright_LorriVik_g1530)
					{
						arguments = arguments + ", " + Keywords.Ref + " " + signature._g799[j]._g267;
					}
					else
					{
						arguments = arguments + ", " + signature._g799[j]._g267;
					}
				}
			}
			int k;
			ConversionTarget parameterType;
			bool canBeNull;
			string temporaryName;
			for (k = keptCount; k < convertedParameters.Length; k++)
			{
				// Each omitted parameter is passed its stored default value. A null default on a
				// non-array parameter whose type is not nullable is replaced with the type's
				// default; this assignment changes the stored signature entry.
				ConvertedParameter parameter = signature._g799[k];
				if (parameter._g1533 == Keywords.Null && parameter.ArraySuffix.Length == 0)
				{
					parameterType = parameter._g1541();
					canBeNull = parameterType != null && parameterType.IsNullable;
					if (!canBeNull)
					{
						parameter._g1533 = DeclarationHelpers.GetDefaultValue(parameter.TypeName, parameter.GenericSuffix, false);
					}
				}
				// A ref argument must be a variable in C#, so a temp is declared with the default
				// value and passed by ref. The declaration is written only for concrete members.
				if (parameter.Copyright_LorriVik_g1530)
				{
					temporaryName = SharedHelpers.NextTempVarName;
					if (!isInterfaceMember && !isAbstract)
					{
						temporaryDeclarations = temporaryDeclarations + StringFunctions.NewLine + leadingWhitespace + SharedHelpers.Indent + parameter.TypeName + parameter.GenericSuffix + " " + temporaryName + parameter.ArraySuffix + " = " + parameter._g1533 + ";";
						VisualBasic.QualifyVBNamespacesAndTypes(ref temporaryDeclarations, ProjectConvertor.RootNamespace);
						StatementConverter.ConvertTypeNames(ref temporaryDeclarations);
					}
					// k is 0 here only when no parameters were kept, so the first argument gets no
					// leading comma.
					if (k == 0)
					{
						arguments = arguments + Keywords.Ref + " " + temporaryName;
					}
					else
					{
						arguments = arguments + ", " + Keywords.Ref + " " + temporaryName;
					}
				}
				else if (k == 0)
				{
					arguments += parameter._g1533;
				}
				else
				{
					arguments = arguments + ", " + parameter._g1533;
				}
			}
			string overloadDeclaration, callStatement, valueName, setterDeclaration, setterCall;
			// Getter or method overload. Interface and abstract members end with ";". A
			// constructor chains with ": this(args)" and an empty body. Others call the full
			// member, as a statement for void, as "return this[args]" inside get for bracketed
			// signatures, or as "return name(args)".
			if (!isParameterizedProperty || hasGetter)
			{
				if (signature._g1893)
				{
					overloadDeclaration = declarationStart + "[" + overloadParameters + "]";
				}
				else
				{
					overloadDeclaration = declarationStart + "(" + overloadParameters + ")";
				}
				VisualBasic.QualifyVBNamespacesAndTypes(ref overloadDeclaration, ProjectConvertor.RootNamespace);
				if (hasImplementsClause)
				{
					// A fresh instance carries copied flags, so the flag changes
					// writeInterfaceImplementations can make leave this instance untouched. Its
					// parameters are the overload's own list.
					new MethodDeclaration() { isParameterizedProperty = isParameterizedProperty, isIndexer = isIndexer, isProperty = isProperty, accessModifier = accessModifier, name = name, parameters = overloadParameters, hasGetter = hasGetter, hasSetter = hasSetter, isFunction = isFunction, isAbstract = isAbstract, isVirtual = isVirtual }.writeInterfaceImplementations(ref overloadDeclaration, implementedMembers, extraCode, keptCount, signature._g799);
				}
				StatementConverter.ConvertTypeNames(ref overloadDeclaration);
				if (isInterfaceMember || isAbstract)
				{
					extraCode.Append(StringFunctions.NewLine + overloadDeclaration + ";");
				}
				else
				{
					if (isConstructor)
					{
						overloadDeclaration = overloadDeclaration + ": " + Keywords.This + "(" + arguments + ")";
					}
					extraCode.Append(StringFunctions.NewLine + overloadDeclaration);
					extraCode.Append(StringFunctions.NewLine + leadingWhitespace + "{");
				}
				if (!isInterfaceMember && !isAbstract)
				{
					if (!isConstructor)
					{
						if (temporaryDeclarations.Length > 0)
						{
							StatementConverter.ConvertTypeNames(ref temporaryDeclarations);
							extraCode.Append(temporaryDeclarations);
						}
						if (signature._g1893)
						{
							extraCode.Append(StringFunctions.NewLine + leadingWhitespace + SharedHelpers.Indent + "get");
							extraCode.Append(StringFunctions.NewLine + leadingWhitespace + SharedHelpers.Indent + "{");
						}
						if (Extensions.IndexOfOrdinal(declaration, " " + Keywords.Void + " ", 0) > -1)
						{
							callStatement = name + "(" + arguments + ");";
						}
						else if (signature._g1893)
						{
							callStatement = Keywords.Return + " this[" + arguments + "];";
						}
						else
						{
							callStatement = Keywords.Return + " " + name + "(" + arguments + ");";
						}
						VisualBasic.QualifyVBNamespacesAndTypes(ref callStatement, ProjectConvertor.RootNamespace);
						if (signature._g1893)
						{
							extraCode.Append(StringFunctions.NewLine + leadingWhitespace + SharedHelpers.Indent + SharedHelpers.Indent + callStatement);
						}
						else
						{
							extraCode.Append(StringFunctions.NewLine + leadingWhitespace + SharedHelpers.Indent + callStatement);
						}
						if (signature._g1893)
						{
							extraCode.Append(StringFunctions.NewLine + leadingWhitespace + SharedHelpers.Indent + "}");
						}
					}
					extraCode.Append(StringFunctions.NewLine + leadingWhitespace + "}" + StringFunctions.NewLine);
				}
			}
			// For a parameterized property setter, the value parameter is appended. The return
			// type word is then replaced with void and the name with Set_name, and the value is
			// forwarded as the last argument.
			if (isParameterizedProperty && hasSetter)
			{
				if (setterParameterName.Length > 0)
				{
					valueName = setterParameterName;
				}
				else
				{
					valueName = Keywords.Value;
				}
				setterDeclaration = declarationStart + "(" + overloadParameters + (overloadParameters.Length == 0 ? "" : ", ") + convertedReturnType + " " + valueName + ")";
				StringFunctions.ReplaceWord(ref setterDeclaration, convertedReturnType, Keywords.Void, false);
				StringFunctions.ReplaceWord(ref setterDeclaration, name, Keywords.Set + "_" + name, false);
				arguments = arguments + ", " + valueName;
				if (hasImplementsClause)
				{
					new MethodDeclaration() { isParameterizedProperty = isParameterizedProperty, isIndexer = isIndexer, name = name, parameters = overloadParameters, hasGetter = hasGetter, hasSetter = hasSetter, isFunction = isFunction, isAbstract = isAbstract, isVirtual = isVirtual }.writeInterfaceImplementations(ref setterDeclaration, implementedMembers, extraCode, keptCount, signature._g799);
				}
				StatementConverter.ConvertTypeNames(ref setterDeclaration);
				if (isInterfaceMember || isAbstract)
				{
					extraCode.Append(StringFunctions.NewLine + setterDeclaration + ";");
				}
				else
				{
					extraCode.Append(StringFunctions.NewLine + setterDeclaration);
					extraCode.Append(StringFunctions.NewLine + leadingWhitespace + "{");
				}
				if (!isInterfaceMember && !isAbstract)
				{
					if (temporaryDeclarations.Length > 0)
					{
						StatementConverter.ConvertTypeNames(ref temporaryDeclarations);
						extraCode.Append(temporaryDeclarations);
					}
					setterCall = Keywords.Set + "_" + name + "(" + arguments + ");";
					extraCode.Append(StringFunctions.NewLine + leadingWhitespace + SharedHelpers.Indent + setterCall);
					extraCode.Append(StringFunctions.NewLine + leadingWhitespace + "}" + StringFunctions.NewLine);
				}
			}
		}
	}

	/// <summary>
	/// Returns the return type record built by convert, which is null if no Function, Property or
	/// Operator was converted.
	/// </summary>
	internal ConversionTarget getVariableType()
	{
		return returnTypeInfo;
	}
}
