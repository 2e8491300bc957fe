internal static partial class _g2024 {
    private const string Copyright_LorriVik_m0 = "oninit_token";
    private const string _m1 = "InstanceFieldsInitialized";
    private static System.ComponentModel.BackgroundWorker _m3;
    static _g2024() {
        _m3 = new System.ComponentModel.BackgroundWorker();
        _m3.WorkerReportsProgress = true;
        _m3.WorkerSupportsCancellation = true;
        _m3.DoWork += new System.ComponentModel.DoWorkEventHandler(_m6);
    }
    /// <summary>
    /// Writes the opening brace of a translated class; linesInserted tells the caller that lines
    /// were added after lineIndex, and lineIndex has been stepped back one so the caller rereads
    /// from the right place.
    /// </summary>
    private static void _m4(System.Text.StringBuilder output, string indent, System.Collections.Generic.List<string> lines, ref int lineIndex, _g2059 classState, out bool linesInserted) {
        classState._g2071 = false;
        classState._g2078 = false;
        classState._g2099 = false;
        linesInserted = false;
        // Pending text and a pending trailing comment are written before the brace and then
        // cleared, so each is emitted only once.
        if (classState._g2072.Length > 0) {
            output.Append(classState._g2072);
            classState._g2072 = "";
        }
        if (classState._g2091.Length > 0) {
            output.Append(" //" + classState._g2091);
            classState._g2091 = "";
        }
        output.Append(StringFunctions.NewLine + indent + "{");
        output.Append(classState.Copyright_LorriVik_g2090);
        classState.Copyright_LorriVik_g2090 = "";
        // The flag field is added only when this condition holds, and never for a ".Designer.cs"
        // file unless the _g1559._g1579 check is false.
        bool addInitializationFlag = _g2427._g2472 && !_g2427._g2469 && (!_g1559._g1579 || !StringFunctions.EndsWithWord(_g2103._g2127, ".Designer.cs"));
        if (addInitializationFlag) {
            output.Append(StringFunctions.NewLine + indent + SharedHelpers.Indent + "private bool InstanceFieldsInitialized = false;");
            output.Append(StringFunctions.NewLine);
        }
        // Designer files get no generated constructor.
        if (!StringFunctions.EndsWithWord(_g2103._g2127, ".Designer.cs")) {
            string constructorCode = "";
            bool constructorWritten = false;
            if (!_g1559.Copyright_LorriVik_g1590) {
                if (_g1559._g1582 || FrameworkTypeInfo.IsWpfWindowOrControl(classState._g2102._g1493)) {
                    int foundIndex;
                    // A default constructor is written only when no InitializeComponent() call is
                    // found at class level from lineIndex onward.
                    if (!Copyright_LorriVik_g1840.Copyright_LorriVik_g1860(lines, "InitializeComponent()", DimConversionTypes.ClassLevel, lineIndex, false, true, out foundIndex, "")) {
                        constructorCode = indent + SharedHelpers.Indent + Keywords.Public + " " + classState._g2102._g1479 + "()" + StringFunctions.NewLine + indent + SharedHelpers.Indent + "{";
                        if (_g2427._g2472) {
                            _m12(ref constructorCode, indent);
                            constructorCode += StringFunctions.NewLine;
                        }
                        constructorCode += StringFunctions.NewLine + indent + SharedHelpers.Indent + SharedHelpers.Indent + "InitializeComponent();" + StringFunctions.NewLine + indent + SharedHelpers.Indent + "} //DorbevoTempFlag_" + Copyright_LorriVik_g1170._g1172 + PreprocessDirectiveStack.TypeAndNamespaceNesting + StringFunctions.NewLine;
                        _g1559._g1591();
                        constructorWritten = true;
                    }
                }
            }
            // Without an InitializeComponent constructor, one is still written for field setup,
            // but only while _g1559._g1589 is zero.
            if (!constructorWritten && _g2427._g2472 && _g1559._g1589 == 0) {
                constructorCode = indent + SharedHelpers.Indent + Keywords.Public + " " + classState._g2102._g1479 + "()" + StringFunctions.NewLine + indent + SharedHelpers.Indent + "{";
                _m12(ref constructorCode, indent);
                constructorCode += StringFunctions.NewLine + indent + SharedHelpers.Indent + "} //DorbevoTempFlag_" + Copyright_LorriVik_g1170._g1172 + PreprocessDirectiveStack.TypeAndNamespaceNesting + StringFunctions.NewLine;
                _g1559._g1591();
            }
            if (constructorCode.Length > 0) {
                output.Append(StringFunctions.NewLine + constructorCode);
            }
        }
        // This is done after the constructor is written, because the insertion changes the lines
        // that the earlier search reads.
        if (addInitializationFlag) {
            _g2427._g2468(lines, lineIndex, classState._g2061.Peek()._g1339);
            // Steps back one line so the caller's next increment lands on the first inserted line.
            lineIndex = lineIndex - 1;
            linesInserted = true;
        }
    }
}
