internal static partial class CodeConverter {
    private const string Copyright_LorriVik_m0 = "oninit_token";
    private const string _m1 = "InstanceFieldsInitialized";
    private static System.ComponentModel.BackgroundWorker _m3;
    /// <summary>
    /// Creates the shared _m3 worker once, before the class is first used; the worker reports
    /// progress, accepts cancellation and runs ConvertWorker_DoWork.
    /// </summary>
    static CodeConverter() {
        _m3 = new System.ComponentModel.BackgroundWorker();
        _m3.WorkerReportsProgress = true;
        _m3.WorkerSupportsCancellation = true;
        _m3.DoWork += new System.ComponentModel.DoWorkEventHandler(ConvertWorker_DoWork);
    }
    /// <summary>
    /// Writes a type's opening brace into output. It first flushes pending text held in classState,
    /// then may add an initialization flag field and a generated parameterless constructor. When
    /// that flag field is added, it also inserts lines into lines at lineIndex. linesInserted
    /// reports that change, and lineIndex is then moved back by one.
    /// </summary>
    private static void _m4(System.Text.StringBuilder output, string indent, System.Collections.Generic.List<string> lines, ref int lineIndex, ConversionState classState, out bool linesInserted) {
        // These three classState flags are cleared on every call, before anything is written.
        classState._g2071 = false;
        classState._g2078 = false;
        classState._g2099 = false;
        linesInserted = false;
        // Pending text is appended once and then emptied, so a later call cannot write it a second
        // time.
        if (classState._g2072.Length > 0) {
            output.Append(classState._g2072);
            classState._g2072 = "";
        }
        if (classState._g2091.Length > 0) {
            // Pending comment text follows on the same output line as a // comment, ahead of the
            // brace.
            output.Append(" //" + classState._g2091);
            classState._g2091 = "";
        }
        output.Append(StringFunctions.NewLine + indent + "{");
        output.Append(classState.Copyright_LorriVik_g2090);
        classState.Copyright_LorriVik_g2090 = "";
        // The flag field is added only when this condition holds, and never for a ".Designer.cs"
        // file unless the CodeDetailsPass.CurrentTypeIsPartial check is false.
        bool addInitializationFlag = GlobalVars.HasInitializeComponentLines && !GlobalVars.InitializeComponentInserted && (!CodeDetailsPass.CurrentTypeIsPartial || !StringFunctions.EndsWithWord(ProjectConvertor.CurrentFile, ".Designer.cs"));
        if (addInitializationFlag) {
            output.Append(StringFunctions.NewLine + indent + SharedHelpers.Indent + "private bool InstanceFieldsInitialized = false;");
            output.Append(StringFunctions.NewLine);
        }
        if (!StringFunctions.EndsWithWord(ProjectConvertor.CurrentFile, ".Designer.cs")) {
            string constructorCode = "";
            bool constructorWritten = false;
            if (!CodeDetailsPass.HasParameterlessConstructor) {
                // A constructor that calls InitializeComponent is generated only when the type has
                // no parameterless constructor, needs InitializeComponent or is a WPF window or
                // control, and FindLine returns false for "InitializeComponent()".
                if (CodeDetailsPass.CurrentTypeHasInitializeComponent || FrameworkTypeInfo.IsWpfWindowOrControl(classState._g2102._g1493)) {
                    int foundIndex;
                    if (!CSharpMethods.FindLine(lines, "InitializeComponent()", DimConversionTypes.ClassLevel, lineIndex, false, true, out foundIndex, "")) {
                        constructorCode = indent + SharedHelpers.Indent + Keywords.Public + " " + classState._g2102._g1479 + "()" + StringFunctions.NewLine + indent + SharedHelpers.Indent + "{";
                        if (GlobalVars.HasInitializeComponentLines) {
                            // With field-initialization lines present, _m12 extends the
                            // constructor body before the InitializeComponent() call is added.
                            _m12(ref constructorCode, indent);
                            constructorCode += StringFunctions.NewLine;
                        }
                        // The closing brace carries a marker comment built from
                        // HandlesConverter.InstanceConstructorFlag and the current type and
                        // namespace nesting; the fallback constructor below ends with the same
                        // marker.
                        constructorCode += StringFunctions.NewLine + indent + SharedHelpers.Indent + SharedHelpers.Indent + "InitializeComponent();" + StringFunctions.NewLine + indent + SharedHelpers.Indent + "} //DorbevoTempFlag_" + HandlesConverter.InstanceConstructorFlag + PreprocessDirectiveStack.TypeAndNamespaceNesting + StringFunctions.NewLine;
                        CodeDetailsPass.AddParameterlessConstructor();
                        // Setting this keeps the fallback branch from writing a second
                        // constructor.
                        constructorWritten = true;
                    }
                }
            }
            // Without an InitializeComponent constructor, one is still written for field setup,
            // but only while CodeDetailsPass.ConstructorCount is zero.
            if (!constructorWritten && GlobalVars.HasInitializeComponentLines && CodeDetailsPass.ConstructorCount == 0) {
                constructorCode = indent + SharedHelpers.Indent + Keywords.Public + " " + classState._g2102._g1479 + "()" + StringFunctions.NewLine + indent + SharedHelpers.Indent + "{";
                _m12(ref constructorCode, indent);
                constructorCode += StringFunctions.NewLine + indent + SharedHelpers.Indent + "} //DorbevoTempFlag_" + HandlesConverter.InstanceConstructorFlag + PreprocessDirectiveStack.TypeAndNamespaceNesting + StringFunctions.NewLine;
                CodeDetailsPass.AddParameterlessConstructor();
            }
            // For designer files, or when neither branch ran, constructorCode is still empty and
            // nothing is appended.
            if (constructorCode.Length > 0) {
                output.Append(StringFunctions.NewLine + constructorCode);
            }
        }
        if (addInitializationFlag) {
            // Insertion uses the value taken from the top of the _g2061 stack, without popping it.
            GlobalVars.InsertInitializeComponentLines(lines, lineIndex, classState._g2061.Peek()._g1339);
            // lineIndex is stepped back by one after the insertion, and linesInserted tells the
            // caller that lines changed.
            lineIndex = lineIndex - 1;
            linesInserted = true;
        }
    }
}
