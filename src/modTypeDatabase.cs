/*
 * Keeps static tables of the classes, structures, enums, variables and methods found in the code
 * being converted, and uses them to rewrite source lines one at a time, in place, into C#-style
 * text. LoadDeclarations, AddMethod, AddVariable and the Add* methods fill the tables, and Clear
 * empties them by scope, so local, file and global entries are cleared separately.
 * ConvertMethodCalls, QualifyMembers and the Convert*Variables methods take a line by reference
 * and edit it: fixing call parentheses, reordering named arguments, filling defaults, adding
 * qualifiers, and turning ReDim, AddressOf and array subscripts into C#-style code. A fixed list
 * of library member names, built once in the static constructor, goes through the same call
 * rewriting as user methods. All state is shared and static, so a caller must load a scope's
 * declarations before converting lines in that scope.
 */
using System;
using System.Collections;
using System.Text;

internal class modTypeDatabase
{
	/// <summary>
	/// Public class names; paired with fileClasses, which holds only Private ones, and FindClass
	/// searches the file list first.
	/// </summary>
	private static ArrayList globalClasses = new ArrayList();
	private static ArrayList fileClasses = new ArrayList();
	/// <summary>
	/// Structure names in two scopes; LoadDeclarations only adds Private structures (to
	/// fileStructures), so global ones arrive through AddGlobalStructure.
	/// </summary>
	private static ArrayList globalStructures = new ArrayList();
	private static ArrayList fileStructures = new ArrayList();
	/// <summary>
	/// globalEnums and fileEnums are scanned by IsQualifiedByUserEnum; allEnums, which IsEnum
	/// reads, gets every enum LoadDeclarations meets, whatever its access modifier.
	/// </summary>
	private static ArrayList globalEnums = new ArrayList();
	private static ArrayList fileEnums = new ArrayList();
	private static ArrayList allEnums = new ArrayList();
	/// <summary>
	/// Variable tables by scope; fileAndGlobalVariables gets each File or Global entry as well, so
	/// IsFileOrGlobalVariable needs only one scan.
	/// </summary>
	private static ArrayList globalVariables = new ArrayList();
	private static ArrayList fileVariables = new ArrayList();
	private static ArrayList fileAndGlobalVariables = new ArrayList();
	private static ArrayList localVariables = new ArrayList();
	/// <summary>
	/// Library member names filled once by the static constructor; Clear never empties this list,
	/// so it lasts for the whole run.
	/// </summary>
	private static ArrayList dotNetMethods = new ArrayList();
	/// <summary>
	/// Declared methods: Private ones go to privateMethods, all others to globalMethods, and every
	/// one also goes to userMethods, which the lookups by name search.
	/// </summary>
	private static ArrayList globalMethods = new ArrayList();
	private static ArrayList privateMethods = new ArrayList();
	private static ArrayList userMethods = new ArrayList();
	/// <summary>
	/// Parallel lists: the handler type at index i belongs to the method name at index i, and
	/// GetEventHandlerType depends on that pairing.
	/// </summary>
	private static ArrayList handlerMethodNames = new ArrayList();
	private static ArrayList handlerTypes = new ArrayList();
	/// <summary>
	/// Counter appended to generated temporary names, both for ByRef default arguments and ReDim
	/// Preserve copies; this class only ever increments it, so names it makes stay distinct until
	/// it is reset.
	/// </summary>
	internal static int TempCounter = 0;
	/// <summary>
	/// Each *Names list runs in parallel with its *Qualifiers list by index; QualifyMembers puts
	/// qualifier i plus a dot in front of name i.
	/// </summary>
	private static ArrayList importedNames = new ArrayList();
	private static ArrayList importedQualifiers = new ArrayList();
	private static ArrayList nestedTypeNames = new ArrayList();
	private static ArrayList nestedTypeQualifiers = new ArrayList();
	private static ArrayList moduleMemberNames = new ArrayList();
	private static ArrayList moduleMemberQualifiers = new ArrayList();
	private static ArrayList sharedMemberNames = new ArrayList();
	private static ArrayList sharedMemberQualifiers = new ArrayList();

