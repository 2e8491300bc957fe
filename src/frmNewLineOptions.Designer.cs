partial class frmNewLineOptions : System.Windows.Forms.Form
{

	//Form overrides dispose to clean up the component list.
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	//NOTE: The following procedure is required by the Windows Form Designer
	//It can be modified using the Windows Form Designer.  
	//Do not modify it using the code editor.
	private System.Windows.Forms.Button withEventsField_cmdCancel;
	internal System.Windows.Forms.Button cmdCancel
	{
		get {
		return withEventsField_cmdCancel;
	}
		set {
			if (withEventsField_cmdCancel != null)
				withEventsField_cmdCancel.Click -= cmdCancel_Click;
			withEventsField_cmdCancel = value;
			if (withEventsField_cmdCancel != null)
				withEventsField_cmdCancel.Click += cmdCancel_Click;
		}
	}
	private System.Windows.Forms.Button withEventsField_cmdOK;
	internal System.Windows.Forms.Button cmdOK
	{
		get {
		return withEventsField_cmdOK;
	}
		set {
			if (withEventsField_cmdOK != null)
				withEventsField_cmdOK.Click -= cmdOK_Click;
			withEventsField_cmdOK = value;
			if (withEventsField_cmdOK != null)
				withEventsField_cmdOK.Click += cmdOK_Click;
		}
	}
	internal System.Windows.Forms.TextBox txtControlHeadersScheme;
	internal System.Windows.Forms.Label lblControlStructuresMinimumConditions;
	private System.Windows.Forms.NumericUpDown withEventsField_numControlStructuresMinimumConditions;
	internal System.Windows.Forms.NumericUpDown numControlStructuresMinimumConditions
	{
		get {
		return withEventsField_numControlStructuresMinimumConditions;
	}
		set {
			if (withEventsField_numControlStructuresMinimumConditions != null)
				withEventsField_numControlStructuresMinimumConditions.ValueChanged -= numControlStructuresMinimumConditions_ValueChanged;
			withEventsField_numControlStructuresMinimumConditions = value;
			if (withEventsField_numControlStructuresMinimumConditions != null)
				withEventsField_numControlStructuresMinimumConditions.ValueChanged += numControlStructuresMinimumConditions_ValueChanged;
		}
	}
	private System.Windows.Forms.CheckBox withEventsField_chkControlStructuresIndentClosingParenthesis;
	internal System.Windows.Forms.CheckBox chkControlStructuresIndentClosingParenthesis
	{
		get {
		return withEventsField_chkControlStructuresIndentClosingParenthesis;
	}
		set {
			if (withEventsField_chkControlStructuresIndentClosingParenthesis != null)
				withEventsField_chkControlStructuresIndentClosingParenthesis.CheckedChanged -= chkControlStructuresIndentClosingParenthesis_CheckedChanged;
			withEventsField_chkControlStructuresIndentClosingParenthesis = value;
			if (withEventsField_chkControlStructuresIndentClosingParenthesis != null)
				withEventsField_chkControlStructuresIndentClosingParenthesis.CheckedChanged += chkControlStructuresIndentClosingParenthesis_CheckedChanged;
		}
	}
	private System.Windows.Forms.CheckBox withEventsField_chkControlStructuresClosingParenthesisOnNewLine;
	internal System.Windows.Forms.CheckBox chkControlStructuresClosingParenthesisOnNewLine
	{
		get {
		return withEventsField_chkControlStructuresClosingParenthesisOnNewLine;
	}
		set {
			if (withEventsField_chkControlStructuresClosingParenthesisOnNewLine != null)
				withEventsField_chkControlStructuresClosingParenthesisOnNewLine.CheckedChanged -= chkControlStructuresClosingParenthesisOnNewLine_CheckedChanged;
			withEventsField_chkControlStructuresClosingParenthesisOnNewLine = value;
			if (withEventsField_chkControlStructuresClosingParenthesisOnNewLine != null)
				withEventsField_chkControlStructuresClosingParenthesisOnNewLine.CheckedChanged += chkControlStructuresClosingParenthesisOnNewLine_CheckedChanged;
		}
	}
	private System.Windows.Forms.CheckBox withEventsField_chkBreakControlStructures;
	internal System.Windows.Forms.CheckBox chkBreakControlStructures
	{
		get {
		return withEventsField_chkBreakControlStructures;
	}
		set {
			if (withEventsField_chkBreakControlStructures != null)
				withEventsField_chkBreakControlStructures.CheckedChanged -= chkBreakControlStructures_CheckedChanged;
			withEventsField_chkBreakControlStructures = value;
			if (withEventsField_chkBreakControlStructures != null)
				withEventsField_chkBreakControlStructures.CheckedChanged += chkBreakControlStructures_CheckedChanged;
		}
	}
	internal System.Windows.Forms.RadioButton optLinesEndWithLogicalOps;
	private System.Windows.Forms.RadioButton withEventsField_optLinesStartWithLogicalOps;
	internal System.Windows.Forms.RadioButton optLinesStartWithLogicalOps
	{
		get {
		return withEventsField_optLinesStartWithLogicalOps;
	}
		set {
			if (withEventsField_optLinesStartWithLogicalOps != null)
				withEventsField_optLinesStartWithLogicalOps.CheckedChanged -= optLinesStartWithLogicalOps_CheckedChanged;
			withEventsField_optLinesStartWithLogicalOps = value;
			if (withEventsField_optLinesStartWithLogicalOps != null)
				withEventsField_optLinesStartWithLogicalOps.CheckedChanged += optLinesStartWithLogicalOps_CheckedChanged;
		}
	}
	internal System.Windows.Forms.TextBox txtMethodsScheme;
	internal System.Windows.Forms.Label lblMethodsMinimumItems;
	private System.Windows.Forms.NumericUpDown withEventsField_numMethodsMinimumItems;
	internal System.Windows.Forms.NumericUpDown numMethodsMinimumItems
	{
		get {
		return withEventsField_numMethodsMinimumItems;
	}
		set {
			if (withEventsField_numMethodsMinimumItems != null)
				withEventsField_numMethodsMinimumItems.ValueChanged -= numMethodsMinimumItems_ValueChanged;
			withEventsField_numMethodsMinimumItems = value;
			if (withEventsField_numMethodsMinimumItems != null)
				withEventsField_numMethodsMinimumItems.ValueChanged += numMethodsMinimumItems_ValueChanged;
		}
	}
	private System.Windows.Forms.CheckBox withEventsField_chkMethodsIndentClosingParenthesis;
	internal System.Windows.Forms.CheckBox chkMethodsIndentClosingParenthesis
	{
		get {
		return withEventsField_chkMethodsIndentClosingParenthesis;
	}
		set {
			if (withEventsField_chkMethodsIndentClosingParenthesis != null)
				withEventsField_chkMethodsIndentClosingParenthesis.CheckedChanged -= chkMethodsIndentClosingParenthesis_CheckedChanged;
			withEventsField_chkMethodsIndentClosingParenthesis = value;
			if (withEventsField_chkMethodsIndentClosingParenthesis != null)
				withEventsField_chkMethodsIndentClosingParenthesis.CheckedChanged += chkMethodsIndentClosingParenthesis_CheckedChanged;
		}
	}
	private System.Windows.Forms.CheckBox withEventsField_chkMethodsClosingParenthesisOnNewLine;
	internal System.Windows.Forms.CheckBox chkMethodsClosingParenthesisOnNewLine
	{
		get {
		return withEventsField_chkMethodsClosingParenthesisOnNewLine;
	}
		set {
			if (withEventsField_chkMethodsClosingParenthesisOnNewLine != null)
				withEventsField_chkMethodsClosingParenthesisOnNewLine.CheckedChanged -= chkMethodsClosingParenthesisOnNewLine_CheckedChanged;
			withEventsField_chkMethodsClosingParenthesisOnNewLine = value;
			if (withEventsField_chkMethodsClosingParenthesisOnNewLine != null)
				withEventsField_chkMethodsClosingParenthesisOnNewLine.CheckedChanged += chkMethodsClosingParenthesisOnNewLine_CheckedChanged;
		}
	}
	private System.Windows.Forms.CheckBox withEventsField_chkBreakMethods;
	internal System.Windows.Forms.CheckBox chkBreakMethods
	{
		get {
		return withEventsField_chkBreakMethods;
	}
		set {
			if (withEventsField_chkBreakMethods != null)
				withEventsField_chkBreakMethods.CheckedChanged -= chkBreakMethods_CheckedChanged;
			withEventsField_chkBreakMethods = value;
			if (withEventsField_chkBreakMethods != null)
				withEventsField_chkBreakMethods.CheckedChanged += chkBreakMethods_CheckedChanged;
		}
	}
	internal System.Windows.Forms.CheckBox chkBreakLINQQueriesOnKeywords;
	private System.Windows.Forms.CheckBox withEventsField_chkMethodsFirstItemOnNewLine;
	internal System.Windows.Forms.CheckBox chkMethodsFirstItemOnNewLine
	{
		get {
		return withEventsField_chkMethodsFirstItemOnNewLine;
	}
		set {
			if (withEventsField_chkMethodsFirstItemOnNewLine != null)
				withEventsField_chkMethodsFirstItemOnNewLine.CheckedChanged -= chkMethodsFirstItemOnNewLine_CheckedChanged;
			withEventsField_chkMethodsFirstItemOnNewLine = value;
			if (withEventsField_chkMethodsFirstItemOnNewLine != null)
				withEventsField_chkMethodsFirstItemOnNewLine.CheckedChanged += chkMethodsFirstItemOnNewLine_CheckedChanged;
		}
	}
	private System.Windows.Forms.CheckBox withEventsField_chkControlStructuresFirstConditionOnNewLine;
	internal System.Windows.Forms.CheckBox chkControlStructuresFirstConditionOnNewLine
	{
		get {
		return withEventsField_chkControlStructuresFirstConditionOnNewLine;
	}
		set {
			if (withEventsField_chkControlStructuresFirstConditionOnNewLine != null)
				withEventsField_chkControlStructuresFirstConditionOnNewLine.CheckedChanged -= chkControlStructuresFirstConditionOnNewLine_CheckedChanged;
			withEventsField_chkControlStructuresFirstConditionOnNewLine = value;
			if (withEventsField_chkControlStructuresFirstConditionOnNewLine != null)
				withEventsField_chkControlStructuresFirstConditionOnNewLine.CheckedChanged += chkControlStructuresFirstConditionOnNewLine_CheckedChanged;
		}
	}
	internal System.Windows.Forms.Label lblControlStructuresMinimumLineLength;
	private System.Windows.Forms.NumericUpDown withEventsField_numControlStructuresMinimumLineLength;
	internal System.Windows.Forms.NumericUpDown numControlStructuresMinimumLineLength
	{
		get {
		return withEventsField_numControlStructuresMinimumLineLength;
	}
		set {
			if (withEventsField_numControlStructuresMinimumLineLength != null)
				withEventsField_numControlStructuresMinimumLineLength.ValueChanged -= numControlStructuresMinimumLineLength_ValueChanged;
			withEventsField_numControlStructuresMinimumLineLength = value;
			if (withEventsField_numControlStructuresMinimumLineLength != null)
				withEventsField_numControlStructuresMinimumLineLength.ValueChanged += numControlStructuresMinimumLineLength_ValueChanged;
		}
	}
	internal System.Windows.Forms.Label lblMethodsMinimumLineLength;
	private System.Windows.Forms.NumericUpDown withEventsField_numMethodsMinimumLineLength;
	internal System.Windows.Forms.NumericUpDown numMethodsMinimumLineLength
	{
		get {
		return withEventsField_numMethodsMinimumLineLength;
	}
		set {
			if (withEventsField_numMethodsMinimumLineLength != null)
				withEventsField_numMethodsMinimumLineLength.ValueChanged -= numMethodsMinimumLineLength_ValueChanged;
			withEventsField_numMethodsMinimumLineLength = value;
			if (withEventsField_numMethodsMinimumLineLength != null)
				withEventsField_numMethodsMinimumLineLength.ValueChanged += numMethodsMinimumLineLength_ValueChanged;
		}
	}
	internal System.Windows.Forms.Panel panControlStructures;
	internal System.Windows.Forms.RadioButton optControlStructuresEitherCondition;
	internal System.Windows.Forms.RadioButton optControlStructuresBothConditions;
	internal System.Windows.Forms.Panel panMethods;
	internal System.Windows.Forms.RadioButton optMethodsEitherCondition;
	internal System.Windows.Forms.RadioButton optMethodsBothConditions;
	internal System.Windows.Forms.CheckBox chkStartLINQQueriesOnNewLine;
	//Required by the Windows Form Designer
	private System.ComponentModel.IContainer components;
	private void InitializeComponent()
	{
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdOK = new System.Windows.Forms.Button();
			this.txtControlHeadersScheme = new System.Windows.Forms.TextBox();
			this.lblControlStructuresMinimumConditions = new System.Windows.Forms.Label();
			this.numControlStructuresMinimumConditions = new System.Windows.Forms.NumericUpDown();
			this.chkControlStructuresIndentClosingParenthesis = new System.Windows.Forms.CheckBox();
			this.chkControlStructuresClosingParenthesisOnNewLine = new System.Windows.Forms.CheckBox();
			this.chkBreakControlStructures = new System.Windows.Forms.CheckBox();
			this.optLinesEndWithLogicalOps = new System.Windows.Forms.RadioButton();
			this.optLinesStartWithLogicalOps = new System.Windows.Forms.RadioButton();
			this.txtMethodsScheme = new System.Windows.Forms.TextBox();
			this.lblMethodsMinimumItems = new System.Windows.Forms.Label();
			this.numMethodsMinimumItems = new System.Windows.Forms.NumericUpDown();
			this.chkMethodsIndentClosingParenthesis = new System.Windows.Forms.CheckBox();
			this.chkMethodsClosingParenthesisOnNewLine = new System.Windows.Forms.CheckBox();
			this.chkBreakMethods = new System.Windows.Forms.CheckBox();
			this.chkBreakLINQQueriesOnKeywords = new System.Windows.Forms.CheckBox();
			this.chkMethodsFirstItemOnNewLine = new System.Windows.Forms.CheckBox();
			this.chkControlStructuresFirstConditionOnNewLine = new System.Windows.Forms.CheckBox();
			this.lblControlStructuresMinimumLineLength = new System.Windows.Forms.Label();
			this.numControlStructuresMinimumLineLength = new System.Windows.Forms.NumericUpDown();
			this.lblMethodsMinimumLineLength = new System.Windows.Forms.Label();
			this.numMethodsMinimumLineLength = new System.Windows.Forms.NumericUpDown();
			this.panControlStructures = new System.Windows.Forms.Panel();
			this.optControlStructuresEitherCondition = new System.Windows.Forms.RadioButton();
			this.optControlStructuresBothConditions = new System.Windows.Forms.RadioButton();
			this.panMethods = new System.Windows.Forms.Panel();
			this.optMethodsEitherCondition = new System.Windows.Forms.RadioButton();
			this.optMethodsBothConditions = new System.Windows.Forms.RadioButton();
			this.chkStartLINQQueriesOnNewLine = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)this.numControlStructuresMinimumConditions).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.numMethodsMinimumItems).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.numControlStructuresMinimumLineLength).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.numMethodsMinimumLineLength).BeginInit();
			this.panControlStructures.SuspendLayout();
			this.panMethods.SuspendLayout();
			this.SuspendLayout();
			//
			//cmdCancel
			//
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(547, 440);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.TabIndex = 25;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			//
			//cmdOK
			//
			this.cmdOK.Location = new System.Drawing.Point(467, 440);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(75, 23);
			this.cmdOK.TabIndex = 24;
			this.cmdOK.Text = "OK";
			this.cmdOK.UseVisualStyleBackColor = true;
			//
			//txtControlHeadersScheme
			//
			this.txtControlHeadersScheme.BackColor = System.Drawing.SystemColors.Window;
			this.txtControlHeadersScheme.Font = new System.Drawing.Font("Consolas", 7.8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.txtControlHeadersScheme.Location = new System.Drawing.Point(360, 12);
			this.txtControlHeadersScheme.Multiline = true;
			this.txtControlHeadersScheme.Name = "txtControlHeadersScheme";
			this.txtControlHeadersScheme.ReadOnly = true;
			this.txtControlHeadersScheme.Size = new System.Drawing.Size(262, 68);
			this.txtControlHeadersScheme.TabIndex = 10;
			//
			//lblControlStructuresMinimumConditions
			//
			this.lblControlStructuresMinimumConditions.Location = new System.Drawing.Point(56, 162);
			this.lblControlStructuresMinimumConditions.Name = "lblControlStructuresMinimumConditions";
			this.lblControlStructuresMinimumConditions.Size = new System.Drawing.Size(242, 17);
			this.lblControlStructuresMinimumConditions.TabIndex = 6;
			this.lblControlStructuresMinimumConditions.Text = "Minimum number of conditions:";
			//
			//numControlStructuresMinimumConditions
			//
			this.numControlStructuresMinimumConditions.Location = new System.Drawing.Point(360, 159);
			this.numControlStructuresMinimumConditions.Maximum = new decimal(new int[] {
			10,
			0,
			0,
			0
		});
			this.numControlStructuresMinimumConditions.Minimum = new decimal(new int[] {
			2,
			0,
			0,
			0
		});
			this.numControlStructuresMinimumConditions.Name = "numControlStructuresMinimumConditions";
			this.numControlStructuresMinimumConditions.Size = new System.Drawing.Size(44, 22);
			this.numControlStructuresMinimumConditions.TabIndex = 7;
			this.numControlStructuresMinimumConditions.Value = new decimal(new int[] {
			2,
			0,
			0,
			0
		});
			//
			//chkControlStructuresIndentClosingParenthesis
			//
			this.chkControlStructuresIndentClosingParenthesis.Location = new System.Drawing.Point(83, 132);
			this.chkControlStructuresIndentClosingParenthesis.Name = "chkControlStructuresIndentClosingParenthesis";
			this.chkControlStructuresIndentClosingParenthesis.Size = new System.Drawing.Size(269, 21);
			this.chkControlStructuresIndentClosingParenthesis.TabIndex = 5;
			this.chkControlStructuresIndentClosingParenthesis.Text = "Indent closing parenthesis";
			this.chkControlStructuresIndentClosingParenthesis.UseVisualStyleBackColor = true;
			//
			//chkControlStructuresClosingParenthesisOnNewLine
			//
			this.chkControlStructuresClosingParenthesisOnNewLine.Location = new System.Drawing.Point(60, 110);
			this.chkControlStructuresClosingParenthesisOnNewLine.Name = "chkControlStructuresClosingParenthesisOnNewLine";
			this.chkControlStructuresClosingParenthesisOnNewLine.Size = new System.Drawing.Size(295, 21);
			this.chkControlStructuresClosingParenthesisOnNewLine.TabIndex = 4;
			this.chkControlStructuresClosingParenthesisOnNewLine.Text = "Closing parenthesis on new line";
			this.chkControlStructuresClosingParenthesisOnNewLine.UseVisualStyleBackColor = true;
			//
			//chkBreakControlStructures
			//
			this.chkBreakControlStructures.Location = new System.Drawing.Point(12, 12);
			this.chkBreakControlStructures.Name = "chkBreakControlStructures";
			this.chkBreakControlStructures.Size = new System.Drawing.Size(340, 21);
			this.chkBreakControlStructures.TabIndex = 0;
			this.chkBreakControlStructures.Text = "Break control structures on primary conditions";
			this.chkBreakControlStructures.UseVisualStyleBackColor = true;
			//
			//optLinesEndWithLogicalOps
			//
			this.optLinesEndWithLogicalOps.Location = new System.Drawing.Point(60, 59);
			this.optLinesEndWithLogicalOps.Name = "optLinesEndWithLogicalOps";
			this.optLinesEndWithLogicalOps.Size = new System.Drawing.Size(292, 21);
			this.optLinesEndWithLogicalOps.TabIndex = 2;
			this.optLinesEndWithLogicalOps.Text = "Lines end with logical operators";
			this.optLinesEndWithLogicalOps.UseVisualStyleBackColor = true;
			//
			//optLinesStartWithLogicalOps
			//
			this.optLinesStartWithLogicalOps.Checked = true;
			this.optLinesStartWithLogicalOps.Location = new System.Drawing.Point(60, 37);
			this.optLinesStartWithLogicalOps.Name = "optLinesStartWithLogicalOps";
			this.optLinesStartWithLogicalOps.Size = new System.Drawing.Size(293, 21);
			this.optLinesStartWithLogicalOps.TabIndex = 1;
			this.optLinesStartWithLogicalOps.TabStop = true;
			this.optLinesStartWithLogicalOps.Text = "Lines start with logical operators";
			this.optLinesStartWithLogicalOps.UseVisualStyleBackColor = true;
			//
			//txtMethodsScheme
			//
			this.txtMethodsScheme.BackColor = System.Drawing.SystemColors.Window;
			this.txtMethodsScheme.Font = new System.Drawing.Font("Consolas", 7.8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
			this.txtMethodsScheme.Location = new System.Drawing.Point(360, 224);
			this.txtMethodsScheme.Multiline = true;
			this.txtMethodsScheme.Name = "txtMethodsScheme";
			this.txtMethodsScheme.ReadOnly = true;
			this.txtMethodsScheme.Size = new System.Drawing.Size(262, 68);
			this.txtMethodsScheme.TabIndex = 20;
			//
			//lblMethodsMinimumItems
			//
			this.lblMethodsMinimumItems.Location = new System.Drawing.Point(56, 323);
			this.lblMethodsMinimumItems.Name = "lblMethodsMinimumItems";
			this.lblMethodsMinimumItems.Size = new System.Drawing.Size(299, 17);
			this.lblMethodsMinimumItems.TabIndex = 16;
			this.lblMethodsMinimumItems.Text = "Minimum number of parameters/arguments:";
			//
			//numMethodsMinimumItems
			//
			this.numMethodsMinimumItems.Location = new System.Drawing.Point(360, 320);
			this.numMethodsMinimumItems.Maximum = new decimal(new int[] {
			10,
			0,
			0,
			0
		});
			this.numMethodsMinimumItems.Minimum = new decimal(new int[] {
			2,
			0,
			0,
			0
		});
			this.numMethodsMinimumItems.Name = "numMethodsMinimumItems";
			this.numMethodsMinimumItems.Size = new System.Drawing.Size(44, 22);
			this.numMethodsMinimumItems.TabIndex = 17;
			this.numMethodsMinimumItems.Value = new decimal(new int[] {
			2,
			0,
			0,
			0
		});
			//
			//chkMethodsIndentClosingParenthesis
			//
			this.chkMethodsIndentClosingParenthesis.Location = new System.Drawing.Point(83, 293);
			this.chkMethodsIndentClosingParenthesis.Name = "chkMethodsIndentClosingParenthesis";
			this.chkMethodsIndentClosingParenthesis.Size = new System.Drawing.Size(269, 21);
			this.chkMethodsIndentClosingParenthesis.TabIndex = 15;
			this.chkMethodsIndentClosingParenthesis.Text = "Indent closing parenthesis";
			this.chkMethodsIndentClosingParenthesis.UseVisualStyleBackColor = true;
			//
			//chkMethodsClosingParenthesisOnNewLine
			//
			this.chkMethodsClosingParenthesisOnNewLine.Location = new System.Drawing.Point(60, 271);
			this.chkMethodsClosingParenthesisOnNewLine.Name = "chkMethodsClosingParenthesisOnNewLine";
			this.chkMethodsClosingParenthesisOnNewLine.Size = new System.Drawing.Size(292, 21);
			this.chkMethodsClosingParenthesisOnNewLine.TabIndex = 14;
			this.chkMethodsClosingParenthesisOnNewLine.Text = "Closing parenthesis on new line";
			this.chkMethodsClosingParenthesisOnNewLine.UseVisualStyleBackColor = true;
			//
			//chkBreakMethods
			//
			this.chkBreakMethods.Location = new System.Drawing.Point(12, 224);
			this.chkBreakMethods.Name = "chkBreakMethods";
			this.chkBreakMethods.Size = new System.Drawing.Size(340, 21);
			this.chkBreakMethods.TabIndex = 12;
			this.chkBreakMethods.Text = "Break methods on parameters/arguments";
			this.chkBreakMethods.UseVisualStyleBackColor = true;
			//
			//chkBreakLINQQueriesOnKeywords
			//
			this.chkBreakLINQQueriesOnKeywords.Location = new System.Drawing.Point(12, 412);
			this.chkBreakLINQQueriesOnKeywords.Name = "chkBreakLINQQueriesOnKeywords";
			this.chkBreakLINQQueriesOnKeywords.Size = new System.Drawing.Size(351, 21);
			this.chkBreakLINQQueriesOnKeywords.TabIndex = 23;
			this.chkBreakLINQQueriesOnKeywords.Text = "Break LINQ queries on keywords";
			this.chkBreakLINQQueriesOnKeywords.UseVisualStyleBackColor = true;
			//
			//chkMethodsFirstItemOnNewLine
			//
			this.chkMethodsFirstItemOnNewLine.Location = new System.Drawing.Point(59, 249);
			this.chkMethodsFirstItemOnNewLine.Name = "chkMethodsFirstItemOnNewLine";
			this.chkMethodsFirstItemOnNewLine.Size = new System.Drawing.Size(295, 21);
			this.chkMethodsFirstItemOnNewLine.TabIndex = 13;
			this.chkMethodsFirstItemOnNewLine.Text = "First parameter/argument on new line";
			this.chkMethodsFirstItemOnNewLine.UseVisualStyleBackColor = true;
			//
			//chkControlStructuresFirstConditionOnNewLine
			//
			this.chkControlStructuresFirstConditionOnNewLine.Location = new System.Drawing.Point(60, 88);
			this.chkControlStructuresFirstConditionOnNewLine.Name = "chkControlStructuresFirstConditionOnNewLine";
			this.chkControlStructuresFirstConditionOnNewLine.Size = new System.Drawing.Size(295, 21);
			this.chkControlStructuresFirstConditionOnNewLine.TabIndex = 3;
			this.chkControlStructuresFirstConditionOnNewLine.Text = "First condition on new line";
			this.chkControlStructuresFirstConditionOnNewLine.UseVisualStyleBackColor = true;
			//
			//lblControlStructuresMinimumLineLength
			//
			this.lblControlStructuresMinimumLineLength.Location = new System.Drawing.Point(56, 188);
			this.lblControlStructuresMinimumLineLength.Name = "lblControlStructuresMinimumLineLength";
			this.lblControlStructuresMinimumLineLength.Size = new System.Drawing.Size(242, 17);
			this.lblControlStructuresMinimumLineLength.TabIndex = 8;
			this.lblControlStructuresMinimumLineLength.Text = "Minimum line length:";
			//
			//numControlStructuresMinimumLineLength
			//
			this.numControlStructuresMinimumLineLength.Increment = new decimal(new int[] {
			10,
			0,
			0,
			0
		});
			this.numControlStructuresMinimumLineLength.Location = new System.Drawing.Point(360, 185);
			this.numControlStructuresMinimumLineLength.Maximum = new decimal(new int[] {
			200,
			0,
			0,
			0
		});
			this.numControlStructuresMinimumLineLength.Minimum = new decimal(new int[] {
			10,
			0,
			0,
			0
		});
			this.numControlStructuresMinimumLineLength.Name = "numControlStructuresMinimumLineLength";
			this.numControlStructuresMinimumLineLength.Size = new System.Drawing.Size(44, 22);
			this.numControlStructuresMinimumLineLength.TabIndex = 9;
			this.numControlStructuresMinimumLineLength.Value = new decimal(new int[] {
			10,
			0,
			0,
			0
		});
			//
			//lblMethodsMinimumLineLength
			//
			this.lblMethodsMinimumLineLength.Location = new System.Drawing.Point(56, 349);
			this.lblMethodsMinimumLineLength.Name = "lblMethodsMinimumLineLength";
			this.lblMethodsMinimumLineLength.Size = new System.Drawing.Size(299, 17);
			this.lblMethodsMinimumLineLength.TabIndex = 18;
			this.lblMethodsMinimumLineLength.Text = "Minimum line length:";
			//
			//numMethodsMinimumLineLength
			//
			this.numMethodsMinimumLineLength.Increment = new decimal(new int[] {
			10,
			0,
			0,
			0
		});
			this.numMethodsMinimumLineLength.Location = new System.Drawing.Point(360, 346);
			this.numMethodsMinimumLineLength.Maximum = new decimal(new int[] {
			200,
			0,
			0,
			0
		});
			this.numMethodsMinimumLineLength.Minimum = new decimal(new int[] {
			10,
			0,
			0,
			0
		});
			this.numMethodsMinimumLineLength.Name = "numMethodsMinimumLineLength";
			this.numMethodsMinimumLineLength.Size = new System.Drawing.Size(44, 22);
			this.numMethodsMinimumLineLength.TabIndex = 19;
			this.numMethodsMinimumLineLength.Value = new decimal(new int[] {
			10,
			0,
			0,
			0
		});
			//
			//panControlStructures
			//
			this.panControlStructures.Controls.Add(this.optControlStructuresEitherCondition);
			this.panControlStructures.Controls.Add(this.optControlStructuresBothConditions);
			this.panControlStructures.Location = new System.Drawing.Point(411, 150);
			this.panControlStructures.Name = "panControlStructures";
			this.panControlStructures.Size = new System.Drawing.Size(219, 62);
			this.panControlStructures.TabIndex = 11;
			//
			//optControlStructuresEitherCondition
			//
			this.optControlStructuresEitherCondition.Location = new System.Drawing.Point(12, 33);
			this.optControlStructuresEitherCondition.Name = "optControlStructuresEitherCondition";
			this.optControlStructuresEitherCondition.Size = new System.Drawing.Size(199, 21);
			this.optControlStructuresEitherCondition.TabIndex = 1;
			this.optControlStructuresEitherCondition.Text = "Require either condition";
			this.optControlStructuresEitherCondition.UseVisualStyleBackColor = true;
			//
			//optControlStructuresBothConditions
			//
			this.optControlStructuresBothConditions.Checked = true;
			this.optControlStructuresBothConditions.Location = new System.Drawing.Point(12, 11);
			this.optControlStructuresBothConditions.Name = "optControlStructuresBothConditions";
			this.optControlStructuresBothConditions.Size = new System.Drawing.Size(199, 21);
			this.optControlStructuresBothConditions.TabIndex = 0;
			this.optControlStructuresBothConditions.TabStop = true;
			this.optControlStructuresBothConditions.Text = "Require both conditions";
			this.optControlStructuresBothConditions.UseVisualStyleBackColor = true;
			//
			//panMethods
			//
			this.panMethods.Controls.Add(this.optMethodsEitherCondition);
			this.panMethods.Controls.Add(this.optMethodsBothConditions);
			this.panMethods.Location = new System.Drawing.Point(411, 311);
			this.panMethods.Name = "panMethods";
			this.panMethods.Size = new System.Drawing.Size(219, 62);
			this.panMethods.TabIndex = 21;
			//
			//optMethodsEitherCondition
			//
			this.optMethodsEitherCondition.Location = new System.Drawing.Point(12, 33);
			this.optMethodsEitherCondition.Name = "optMethodsEitherCondition";
			this.optMethodsEitherCondition.Size = new System.Drawing.Size(199, 21);
			this.optMethodsEitherCondition.TabIndex = 1;
			this.optMethodsEitherCondition.Text = "Require either condition";
			this.optMethodsEitherCondition.UseVisualStyleBackColor = true;
			//
			//optMethodsBothConditions
			//
			this.optMethodsBothConditions.Checked = true;
			this.optMethodsBothConditions.Location = new System.Drawing.Point(12, 11);
			this.optMethodsBothConditions.Name = "optMethodsBothConditions";
			this.optMethodsBothConditions.Size = new System.Drawing.Size(199, 21);
			this.optMethodsBothConditions.TabIndex = 0;
			this.optMethodsBothConditions.TabStop = true;
			this.optMethodsBothConditions.Text = "Require both conditions";
			this.optMethodsBothConditions.UseVisualStyleBackColor = true;
			//
			//chkStartLINQQueriesOnNewLine
			//
			this.chkStartLINQQueriesOnNewLine.Location = new System.Drawing.Point(12, 390);
			this.chkStartLINQQueriesOnNewLine.Name = "chkStartLINQQueriesOnNewLine";
			this.chkStartLINQQueriesOnNewLine.Size = new System.Drawing.Size(306, 21);
			this.chkStartLINQQueriesOnNewLine.TabIndex = 22;
			this.chkStartLINQQueriesOnNewLine.Text = "Start LINQ queries on a new line";
			this.chkStartLINQQueriesOnNewLine.UseVisualStyleBackColor = true;
			//
			//frmNewLineOptions
			//
			this.AcceptButton = this.cmdOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(633, 475);
			this.Controls.Add(this.panMethods);
			this.Controls.Add(this.panControlStructures);
			this.Controls.Add(this.lblMethodsMinimumLineLength);
			this.Controls.Add(this.numMethodsMinimumLineLength);
			this.Controls.Add(this.lblControlStructuresMinimumLineLength);
			this.Controls.Add(this.numControlStructuresMinimumLineLength);
			this.Controls.Add(this.chkControlStructuresFirstConditionOnNewLine);
			this.Controls.Add(this.chkMethodsFirstItemOnNewLine);
			this.Controls.Add(this.chkStartLINQQueriesOnNewLine);
			this.Controls.Add(this.chkBreakLINQQueriesOnKeywords);
			this.Controls.Add(this.txtMethodsScheme);
			this.Controls.Add(this.lblMethodsMinimumItems);
			this.Controls.Add(this.numMethodsMinimumItems);
			this.Controls.Add(this.chkMethodsIndentClosingParenthesis);
			this.Controls.Add(this.chkMethodsClosingParenthesisOnNewLine);
			this.Controls.Add(this.chkBreakMethods);
			this.Controls.Add(this.txtControlHeadersScheme);
			this.Controls.Add(this.lblControlStructuresMinimumConditions);
			this.Controls.Add(this.numControlStructuresMinimumConditions);
			this.Controls.Add(this.chkControlStructuresIndentClosingParenthesis);
			this.Controls.Add(this.chkControlStructuresClosingParenthesisOnNewLine);
			this.Controls.Add(this.chkBreakControlStructures);
			this.Controls.Add(this.optLinesEndWithLogicalOps);
			this.Controls.Add(this.optLinesStartWithLogicalOps);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmNewLineOptions";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "New Line Options";
			this.HelpButtonClicked += frmNewLineOptions_HelpButtonClicked;
			((System.ComponentModel.ISupportInitialize)this.numControlStructuresMinimumConditions).EndInit();
			((System.ComponentModel.ISupportInitialize)this.numMethodsMinimumItems).EndInit();
			((System.ComponentModel.ISupportInitialize)this.numControlStructuresMinimumLineLength).EndInit();
			((System.ComponentModel.ISupportInitialize)this.numMethodsMinimumLineLength).EndInit();
			this.panControlStructures.ResumeLayout(false);
			this.panMethods.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
	}
}
