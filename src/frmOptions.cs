/*
 * Shows a dialog for editing the converter's options. The constructor copies the stored values
 * from ConverterSettings and ConverterOptions into the controls. OK first checks that the
 * directories exist, then writes every value back, calls TorbeLio.SaveSettings and closes with
 * DialogResult.OK. Cancel closes without writing anything. In the Snippet edition the C# directory
 * controls are disabled and that directory is neither checked nor saved.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

internal class frmOptions : Form
{
    private Button cmdOK;
    private Button cmdCancel;
    /// <summary>
    /// The designer limits this to 2 through 8, with 4 as the default, so a stored tab size outside
    /// that range throws when the constructor assigns Value.
    /// </summary>
    private NumericUpDown numTabSize;
    private Label label1;
    private CheckBox chkConvertStringMethods;
    private TextBox txtDefaultCSharpProjectDirectory;
    private Button cmdCSharpDirectory;
    private TextBox txtDefaultVBProjectDirectory;
    private Button cmdVBDirectory;
    private GroupBox groupBox2;
    private CheckBox chkInsertReDimPreserveNote;
    private CheckBox chkInsertForLoopNote;
    private CheckBox chkInsertSelectCaseNote;
    private CheckBox chkInsertEventHandlerNote;
    private CheckBox chkInsertInterfaceImplementingMethodNote;
    private GroupBox fraRuntimeConversions;
    private CheckBox chkConvertMsgBox;
    private CheckBox chkConvertIIf;
    private CheckBox chkInsertIIFNote;
    private Label lblCSharpProjects;
    private Label lblVBProjects;
    private GroupBox fraDefaultDirectories;
    private System.ComponentModel.Container components = null;

    internal frmOptions()
    {
        // Must run first because it creates every control. Its defaults (all boxes checked, tab
        // size 4) are then replaced by the stored values below.
        InitializeComponent();
        this.numTabSize.Value = ConverterSettings.TabSize;
        this.txtDefaultVBProjectDirectory.Text = ConverterOptions.DefaultVBProjectDirectory;
        // Snippet edition has no C# project target, so the C# row is disabled and shows a notice
        // instead of a path, and the frame and VB labels are reworded for plain files.
        if(EditionInfo.Edition == EditionInfo.enumEdition.Snippet)
        {
            this.txtDefaultCSharpProjectDirectory.Enabled = false;
            this.cmdCSharpDirectory.Enabled = false;
            this.lblCSharpProjects.Enabled = false;
            this.fraDefaultDirectories.Text = "Default File Locations";
            this.lblVBProjects.Text = "VB Files";
            this.txtDefaultCSharpProjectDirectory.Text = "<this does not apply to the Snippet Edition of Instant C#>";
        }
        else
            this.txtDefaultCSharpProjectDirectory.Text = ConverterOptions.DefaultCSharpProjectDirectory;
        this.chkConvertStringMethods.Checked = ConverterOptions.ConvertStringFunctions;
        this.chkConvertIIf.Checked = ConverterOptions.ConvertIIf;
        this.chkConvertMsgBox.Checked = ConverterOptions.ConvertMsgBox;
        this.chkInsertReDimPreserveNote.Checked = ConverterOptions.InsertNoteForReDimPreserve;
        this.chkInsertForLoopNote.Checked = ConverterOptions.InsertNoteForDynamicForLoopEnds;
        this.chkInsertSelectCaseNote.Checked = ConverterOptions.InsertNoteForDynamicSelectCases;
        this.chkInsertEventHandlerNote.Checked = ConverterOptions.InsertNoteForEventHandlers;
        this.chkInsertInterfaceImplementingMethodNote.Checked = ConverterOptions.InsertNoteForInterfaceImplementingMethods;
        this.chkInsertIIFNote.Checked = ConverterOptions.InsertNoteForIIf;
    }
    /// <summary>
    /// Disposes the component container only when called through Dispose, not from the finalizer.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if(disposing)
        {
            if(components != null)
                components.Dispose();
        }
        base.Dispose(disposing);
    }
	/// <summary>
	/// Suspending layout and calling BeginInit on numTabSize batches the property changes until the
	/// matching EndInit and ResumeLayout calls at the end. AcceptButton and CancelButton map Enter
	/// to OK and Esc to Cancel.
	/// </summary>
	private void InitializeComponent()
    {
        this.cmdOK = new Button();
        this.cmdCancel = new Button();
        this.numTabSize = new NumericUpDown();
        this.label1 = new Label();
        this.fraDefaultDirectories = new GroupBox();
        this.cmdCSharpDirectory = new Button();
        this.cmdVBDirectory = new Button();
        this.lblCSharpProjects = new Label();
        this.txtDefaultCSharpProjectDirectory = new TextBox();
        this.lblVBProjects = new Label();
        this.txtDefaultVBProjectDirectory = new TextBox();
        this.groupBox2 = new GroupBox();
        this.chkInsertIIFNote = new CheckBox();
        this.chkInsertInterfaceImplementingMethodNote = new CheckBox();
        this.chkInsertEventHandlerNote = new CheckBox();
        this.chkInsertSelectCaseNote = new CheckBox();
        this.chkInsertForLoopNote = new CheckBox();
        this.chkInsertReDimPreserveNote = new CheckBox();
        this.fraRuntimeConversions = new GroupBox();
        this.chkConvertIIf = new CheckBox();
        this.chkConvertMsgBox = new CheckBox();
        this.chkConvertStringMethods = new CheckBox();
        ((System.ComponentModel.ISupportInitialize)(this.numTabSize)).BeginInit();
        this.fraDefaultDirectories.SuspendLayout();
        this.groupBox2.SuspendLayout();
        this.fraRuntimeConversions.SuspendLayout();
        this.SuspendLayout();

        this.cmdOK.Location = new Point(448, 396);
        this.cmdOK.Name = "cmdOK";
        this.cmdOK.TabIndex = 16;
        this.cmdOK.Text = "OK";
        this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);

        this.cmdCancel.DialogResult = DialogResult.Cancel;
        this.cmdCancel.Location = new Point(528, 396);
        this.cmdCancel.Name = "cmdCancel";
        this.cmdCancel.TabIndex = 17;
        this.cmdCancel.Text = "Cancel";
        this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);

        this.numTabSize.Location = new Point(328, 376);
        this.numTabSize.Maximum = new Decimal(new int[] 
		{
			8,
			0,
			0,
			0});
        this.numTabSize.Minimum = new Decimal(new int[] 
		{
			2,
			0,
			0,
			0});
        this.numTabSize.Name = "numTabSize";
        this.numTabSize.Size = new Size(44, 20);
        this.numTabSize.TabIndex = 15;
        this.numTabSize.Value = new Decimal(new int[] 
		{
			4,
			0,
			0,
			0});

        this.label1.Location = new Point(16, 376);
        this.label1.Name = "label1";
        this.label1.Size = new Size(308, 44);
        this.label1.TabIndex = 20;
        this.label1.Text = "Preferred Tab Size for Code Indentation (additional inserted lines will be indent" + "ed by tabs of this length if logical indents are appropriate)";

        this.fraDefaultDirectories.Controls.AddRange(new Control[] {
            this.cmdVBDirectory,
            this.cmdCSharpDirectory,
            this.lblCSharpProjects,
            this.txtDefaultCSharpProjectDirectory,
            this.lblVBProjects,
            this.txtDefaultVBProjectDirectory});
        this.fraDefaultDirectories.Location = new Point(12, 8);
        this.fraDefaultDirectories.Name = "fraDefaultDirectories";
        this.fraDefaultDirectories.Size = new Size(592, 80);
        this.fraDefaultDirectories.TabIndex = 0;
        this.fraDefaultDirectories.TabStop = false;
        this.fraDefaultDirectories.Text = "Default Project Directory Roots";

        this.cmdCSharpDirectory.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
        this.cmdCSharpDirectory.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
        this.cmdCSharpDirectory.Location = new Point(560, 48);
        this.cmdCSharpDirectory.Name = "cmdCSharpDirectory";
        this.cmdCSharpDirectory.Size = new Size(24, 24);
        this.cmdCSharpDirectory.TabIndex = 3;
        this.cmdCSharpDirectory.Text = "...";
        this.cmdCSharpDirectory.Click += new System.EventHandler(this.cmdCSharpDirectory_Click);

        this.cmdVBDirectory.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
        this.cmdVBDirectory.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
        this.cmdVBDirectory.Location = new Point(560, 20);
        this.cmdVBDirectory.Name = "cmdVBDirectory";
        this.cmdVBDirectory.Size = new Size(24, 24);
        this.cmdVBDirectory.TabIndex = 1;
        this.cmdVBDirectory.Text = "...";
        this.cmdVBDirectory.Click += new System.EventHandler(this.cmdVBDirectory_Click);

        this.lblCSharpProjects.Location = new Point(12, 52);
        this.lblCSharpProjects.Name = "lblCSharpProjects";
        this.lblCSharpProjects.Size = new Size(68, 16);
        this.lblCSharpProjects.TabIndex = 7;
        this.lblCSharpProjects.Text = "C# Projects";

        this.txtDefaultCSharpProjectDirectory.Location = new Point(80, 48);
        this.txtDefaultCSharpProjectDirectory.Name = "txtDefaultCSharpProjectDirectory";
        this.txtDefaultCSharpProjectDirectory.Size = new Size(472, 20);
        this.txtDefaultCSharpProjectDirectory.TabIndex = 2;
        this.txtDefaultCSharpProjectDirectory.Text = "";

        this.lblVBProjects.Location = new Point(12, 24);
        this.lblVBProjects.Name = "lblVBProjects";
        this.lblVBProjects.Size = new Size(68, 16);
        this.lblVBProjects.TabIndex = 5;
        this.lblVBProjects.Text = "VB Projects";

        this.txtDefaultVBProjectDirectory.Location = new Point(80, 20);
        this.txtDefaultVBProjectDirectory.Name = "txtDefaultVBProjectDirectory";
        this.txtDefaultVBProjectDirectory.Size = new Size(472, 20);
        this.txtDefaultVBProjectDirectory.TabIndex = 0;
        this.txtDefaultVBProjectDirectory.Text = "";

        this.groupBox2.Controls.AddRange(new Control[] {
            this.chkInsertIIFNote,this.chkInsertInterfaceImplementingMethodNote,this.chkInsertEventHandlerNote,
            this.chkInsertSelectCaseNote,this.chkInsertForLoopNote,this.chkInsertReDimPreserveNote});
        this.groupBox2.Location = new Point(12, 200);
        this.groupBox2.Name = "groupBox2";
        this.groupBox2.Size = new Size(592, 168);
        this.groupBox2.TabIndex = 8;
        this.groupBox2.TabStop = false;
        this.groupBox2.Text = "Optional Warnings and Notes";

        this.chkInsertIIFNote.Checked = true;
        this.chkInsertIIFNote.CheckState = CheckState.Checked;
        this.chkInsertIIFNote.Location = new Point(16, 140);
        this.chkInsertIIFNote.Name = "chkInsertIIFNote";
        this.chkInsertIIFNote.Size = new Size(564, 24);
        this.chkInsertIIFNote.TabIndex = 14;
        this.chkInsertIIFNote.Text = "Insert a warning prior to all conversions of the VB \'IIf\' statement to the C# \'?\'" + " operator";

        this.chkInsertInterfaceImplementingMethodNote.Checked = true;
        this.chkInsertInterfaceImplementingMethodNote.CheckState = CheckState.Checked;
        this.chkInsertInterfaceImplementingMethodNote.Location = new Point(16, 116);
        this.chkInsertInterfaceImplementingMethodNote.Name = "chkInsertInterfaceImplementingMethodNote";
        this.chkInsertInterfaceImplementingMethodNote.Size = new Size(564, 24);
        this.chkInsertInterfaceImplementingMethodNote.TabIndex = 13;
        this.chkInsertInterfaceImplementingMethodNote.Text = "Insert a note prior to all conversions of interface implementing methods";

        this.chkInsertEventHandlerNote.Checked = true;
        this.chkInsertEventHandlerNote.CheckState = CheckState.Checked;
        this.chkInsertEventHandlerNote.Location = new Point(16, 92);
        this.chkInsertEventHandlerNote.Name = "chkInsertEventHandlerNote";
        this.chkInsertEventHandlerNote.Size = new Size(564, 24);
        this.chkInsertEventHandlerNote.TabIndex = 12;
        this.chkInsertEventHandlerNote.Text = "Insert a note prior to all conversions of event handling methods";

        this.chkInsertSelectCaseNote.Checked = true;
        this.chkInsertSelectCaseNote.CheckState = CheckState.Checked;
        this.chkInsertSelectCaseNote.Location = new Point(16, 68);
        this.chkInsertSelectCaseNote.Name = "chkInsertSelectCaseNote";
        this.chkInsertSelectCaseNote.Size = new Size(564, 24);
        this.chkInsertSelectCaseNote.TabIndex = 11;
        this.chkInsertSelectCaseNote.Text = "Insert a note prior to all conversions of \'Select Case\' to if/else due to range" + " or non-constant conditions";

        this.chkInsertForLoopNote.Checked = true;
        this.chkInsertForLoopNote.CheckState = CheckState.Checked;
        this.chkInsertForLoopNote.Location = new Point(16, 44);
        this.chkInsertForLoopNote.Name = "chkInsertForLoopNote";
        this.chkInsertForLoopNote.Size = new Size(564, 24);
        this.chkInsertForLoopNote.TabIndex = 10;
        this.chkInsertForLoopNote.Text = "Insert a note prior to all conversions of \'For\' loops where the ending condition " +
            "is not a constant";

        this.chkInsertReDimPreserveNote.Checked = true;
        this.chkInsertReDimPreserveNote.CheckState = CheckState.Checked;
        this.chkInsertReDimPreserveNote.Location = new Point(16, 20);
        this.chkInsertReDimPreserveNote.Name = "chkInsertReDimPreserveNote";
        this.chkInsertReDimPreserveNote.Size = new Size(564, 24);
        this.chkInsertReDimPreserveNote.TabIndex = 9;
        this.chkInsertReDimPreserveNote.Text = "Insert a note prior to all conversions of \'ReDim Preserve\' statements";

        this.fraRuntimeConversions.Controls.AddRange(new Control[] {
            this.chkConvertIIf,this.chkConvertMsgBox,
            this.chkConvertStringMethods});
        this.fraRuntimeConversions.Location = new Point(12, 96);
        this.fraRuntimeConversions.Name = "fraRuntimeConversions";
        this.fraRuntimeConversions.Size = new Size(592, 96);
        this.fraRuntimeConversions.TabIndex = 4;
        this.fraRuntimeConversions.TabStop = false;
        this.fraRuntimeConversions.Text = "Convert the Following VB6 Compatibility Runtime Functions";

        this.chkConvertIIf.Checked = true;
        this.chkConvertIIf.CheckState = CheckState.Checked;
        this.chkConvertIIf.Location = new Point(16, 68);
        this.chkConvertIIf.Name = "chkConvertIIf";
        this.chkConvertIIf.Size = new Size(564, 24);
        this.chkConvertIIf.TabIndex = 7;
        this.chkConvertIIf.Text = "IIf Statements (convert to the C# \'?\' operator)";

        this.chkConvertMsgBox.Checked = true;
        this.chkConvertMsgBox.CheckState = CheckState.Checked;
        this.chkConvertMsgBox.Location = new Point(16, 44);
        this.chkConvertMsgBox.Name = "chkConvertMsgBox";
        this.chkConvertMsgBox.Size = new Size(564, 24);
        this.chkConvertMsgBox.TabIndex = 6;
        this.chkConvertMsgBox.Text = "MsgBox Statements (convert to the .NET \'MessageBox.Show\' method)";

        this.chkConvertStringMethods.Checked = true;
        this.chkConvertStringMethods.CheckState = CheckState.Checked;
        this.chkConvertStringMethods.Location = new Point(16, 20);
        this.chkConvertStringMethods.Name = "chkConvertStringMethods";
        this.chkConvertStringMethods.Size = new Size(564, 24);
        this.chkConvertStringMethods.TabIndex = 5;
        this.chkConvertStringMethods.Text = "LCase,  Left,  LTrim,  Mid,  Replace,  Right,  RTrim,  Str,  Trim,  && UCase (con" + "vert to .NET string methods)";

        this.AcceptButton = this.cmdOK;
        this.CancelButton = this.cmdCancel;
        this.AutoScaleBaseSize = new Size(5, 13);
        this.ClientSize = new Size(614, 428);
        this.Controls.AddRange(new Control[] {
            this.fraRuntimeConversions,
            this.groupBox2,
            this.fraDefaultDirectories,
            this.label1,
            this.numTabSize,this.cmdCancel,
            this.cmdOK});
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmOptions";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Instant C# Conversion Options";
        ((System.ComponentModel.ISupportInitialize)(this.numTabSize)).EndInit();
        this.fraDefaultDirectories.ResumeLayout(false);
        this.groupBox2.ResumeLayout(false);
        this.fraRuntimeConversions.ResumeLayout(false);
        this.ResumeLayout(false);

    }	
	
	#region methods for button clicks
    /// <summary>
    /// Nothing is written back. Because cmdCancel has DialogResult.Cancel, a modal caller sees
    /// Cancel.
    /// </summary>
    private void cmdCancel_Click(object sender,System.EventArgs e)
    {
        this.Close();
    }
    private void cmdOK_Click(object sender,System.EventArgs e)
    {
        // Directory.Exists returns false for an empty box, so a cleared path or empty browse
        // result stops here. Returning keeps the dialog open with focus on the bad field.
        if(Directory.Exists(this.txtDefaultVBProjectDirectory.Text) == false)
        {
            MessageBox.Show("The VB Projects directory specified doesn\'t exist",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
            this.txtDefaultVBProjectDirectory.Focus();
            return;
        }
        // Skipped in the Snippet edition, where the box holds a notice rather than a path and
        // would always fail this check.
        if(EditionInfo.Edition != EditionInfo.enumEdition.Snippet && Directory.Exists(this.txtDefaultCSharpProjectDirectory.Text) == false)
        {
            MessageBox.Show("The C# Projects directory specified doesn\'t exist",Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Warning);
            this.txtDefaultCSharpProjectDirectory.Focus();
            return;
        }

        // The control keeps the value between 2 and 8, so the cast yields a whole count such as 4.
        ConverterSettings.TabSize = (int)this.numTabSize.Value;
        ConverterOptions.DefaultVBProjectDirectory = this.txtDefaultVBProjectDirectory.Text;
        // In the Snippet edition the stored C# directory is left unchanged instead of being
        // overwritten with the notice text.
        if(EditionInfo.Edition != EditionInfo.enumEdition.Snippet)
            ConverterOptions.DefaultCSharpProjectDirectory = this.txtDefaultCSharpProjectDirectory.Text;
        ConverterOptions.ConvertStringFunctions = this.chkConvertStringMethods.Checked;
        ConverterOptions.ConvertIIf = this.chkConvertIIf.Checked;
        ConverterOptions.ConvertMsgBox = this.chkConvertMsgBox.Checked;
        ConverterOptions.InsertNoteForReDimPreserve = this.chkInsertReDimPreserveNote.Checked;
        ConverterOptions.InsertNoteForDynamicForLoopEnds = this.chkInsertForLoopNote.Checked;
        ConverterOptions.InsertNoteForDynamicSelectCases = this.chkInsertSelectCaseNote.Checked;
        ConverterOptions.InsertNoteForEventHandlers = this.chkInsertEventHandlerNote.Checked;
        ConverterOptions.InsertNoteForInterfaceImplementingMethods = this.chkInsertInterfaceImplementingMethodNote.Checked;
        ConverterOptions.InsertNoteForIIf = this.chkInsertIIFNote.Checked;

        // Reached only after both checks pass and every option above has been assigned.
        TorbeLio.SaveSettings();
        // Setting this tells a modal caller that the options were accepted; Cancel and the close
        // box leave a different result.
        this.DialogResult = DialogResult.OK;
        this.Close();
    }
    private void cmdVBDirectory_Click(object sender,System.EventArgs e)
    {
        // The text box takes whatever the browse returns, including for a cancelled browse, so the OK
        // check is what guards against an unusable folder.
        this.txtDefaultVBProjectDirectory.Text = AppUI.FolderSelected("Select the Default Folder for VB.NET Projects", "", true, this);
    }
    private void cmdCSharpDirectory_Click(object sender,System.EventArgs e)
    {
        // The button is disabled in the Snippet edition, so this runs only for editions that take
        // a C# target.
        this.txtDefaultCSharpProjectDirectory.Text = AppUI.FolderSelected("Select the Default Folder for Converted C# Projects", "", true, this);
    }
	#endregion
}
