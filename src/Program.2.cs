internal static partial class ClassBlockConverter
{
    /// <summary>
    /// Configures the shared worker to report progress and accept cancellation, and attaches
    /// Worker_DoWork, before any member of the class is used.
    /// </summary>
    static ClassBlockConverter()
    {
        worker.WorkerReportsProgress = true;
        worker.WorkerSupportsCancellation = true;
        worker.DoWork += new System.ComponentModel.DoWorkEventHandler(Worker_DoWork);
    }

    private const string OnInitToken = "oninit_token";
    private const string InstanceFieldsInitializedName = "InstanceFieldsInitialized";

    private static readonly System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();

    /// <summary>
    /// Writes the class header and opening brace from the pending text in state, clearing each
    /// buffer after output so it is not written twice.
    /// </summary>
    private static void WriteClassOpening(System.Text.StringBuilder output, string indent, System.Collections.Generic.List<string> lines, ref int lineIndex, ClassState state, out bool initializationCallInserted)
    {
        state.InInheritsClause = false;
        state.InImplementsClause = false;
        state.HeaderContinued = false;
        initializationCallInserted = false;

        if (state.PendingHeaderText.Length > 0)
        {
            output.Append(state.PendingHeaderText);
            state.PendingHeaderText = "";
        }
        // The comment is appended before the newline and brace, because a "//" comment runs to the
        // end of its line.
        if (state.PendingComment.Length > 0)
        {
            output.Append(" //" + state.PendingComment);
            state.PendingComment = "";
        }
        output.Append(TextUtil.NewLine + indent + "{");
        output.Append(state.PendingBodyText);
        state.PendingBodyText = "";

        // With designer exclusion on, a file such as "Form1.designer.cs" gets no flag because the
        // suffix test ignores case.
        bool needsInitializationFlag = InitializerMover.Enabled && !InitializerMover.Suppressed && (!ConversionOptions.ExcludeDesignerFiles || !TextUtil.EndsWithIgnoreCase(ConversionContext.CurrentFileName, ".Designer.cs"));

        if (needsInitializationFlag)
        {
            output.Append(TextUtil.NewLine + indent + Indentation.Unit + "private bool InstanceFieldsInitialized = false;");
            output.Append(TextUtil.NewLine);
        }

        // Pending members are written after the flag field, so the field is the first member in
        // the body.
        if (state.PendingMembers.Length > 0)
        {
            output.Append(TextUtil.NewLine + state.PendingMembers);
            state.PendingMembers = "";
        }

        if (needsInitializationFlag)
        {
            // Inserts the call into lines under the innermost type scope's name.
            InitializerMover.InsertInitializationCall(lines, lineIndex, state.TypeScopes.Peek().TypeName);
            lineIndex--;
            initializationCallInserted = true;
        }
    }
}