	/// <summary>
	/// Registers library members as entries with zero parameters and returnsArray false, so
	/// ConvertMethodCalls either strips "()" from them or sends them to AddEmptyParentheses and
	/// never reaches argument rewriting.
	/// </summary>
	static modTypeDatabase()
	{
		// Entries with isProperty true: ConvertMethodCalls removes a "()" written directly after
		// these names.
		AddDotNetMethod("BackColor", true, false, false);
		AddDotNetMethod("Capacity", true, false, false);
		AddDotNetMethod("Count", true, false, false);
		AddDotNetMethod("Enabled", true, false, false);
		AddDotNetMethod("Font", true, false, false);
		AddDotNetMethod("ForeColor", true, false, false);
		AddDotNetMethod("FullName", true, false, false);
		AddDotNetMethod("Length", true, false, false);
		AddDotNetMethod("MinValue", true, false, false);
		AddDotNetMethod("MaxValue", true, false, false);
		AddDotNetMethod("Name", true, false, false);
		AddDotNetMethod("Position", true, false, false);
		AddDotNetMethod("Text", true, false, false);
		AddDotNetMethod("Visible", true, false, false);
		AddDotNetMethod("Width", true, false, false);
		// From here isProperty is false; the third argument sets IsSub, which AddEmptyParentheses
		// uses to decide whether a bare name gets "()" anywhere in a line or only just before a
		// closing semicolon.
		AddDotNetMethod("Abort", false, false, false);
		AddDotNetMethod("Accept", false, true, false);
		AddDotNetMethod("AcceptChanges", false, false, false);
		AddDotNetMethod("Activate", false, false, false);
		AddDotNetMethod("Add", false, true, false);
		AddDotNetMethod("AddNew", false, true, false);
		AddDotNetMethod("AppendText", false, true, false);
		AddDotNetMethod("ArrangeIcons", false, false, false);
		AddDotNetMethod("BeginEdit", false, true, false);
		AddDotNetMethod("BeginInit", false, false, false);
		AddDotNetMethod("BeginLoadData", false, false, false);
		AddDotNetMethod("BeginTransaction", false, true, false);
		AddDotNetMethod("BeginUpdate", false, false, false);
		AddDotNetMethod("BringToFront", false, false, false);
		AddDotNetMethod("Debugger.Break", false, false, false);
		AddDotNetMethod("Cancel", false, false, false);
		AddDotNetMethod("CancelEdit", false, false, false);
		AddDotNetMethod("Clear", false, false, false);
		AddDotNetMethod("ClearContent", false, false, false);
		AddDotNetMethod("ClearError", false, false, false);
		AddDotNetMethod("ClearErrors", false, false, false);
		AddDotNetMethod("ClearHeaders", false, false, false);
		AddDotNetMethod("ClearSelected", false, false, false);
		AddDotNetMethod("Clone", false, true, false);
		AddDotNetMethod("CloneMenu", false, true, false);
		AddDotNetMethod("Close", false, false, false);
		AddDotNetMethod("CloseConnection", false, false, false);
		AddDotNetMethod("Collect", false, false, false);
		AddDotNetMethod("Commit", false, true, false);
		AddDotNetMethod("CompleteRequest", false, false, false);
		AddDotNetMethod("Continue", false, false, false);
		AddDotNetMethod("Copy", false, true, false);
		AddDotNetMethod("Create", false, true, false);
		AddDotNetMethod("CreateCommand", false, true, false);
		AddDotNetMethod("CreateControl", false, false, false);
		AddDotNetMethod("CreateDocument", false, true, false);
		AddDotNetMethod("CreateGraphics", false, true, false);
		AddDotNetMethod("CreateInstance", false, true, false);
		AddDotNetMethod("CreateNavigator", false, true, false);
		AddDotNetMethod("CreateParameter", false, true, false);
		AddDotNetMethod("CreatePermission", false, true, false);
		AddDotNetMethod("CreateText", false, true, false);
		AddDotNetMethod("DataBind", false, false, false);
		AddDotNetMethod("Decrement", false, true, false);
		AddDotNetMethod("Delete", false, false, false);
		AddDotNetMethod("Discover", false, true, false);
		AddDotNetMethod("Dispose", false, false, false);
		AddDotNetMethod("DoDefaultAction", false, false, false);
		AddDotNetMethod("DoEvents", false, false, false);
		AddDotNetMethod("Duration", false, true, false);
		AddDotNetMethod("EndEdit", false, true, false);
		AddDotNetMethod("EndOfRequest", false, false, false);
		AddDotNetMethod("EndInit", false, false, false);
		AddDotNetMethod("EndLoadData", false, false, false);
		AddDotNetMethod("EndUpdate", false, false, false);
		AddDotNetMethod("EnsureVisible", false, false, false);
		AddDotNetMethod("ExecuteNonQuery", false, true, false);
		AddDotNetMethod("ExecuteReader", false, true, false);
		AddDotNetMethod("ExecuteScalar", false, true, false);
		AddDotNetMethod("ExecuteXmlReader", false, true, false);
		AddDotNetMethod("Exit", false, false, false);
		AddDotNetMethod("ExitThread", false, false, false);
		AddDotNetMethod("ExitThreadCore", false, false, false);
		AddDotNetMethod("FindForm", false, true, false);
		AddDotNetMethod("Flush", false, false, false);
		AddDotNetMethod("Focus", false, true, false);
		AddDotNetMethod("Generate", false, false, false);
		AddDotNetMethod("GetBaseException", false, true, false);
		AddDotNetMethod("GetBuffer", false, true, false);
		AddDotNetMethod("GetCallingAssembly", false, true, false);
		AddDotNetMethod("GetChanges", false, true, false);
		AddDotNetMethod("GetChildCount", false, true, false);
		AddDotNetMethod("GetCommandLineArgs", false, true, false);
		AddDotNetMethod("GetContainerControl", false, true, false);
		AddDotNetMethod("GetContextMenu", false, true, false);
		AddDotNetMethod("GetCurrentCellBounds", false, true, false);
		AddDotNetMethod("GetCurrentProcess", false, true, false);
		AddDotNetMethod("GetDateTimeFormats", false, true, false);
		AddDotNetMethod("GetDeleteCommand", false, true, false);
		AddDotNetMethod("GetDomain", false, true, false);
		AddDotNetMethod("GetEntryAssembly", false, true, false);
		AddDotNetMethod("GetEnumerator", false, true, false);
		AddDotNetMethod("GetEnvironmentVariables", false, true, false);
		AddDotNetMethod("GetErrors", false, true, false);
		AddDotNetMethod("GetException", false, true, false);
		AddDotNetMethod("GetExcecutingAssembly", false, true, false);
		AddDotNetMethod("GetExportedTypes", false, true, false);
		AddDotNetMethod("GetFields", false, true, false);
		AddDotNetMethod("GetFiles", false, true, false);
		AddDotNetMethod("GetFillParameters", false, true, false);
		AddDotNetMethod("GetFocused", false, true, false);
		AddDotNetMethod("GetForm", false, true, false);
		AddDotNetMethod("GetFormats", false, true, false);
		AddDotNetMethod("GetGroupNames", false, true, false);
		AddDotNetMethod("GetGroupNumbers", false, true, false);
		AddDotNetMethod("GetHashCode", false, true, false);
		AddDotNetMethod("GetHostName", false, true, false);
		AddDotNetMethod("GetHtmlErrorMessage", false, true, false);
		AddDotNetMethod("GetHttpCode", false, true, false);
		AddDotNetMethod("GetInsertCommand", false, true, false);
		AddDotNetMethod("GetInvocationList", false, true, false);
		AddDotNetMethod("GetLastError", false, true, false);
		AddDotNetMethod("GetLoadedModules", false, true, false);
		AddDotNetMethod("GetLogicalDrives", false, true, false);
		AddDotNetMethod("GetMainMenu", false, true, false);
		AddDotNetMethod("GetMethods", false, true, false);
		AddDotNetMethod("GetModules", false, true, false);
		AddDotNetMethod("GetName", false, true, false);
		AddDotNetMethod("GetProcesses", false, true, false);
		AddDotNetMethod("GetRequestStream", false, true, false);
		AddDotNetMethod("GetResponse", false, true, false);
		AddDotNetMethod("GetResponseStream", false, true, false);
		AddDotNetMethod("GetReturnValue", false, true, false);
		AddDotNetMethod("GetSchema", false, true, false);
		AddDotNetMethod("GetSelected", false, true, false);
		AddDotNetMethod("GetStream", false, true, false);
		AddDotNetMethod("GetTempFileName", false, true, false);
		AddDotNetMethod("GetTempPath", false, true, false);
		AddDotNetMethod("GetType", false, true, false);
		AddDotNetMethod("GetTypes", false, true, false);
		AddDotNetMethod("GetTypeCode", false, true, false);
		AddDotNetMethod("GetUpdateCommand", false, true, false);
		AddDotNetMethod("GetXml", false, true, false);
		AddDotNetMethod("GetXmlSchema", false, true, false);
		AddDotNetMethod("HasChanges", false, true, false);
		AddDotNetMethod("HasControls", false, true, false);
		AddDotNetMethod("Hide", false, false, false);
		AddDotNetMethod("Increment", false, true, false);
		AddDotNetMethod("Init", false, false, false);
		AddDotNetMethod("Initialize", false, false, false);
		AddDotNetMethod("InitializeComponent", false, false, false);
		AddDotNetMethod("InitializeReferences", false, false, false);
		AddDotNetMethod("Interrupt", false, false, false);
		AddDotNetMethod("Invalidate", false, false, false);
		AddDotNetMethod("Invoke", false, true, false);
		AddDotNetMethod("IsEmpty", false, true, false);
		AddDotNetMethod("IsDefaultAttribute", false, true, false);
		AddDotNetMethod("IsUnrestricted", false, true, false);
		AddDotNetMethod("Kill", false, false, false);
		AddDotNetMethod("Lock", false, false, false);
		AddDotNetMethod("MergeMenu", false, true, false);
		AddDotNetMethod("MoveNext", false, true, false);
		AddDotNetMethod("MoveToElement", false, true, false);
		AddDotNetMethod("MoveToFirst", false, true, false);
		AddDotNetMethod("MoveToFirstAttribute", false, true, false);
		AddDotNetMethod("MoveToFirstChild", false, true, false);
		AddDotNetMethod("MoveToFirstNamespace", false, true, false);
		AddDotNetMethod("MoveToNext", false, true, false);
		AddDotNetMethod("MoveToNextAttribute", false, true, false);
		AddDotNetMethod("MoveToNextNamespace", false, true, false);
		AddDotNetMethod("MoveToParent", false, true, false);
		AddDotNetMethod("MoveToPrevious", false, true, false);
		AddDotNetMethod("MoveToRoot", false, false, false);
		AddDotNetMethod("NavigateBack", false, false, false);
		AddDotNetMethod("NewRow", false, true, false);
		AddDotNetMethod("Next", false, true, false);
		AddDotNetMethod("NextDouble", false, true, false);
		AddDotNetMethod("NextMatch", false, true, false);
		AddDotNetMethod("NextResult", false, true, false);
		AddDotNetMethod("NextValue", false, true, false);
		AddDotNetMethod("Normalize", false, true, false);
		AddDotNetMethod("Open", false, false, false);
		AddDotNetMethod("OpenFile", false, true, false);
		AddDotNetMethod("OpenRead", false, true, false);
		AddDotNetMethod("OpenText", false, true, false);
		AddDotNetMethod("OpenWrite", false, true, false);
		AddDotNetMethod("Peek", false, true, false);
		AddDotNetMethod("PerformClick", false, false, false);
		AddDotNetMethod("PerformLayout", false, false, false);
		AddDotNetMethod("PerformSelect", false, false, false);
		AddDotNetMethod("PerformStep", false, false, false);
		AddDotNetMethod("Prepare", false, false, false);
		AddDotNetMethod("Read", false, true, false);
		AddDotNetMethod("ReadAttributeValue", false, true, false);
		AddDotNetMethod("ReadByte", false, true, false);
		AddDotNetMethod("ReadInnerXml", false, true, false);
		AddDotNetMethod("ReadLine", false, true, false);
		AddDotNetMethod("ReadOuterXml", false, true, false);
		AddDotNetMethod("ReadString", false, true, false);
		AddDotNetMethod("ReadToEnd", false, true, false);
		AddDotNetMethod("Refresh", false, false, false);
		AddDotNetMethod("RefreshSchema", false, false, false);
		AddDotNetMethod("RejectChanges", false, false, false);
		AddDotNetMethod("ReleaseHandle", false, false, false);
		AddDotNetMethod("ReleaseLock", false, true, false);
		AddDotNetMethod("ReleaseMutex", false, false, false);
		AddDotNetMethod("Remove", false, false, false);
		AddDotNetMethod("RemoveAll", false, false, false);
		AddDotNetMethod("RemoveAllAttributes", false, false, false);
		AddDotNetMethod("Reset", false, false, false);
		AddDotNetMethod("ResetAbort", false, false, false);
		AddDotNetMethod("ResetCommandTimeout", false, false, false);
		AddDotNetMethod("ResetText", false, false, false);
		AddDotNetMethod("Resolve", false, true, false);
		AddDotNetMethod("ResolveAll", false, false, false);
		AddDotNetMethod("ResolveEntity", false, false, false);
		AddDotNetMethod("ResolveOneLevel", false, false, false);
		AddDotNetMethod("Resume", false, false, false);
		AddDotNetMethod("ResumeLayout", false, false, false);
		AddDotNetMethod("Rollback", false, false, false);
		AddDotNetMethod("Run", false, false, false);
		AddDotNetMethod("Save", false, false, false);
		AddDotNetMethod("Select", false, true, false);
		AddDotNetMethod("SelectAll", false, false, false);
		AddDotNetMethod("SendToBack", false, false, false);
		AddDotNetMethod("Serialize", false, true, false);
		AddDotNetMethod("Show", false, true, false);
		AddDotNetMethod("ShowDialog", false, true, false);
		AddDotNetMethod("Skip", false, false, false);
		AddDotNetMethod("Sort", false, true, false);
		AddDotNetMethod("Start", false, true, false);
		AddDotNetMethod("Suspend", false, false, false);
		AddDotNetMethod("SuspendLayout", false, false, false);
		AddDotNetMethod("ToArray", false, true, false);
		AddDotNetMethod("ToByteArray", false, true, false);
		AddDotNetMethod("ToCharArray", false, true, false);
		AddDotNetMethod("ToFileTime", false, true, false);
		AddDotNetMethod("ToLocalTime", false, true, false);
		AddDotNetMethod("ToLongDateString", false, true, false);
		AddDotNetMethod("ToLongTimeString", false, true, false);
		AddDotNetMethod("ToLower", false, true, false);
		AddDotNetMethod("ToOADate", false, true, false);
		AddDotNetMethod("ToPointer", false, true, false);
		AddDotNetMethod("ToShortDateString", false, true, false);
		AddDotNetMethod("ToShortTimeString", false, true, false);
		AddDotNetMethod("ToString", false, true, false);
		AddDotNetMethod("ToUniversalTime", false, true, false);
		AddDotNetMethod("ToUpper", false, true, false);
		AddDotNetMethod("ToXml", false, true, false);
		AddDotNetMethod("Trim", false, true, false);
		AddDotNetMethod("UnLock", false, false, false);
		AddDotNetMethod("Update", false, true, false);
		AddDotNetMethod("Validate", false, true, false);
		AddDotNetMethod("Write", false, false, false);
		AddDotNetMethod("WriteLine", false, false, false);
	}
	/// <summary>
	/// Treats a value as constant when it is numeric, a quoted string, or the exact
	/// (case-sensitive) name of a Constant variable in local, file or global scope, searched in
	/// that order.
	/// </summary>
	internal static bool IsConstantValue(string value)
	{
		// The explicit "0" test is needed because a zero from VBCasts.CDbl cannot by itself be
		// told apart from a non-numeric value.
		if (VBCasts.CDbl(value) != 0 || value == "0")
		{
			return true;
		}
		else if (value.StartsWith("\"") && value.EndsWith("\""))
		{
			return true;
		}
		else
		{
			// Unlike the other lookups in this class, these name comparisons are case-sensitive.
			foreach (VariableEntry localVariable in localVariables)
			{
				if (localVariable.Kind == VariableKind.Constant && value == localVariable.Name)
				{
					return true;
				}
			}
			foreach (VariableEntry fileVariable in fileVariables)
			{
				if (fileVariable.Kind == VariableKind.Constant && value == fileVariable.Name)
				{
					return true;
				}
			}
			foreach (VariableEntry globalVariable in globalVariables)
			{
				if (globalVariable.Kind == VariableKind.Constant && value == globalVariable.Name)
				{
					return true;
				}
			}
			return false;
		}
	}
	/// <summary>
	/// Builds a MethodEntry for a library member; ParameterNames and the other parameter arrays
	/// stay null, which is allowed only because ParameterCount is zero.
	/// </summary>
	private static void AddDotNetMethod(string name, bool isProperty, bool isSub, bool returnsArray)
	{
		MethodEntry method = new MethodEntry();
		method.Name = name;
		method.ParameterCount = 0;
		method.RequiredParameterCount = 0;
		method.IsProperty = isProperty;
		method.ReturnsArray = returnsArray;
		method.IsSub = isSub;
		// A few names get a slash-separated list of enum type names; IsPrecededByEnum later splits
		// it so that a use such as an enum member written as "DialogResult.Cancel" is left without
		// added parentheses.
		switch (name)
		{
			case "Cancel":
				method.HasEnumArgument = true;
				method.ArgumentEnums = "Keys/DragAction/DialogResult";
				break;
			case "Clear":
				method.HasEnumArgument = true;
				method.ArgumentEnums = "Keys";
				break;
			case "Copy":
				method.HasEnumArgument = true;
				method.ArgumentEnums = "DragDropEffects";
				break;
			case "Create":
				method.HasEnumArgument = true;
				method.ArgumentEnums = "FileMode/AccessibleEvents";
				break;
			case "Delete":
				method.HasEnumArgument = true;
				method.ArgumentEnums = "Keys";
				break;
			case "Focus":
				method.HasEnumArgument = true;
				method.ArgumentEnums = "AccessibleEvents/DrawItemState";
				break;
			case "Hide":
				method.HasEnumArgument = true;
				method.ArgumentEnums = "HotKeyPrefix/AccessibleEvents/SizeGripStyle";
				break;
			case "Open":
				method.HasEnumArgument = true;
				method.ArgumentEnums = "FileMode/FileDialogPermissionAccess";
				break;
			case "Read":
				method.HasEnumArgument = true;
				method.ArgumentEnums = "FileShare/FileAccess/RegistryPermissionAccess/FileIOPermissionAccess/EnvironmentPermissionAccess";
				break;
			case "Save":
				method.HasEnumArgument = true;
				method.ArgumentEnums = "FileDialogPermissionAccess";
				break;
			case "Show":
				method.HasEnumArgument = true;
				method.ArgumentEnums = "HotKeyPrefix/AccessibleEvents/SizeGripStyle";
				break;
			case "Write":
				method.HasEnumArgument = true;
				method.ArgumentEnums = "FileShare/FileAccess/RegistryPermissionAccess/FileIOPermissionAccess/EnvironmentPermissionAccess";
				break;
			default:
				method.HasEnumArgument = false;
				break;
		}
		dotNetMethods.Add(method);
	}
	/// <summary>
	/// Case-insensitive linear scan of userMethods, which holds both private and non-private
	/// declared methods of the loaded file.
	/// </summary>
	internal static bool IsUserMethod(string name)
	{
		string upperName = name.ToUpper();
		int count = userMethods.Count;
		for (int i = 0; i < count; i = checked(i + 1))
		{
			if (((MethodEntry)userMethods[i]).Name.ToUpper() == upperName)
			{
				return true;
			}
		}
		return false;
	}
	internal static bool IsLocalVariable(string name)
	{
		string upperName = name.ToUpper();
		int count = localVariables.Count;
		for (int i = 0; i < count; i = checked(i + 1))
		{
			if (((VariableEntry)localVariables[i]).Name.ToUpper() == upperName)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Returns the Type of the first local with a case-insensitive name match, or "" when none
	/// matches, so callers cannot tell an unknown name from a local whose recorded type is empty.
	/// </summary>
	internal static string GetLocalVariableType(string name)
	{
		string upperName = name.ToUpper();
		int count = localVariables.Count;
		for (int i = 0; i < count; i = checked(i + 1))
		{
			if (((VariableEntry)localVariables[i]).Name.ToUpper() == upperName)
			{
				return ((VariableEntry)localVariables[i]).Type;
			}
		}
		return "";
	}
	/// <summary>
	/// Case-insensitive scan of the combined file and global list, so one call covers both scopes.
	/// </summary>
	internal static bool IsFileOrGlobalVariable(string name)
	{
		string upperName = name.ToUpper();
		int count = fileAndGlobalVariables.Count;
		for (int i = 0; i < count; i = checked(i + 1))
		{
			if (((VariableEntry)fileAndGlobalVariables[i]).Name.ToUpper() == upperName)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Searches allEnums only; enums added through AddGlobalEnum go to globalEnums and are not
	/// found here.
	/// </summary>
	internal static bool IsEnum(string name)
	{
		string upperName = name.ToUpper();
		int count = allEnums.Count;
		for (int i = 0; i < count; i = checked(i + 1))
		{
			if (allEnums[i].ToString().ToUpper() == upperName)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Unlike AddVariable, these three adders keep duplicates, and Clear(Scope.Global) is what
	/// empties them.
	/// </summary>
	internal static void AddGlobalClass(string name)
	{
		globalClasses.Add(name);
	}
	internal static void AddGlobalStructure(string name)
	{
		globalStructures.Add(name);
	}
	internal static void AddGlobalEnum(string name)
	{
		globalEnums.Add(name);
	}
	/// <summary>
	/// Strips a leading Keywords.Me plus "." so a qualified call and a bare name match the same
	/// entry, then compares case-insensitively; the first match wins and "System.EventHandler" is
	/// the fallback.
	/// </summary>
	internal static string GetEventHandlerType(string methodName)
	{
		StringUtility.Replace(ref methodName, Keywords.Me + ".", "", false);
		for (int i = 0; i < handlerMethodNames.Count; i = checked(i + 1))
		{
			if (handlerMethodNames[i].ToString().ToUpper() == methodName.ToUpper())
			{
				return handlerTypes[i].ToString();
			}
		}
		return "System.EventHandler";
	}
	/// <summary>
	/// Decides whether a zero-parameter call written without parentheses needs "()" inserted right
	/// after the name at position.
	/// </summary>
	private static void AddEmptyParentheses(ref string line, string name, int position, bool returnsArray, bool hasEnumArgument, string argumentEnums, bool isPrivateMethod, bool isSub)
	{
		// For non-private methods, a name at the end of the line or followed only by a comma is
		// left alone; private methods skip this test and always go through the checks below.
		if (!isPrivateMethod)
		{
			string rest = line.Substring(checked(position + name.Length)).Trim();
			if (rest == "," || rest == "")
			{
				return;
			}
		}
		bool addParentheses = false;
		// Array-returning members get "()" unless the text after them already starts with "()", so
		// a later subscript lands after an explicit call.
		if (returnsArray)
		{
			if (!line.Substring(checked(position + name.Length)).Trim().StartsWith("()"))
			{
				addParentheses = true;
			}
		}
		else
		{
			string nextCharacter = StringUtility.NextCharacter(line, checked(position + name.Length));
			if (!(nextCharacter == "("))
			{
				// Sub entries get "()" wherever they appear bare; others only when the name ends
				// right before a final ";". Example: in "x.Close;" the name is at position 2 with
				// length 5, and 2 + 5 equals 8 - 1, so the line becomes "x.Close();".
				if (isSub)
				{
					if (hasEnumArgument)
					{
						if (!IsPrecededByEnum(line, position, argumentEnums))
						{
							addParentheses = true;
						}
					}
					else
					{
						addParentheses = true;
					}
				}
				else if (checked(position + name.Length) == checked(line.Length - 1) && line.EndsWith(";"))
				{
					if (hasEnumArgument)
					{
						if (!IsPrecededByEnum(line, position, argumentEnums))
						{
							addParentheses = true;
						}
					}
					else
					{
						addParentheses = true;
					}
				}
			}
		}
		// A name found anywhere in the line as a user enum's member ("MyEnum.Name") blocks
		// insertion, even if that match sits elsewhere in the line.
		if (addParentheses && !IsQualifiedByUserEnum(line, name))
		{
			line = line.Insert(checked(position + name.Length), "()");
		}
	}
	/// <summary>
	/// Matches "EnumName.name" as a plain substring, global enums before file enums, with
	/// case-sensitive comparison.
	/// </summary>
	private static bool IsQualifiedByUserEnum(string line, string name)
	{
		int globalCount = globalEnums.Count;
		for (int i = 0; i < globalCount; i = checked(i + 1))
		{
			if (line.IndexOf(globalEnums[i].ToString() + "." + name) > -1)
			{
				return true;
			}
		}
		int fileCount = fileEnums.Count;
		for (int i = 0; i < fileCount; i = checked(i + 1))
		{
			if (line.IndexOf(fileEnums[i].ToString() + "." + name) > -1)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Checks whether the text just before position is one of the slash-separated enum names plus
	/// one separating character.
	/// </summary>
	private static bool IsPrecededByEnum(string line, int position, string enumNames)
	{
		string[] names = enumNames.Split(new char[]
		{
			'/'
		});
		foreach (string enumName in names)
		{
			// Example: "DialogResult.Cancel" with Cancel at position 13 and enumName
			// "DialogResult" (length 12) gives start 13 - 13 = 0, and the 12 characters from 0
			// match, so it returns true; a start below zero means the name cannot fit.
			int start = checked(position - (enumName.Length + 1));
			if (start > -1 && line.Substring(start, enumName.Length).ToUpper() == enumName.ToUpper())
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Rewrites every whole-word use of each method in the chosen group; precedingLines collects
	/// temporary declarations that must be written before this line, so the caller has to emit them
	/// ahead of it.
	/// </summary>
	internal static void ConvertMethodCalls(MethodGroup group, ref string line, StringBuilder precedingLines)
	{
		// Declare statements and declarations are returned unchanged, so parameter lists in
		// signatures are never treated as call arguments.
		if (StringUtility.IndexOfWord(line, Keywords.Declare, 0) > -1)
		{
			return;
		}
		else if (DeclarationParser.IsDeclaration(line))
		{
			return;
		}
		else
		{
			// Any group value other than the three listed leaves the line untouched.
			ArrayList methods;
			MethodGroup selectedGroup = group;
			if (selectedGroup == MethodGroup.PrivateMethods)
			{
				methods = privateMethods;
			}
			else if (selectedGroup == MethodGroup.GlobalMethods)
			{
				methods = globalMethods;
			}
			else if (selectedGroup == MethodGroup.DotNetMethods)
			{
				methods = dotNetMethods;
			}
			else
			{
				return;
			}
			string indentation = StringUtility.Indentation(line);
			int methodCount = methods.Count;
			for (int methodIndex = 0; methodIndex < methodCount; methodIndex = checked(methodIndex + 1))
			{
				MethodEntry method = (MethodEntry)methods[methodIndex];
				string name = method.Name.ToString();
				int position = -1;
				int found;
				// position moves past each match, and searching from position + 1 means text
				// inserted at a match is not scanned again at that same index.
				while ((found = StringUtility.IndexOfWord(line, name, position + 1)) >= 0)
				{
					position = found;
					// Case is normalised first and "name (" collapsed to "name(", so the "(" tests
					// below can look directly after the name.
					LineConverter.AdjustMethodCase(ref line, name);
					StringUtility.Replace(ref line, name + " (", name + "(", true);
					// Property references lose a "()" written directly after the name; the length
					// check keeps Substring inside the line.
					if (method.IsProperty)
					{
						if (line.Length >= checked(position + name.Length + 2) && line.Substring(position, checked(name.Length + 2)) == name + "()")
						{
							line = line.Remove(checked(position + name.Length), 2);
						}
					}
					else if (method.ParameterCount == 0)
					{
						// Zero-parameter methods, including every library entry, only have their
						// parentheses adjusted; private methods are flagged so the end-of-line
						// skip in AddEmptyParentheses does not apply to them.
						AddEmptyParentheses(ref line, name, position, method.ReturnsArray, method.HasEnumArgument, method.ArgumentEnums, group == MethodGroup.PrivateMethods, method.IsSub);
					}
					else
					{
						// The first "(" after the name is taken as the start of the argument list,
						// even when other text lies between them.
						int openParenthesis = line.IndexOf("(", position);
						if (openParenthesis != -1)
						{
							string arguments = StringUtility.TextInParentheses(line, openParenthesis);
							int originalLength = arguments.Length;
							string[] parts = StringUtility.SplitOutsideBrackets(arguments, ',');
							// If the argument count is out of range for this declaration the
							// occurrence is skipped untouched and the loop goes on to the next
							// occurrence.
							if (parts.Length > method.ParameterCount || parts.Length < method.RequiredParameterCount)
							{
								continue;
							}
							// Spacing variants around ":=" are normalised so that the
							// named-argument prefix test below can match "name:=".
							arguments = arguments.Replace(": =", ":=");
							// Named arguments are put back in declared order. Example: parameters
							// (a, b, c) and arguments "1, c:=3" give "1, " for a, nothing for b
							// because its slot holds a named argument, and "3" for c, so "1, , 3,
							// " is trimmed to "1, , 3".
							if (arguments.IndexOf(":=") >= 0)
							{
								arguments = arguments.Replace(":==", ":=");
								arguments = arguments.Replace(" :=", ":=");
								parts = StringUtility.SplitOutsideBrackets(arguments, ',');
								arguments = "";
								int partCount = parts.Length;
								for (int i = 0; i < partCount; i = checked(i + 1))
								{
									parts[i] = parts[i].Trim();
								}
								// foundNamed is reset for each parameter, so a parameter with no
								// named match takes the positional argument in its slot (a named
								// one there leaves the slot empty).
								bool foundNamed = false;
								int parameterCount = method.ParameterCount;
								for (int parameterIndex = 0; parameterIndex < parameterCount; parameterIndex = checked(parameterIndex + 1))
								{
									foundNamed = false;
									string parameterName = method.ParameterNames[parameterIndex];
									int namedCount = parts.Length;
									for (int partIndex = 0; partIndex < namedCount; partIndex = checked(partIndex + 1))
									{
										if (parts[partIndex].ToUpper().StartsWith(parameterName.ToUpper() + ":="))
										{
											arguments = arguments + parts[partIndex].Substring(checked(parameterName.Length + ":=".Length)).Trim();
											foundNamed = true;
											break;
										}
									}
									if (!foundNamed)
									{
										// If a parameter has no named match and its index is
										// beyond the supplied arguments, the rebuild stops there
										// and later parameters get no slot.
										if (checked(parts.Length - 1) < parameterIndex)
										{
											break;
										}
										if (parts[parameterIndex].IndexOf(":=") < 0)
										{
											arguments += parts[parameterIndex];
										}
									}
									arguments += ", ";
								}
								arguments = arguments.TrimEnd(new char[]
								{
									',',
									' '
								});
							}
							string converted = "";
							parts = StringUtility.SplitOutsideBrackets(arguments, ',');
							// The list is split again here because the named-argument pass may
							// have rebuilt it with empty slots.
							bool hasOptionalParameters = method.ParameterCount > method.RequiredParameterCount;
							int argumentCount = parts.Length;
							for (int k = 0; k < argumentCount; k = checked(k + 1))
							{
								parts[k] = parts[k].Trim();
								// Empty slots are filled only when the method has optional
								// parameters; DefaultValues holds text for optional parameters
								// only, so this relies on an empty slot being an optional one.
								if (hasOptionalParameters && parts[k].Length == 0)
								{
									// A ByRef default cannot be passed as a literal, so a
									// temporary such as "p_temp4" is declared in precedingLines
									// with the default value and passed in its place.
									if (method.IsByRef[k])
									{
										TempCounter = checked(TempCounter + 1);
										string tempName = method.ParameterNames[k] + "_temp" + TempCounter.ToString();
										precedingLines.Append(StringUtility.NewLine + indentation + method.ParameterTypes[k] + " " + tempName + method.ParameterArraySuffixes[k] + " = " + method.DefaultValues[k] + ";");
										parts[k] = tempName;
									}
									else
									{
										parts[k] = method.DefaultValues[k];
									}
								}
								// An AddressOf argument is replaced by Keywords.New, the
								// parameter's declared type, and the target in parentheses, so the
								// argument becomes a constructed delegate.
								if (parts[k].ToUpper().StartsWith(Keywords.AddressOf.ToUpper()))
								{
									string target = StringUtility.TextAfter(parts[k], Keywords.AddressOf.Length);
									parts[k] = Keywords.New + " " + method.ParameterTypes[k] + "(" + target + ")";
								}
								// ByRef parameters get the Keywords.Ref prefix unless it is
								// already there, so running the conversion twice does not double
								// it.
								if (method.IsByRef[k] && !parts[k].StartsWith(Keywords.Ref + " "))
								{
									parts[k] = Keywords.Ref + " " + parts[k];
								}
								if (k == checked(parts.Length - 1))
								{
									converted += parts[k];
								}
								else
								{
									converted = converted + parts[k] + ", ";
								}
							}
							// The rebuilt list replaces originalLength characters, the text first
							// found inside the parentheses, so the normalisation above does not
							// throw the span off.
							StringUtility.ReplaceAt(ref line, checked(openParenthesis + 1), originalLength, converted);
						}
					}
					// A subscript written after an array-returning member is turned into an
					// indexer, but only when its shape matches the declared return type.
					if (method.ReturnsArray)
					{
						string nextCharacter = StringUtility.NextCharacter(line, checked(position + name.Length));
						if (nextCharacter == "(")
						{
							int indexStart = -1;
							// For a property the first "(" after the name is the subscript; for a
							// method it is the "(" that follows the call's own closing
							// parenthesis, as in "GetArr(1)(2)".
							if (method.IsProperty)
							{
								indexStart = line.IndexOf("(", position);
							}
							else
							{
								int callStart = line.IndexOf("(", position);
								int callEnd = StringUtility.MatchingClosingBracket(line, callStart, StringUtility.BracketType.Round);
								indexStart = StringUtility.NextCharacter(line, checked(callEnd + 1)) == "(" ? line.IndexOf("(", checked(callEnd + 1)) : -1;
							}
							if (!(indexStart == -1))
							{
								int indexEnd = LineConverter.FindClosingParenthesis(line, indexStart);
								int indexLength = checked(checked(1 + indexEnd) - indexStart);
								string index = line.Substring(indexStart, indexLength);
								int parenthesisCount = StringUtility.CountOccurrences(index, "(", false);
								// Example: a return type "Integer(,)" stored 1 parenthesis and
								// rank 2; an index "(i, j)" has 1 "(" and 1 ",", giving 1 and 2,
								// so it is converted, while "(i)" gives rank 1 and is left as
								// written.
								if (parenthesisCount == method.ReturnArrayParenthesisCount)
								{
									int rankCount = checked(parenthesisCount + StringUtility.CountOccurrences(index, ",", false));
									if (rankCount == method.ReturnArrayRankCount)
									{
										LineConverter.ConvertToIndexer(ref line, indexStart);
									}
								}
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Each scope clears only its own tables; Local does not touch file or global entries, and no
	/// scope clears dotNetMethods.
	/// </summary>
	internal static void Clear(Scope scope)
	{
		Scope selectedScope = scope;
		switch (selectedScope)
		{
			case Scope.Local:
			{
				localVariables.Clear();
				break;
			}
			// File scope also clears allEnums, userMethods and the handler lists, since
			// LoadDeclarations refills them for each file.
			case Scope.File:
			{
				fileClasses.Clear();
				fileStructures.Clear();
				fileEnums.Clear();
				allEnums.Clear();
				fileVariables.Clear();
				fileAndGlobalVariables.Clear();
				privateMethods.Clear();
				userMethods.Clear();
				handlerMethodNames.Clear();
				handlerTypes.Clear();
				break;
			}
			// Global scope also empties the four name/qualifier pairs used by QualifyMembers.
			case Scope.Global:
			{
				globalClasses.Clear();
				globalStructures.Clear();
				globalEnums.Clear();
				globalVariables.Clear();
				globalMethods.Clear();
				importedNames.Clear();
				importedQualifiers.Clear();
				nestedTypeNames.Clear();
				nestedTypeQualifiers.Clear();
				moduleMemberNames.Clear();
				moduleMemberQualifiers.Clear();
				sharedMemberNames.Clear();
				sharedMemberQualifiers.Clear();
				break;
			}
		}
	}
	/// <summary>
	/// Returns the first case-insensitive match from userMethods; with no match the result is a
	/// default MethodEntry whose Name is null and whose counts are zero.
	/// </summary>
	internal static MethodEntry GetMethod(string name)
	{
		MethodEntry method = new MethodEntry();
		for (int i = 0; i < userMethods.Count; i = checked(i + 1))
		{
			if (((MethodEntry)userMethods[i]).Name.ToUpper() == name.ToUpper())
			{
				method = (MethodEntry)userMethods[i];
				break;
			}
		}
		return method;
	}
	/// <summary>
	/// Parses a method or property declaration line into a MethodEntry and files it by access
	/// modifier; every entry also goes into userMethods.
	/// </summary>
	internal static void AddMethod(string accessModifier, string name, string declaration)
	{
		MethodEntry method = new MethodEntry();
		method.Name = name;
		method.ParameterCount = 0;
		method.RequiredParameterCount = 0;
		// IsSub is set when the Keywords.Sub word appears anywhere in the declaration;
		// AddEmptyParentheses later reads that flag.
		method.IsProperty = DeclarationParser.IsProperty(declaration);
		if (StringUtility.IndexOfWord(declaration, Keywords.Sub, 0) > -1)
		{
			method.IsSub = true;
		}
		else
		{
			method.IsSub = false;
		}
		// The return type follows the first " As " with spaces on both sides, matched
		// case-insensitively.
		int asIndex = declaration.ToUpper().IndexOf(" " + Keywords.As.ToUpper() + " ");
		if (asIndex >= 0)
		{
			// asIndex points at the space before As, so adding 2 plus the length of As skips the
			// space, the keyword and the trailing space.
			string returnType = declaration.Substring(checked(checked(asIndex + 2) + Keywords.As.Length)).Trim();
			method.ReturnArrayParenthesisCount = StringUtility.CountOccurrences(returnType, "(", false);
			// The rank is one per "(" plus one per ","; for example "Integer(,)" gives parenthesis
			// count 1 and rank 2, and ConvertMethodCalls compares subscripts against these
			// numbers.
			method.ReturnArrayRankCount = method.ReturnArrayParenthesisCount + StringUtility.CountOccurrences(returnType, ",", false);
			if (method.ReturnArrayParenthesisCount > 0)
			{
				method.ReturnsArray = true;
			}
		}
		// Property parameters are not parsed, so properties keep ParameterCount 0 and null
		// parameter arrays.
		if (!method.IsProperty)
		{
			int openParenthesis = declaration.IndexOf("(");
			if (!(openParenthesis == -1))
			{
				string parameterList = StringUtility.TextInParentheses(declaration, openParenthesis);
				if (parameterList.Length > 0)
				{
					string[] parameters = StringUtility.SplitOutsideBrackets(parameterList, ',');
					method.ParameterCount = parameters.Length;
					method.ParameterNames = new string[method.ParameterCount];
					method.ParameterTypes = new string[method.ParameterCount];
					method.IsByRef = new bool[method.ParameterCount];
					method.DefaultValues = new string[method.ParameterCount];
					method.ParameterArraySuffixes = new string[method.ParameterCount];
					int parameterCount = parameters.Length;
					for (int i = 0; i < parameterCount; i = checked(i + 1))
					{
						int equalsIndex;
						// Optional parameters take their default from the text after the first
						// "="; required ones add to RequiredParameterCount and keep a null
						// default.
						if (parameters[i].Trim().ToUpper().StartsWith(Keywords.Optional.ToUpper() + " "))
						{
							method.IsByRef[i] = parameters[i].Trim().ToUpper().StartsWith(Keywords.Optional.ToUpper() + " " + Keywords.ByRef.ToUpper() + " ");
							equalsIndex = parameters[i].IndexOf("=");
							method.DefaultValues[i] = parameters[i].Substring(checked(equalsIndex + 1)).Trim();
						}
						else
						{
							method.IsByRef[i] = parameters[i].Trim().ToUpper().StartsWith(Keywords.ByRef.ToUpper() + " ");
							// Only required parameters are counted here, so ParameterCount minus
							// RequiredParameterCount is the number of optional ones.
							method.RequiredParameterCount = checked(method.RequiredParameterCount + 1);
						}
						string modifiers;
						string parameterName;
						string parameterType;
						string arraySuffix;
						bool isParamArray;
						DeclarationParser.ParseParameter(parameters[i], out modifiers, out parameterName, out parameterType, out arraySuffix, out isParamArray);
						method.ParameterNames[i] = parameterName;
						method.ParameterTypes[i] = parameterType;
						method.ParameterArraySuffixes[i] = arraySuffix;
					}
				}
			}
		}
		// Any access modifier other than Private, including an empty one, counts as global.
		if (accessModifier.ToUpper() == Keywords.Private.ToUpper())
		{
			privateMethods.Add(method);
		}
		else
		{
			globalMethods.Add(method);
		}
		userMethods.Add(method);
	}
	/// <summary>
	/// Scans one file's lines and fills the file-scope tables: Private structures and classes,
	/// enums, and methods along with their event handler types.
	/// </summary>
	internal static void LoadDeclarations(string[] lines)
	{
		int lineCount = lines.Length;
		for (int i = 0; i < lineCount; i = checked(i + 1))
		{
			string line = lines[i];
			// Blank lines and lines starting with "//" are skipped before the comment is stripped
			// and the line is parsed.
			if (line.Trim().Length > 0 && !line.Trim().StartsWith("//"))
			{
				string comment;
				LineConverter.StripComment(ref line, out comment);
				string accessModifier = DeclarationParser.GetAccessModifier(line);
				// Block-end lines are skipped, and interface lines are skipped below, so member
				// signatures inside an interface never become methods.
				if (!DeclarationParser.IsBlockEnd(line))
				{
					// Only Private structures are recorded here; a non-Private structure line is
					// neither recorded nor checked for other kinds.
					if (DeclarationParser.IsStructure(accessModifier, line.Trim().ToUpper()))
					{
						if (accessModifier.ToUpper() == Keywords.Private.ToUpper())
						{
							string structureName = DeclarationParser.GetStructureName(line);
							if (structureName.Length > 0)
							{
								fileStructures.Add(structureName);
							}
						}
					}
					else if (!DeclarationParser.IsInterface(line.Trim().ToUpper()))
					{
						if (DeclarationParser.IsMethod(accessModifier, line.Trim().ToUpper()))
						{
							string methodName = DeclarationParser.GetMethodName(line);
							// Methods named New are not added, so constructor calls are never
							// rewritten by ConvertMethodCalls.
							if (!(methodName.Length <= 0 || methodName.ToUpper() == Keywords.New.ToUpper()))
							{
								AddMethod(accessModifier, methodName, line);
								// A Handles clause found after the first character adds the method
								// to the handler lists, provided a handler type is returned.
								int handlesIndex = line.ToUpper().IndexOf(Keywords.Handles.ToUpper());
								if (handlesIndex > 0)
								{
									string handlerType = DeclarationParser.GetHandlerType(false, line);
									if (methodName.Length > 0 && handlerType.Length > 0)
									{
										handlerMethodNames.Add(methodName);
										handlerTypes.Add(handlerType);
									}
								}
							}
						}
						else if (DeclarationParser.IsClass(accessModifier, line.Trim().ToUpper()))
						{
							if (accessModifier.ToUpper() == Keywords.Private.ToUpper())
							{
								string className = DeclarationParser.GetClassName(line);
								if (className.Length > 0)
								{
									fileClasses.Add(className);
								}
							}
						}
						else if (DeclarationParser.IsEnum(accessModifier, line.Trim().ToUpper()))
						{
							// Enums go to fileEnums only when Private, but to allEnums in every
							// case.
							string enumName = DeclarationParser.GetEnumName(line);
							if (enumName.Length > 0)
							{
								if (accessModifier.ToUpper() == Keywords.Private.ToUpper())
								{
									fileEnums.Add(enumName);
								}
								allEnums.Add(enumName);
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Case-sensitive lookup, file classes before global ones; it returns the name itself when
	/// found, or "" when not.
	/// </summary>
	internal static string FindClass(string name)
	{
		int fileCount = fileClasses.Count;
		for (int i = 0; i < fileCount; i = checked(i + 1))
		{
			string className = fileClasses[i].ToString();
			if (name == className)
			{
				return className;
			}
		}
		int globalCount = globalClasses.Count;
		for (int i = 0; i < globalCount; i = checked(i + 1))
		{
			string className = globalClasses[i].ToString();
			if (name == className)
			{
				return className;
			}
		}
		return "";
	}
	/// <summary>
	/// Same search order and result as FindClass, over the structure lists.
	/// </summary>
	internal static string FindStructure(string name)
	{
		int fileCount = fileStructures.Count;
		for (int i = 0; i < fileCount; i = checked(i + 1))
		{
			string structureName = fileStructures[i].ToString();
			if (name == structureName)
			{
				return structureName;
			}
		}
		int globalCount = globalStructures.Count;
		for (int i = 0; i < globalCount; i = checked(i + 1))
		{
			string structureName = globalStructures[i].ToString();
			if (name == structureName)
			{
				return structureName;
			}
		}
		return "";
	}
	/// <summary>
	/// Prefixes bare uses of registered names with their qualifiers, using four name/qualifier
	/// tables, each gated by what kind of line this is.
	/// </summary>
	internal static void QualifyMembers(ref string line)
	{
		bool isDeclaration = DeclarationParser.IsDeclaration(line);
		// Nested type names are qualified only when the line has no " Implements " and is a
		// declaration or contains Keywords.New after its first character.
		if (line.IndexOf(" " + Keywords.Implements + " ") == -1)
		{
			if (isDeclaration || line.ToUpper().IndexOf(Keywords.New.ToUpper()) > 0)
			{
				int nestedCount = nestedTypeNames.Count;
				for (int i = 0; i < nestedCount; i = checked(i + 1))
				{
					string name = nestedTypeNames[i].ToString();
					int position = -1;
					int found;
					// A replacement writes the name again after the new qualifier; the next search
					// finds it preceded by ".", so it is skipped and the loop moves on instead of
					// qualifying it twice.
					while ((found = StringUtility.IndexOfWord(line, name, position + 1)) >= 0)
					{
						position = found;
						// Skipped when ".name" is found starting one character earlier. Example:
						// with qualifier "Mod", "x = Foo" becomes "x = Mod.Foo", while "a.Foo"
						// stays as written.
						if (StringUtility.IndexOfWord(line, "." + name, position - 1) != checked(position - 1))
						{
							string qualifiedName = nestedTypeQualifiers[i].ToString() + "." + name;
							StringUtility.ReplaceAt(ref line, position, name.Length, qualifiedName);
						}
					}
				}
			}
		}
		// Imported names are qualified on every line except those containing " Imports ".
		if (line.IndexOf(" " + Keywords.Imports + " ") == -1)
		{
			int importedCount = importedNames.Count;
			for (int i = 0; i < importedCount; i = checked(i + 1))
			{
				string name = importedNames[i].ToString();
				int position = -1;
				int found;
				while ((found = StringUtility.IndexOfWord(line, name, position + 1)) >= 0)
				{
					position = found;
					if (StringUtility.IndexOfWord(line, "." + name, position - 1) != checked(position - 1))
					{
						string qualifiedName = importedQualifiers[i].ToString() + "." + name;
						StringUtility.ReplaceAt(ref line, position, name.Length, qualifiedName);
					}
				}
			}
		}
		// Module and shared members are qualified only outside declarations, so the names being
		// declared keep their plain form.
		if (!isDeclaration)
		{
			int moduleMemberCount = moduleMemberNames.Count;
			for (int i = 0; i < moduleMemberCount; i = checked(i + 1))
			{
				string name = moduleMemberNames[i].ToString();
				int position = -1;
				int found;
				while ((found = StringUtility.IndexOfWord(line, name, position + 1)) >= 0)
				{
					position = found;
					if (StringUtility.IndexOfWord(line, "." + name, position - 1) != checked(position - 1))
					{
						string qualifiedName = moduleMemberQualifiers[i].ToString() + "." + name;
						StringUtility.ReplaceAt(ref line, position, name.Length, qualifiedName);
					}
				}
			}
			int sharedMemberCount = sharedMemberNames.Count;
			for (int i = 0; i < sharedMemberCount; i = checked(i + 1))
			{
				string name = sharedMemberNames[i].ToString();
				int position = -1;
				int found;
				while ((found = StringUtility.IndexOfWord(line, name, position + 1)) >= 0)
				{
					position = found;
					if (StringUtility.IndexOfWord(line, "." + name, position - 1) != checked(position - 1))
					{
						string qualifiedName = sharedMemberQualifiers[i].ToString() + "." + name;
						StringUtility.ReplaceAt(ref line, position, name.Length, qualifiedName);
					}
				}
			}
		}
	}
	/// <summary>
	/// The four adders append to paired lists in step, keeping name and qualifier at the same
	/// index.
	/// </summary>
	internal static void AddImportedName(string name, string qualifier)
	{
		importedNames.Add(name);
		importedQualifiers.Add(qualifier);
	}
	internal static void AddModuleMember(string name, string qualifier)
	{
		moduleMemberNames.Add(name);
		moduleMemberQualifiers.Add(qualifier);
	}
	internal static void AddNestedType(string name, string qualifier)
	{
		nestedTypeNames.Add(name);
		nestedTypeQualifiers.Add(qualifier);
	}
	internal static void AddSharedMember(string name, string qualifier)
	{
		sharedMemberNames.Add(name);
		sharedMemberQualifiers.Add(qualifier);
	}
	/// <summary>
	/// Module-level Private variables go to file scope, other module-level ones to global scope,
	/// and all others to local scope.
	/// </summary>
	internal static void AddVariable(string name, VariableKind kind, bool isModuleLevel, string accessModifier, string type)
	{
		Scope scope;
		if (isModuleLevel)
		{
			if (accessModifier.ToUpper() == Keywords.Private.ToUpper())
			{
				scope = Scope.File;
			}
			else
			{
				// Only global arrays are checked for duplicates: an entry with the same name and
				// type (case-sensitive) is not added again.
				if (kind == VariableKind.Array)
				{
					int count = globalVariables.Count;
					for (int i = 0; i < count; i = checked(i + 1))
					{
						if (((VariableEntry)globalVariables[i]).Name == name && ((VariableEntry)globalVariables[i]).Type == type)
						{
							return;
						}
					}
				}
				scope = Scope.Global;
			}
		}
		else
		{
			scope = Scope.Local;
		}
		// File and global entries are also added to fileAndGlobalVariables so
		// IsFileOrGlobalVariable can find them.
		VariableEntry variable = new VariableEntry();
		variable.Kind = kind;
		variable.Type = type;
		variable.Name = name;
		Scope selectedScope = scope;
		if (selectedScope == Scope.Local)
		{
			localVariables.Add(variable);
			return;
		}
		else if (selectedScope == Scope.File)
		{
			fileVariables.Add(variable);
			fileAndGlobalVariables.Add(variable);
			return;
		}
		else if (selectedScope != Scope.Global)
		{
			return;
		}
		else
		{
			globalVariables.Add(variable);
			fileAndGlobalVariables.Add(variable);
			return;
		}
	}
	/// <summary>
	/// These three apply ConvertVariable for every variable of one scope; only the local version
	/// adjusts case first, file and global case have their own methods.
	/// </summary>
	internal static void ConvertFileVariables(ref string line)
	{
		int count = fileVariables.Count;
		for (int i = 0; i < count; i = checked(i + 1))
		{
			ConvertVariable(ref line, (VariableEntry)fileVariables[i]);
		}
	}
	internal static void ConvertLocalVariables(ref string line)
	{
		int count = localVariables.Count;
		for (int i = 0; i < count; i = checked(i + 1))
		{
			LineConverter.AdjustVariableCase(ref line, ((VariableEntry)localVariables[i]).Name);
			ConvertVariable(ref line, (VariableEntry)localVariables[i]);
		}
	}
	internal static void ConvertGlobalVariables(ref string line)
	{
		int count = globalVariables.Count;
		for (int i = 0; i < count; i = checked(i + 1))
		{
			ConvertVariable(ref line, (VariableEntry)globalVariables[i]);
		}
	}
	/// <summary>
	/// Applies the rewrite for the variable's kind with the trailing semicolons set aside, then
	/// adds back one ";"; CoreType and Constant kinds only get this semicolon handling.
	/// </summary>
	private static void ConvertVariable(ref string line, VariableEntry variable)
	{
		bool hadSemicolon = false;
		// TrimEnd removes every trailing ";", so "x;;" comes back as "x;". Removing them first
		// lets the converters test line endings, and lets the text they produce end without one.
		if (line.EndsWith(";"))
		{
			line = line.TrimEnd(new char[]
			{
				';'
			});
			hadSemicolon = true;
		}
		switch (variable.Kind)
		{
			case VariableKind.Array:
			{
				ConvertArray(ref line, variable.Name, variable.Type);
				break;
			}
			case VariableKind.Object:
			{
				ConvertObject(ref line, variable.Name);
				break;
			}
			case VariableKind.Collection:
			{
				ConvertCollection(ref line, variable.Name);
				break;
			}
			case VariableKind.Delegate:
			{
				ConvertDelegateAssignment(ref line, variable.Name, variable.Type);
				break;
			}
		}
		if (hadSemicolon)
		{
			line += ";";
		}
	}
	internal static void AdjustFileVariableCase(ref string line)
	{
		int count = fileVariables.Count;
		for (int i = 0; i < count; i = checked(i + 1))
		{
			LineConverter.AdjustVariableCase(ref line, ((VariableEntry)fileVariables[i]).Name);
		}
	}
	internal static void AdjustGlobalVariableCase(ref string line)
	{
		int count = globalVariables.Count;
		for (int i = 0; i < count; i = checked(i + 1))
		{
			LineConverter.AdjustVariableCase(ref line, ((VariableEntry)globalVariables[i]).Name);
		}
	}
	/// <summary>
	/// Turns an assignment to a delegate variable from AddressOf into construction of the declared
	/// delegate type.
	/// </summary>
	private static void ConvertDelegateAssignment(ref string line, string name, string delegateType)
	{
		int position = -1;
		int found;
		while ((found = StringUtility.IndexOfWord(line, name, position + 1)) >= 0)
		{
			position = found;
			if (line.Length > checked(position + name.Length + 2))
			{
				// The "=" must sit within two characters after the name, as in "h = " or "h=",
				// which limits this to the variable on the left of an assignment.
				int equalsIndex = line.IndexOf("=", position + name.Length, 2);
				if (equalsIndex > 0)
				{
					// Only rewritten when the text TextAfter returns after the "=" equals the
					// AddressOf keyword, compared case-insensitively.
					if (StringUtility.TextAfter(line, checked(equalsIndex + 1)).ToUpper() == Keywords.AddressOf.ToUpper())
					{
						int addressOfIndex = line.ToUpper().IndexOf(Keywords.AddressOf.ToUpper(), equalsIndex);
						string target = StringUtility.TextAfter(line, checked(addressOfIndex + Keywords.AddressOf.Length));
						// Everything from AddressOf to the end of the line is replaced by
						// Keywords.New, the delegate type and the target in parentheses, closed
						// with ";".
						line = line.Substring(0, addressOfIndex) + Keywords.New + " " + delegateType + "(" + target + ");";
					}
				}
			}
		}
	}
	/// <summary>
	/// After member rewriting, an Add call on this collection is padded to four arguments.
	/// </summary>
	private static void ConvertCollection(ref string line, string name)
	{
		LineConverter.ConvertObjectMembers(ref line, name);
		int addIndex = StringUtility.IndexOfWord(line, name + "." + Keywords.Add, 0);
		if (addIndex >= 0)
		{
			int openParenthesis = line.IndexOf("(", addIndex);
			string arguments = StringUtility.TextInParentheses(line, openParenthesis);
			string padded = arguments;
			string[] parts = StringUtility.SplitOutsideBrackets(arguments, ',');
			// Example: "c.Add(x)" has 1 part, so missing is 3 and three ", " plus Keywords.Null
			// are appended, giving four arguments; calls with four or more are left alone.
			if (parts.Length < 4)
			{
				int missing = checked(0 - parts.Length + 4);
				for (int i = missing; i >= 1; i = checked(i + -1))
				{
					padded = padded + ", " + Keywords.Null;
				}
				StringUtility.ReplaceAt(ref line, checked(openParenthesis + 1), arguments.Length, padded);
			}
		}
	}
	/// <summary>
	/// Rewrites a ReDim of this array, returning true when the line changed; returning false
	/// restores the line and tells ConvertArray to keep scanning.
	/// </summary>
	private static bool ConvertReDim(ref string line, string name, int position, string type)
	{
		if (line.ToUpper().Trim().StartsWith(Keywords.ReDim.ToUpper() + " "))
		{
			bool hasSubscript = false;
			string subscript = "";
			// The last ")" closes the new bounds; without one there is nothing to resize and the
			// line is left alone.
			int lastParenthesis = line.LastIndexOf(")");
			if (!(lastParenthesis < 0))
			{
				string originalLine = line;
				int openParenthesis;
				// For a member such as "obj.arr(...)" the search for the first "(" starts at the
				// last dot rather than at the name.
				int lastDot = line.LastIndexOf(".");
				if (lastDot > position)
				{
					openParenthesis = line.IndexOf("(", lastDot);
				}
				else
				{
					openParenthesis = line.IndexOf("(", position);
				}
				// boundsStart is the "(" that matches the last ")"; a "(" before it is a
				// subscript, which is cut out here and put back after the name in the output.
				int boundsStart = StringUtility.MatchingOpeningBracket(line, lastParenthesis);
				if (!(openParenthesis <= -1 || openParenthesis >= boundsStart))
				{
					hasSubscript = true;
					subscript = line.Substring(openParenthesis, checked(boundsStart - openParenthesis));
					line = line.Substring(0, openParenthesis) + line.Substring(boundsStart);
				}
				string bounds;
				LineConverter.ExtractArrayBounds(ref line, out bounds, name);
				// If the remaining line does not end with this variable's name, the ReDim targets
				// something else, so the saved line is restored.
				if (!line.ToUpper().Trim().EndsWith(name.ToUpper()))
				{
					line = originalLine;
					return false;
				}
				// ReDim Preserve becomes four lines: a new temporary array with the new bounds, a
				// null check, System.Array.Copy over the old length, and assigning the temporary
				// back to the array.
				if (line.ToUpper().Trim().StartsWith(Keywords.ReDim.ToUpper() + " " + Keywords.Preserve.ToUpper() + " "))
				{
					int preserveIndex = line.ToUpper().IndexOf(Keywords.Preserve.ToUpper() + " ");
					int arrayStart = checked(checked(preserveIndex + 1) + Keywords.Preserve.Length);
					string arrayName = line.Substring(arrayStart);
					if (hasSubscript)
					{
						arrayName += subscript;
					}
					// The temporary's declared type uses only the bracket and comma characters of
					// the bounds, so it gets the rank without the sizes.
					string rankSpecifier = StringUtility.KeepCharacters(bounds, "[],");
					string indentation = StringUtility.Indentation(line);
					TempCounter = checked(TempCounter + 1);
					string tempName = "Temp" + TempCounter.ToString();
					// The explanatory note is queued only when Options.AddNotes is set, but Flush
					// is called whether or not a note was added.
					if (Options.AddNotes)
					{
						ConversionNotes.Add(ConversionNotes.NoteType.Note, "The following 4 lines reproduce what 'ReDim Preserve' does behind the scenes in VB.NET:");
					}
					ConversionNotes.Flush();
					line = indentation + type + rankSpecifier + " " + tempName + " = new " + type + bounds + ";";
					line = line + StringUtility.NewLine + indentation + "if (" + arrayName + " != null)";
					line = line + StringUtility.NewLine + indentation + LineConverter.Indent + "System.Array.Copy(" + arrayName + ", " + tempName + ", " + arrayName + ".Length);";
					// The last generated line has no ";" because ConvertVariable adds one after
					// this method returns.
					line = line + StringUtility.NewLine + indentation + arrayName + " = " + tempName;
				}
				else
				{
					// A plain ReDim becomes an assignment: the keyword is dropped, the name
					// becomes "name = New type" (with any subscript kept), and the bounds are
					// appended.
					StringUtility.Replace(ref line, Keywords.ReDim + " ", "", false);
					if (hasSubscript)
					{
						StringUtility.Replace(ref line, name, name + subscript + " = " + Keywords.New + " " + type, false);
					}
					else
					{
						StringUtility.Replace(ref line, name, name + " = " + Keywords.New + " " + type, false);
					}
					line = line + bounds;
				}
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			return false;
		}
	}
	/// <summary>
	/// Handles array creation, ReDim lines and subscripts for one array variable; a creation line
	/// returns early and is not checked for subscripts.
	/// </summary>
	internal static void ConvertArray(ref string line, string name, string type)
	{
		// A line with "name = New " is a creation; the bounds are moved after the type, or placed
		// before a trailing "{...}" initializer when the line ends with "}".
		if (StringUtility.IndexOfWord(line, name + " = " + Keywords.New + " ", 0) >= 0)
		{
			string bounds;
			LineConverter.ExtractArrayBounds(ref line, out bounds, name);
			if (line.EndsWith("}"))
			{
				int braceStart = line.LastIndexOf("{");
				string initializer = line.Substring(braceStart);
				line = line.Substring(0, braceStart).TrimEnd(new char[]
				{
					' '
				});
				line = line + bounds + " " + initializer;
			}
			else
			{
				line += bounds;
			}
			return;
		}
		else
		{
			// After a successful ReDim rewrite the scan restarts from the start of the changed
			// line; the rewritten line no longer starts with ReDim, so later calls return false
			// and the loop ends.
			int position = -1;
			int found;
			while ((found = StringUtility.IndexOfWord(line, name, position + 1)) >= 0)
			{
				position = found;
				if (ConvertReDim(ref line, name, position, type))
				{
					position = -1;
				}
			}
		}
		// Each remaining use of the name followed directly by "(" has that subscript turned into
		// an indexer.
		int indexPosition = -1;
		int indexFound;
		while ((indexFound = StringUtility.IndexOfWord(line, name, indexPosition + 1)) >= 0)
		{
			indexPosition = indexFound;
			if (StringUtility.NextCharacter(line, checked(indexPosition + name.Length)) == "(")
			{
				int openParenthesis = line.IndexOf("(", indexPosition);
				LineConverter.ConvertToIndexer(ref line, openParenthesis);
			}
		}
	}
	private static void ConvertObject(ref string line, string name)
	{
		LineConverter.ConvertObjectMembers(ref line, name);
	}

	/// <summary>
	/// Lifetime of table entries, chosen by Clear and by AddVariable.
	/// </summary>
	internal enum Scope
	{
		Local,
		File,
		Global
	}

	/// <summary>
	/// Chooses which method list ConvertMethodCalls scans.
	/// </summary>
	internal enum MethodGroup
	{
		PrivateMethods,
		GlobalMethods,
		DotNetMethods
	}

	/// <summary>
	/// Decides which rewrite ConvertVariable applies; Constant entries are also what
	/// IsConstantValue looks for.
	/// </summary>
	internal enum VariableKind
	{
		Array,
		Object,
		Collection,
		Delegate,
		CoreType,
		Constant
	}

	/// <summary>
	/// One variable record; Type is the declared type text, used for ReDim and delegate
	/// construction and in the global array duplicate test.
	/// </summary>
	internal struct VariableEntry
	{
		internal VariableKind Kind;

		internal string Type;

		internal string Name;
	}

	/// <summary>
	/// One method or property record; the parameter arrays run in parallel by position and are null
	/// when ParameterCount is 0.
	/// </summary>
	internal struct MethodEntry
	{
		internal string Name;

		internal bool IsProperty;

		internal bool IsSub;

		internal bool ReturnsArray;

		/// <summary>
		/// Both counts come from the declared return type: "(" occurrences, and "(" plus ","
		/// occurrences, which ConvertMethodCalls compares against a subscript.
		/// </summary>
		internal int ReturnArrayParenthesisCount;

		internal int ReturnArrayRankCount;

		internal bool HasEnumArgument;

		/// <summary>
		/// Slash-separated enum type names, read only when HasEnumArgument is true.
		/// </summary>
		internal string ArgumentEnums;

		internal int ParameterCount;

		internal int RequiredParameterCount;

		/// <summary>
		/// A default value is set only for optional parameters; entries for required ones stay
		/// null.
		/// </summary>
		internal bool[] IsByRef;

		internal string[] DefaultValues;

		internal string[] ParameterNames;

		internal string[] ParameterTypes;

		internal string[] ParameterArraySuffixes;
	}
}
