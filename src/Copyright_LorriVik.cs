/// <summary>
/// Each option is a named value in TorbeLio. The private key string is the persisted name,
/// so renaming a key drops any value the user already saved under it. Boolean options are stored as
/// lowercase "true" or "false", and the second argument to GetOptionValue is the default used when
/// nothing is stored.
/// </summary>
internal static partial class ConverterOptions
{
    /// <summary>
    /// Alternative value for ConvertVbCrLf beside CrLfAsNewLine. It is stored exactly as written,
    /// so changing this text means a value saved earlier no longer matches it.
    /// </summary>
    internal const string CrLfAsEscapes = "BackslashRBackslashN";

    /// <summary>
    /// Convert vbCrLf to Environment.NewLine
    /// </summary>
    internal const string CrLfAsNewLine = "NewLine";

    /// <summary>
    /// Each bool option below follows this pattern. The getter passes its default as text, and
    /// System.Convert.ToBoolean parses it, ignoring case. The setter writes bool.ToString(), which
    /// gives "True" or "False", lowercased, so a save followed by a read gives back the same value.
    /// Stored text other than true or false, such as "yes", makes the getter throw a
    /// FormatException.
    /// </summary>
    private const string keyOverloadedMethods = "Overloaded methods";
    /// <summary>
    /// Defaults to false when nothing is stored, like most options here. The ones defaulting to
    /// "true" are the opt-out options.
    /// </summary>
    internal static bool OverloadedMethods
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyOverloadedMethods, "false"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyOverloadedMethods, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// An overriding method whose ByRef parameters differ from its base method's takes the base
    /// method's parameter list.
    /// </summary>
    private const string keyMatchBaseMethodSignatures = "Match base method signatures";
    /// <summary>
    /// Defaults to true. A user who never opened the options dialog gets base-signature matching.
    /// </summary>
    internal static bool MatchBaseMethodSignatures
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyMatchBaseMethodSignatures, "true"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyMatchBaseMethodSignatures, value.ToString().ToLower());
        }
    }

    private const string keyVerbatimStrings = "Use verbatim strings instead of escaped chars";
    internal static bool UseVerbatimStrings
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyVerbatimStrings, "false"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyVerbatimStrings, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// This option pairs with RemoveAssignmentsToNothing. frmEnhancementOptions keeps at most one
    /// of the two true by mapping them to radio buttons in one panel. Code that sets them directly
    /// can set both.
    /// </summary>
    private const string keyCommentAssignmentsToNothing = "Comment unnecessary assignments to nothing";
    internal static bool CommentAssignmentsToNothing
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyCommentAssignmentsToNothing, "false"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyCommentAssignmentsToNothing, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// This is the Remove half of the pair. When the detect checkbox in frmEnhancementOptions is
    /// cleared, OK writes false to both halves.
    /// </summary>
    private const string keyRemoveAssignmentsToNothing = "Remove unnecessary assignments to nothing";
    internal static bool RemoveAssignmentsToNothing
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyRemoveAssignmentsToNothing, "false"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyRemoveAssignmentsToNothing, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// Defaults to true. frmEnhancementOptions shows it as a plain checkbox, with no radio pair.
    /// </summary>
    private const string keyMoveInitialization = "Move following initialization to variable declaration";
    internal static bool MoveInitializationToDeclaration
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyMoveInitialization, "true"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyMoveInitialization, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// Defaults to false. The dialog shows it as a single checkbox.
    /// </summary>
    private const string keyByRefToByVal = "Change ByRef params to ByVal";
    internal static bool ByRefToByVal
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyByRefToByVal, "false"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyByRefToByVal, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// This option pairs with RemoveUnusedLocals. The dialog treats "either one true" as "detection
    /// enabled", and the stored pair then picks which radio button is checked.
    /// </summary>
    private const string keyCommentUnusedLocals = "Comment unused local variables";
    internal static bool CommentUnusedLocals
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyCommentUnusedLocals, "false"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyCommentUnusedLocals, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// This is the Remove half of the unused-locals pair. Both halves false means detection is off.
    /// </summary>
    private const string keyRemoveUnusedLocals = "Remove unused local variables";
    internal static bool RemoveUnusedLocals
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyRemoveUnusedLocals, "false"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyRemoveUnusedLocals, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// This option pairs with LocalObjectToVar. When the dialog enables the group, it checks this
    /// choice first.
    /// </summary>
    private const string keyLocalObjectToActualType = "Convert initialized local object variables to actual type";
    internal static bool LocalObjectToActualType
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyLocalObjectToActualType, "false"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyLocalObjectToActualType, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// This is the var half of the pair. Both halves false turns the initializer-type change off.
    /// </summary>
    private const string keyLocalObjectToVar = "Convert initialized local object variables to var";
    internal static bool LocalObjectToVar
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyLocalObjectToVar, "false"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyLocalObjectToVar, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// Defaults to true, like the other language-feature options that follow.
    /// </summary>
    private const string keyStaticUsing = "Use static using";
    internal static bool UseStaticUsing
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyStaticUsing, "true"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyStaticUsing, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// Defaults to true.
    /// </summary>
    private const string keyExceptionFilters = "Use exception filters";
    internal static bool UseExceptionFilters
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyExceptionFilters, "true"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyExceptionFilters, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// Defaults to true. The persisted key text includes the year, so that text must stay as it is
    /// for saved values to be found.
    /// </summary>
    private const string keyAutoPropertyEnhancements = "Use 2015 auto property enhancements";
    internal static bool UseAutoPropertyEnhancements
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyAutoPropertyEnhancements, "true"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyAutoPropertyEnhancements, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// Defaults to true.
    /// </summary>
    private const string keyNameof = "Use nameof operator";
    internal static bool UseNameof
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyNameof, "true"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyNameof, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// Defaults to true.
    /// </summary>
    private const string keyVbProjectReference = "Include VB Project Reference";
    internal static bool IncludeVbProjectReference
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyVbProjectReference, "true"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyVbProjectReference, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// Defaults to true.
    /// </summary>
    private const string keyMyComputerHelper = "Include MyComputer Helper File";
    internal static bool IncludeMyComputerHelper
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyMyComputerHelper, "true"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyMyComputerHelper, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// Defaults to false.
    /// </summary>
    private const string keyFullyQualifySystemTypes = "Fully qualify System types added by converter";
    internal static bool FullyQualifySystemTypes
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyFullyQualifySystemTypes, "false"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyFullyQualifySystemTypes, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// Unlike the bool options, this option's value is stored and returned as raw text, with no
    /// parsing.
    /// </summary>
    private const string keyConvertVbCrLf = "Convert vbCrLf";
    /// <summary>
    /// The getter returns CrLfAsNewLine when nothing is stored. The setter writes the string
    /// unchanged and does not check it against CrLfAsNewLine or CrLfAsEscapes. Any other text is
    /// kept and read back as is, so callers comparing against the two constants will match neither.
    /// </summary>
    internal static string ConvertVbCrLf
    {
        get
        {
            return TorbeLio.GetOptionValue(keyConvertVbCrLf, CrLfAsNewLine);
        }
        set
        {
            TorbeLio.SetOptionValue(keyConvertVbCrLf, value);
        }
    }

    /// <summary>
    /// Defaults to true.
    /// </summary>
    private const string keyConvertAspNet = "Convert ASP.NET";
    internal static bool ConvertAspNet
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyConvertAspNet, "true"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyConvertAspNet, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// Defaults to false, while the related BreakLinqOnKeywords below defaults to true. The two are
    /// stored and read independently.
    /// </summary>
    private const string keyLinqOnNewLine = "Start LINQ Queries on New Line";
    internal static bool LinqOnNewLine
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyLinqOnNewLine, "false"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyLinqOnNewLine, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// Defaults to true.
    /// </summary>
    private const string keyBreakLinqOnKeywords = "Break linq queries on keywords";
    internal static bool BreakLinqOnKeywords
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyBreakLinqOnKeywords, "true"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyBreakLinqOnKeywords, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// Defaults to false.
    /// </summary>
    private const string keySuppressCaseAdjustments = "Suppress Case Adjustments";
    internal static bool SuppressCaseAdjustments
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keySuppressCaseAdjustments, "false"));
        }
        set
        {
            TorbeLio.SetOptionValue(keySuppressCaseAdjustments, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// Defaults to false.
    /// </summary>
    private const string keySuppressCasting = "Suppress Casting";
    internal static bool SuppressCasting
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keySuppressCasting, "false"));
        }
        set
        {
            TorbeLio.SetOptionValue(keySuppressCasting, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// Defaults to false.
    /// </summary>
    private const string keyExplicitInterfaceImplementation = "Explicit Interface Implementation";
    internal static bool ExplicitInterfaceImplementation
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyExplicitInterfaceImplementation, "false"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyExplicitInterfaceImplementation, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// Defaults to false.
    /// </summary>
    private const string keyStrictNumericCasts = "Convert VB Numeric Casts Strictly";
    internal static bool StrictNumericCasts
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyStrictNumericCasts, "false"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyStrictNumericCasts, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// Defaults to true. The strict string options and GuardStringFunctionCall below sit next to
    /// it.
    /// </summary>
    private const string keyConvertStringFunctions = "Convert String Functions";
    internal static bool ConvertStringFunctions
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyConvertStringFunctions, "true"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyConvertStringFunctions, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// Defaults to false.
    /// </summary>
    private const string keyStrictStringFunctionCalls = "Strict Conversion of String Function Calls";
    internal static bool StrictStringFunctionCalls
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyStrictStringFunctionCalls, "false"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyStrictStringFunctionCalls, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// Defaults to false.
    /// </summary>
    private const string keyStrictStringComparisons = "Strict Conversion of String Comparisons";
    internal static bool StrictStringComparisons
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyStrictStringComparisons, "false"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyStrictStringComparisons, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// Builds text for generated code, so the input and output are both source-expression strings,
    /// not values. Input that starts with either Convert.ToString( prefix is returned unchanged.
    /// Any other input is wrapped so that a null result becomes an empty string. Input such as
    /// "s.Trim()" becomes "(s.Trim() ?? string.Empty)".
    /// </summary>
    internal static string GuardStringFunctionCall(string expression)
    {
        // If the string function did not get converted to a .NET String.<method>() call,
        // we don't want to make this change.
        // Doing so may cause a compile error for converted to/from ToString() methods.
        if (StringFunctions.StartsWith(expression, "Convert.ToString(") || StringFunctions.StartsWith(expression, "System.Convert.ToString("))
            return expression;
        // The outer parentheses are needed because ?? binds more loosely than most operators.
        // Without them, "a + " followed by the result would read as "(a + s) ?? string.Empty", not
        // "a + (s ?? string.Empty)".
        return "(" + expression + " ?? string.Empty)";
    }

    /// <summary>
    /// Defaults to true, like the Val, IsNumeric, IsDate and DateDiff options after it.
    /// </summary>
    private const string keyConvertDateFunctions = "Convert Date Functions";
    internal static bool ConvertDateFunctions
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyConvertDateFunctions, "true"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyConvertDateFunctions, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// Defaults to true.
    /// </summary>
    private const string keyConvertVal = "Convert Val Function";
    internal static bool ConvertVal
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyConvertVal, "true"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyConvertVal, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// Defaults to true.
    /// </summary>
    private const string keyConvertIsNumeric = "Convert IsNumeric Function";
    internal static bool ConvertIsNumeric
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyConvertIsNumeric, "true"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyConvertIsNumeric, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// Defaults to true.
    /// </summary>
    private const string keyConvertIsDate = "Convert IsDate Function";
    internal static bool ConvertIsDate
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyConvertIsDate, "true"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyConvertIsDate, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// Defaults to true.
    /// </summary>
    private const string keyConvertDateDiff = "Convert DateDiff Function";
    internal static bool ConvertDateDiff
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyConvertDateDiff, "true"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyConvertDateDiff, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// This is the only numeric option here. The getter's default is "1", and the text is turned
    /// into an int by NumberUtilities.ToInt.
    /// </summary>
    private const string keyWarningLevel = "Warning Level";
    /// <summary>
    /// The setter stores value.ToString() without lowercasing, since digits have no case. For
    /// example, 3 is stored as "3" and read back as 3.
    /// </summary>
    internal static int WarningLevel
    {
        get
        {
            return NumberUtilities.ToInt(TorbeLio.GetOptionValue(keyWarningLevel, "1"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyWarningLevel, value.ToString());
        }
    }

    /// <summary>
    /// Defaults to true.
    /// </summary>
    private const string keyNullableShortSyntax = "Nullable Short Syntax";
    internal static bool NullableShortSyntax
    {
        get
        {
            return System.Convert.ToBoolean(TorbeLio.GetOptionValue(keyNullableShortSyntax, "true"));
        }
        set
        {
            TorbeLio.SetOptionValue(keyNullableShortSyntax, value.ToString().ToLower());
        }
    }
}

/// <summary>
/// Modal dialog that edits a subset of ConverterOptions. The constructor copies stored values into
/// the controls, OK writes every control back through the setters, and Cancel writes nothing. Three
/// of the options are shown as a checkbox that enables a pair of radio buttons. Each pair maps to
/// two bool options, and clearing the checkbox stores false for both.
/// </summary>
internal class frmEnhancementOptions : System.Windows.Forms.Form
{
    /// <summary>
    /// Holds the Comment/Remove radio pair for assignments to Nothing. Radio buttons that share a
    /// container uncheck each other, so the panel is what makes the pair exclusive.
    /// </summary>
    private System.Windows.Forms.Panel panel10;
    private System.Windows.Forms.RadioButton optRemoveUnnecessaryAssignmentsToNothing;
    private System.Windows.Forms.RadioButton optCommentUnnecessaryAssignmentsToNothing;
    /// <summary>
    /// Turns on or off the two radio buttons in panel10. Its CheckedChanged handler keeps their
    /// Enabled state in step with it.
    /// </summary>
    private System.Windows.Forms.CheckBox chkDetectUnnecessaryAssignmentsToNothing;
    private System.Windows.Forms.CheckBox chkByRefToByVal;
    /// <summary>
    /// Holds the actual-type/var radio pair. It is kept separate from the other panels so each pair
    /// excludes only its own sibling.
    /// </summary>
    private System.Windows.Forms.Panel panel5;
    private System.Windows.Forms.RadioButton optConvertLocalObjectVariableToVar;
    private System.Windows.Forms.RadioButton optConvertLocalObjectVariableToActualType;
    /// <summary>
    /// Holds the Comment/Remove radio pair for unused locals.
    /// </summary>
    private System.Windows.Forms.Panel panel3;
    private System.Windows.Forms.RadioButton optRemoveUnusedLocalVariables;
    private System.Windows.Forms.RadioButton optCommentUnusedLocalVariables;
    private System.Windows.Forms.CheckBox chkConvertLocalObjectVarToInitializerType;
    private System.Windows.Forms.CheckBox chkDetectUnusedLocalVariables;
    private System.Windows.Forms.CheckBox chkMoveInitializationToVariableDeclaration;
    /// <summary>
    /// Its Checked state is loaded from and saved to ConverterOptions.ShortCircuitLogicalOperators,
    /// which is not declared among the options above.
    /// </summary>
    private System.Windows.Forms.CheckBox chkChangeBitwiseToLogicalOperators;
    private System.Windows.Forms.Button cmdCancel;
    private System.Windows.Forms.Button cmdOK;
    private System.Windows.Forms.Label Label1;
    /// <summary>
    /// InitializeComponent never assigns this field, which is why Dispose checks it for null.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// InitializeComponent must run first: it creates every control and wires the CheckedChanged
    /// handlers that the loading steps below rely on.
    /// </summary>
    public frmEnhancementOptions()
    {
        InitializeComponent();

        // Overwrites the designer's Checked = true with the stored value.
        chkChangeBitwiseToLogicalOperators.Checked = ConverterOptions.ShortCircuitLogicalOperators;
        chkMoveInitializationToVariableDeclaration.Checked = ConverterOptions.MoveInitializationToDeclaration;
        chkByRefToByVal.Checked = ConverterOptions.ByRefToByVal;
        // Setting the checkbox fires its CheckedChanged handler, which enables the radio buttons
        // and checks Comment. The two radio assignments that follow must come after it, or the
        // handler's default would replace the stored choice.
        if (ConverterOptions.CommentUnusedLocals || ConverterOptions.RemoveUnusedLocals)
        {
            chkDetectUnusedLocalVariables.Checked = true;
            optCommentUnusedLocalVariables.Checked = ConverterOptions.CommentUnusedLocals;
            optRemoveUnusedLocalVariables.Checked = ConverterOptions.RemoveUnusedLocals;
        }
        else
        {
            // The checkbox keeps its designer default of unchecked, so the radio buttons start
            // disabled and neither one is checked.
            optCommentUnusedLocalVariables.Enabled = false;
            optRemoveUnusedLocalVariables.Enabled = false;
        }
        // Same load order as above. Here the handler's default is the actual-type option, and the
        // stored pair then overrides it.
        if (ConverterOptions.LocalObjectToActualType || ConverterOptions.LocalObjectToVar)
        {
            chkConvertLocalObjectVarToInitializerType.Checked = true;
            optConvertLocalObjectVariableToActualType.Checked = ConverterOptions.LocalObjectToActualType;
            optConvertLocalObjectVariableToVar.Checked = ConverterOptions.LocalObjectToVar;
        }
        else
        {
            optConvertLocalObjectVariableToActualType.Enabled = false;
            optConvertLocalObjectVariableToVar.Enabled = false;
        }
        // Same load order as the other two groups, this time for the assignments-to-Nothing pair.
        if (ConverterOptions.CommentAssignmentsToNothing || ConverterOptions.RemoveAssignmentsToNothing)
        {
            chkDetectUnnecessaryAssignmentsToNothing.Checked = true;
            optCommentUnnecessaryAssignmentsToNothing.Checked = ConverterOptions.CommentAssignmentsToNothing;
            optRemoveUnnecessaryAssignmentsToNothing.Checked = ConverterOptions.RemoveAssignmentsToNothing;
        }
        else
        {
            optCommentUnnecessaryAssignmentsToNothing.Enabled = false;
            optRemoveUnnecessaryAssignmentsToNothing.Enabled = false;
        }
    }

    /// <summary>
    /// Disposes the components container only when it exists and Dispose was called from code
    /// rather than a finalizer. The base call then disposes the form's child controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer-style layout, which creates every control before it is sized, placed or added.
    /// SuspendLayout and ResumeLayout wrap the setup so layout runs once instead of after each
    /// change. The three CheckedChanged handlers are attached here, which is why the constructor's
    /// later Checked assignments fire them. In the operator checkbox text, "&amp;&amp;&amp;&amp;"
    /// displays as "&amp;&amp;" because WinForms treats a single "&amp;" as a mnemonic marker.
    /// AcceptButton makes Enter run cmdOK_Click. CancelButton together with cmdCancel's
    /// DialogResult makes Escape close the dialog with Cancel.
    /// </summary>
    private void InitializeComponent()
    {
        panel10 = new System.Windows.Forms.Panel();
        optRemoveUnnecessaryAssignmentsToNothing = new System.Windows.Forms.RadioButton();
        optCommentUnnecessaryAssignmentsToNothing = new System.Windows.Forms.RadioButton();
        chkDetectUnnecessaryAssignmentsToNothing = new System.Windows.Forms.CheckBox();
        chkByRefToByVal = new System.Windows.Forms.CheckBox();
        panel5 = new System.Windows.Forms.Panel();
        optConvertLocalObjectVariableToVar = new System.Windows.Forms.RadioButton();
        optConvertLocalObjectVariableToActualType = new System.Windows.Forms.RadioButton();
        panel3 = new System.Windows.Forms.Panel();
        optRemoveUnusedLocalVariables = new System.Windows.Forms.RadioButton();
        optCommentUnusedLocalVariables = new System.Windows.Forms.RadioButton();
        chkConvertLocalObjectVarToInitializerType = new System.Windows.Forms.CheckBox();
        chkDetectUnusedLocalVariables = new System.Windows.Forms.CheckBox();
        chkMoveInitializationToVariableDeclaration = new System.Windows.Forms.CheckBox();
        chkChangeBitwiseToLogicalOperators = new System.Windows.Forms.CheckBox();
        cmdCancel = new System.Windows.Forms.Button();
        cmdOK = new System.Windows.Forms.Button();
        Label1 = new System.Windows.Forms.Label();
        panel10.SuspendLayout();
        panel5.SuspendLayout();
        panel3.SuspendLayout();
        this.SuspendLayout();
        // 
        // panel10
        // 
        panel10.BackColor = System.Drawing.Color.Transparent;
        panel10.Controls.Add(this.optRemoveUnnecessaryAssignmentsToNothing);
        panel10.Controls.Add(this.optCommentUnnecessaryAssignmentsToNothing);
        panel10.Location = new System.Drawing.Point(37, 298);
        panel10.Name = "panel10";
        panel10.Size = new System.Drawing.Size(307, 52);
        panel10.TabIndex = 9;
        // 
        // optRemoveUnnecessaryAssignmentsToNothing
        // 
        this.optRemoveUnnecessaryAssignmentsToNothing.Location = new System.Drawing.Point(3, 25);
        this.optRemoveUnnecessaryAssignmentsToNothing.Name = "optRemoveUnnecessaryAssignmentsToNothing";
        this.optRemoveUnnecessaryAssignmentsToNothing.Size = new System.Drawing.Size(285, 21);
        this.optRemoveUnnecessaryAssignmentsToNothing.TabIndex = 1;
        this.optRemoveUnnecessaryAssignmentsToNothing.Text = "Remove (without comment)";
        this.optRemoveUnnecessaryAssignmentsToNothing.UseVisualStyleBackColor = true;
        // 
        // optCommentUnnecessaryAssignmentsToNothing
        // 
        this.optCommentUnnecessaryAssignmentsToNothing.Location = new System.Drawing.Point(3, 3);
        this.optCommentUnnecessaryAssignmentsToNothing.Name = "optCommentUnnecessaryAssignmentsToNothing";
        this.optCommentUnnecessaryAssignmentsToNothing.Size = new System.Drawing.Size(167, 21);
        this.optCommentUnnecessaryAssignmentsToNothing.TabIndex = 0;
        this.optCommentUnnecessaryAssignmentsToNothing.Text = "Comment";
        this.optCommentUnnecessaryAssignmentsToNothing.UseVisualStyleBackColor = true;
        // 
        // chkDetectUnnecessaryAssignmentsToNothing
        // 
        this.chkDetectUnnecessaryAssignmentsToNothing.Location = new System.Drawing.Point(12, 278);
        this.chkDetectUnnecessaryAssignmentsToNothing.Name = "chkDetectUnnecessaryAssignmentsToNothing";
        this.chkDetectUnnecessaryAssignmentsToNothing.Size = new System.Drawing.Size(528, 21);
        this.chkDetectUnnecessaryAssignmentsToNothing.TabIndex = 8;
        this.chkDetectUnnecessaryAssignmentsToNothing.Text = "Detect unnecessary assignments of local variables to Nothing";
        this.chkDetectUnnecessaryAssignmentsToNothing.UseVisualStyleBackColor = true;
        this.chkDetectUnnecessaryAssignmentsToNothing.CheckedChanged += new System.EventHandler(chkDetectUnnecessaryAssignmentsToNothing_CheckedChanged);
        // 
        // chkByRefToByVal
        // 
        this.chkByRefToByVal.Location = new System.Drawing.Point(12, 56);
        this.chkByRefToByVal.Name = "chkByRefToByVal";
        this.chkByRefToByVal.Size = new System.Drawing.Size(615, 21);
        this.chkByRefToByVal.TabIndex = 3;
        this.chkByRefToByVal.Text = "Change ByRef parameters to ByVal if no possible change in identity is detected";
        this.chkByRefToByVal.UseVisualStyleBackColor = true;
        // 
        // panel5
        // 
        panel5.BackColor = System.Drawing.Color.Transparent;
        panel5.Controls.Add(this.optConvertLocalObjectVariableToVar);
        panel5.Controls.Add(this.optConvertLocalObjectVariableToActualType);
        panel5.Location = new System.Drawing.Point(37, 213);
        panel5.Name = "panel5";
        panel5.Size = new System.Drawing.Size(307, 52);
        panel5.TabIndex = 7;
        // 
        // optConvertLocalObjectVariableToVar
        // 
        this.optConvertLocalObjectVariableToVar.Location = new System.Drawing.Point(3, 25);
        this.optConvertLocalObjectVariableToVar.Name = "optConvertLocalObjectVariableToVar";
        this.optConvertLocalObjectVariableToVar.Size = new System.Drawing.Size(256, 21);
        this.optConvertLocalObjectVariableToVar.TabIndex = 1;
        this.optConvertLocalObjectVariableToVar.Text = "User 'var' (inferred typing)";
        this.optConvertLocalObjectVariableToVar.UseVisualStyleBackColor = true;
        // 
        // optConvertLocalObjectVariableToActualType
        // 
        this.optConvertLocalObjectVariableToActualType.Location = new System.Drawing.Point(3, 3);
        this.optConvertLocalObjectVariableToActualType.Name = "optConvertLocalObjectVariableToActualType";
        this.optConvertLocalObjectVariableToActualType.Size = new System.Drawing.Size(301, 21);
        this.optConvertLocalObjectVariableToActualType.TabIndex = 0;
        this.optConvertLocalObjectVariableToActualType.Text = "Use the actual type of the initializer";
        this.optConvertLocalObjectVariableToActualType.UseVisualStyleBackColor = true;
        // 
        // panel3
        // 
        panel3.BackColor = System.Drawing.Color.Transparent;
        panel3.Controls.Add(this.optRemoveUnusedLocalVariables);
        panel3.Controls.Add(this.optCommentUnusedLocalVariables);
        panel3.Location = new System.Drawing.Point(37, 130);
        panel3.Name = "panel3";
        panel3.Size = new System.Drawing.Size(307, 52);
        panel3.TabIndex = 5;
        // 
        // optRemoveUnusedLocalVariables
        // 
        this.optRemoveUnusedLocalVariables.Location = new System.Drawing.Point(3, 25);
        this.optRemoveUnusedLocalVariables.Name = "optRemoveUnusedLocalVariables";
        this.optRemoveUnusedLocalVariables.Size = new System.Drawing.Size(285, 21);
        this.optRemoveUnusedLocalVariables.TabIndex = 1;
        this.optRemoveUnusedLocalVariables.Text = "Remove (without comment)";
        this.optRemoveUnusedLocalVariables.UseVisualStyleBackColor = true;
        // 
        // optCommentUnusedLocalVariables
        // 
        this.optCommentUnusedLocalVariables.Location = new System.Drawing.Point(3, 3);
        this.optCommentUnusedLocalVariables.Name = "optCommentUnusedLocalVariables";
        this.optCommentUnusedLocalVariables.Size = new System.Drawing.Size(167, 21);
        this.optCommentUnusedLocalVariables.TabIndex = 0;
        this.optCommentUnusedLocalVariables.Text = "Comment";
        this.optCommentUnusedLocalVariables.UseVisualStyleBackColor = true;
        // 
        // chkConvertLocalObjectVarToInitializerType
        // 
        this.chkConvertLocalObjectVarToInitializerType.Location = new System.Drawing.Point(12, 193);
        this.chkConvertLocalObjectVarToInitializerType.Name = "chkConvertLocalObjectVarToInitializerType";
        this.chkConvertLocalObjectVarToInitializerType.Size = new System.Drawing.Size(608, 21);
        this.chkConvertLocalObjectVarToInitializerType.TabIndex = 6;
        this.chkConvertLocalObjectVarToInitializerType.Text = "Change the type of local object variables to match the type of the initializer";
        this.chkConvertLocalObjectVarToInitializerType.UseVisualStyleBackColor = true;
        this.chkConvertLocalObjectVarToInitializerType.CheckedChanged += new System.EventHandler(chkConvertLocalObjectVarToInitializerType_CheckedChanged);
        // 
        // chkDetectUnusedLocalVariables
        // 
        this.chkDetectUnusedLocalVariables.Location = new System.Drawing.Point(12, 110);
        this.chkDetectUnusedLocalVariables.Name = "chkDetectUnusedLocalVariables";
        this.chkDetectUnusedLocalVariables.Size = new System.Drawing.Size(345, 21);
        this.chkDetectUnusedLocalVariables.TabIndex = 4;
        this.chkDetectUnusedLocalVariables.Text = "Detect unused local variables";
        this.chkDetectUnusedLocalVariables.UseVisualStyleBackColor = true;
        this.chkDetectUnusedLocalVariables.CheckedChanged += new System.EventHandler(chkDetectUnusedLocalVariables_CheckedChanged);
        // 
        // chkMoveInitializationToVariableDeclaration
        // 
        this.chkMoveInitializationToVariableDeclaration.Location = new System.Drawing.Point(12, 34);
        this.chkMoveInitializationToVariableDeclaration.Name = "chkMoveInitializationToVariableDeclaration";
        this.chkMoveInitializationToVariableDeclaration.Size = new System.Drawing.Size(615, 21);
        this.chkMoveInitializationToVariableDeclaration.TabIndex = 2;
        this.chkMoveInitializationToVariableDeclaration.Text = "Move initialization to variable declaration if immediately following the decl" +
    "aration";
        this.chkMoveInitializationToVariableDeclaration.UseVisualStyleBackColor = true;
        // 
        // chkChangeBitwiseToLogicalOperators
        // 
        this.chkChangeBitwiseToLogicalOperators.Checked = true;
        this.chkChangeBitwiseToLogicalOperators.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chkChangeBitwiseToLogicalOperators.Location = new System.Drawing.Point(12, 12);
        this.chkChangeBitwiseToLogicalOperators.Name = "chkChangeBitwiseToLogicalOperators";
        this.chkChangeBitwiseToLogicalOperators.Size = new System.Drawing.Size(557, 21);
        this.chkChangeBitwiseToLogicalOperators.TabIndex = 1;
        this.chkChangeBitwiseToLogicalOperators.Text = "Convert VB And/Or to C# &&&&/|| when the operands are boolean values";
        this.chkChangeBitwiseToLogicalOperators.UseVisualStyleBackColor = true;
        // 
        // cmdCancel
        // 
        cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        cmdCancel.Location = new System.Drawing.Point(545, 358);
        cmdCancel.Name = "cmdCancel";
        cmdCancel.Size = new System.Drawing.Size(75, 23);
        cmdCancel.TabIndex = 11;
        cmdCancel.Text = "Cancel";
        cmdCancel.UseVisualStyleBackColor = true;
        cmdCancel.Click += new System.EventHandler(cmdCancel_Click);
        // 
        // cmdOK
        // 
        cmdOK.Location = new System.Drawing.Point(465, 358);
        cmdOK.Name = "cmdOK";
        cmdOK.Size = new System.Drawing.Size(75, 23);
        cmdOK.TabIndex = 10;
        cmdOK.Text = "OK";
        cmdOK.UseVisualStyleBackColor = true;
        cmdOK.Click += new System.EventHandler(cmdOK_Click);
        // 
        // Label1
        // 
        Label1.Location = new System.Drawing.Point(34, 80);
        Label1.Name = "Label1";
        Label1.Size = new System.Drawing.Size(593, 17);
        Label1.TabIndex = 12;
        Label1.Text = "(applies to reference types and primitive types only - not to non-primitive \'str" +
    "uct\' types)";
        // 
        // frmEnhancementOptions
        // 
        this.AcceptButton = this.cmdOK;
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.CancelButton = cmdCancel;
        this.ClientSize = new System.Drawing.Size(633, 392);
        this.Controls.Add(this.Label1);
        this.Controls.Add(cmdCancel);
        this.Controls.Add(cmdOK);
        this.Controls.Add(panel10);
        this.Controls.Add(this.chkDetectUnnecessaryAssignmentsToNothing);
        this.Controls.Add(this.chkByRefToByVal);
        this.Controls.Add(panel5);
        this.Controls.Add(panel3);
        this.Controls.Add(this.chkConvertLocalObjectVarToInitializerType);
        this.Controls.Add(this.chkDetectUnusedLocalVariables);
        this.Controls.Add(this.chkMoveInitializationToVariableDeclaration);
        this.Controls.Add(this.chkChangeBitwiseToLogicalOperators);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.HelpButton = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmEnhancementOptions";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Enhancement Options";
        this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(frmEnhancementOptions_HelpButtonClicked);
        panel10.ResumeLayout(false);
        panel5.ResumeLayout(false);
        panel3.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Setting e.Cancel stops the form from entering its default context-help mode, where the
    /// cursor changes and waits for a click on a control. The help page is opened instead.
    /// </summary>
    private void frmEnhancementOptions_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
    {
        CompanyLinks.OpenUrl(CompanyLinks.HelpUrl + "#enhancement-options");
        e.Cancel = true;
    }

    /// <summary>
    /// Each setter persists its value straight away through TorbeLio, so the writes happen in this
    /// order and there is no rollback. For example, with "Detect unused local variables" checked
    /// and Comment selected, this stores CommentUnusedLocals as true and RemoveUnusedLocals as
    /// false.
    /// </summary>
    private void cmdOK_Click(object sender, System.EventArgs e)
    {
        ConverterOptions.ShortCircuitLogicalOperators = chkChangeBitwiseToLogicalOperators.Checked;
        ConverterOptions.MoveInitializationToDeclaration = chkMoveInitializationToVariableDeclaration.Checked;
        ConverterOptions.ByRefToByVal = chkByRefToByVal.Checked;
        // Radio states are read only when their checkbox is checked. A disabled radio button can
        // still be checked from before, and that state is ignored here.
        if (chkDetectUnusedLocalVariables.Checked)
        {
            ConverterOptions.CommentUnusedLocals = optCommentUnusedLocalVariables.Checked;
            ConverterOptions.RemoveUnusedLocals = optRemoveUnusedLocalVariables.Checked;
        }
        else
        {
            ConverterOptions.CommentUnusedLocals = false;
            ConverterOptions.RemoveUnusedLocals = false;
        }
        if (chkConvertLocalObjectVarToInitializerType.Checked)
        {
            ConverterOptions.LocalObjectToActualType = optConvertLocalObjectVariableToActualType.Checked;
            ConverterOptions.LocalObjectToVar = optConvertLocalObjectVariableToVar.Checked;
        }
        else
        {
            ConverterOptions.LocalObjectToActualType = false;
            ConverterOptions.LocalObjectToVar = false;
        }
        if (chkDetectUnnecessaryAssignmentsToNothing.Checked)
        {
            ConverterOptions.CommentAssignmentsToNothing = optCommentUnnecessaryAssignmentsToNothing.Checked;
            ConverterOptions.RemoveAssignmentsToNothing = optRemoveUnnecessaryAssignmentsToNothing.Checked;
        }
        else
        {
            ConverterOptions.CommentAssignmentsToNothing = false;
            ConverterOptions.RemoveAssignmentsToNothing = false;
        }

        // cmdOK has no DialogResult of its own, so it is set here. A caller using ShowDialog then
        // receives OK.
        this.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.Close();
    }

    /// <summary>
    /// Closes the dialog without writing anything, so the stored options stay as they were. The
    /// Cancel result comes from the button's DialogResult property.
    /// </summary>
    private void cmdCancel_Click(object sender, System.EventArgs e)
    {
        this.Close();
    }

    /// <summary>
    /// Enabling the group always selects Comment, so OK never stores both halves of the pair as
    /// false while detection is on. Clearing the checkbox disables the radio buttons but leaves
    /// their Checked state alone.
    /// </summary>
    private void chkDetectUnusedLocalVariables_CheckedChanged(object sender, System.EventArgs e)
    {
        optCommentUnusedLocalVariables.Enabled = chkDetectUnusedLocalVariables.Checked;
        optRemoveUnusedLocalVariables.Enabled = chkDetectUnusedLocalVariables.Checked;
        if (chkDetectUnusedLocalVariables.Checked)
            optCommentUnusedLocalVariables.Checked = true;
    }

    /// <summary>
    /// Same rule as the unused-locals handler, except the default selection is "Use the actual type
    /// of the initializer".
    /// </summary>
    private void chkConvertLocalObjectVarToInitializerType_CheckedChanged(object sender, System.EventArgs e)
    {
        optConvertLocalObjectVariableToActualType.Enabled = chkConvertLocalObjectVarToInitializerType.Checked;
        optConvertLocalObjectVariableToVar.Enabled = chkConvertLocalObjectVarToInitializerType.Checked;
        if (chkConvertLocalObjectVarToInitializerType.Checked)
            optConvertLocalObjectVariableToActualType.Checked = true;
    }

    /// <summary>
    /// Same rule again, with Comment as the default selection for assignments to Nothing.
    /// </summary>
    private void chkDetectUnnecessaryAssignmentsToNothing_CheckedChanged(object sender, System.EventArgs e)
    {
        optCommentUnnecessaryAssignmentsToNothing.Enabled = chkDetectUnnecessaryAssignmentsToNothing.Checked;
        optRemoveUnnecessaryAssignmentsToNothing.Enabled = chkDetectUnnecessaryAssignmentsToNothing.Checked;
        if (chkDetectUnnecessaryAssignmentsToNothing.Checked)
            optCommentUnnecessaryAssignmentsToNothing.Checked = true;
    }
}
