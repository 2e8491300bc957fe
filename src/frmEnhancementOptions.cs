/*
 * Dialog that shows and edits the enhancement options: the constructor loads each checkbox and
 * radio button from FileSettings and TorbeLio.ChangeBitwiseToLogicalOperators, and cmdOK_Click
 * writes them all back, then sets DialogResult.OK and closes. Three checkboxes each gate a pair of
 * radio buttons held in their own panel, and their CheckedChanged handlers enable the pair and
 * preselect its first choice whenever the box becomes checked. The Cancel path closes without
 * writing anything, so settings change only through OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

internal class frmEnhancementOptions : System.Windows.Forms.Form
{
#region Windows Form Designer generated code
	private System.Windows.Forms.Panel panel10;
	private System.Windows.Forms.RadioButton optRemoveUnnecessaryAssignmentsToNothing;
	private System.Windows.Forms.RadioButton optCommentUnnecessaryAssignmentsToNothing;
	private System.Windows.Forms.CheckBox chkDetectUnnecessaryAssignmentsToNothing;
	private System.Windows.Forms.CheckBox chkByRefToByVal;
	private System.Windows.Forms.Panel panel5;
	private System.Windows.Forms.RadioButton optConvertLocalObjectVariableToVar;
	private System.Windows.Forms.RadioButton optConvertLocalObjectVariableToActualType;
	private System.Windows.Forms.Panel panel3;
	private System.Windows.Forms.RadioButton optRemoveUnusedLocalVariables;
	private System.Windows.Forms.RadioButton optCommentUnusedLocalVariables;
	private System.Windows.Forms.CheckBox chkConvertLocalObjectVarToInitializerType;
	private System.Windows.Forms.CheckBox chkDetectUnusedLocalVariables;
	private System.Windows.Forms.CheckBox chkMoveInitializationToVariableDeclaration;
	private System.Windows.Forms.CheckBox chkChangeBitwiseToLogicalOperators;
	private System.Windows.Forms.LinkLabel linkEnhancements;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	private System.ComponentModel.IContainer components;
	/// <summary>
	/// InitializeComponent must run first so the controls exist. Setting a gating checkbox to true
	/// below fires its CheckedChanged handler, which enables the pair and checks its first radio
	/// before the stored values are applied.
	/// </summary>
	public frmEnhancementOptions()
	{
		InitializeComponent();
		AppUI.FixLinks(linkEnhancements, this);
		// The designer checks this box by default; this line replaces that with the stored value.
		chkChangeBitwiseToLogicalOperators.Checked = TorbeLio.ChangeBitwiseToLogicalOperators;
		chkMoveInitializationToVariableDeclaration.Checked = FileSettings.Move_following_initialization_to_variable_declaration;
		chkByRefToByVal.Checked = FileSettings.Change_ByRef_params_to_ByVal;

		// Example: stored Comment=false, Remove=true; checking the box selects Comment through the
		// handler, then Comment is set false and Remove true, leaving Remove selected. If both
		// were stored true, Remove is assigned last and, sharing panel10, ends up the only
		// selected radio.
		if (FileSettings.Comment_unnecessary_assignments_to_nothing || FileSettings.Remove_unnecessary_assignments_to_nothing)
		{
			chkDetectUnnecessaryAssignmentsToNothing.Checked = true;
			optCommentUnnecessaryAssignmentsToNothing.Checked = FileSettings.Comment_unnecessary_assignments_to_nothing;
			optRemoveUnnecessaryAssignmentsToNothing.Checked = FileSettings.Remove_unnecessary_assignments_to_nothing;
		}
		else
		{
			// The box stays unchecked, so its handler never ran; the radios are disabled here
			// directly and neither is selected.
			optCommentUnnecessaryAssignmentsToNothing.Enabled = false;
			optRemoveUnnecessaryAssignmentsToNothing.Enabled = false;
		}


		if (FileSettings.Convert_initialized_local_object_variables_to_actual_type || FileSettings.Convert_initialized_local_object_variables_to_var)
		{
			chkConvertLocalObjectVarToInitializerType.Checked = true;
			optConvertLocalObjectVariableToActualType.Checked = FileSettings.Convert_initialized_local_object_variables_to_actual_type;
			optConvertLocalObjectVariableToVar.Checked = FileSettings.Convert_initialized_local_object_variables_to_var;
		}
		else
		{
			optConvertLocalObjectVariableToActualType.Enabled = false;
			optConvertLocalObjectVariableToVar.Enabled = false;
		}

		if (FileSettings.Comment_unused_local_variables || FileSettings.Remove_unused_local_variables)
		{
			chkDetectUnusedLocalVariables.Checked = true;
			optCommentUnusedLocalVariables.Checked = FileSettings.Comment_unused_local_variables;
			optRemoveUnusedLocalVariables.Checked = FileSettings.Remove_unused_local_variables;
		}
		else
		{
			optRemoveUnusedLocalVariables.Enabled = false;
			optCommentUnusedLocalVariables.Enabled = false;
		}
	}

	/// <summary>
	/// Disposes the designer's components container before the base form cleanup.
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
	/// Designer layout. Each radio pair sits in its own panel, which makes the two radios exclusive
	/// of each other but independent of the other pairs, and the CheckedChanged and Click hookups
	/// wired here drive the dialog's behaviour.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEnhancementOptions));
		this.panel10 = new System.Windows.Forms.Panel();
		this.optRemoveUnnecessaryAssignmentsToNothing = new System.Windows.Forms.RadioButton();
		this.optCommentUnnecessaryAssignmentsToNothing = new System.Windows.Forms.RadioButton();
		this.chkDetectUnnecessaryAssignmentsToNothing = new System.Windows.Forms.CheckBox();
		this.chkByRefToByVal = new System.Windows.Forms.CheckBox();
		this.panel5 = new System.Windows.Forms.Panel();
		this.optConvertLocalObjectVariableToVar = new System.Windows.Forms.RadioButton();
		this.optConvertLocalObjectVariableToActualType = new System.Windows.Forms.RadioButton();
		this.panel3 = new System.Windows.Forms.Panel();
		this.optRemoveUnusedLocalVariables = new System.Windows.Forms.RadioButton();
		this.optCommentUnusedLocalVariables = new System.Windows.Forms.RadioButton();
		this.chkConvertLocalObjectVarToInitializerType = new System.Windows.Forms.CheckBox();
		this.chkDetectUnusedLocalVariables = new System.Windows.Forms.CheckBox();
		this.chkMoveInitializationToVariableDeclaration = new System.Windows.Forms.CheckBox();
		this.chkChangeBitwiseToLogicalOperators = new System.Windows.Forms.CheckBox();
		this.linkEnhancements = new System.Windows.Forms.LinkLabel();
		this.cmdCancel = new System.Windows.Forms.Button();
		this.cmdOK = new System.Windows.Forms.Button();
		this.panel10.SuspendLayout();
		this.panel5.SuspendLayout();
		this.panel3.SuspendLayout();
		this.SuspendLayout();
		//
		//panel10
		//
		this.panel10.BackColor = System.Drawing.Color.Transparent;
		this.panel10.Controls.AddRange(new System.Windows.Forms.Control[] {this.optRemoveUnnecessaryAssignmentsToNothing, this.optCommentUnnecessaryAssignmentsToNothing});
		this.panel10.Location = new System.Drawing.Point(37, 274);
		this.panel10.Name = "panel10";
		this.panel10.Size = new System.Drawing.Size(307, 44);
		this.panel10.TabIndex = 9;
		//
		//optRemoveUnnecessaryAssignmentsToNothing
		//
		this.optRemoveUnnecessaryAssignmentsToNothing.Location = new System.Drawing.Point(3, 23);
		this.optRemoveUnnecessaryAssignmentsToNothing.Name = "optRemoveUnnecessaryAssignmentsToNothing";
		this.optRemoveUnnecessaryAssignmentsToNothing.Size = new System.Drawing.Size(267, 20);
		this.optRemoveUnnecessaryAssignmentsToNothing.TabIndex = 1;
		this.optRemoveUnnecessaryAssignmentsToNothing.Text = "Remove (without comment)";
		this.optRemoveUnnecessaryAssignmentsToNothing.UseVisualStyleBackColor = true;
		//
		//optCommentUnnecessaryAssignmentsToNothing
		//
		this.optCommentUnnecessaryAssignmentsToNothing.Location = new System.Drawing.Point(3, 3);
		this.optCommentUnnecessaryAssignmentsToNothing.Name = "optCommentUnnecessaryAssignmentsToNothing";
		this.optCommentUnnecessaryAssignmentsToNothing.Size = new System.Drawing.Size(167, 20);
		this.optCommentUnnecessaryAssignmentsToNothing.TabIndex = 0;
		this.optCommentUnnecessaryAssignmentsToNothing.Text = "Comment";
		this.optCommentUnnecessaryAssignmentsToNothing.UseVisualStyleBackColor = true;
		//
		//chkDetectUnnecessaryAssignmentsToNothing
		//
		this.chkDetectUnnecessaryAssignmentsToNothing.Location = new System.Drawing.Point(12, 254);
		this.chkDetectUnnecessaryAssignmentsToNothing.Name = "chkDetectUnnecessaryAssignmentsToNothing";
		this.chkDetectUnnecessaryAssignmentsToNothing.Size = new System.Drawing.Size(500, 20);
		this.chkDetectUnnecessaryAssignmentsToNothing.TabIndex = 8;
		this.chkDetectUnnecessaryAssignmentsToNothing.Text = "Detect unnecessary assignments of local variables to Nothing";
		this.chkDetectUnnecessaryAssignmentsToNothing.UseVisualStyleBackColor = true;
		this.chkDetectUnnecessaryAssignmentsToNothing.CheckedChanged += new System.EventHandler(this.panelDetectUnnecessaryAssignmentsToNothingOptions);
		//
		//chkByRefToByVal
		//
		this.chkByRefToByVal.Location = new System.Drawing.Point(12, 52);
		this.chkByRefToByVal.Name = "chkByRefToByVal";
		this.chkByRefToByVal.Size = new System.Drawing.Size(615, 20);
		this.chkByRefToByVal.TabIndex = 3;
		this.chkByRefToByVal.Text = "Change ByRef parameters to ByVal if no possible change in identity is detected";
		this.chkByRefToByVal.UseVisualStyleBackColor = true;
		//
		//panel5
		//
		this.panel5.BackColor = System.Drawing.Color.Transparent;
		this.panel5.Controls.AddRange(new System.Windows.Forms.Control[] {this.optConvertLocalObjectVariableToVar, this.optConvertLocalObjectVariableToActualType});
		this.panel5.Location = new System.Drawing.Point(37, 189);
		this.panel5.Name = "panel5";
		this.panel5.Size = new System.Drawing.Size(307, 44);
		this.panel5.TabIndex = 7;
		//
		//optConvertLocalObjectVariableToVar
		//
		this.optConvertLocalObjectVariableToVar.Location = new System.Drawing.Point(3, 23);
		this.optConvertLocalObjectVariableToVar.Name = "optConvertLocalObjectVariableToVar";
		this.optConvertLocalObjectVariableToVar.Size = new System.Drawing.Size(256, 20);
		this.optConvertLocalObjectVariableToVar.TabIndex = 1;
		this.optConvertLocalObjectVariableToVar.Text = "User 'var' (inferred typing)";
		this.optConvertLocalObjectVariableToVar.UseVisualStyleBackColor = true;
		//
		//optConvertLocalObjectVariableToActualType
		//
		this.optConvertLocalObjectVariableToActualType.Location = new System.Drawing.Point(3, 3);
		this.optConvertLocalObjectVariableToActualType.Name = "optConvertLocalObjectVariableToActualType";
		this.optConvertLocalObjectVariableToActualType.Size = new System.Drawing.Size(301, 20);
		this.optConvertLocalObjectVariableToActualType.TabIndex = 0;
		this.optConvertLocalObjectVariableToActualType.Text = "Use the actual type of the initializer";
		this.optConvertLocalObjectVariableToActualType.UseVisualStyleBackColor = true;
		//
		//panel3
		//
		this.panel3.BackColor = System.Drawing.Color.Transparent;
		this.panel3.Controls.AddRange(new System.Windows.Forms.Control[] {this.optRemoveUnusedLocalVariables, this.optCommentUnusedLocalVariables});
		this.panel3.Location = new System.Drawing.Point(37, 106);
		this.panel3.Name = "panel3";
		this.panel3.Size = new System.Drawing.Size(307, 44);
		this.panel3.TabIndex = 5;
		//
		//optRemoveUnusedLocalVariables
		//
		this.optRemoveUnusedLocalVariables.Location = new System.Drawing.Point(3, 23);
		this.optRemoveUnusedLocalVariables.Name = "optRemoveUnusedLocalVariables";
		this.optRemoveUnusedLocalVariables.Size = new System.Drawing.Size(267, 20);
		this.optRemoveUnusedLocalVariables.TabIndex = 1;
		this.optRemoveUnusedLocalVariables.Text = "Remove (without comment)";
		this.optRemoveUnusedLocalVariables.UseVisualStyleBackColor = true;
		//
		//optCommentUnusedLocalVariables
		//
		this.optCommentUnusedLocalVariables.Location = new System.Drawing.Point(3, 3);
		this.optCommentUnusedLocalVariables.Name = "optCommentUnusedLocalVariables";
		this.optCommentUnusedLocalVariables.Size = new System.Drawing.Size(167, 20);
		this.optCommentUnusedLocalVariables.TabIndex = 0;
		this.optCommentUnusedLocalVariables.Text = "Comment";
		this.optCommentUnusedLocalVariables.UseVisualStyleBackColor = true;
		//
		//chkConvertLocalObjectVarToInitializerType
		//
		this.chkConvertLocalObjectVarToInitializerType.Location = new System.Drawing.Point(12, 169);
		this.chkConvertLocalObjectVarToInitializerType.Name = "chkConvertLocalObjectVarToInitializerType";
		this.chkConvertLocalObjectVarToInitializerType.Size = new System.Drawing.Size(579, 20);
		this.chkConvertLocalObjectVarToInitializerType.TabIndex = 6;
		this.chkConvertLocalObjectVarToInitializerType.Text = "Change the type of local object variables to match the type of the initializer";
		this.chkConvertLocalObjectVarToInitializerType.UseVisualStyleBackColor = true;
		this.chkConvertLocalObjectVarToInitializerType.CheckedChanged += new System.EventHandler(this.panelChangeLocalObjectVarToInitializerTypeOptions);
		//
		//chkDetectUnusedLocalVariables
		//
		this.chkDetectUnusedLocalVariables.Location = new System.Drawing.Point(12, 86);
		this.chkDetectUnusedLocalVariables.Name = "chkDetectUnusedLocalVariables";
		this.chkDetectUnusedLocalVariables.Size = new System.Drawing.Size(345, 20);
		this.chkDetectUnusedLocalVariables.TabIndex = 4;
		this.chkDetectUnusedLocalVariables.Text = "Detect unused local variables";
		this.chkDetectUnusedLocalVariables.UseVisualStyleBackColor = true;
		this.chkDetectUnusedLocalVariables.CheckedChanged += new System.EventHandler(this.panelDetectUnusedLocalVariablesOptions);
		//
		//chkMoveInitializationToVariableDeclaration
		//
		this.chkMoveInitializationToVariableDeclaration.Location = new System.Drawing.Point(12, 32);
		this.chkMoveInitializationToVariableDeclaration.Name = "chkMoveInitializationToVariableDeclaration";
		this.chkMoveInitializationToVariableDeclaration.Size = new System.Drawing.Size(615, 20);
		this.chkMoveInitializationToVariableDeclaration.TabIndex = 2;
		this.chkMoveInitializationToVariableDeclaration.Text = "Move initialization to variable declaration if immediately following the declarat" + "ion";
		this.chkMoveInitializationToVariableDeclaration.UseVisualStyleBackColor = true;
		//
		//chkChangeBitwiseToLogicalOperators
		//
		this.chkChangeBitwiseToLogicalOperators.Checked = true;
		this.chkChangeBitwiseToLogicalOperators.CheckState = System.Windows.Forms.CheckState.Checked;
		this.chkChangeBitwiseToLogicalOperators.Location = new System.Drawing.Point(12, 12);
		this.chkChangeBitwiseToLogicalOperators.Name = "chkChangeBitwiseToLogicalOperators";
		this.chkChangeBitwiseToLogicalOperators.Size = new System.Drawing.Size(557, 20);
		this.chkChangeBitwiseToLogicalOperators.TabIndex = 1;
		this.chkChangeBitwiseToLogicalOperators.Text = "Convert VB And/Or to C# &&&&/|| when the operands are boolean values";
		this.chkChangeBitwiseToLogicalOperators.UseVisualStyleBackColor = true;
		//
		//linkEnhancements
		//
		this.linkEnhancements.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		this.linkEnhancements.Image = (System.Drawing.Image) resources.GetObject("linkEnhancements.Image");
		this.linkEnhancements.Location = new System.Drawing.Point(604, 9);
		this.linkEnhancements.Name = "linkEnhancements";
		this.linkEnhancements.Size = new System.Drawing.Size(16, 16);
		this.linkEnhancements.TabIndex = 0;
		this.linkEnhancements.Click += new System.EventHandler(this.linkEnhancements_Click);
		//
		//cmdCancel
		//
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(545, 336);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(75, 23);
		this.cmdCancel.TabIndex = 11;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new System.EventHandler(this.Button1_Click);
		//
		//cmdOK
		//
		this.cmdOK.Location = new System.Drawing.Point(465, 336);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(75, 23);
		this.cmdOK.TabIndex = 10;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		//
		//frmEnhancementOptions
		//
		this.AcceptButton = this.cmdOK;
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(632, 369);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdOK);
		this.Controls.Add(this.linkEnhancements);
		this.Controls.Add(this.panel10);
		this.Controls.Add(this.chkDetectUnnecessaryAssignmentsToNothing);
		this.Controls.Add(this.chkByRefToByVal);
		this.Controls.Add(this.panel5);
		this.Controls.Add(this.panel3);
		this.Controls.Add(this.chkConvertLocalObjectVarToInitializerType);
		this.Controls.Add(this.chkDetectUnusedLocalVariables);
		this.Controls.Add(this.chkMoveInitializationToVariableDeclaration);
		this.Controls.Add(this.chkChangeBitwiseToLogicalOperators);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmEnhancementOptions";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Enhancement Options";
		this.panel10.ResumeLayout(false);
		this.panel5.ResumeLayout(false);
		this.panel3.ResumeLayout(false);
		this.ResumeLayout(false);
	
}
	#endregion

	private void linkEnhancements_Click(System.Object sender, System.EventArgs e)
	{
		AppUI.OpenURL("html\\hs30.htm");
	}

	/// <summary>
	/// When a gating box is unchecked, both flags of its pair are cleared whichever radio was last
	/// selected; when checked, each flag copies its radio, so normally exactly one flag of the pair
	/// is true.
	/// </summary>
	private void cmdOK_Click(System.Object sender, System.EventArgs e)
	{
		TorbeLio.ChangeBitwiseToLogicalOperators = chkChangeBitwiseToLogicalOperators.Checked;
		FileSettings.Move_following_initialization_to_variable_declaration = chkMoveInitializationToVariableDeclaration.Checked;
		FileSettings.Change_ByRef_params_to_ByVal = chkByRefToByVal.Checked;


		if (chkDetectUnusedLocalVariables.Checked)
		{
			FileSettings.Comment_unused_local_variables = optCommentUnusedLocalVariables.Checked;
			FileSettings.Remove_unused_local_variables = optRemoveUnusedLocalVariables.Checked;
		}
		else
		{
			FileSettings.Comment_unused_local_variables = false;
			FileSettings.Remove_unused_local_variables = false;
		}

		if (chkConvertLocalObjectVarToInitializerType.Checked)
		{
			FileSettings.Convert_initialized_local_object_variables_to_actual_type = optConvertLocalObjectVariableToActualType.Checked;
			FileSettings.Convert_initialized_local_object_variables_to_var = optConvertLocalObjectVariableToVar.Checked;
		}
		else
		{
			FileSettings.Convert_initialized_local_object_variables_to_actual_type = false;
			FileSettings.Convert_initialized_local_object_variables_to_var = false;
		}

		if (chkDetectUnnecessaryAssignmentsToNothing.Checked)
		{
			FileSettings.Comment_unnecessary_assignments_to_nothing = optCommentUnnecessaryAssignmentsToNothing.Checked;
			FileSettings.Remove_unnecessary_assignments_to_nothing = optRemoveUnnecessaryAssignmentsToNothing.Checked;
		}
		else
		{
			FileSettings.Comment_unnecessary_assignments_to_nothing = false;
			FileSettings.Remove_unnecessary_assignments_to_nothing = false;
		}
		// Set here because cmdOK, unlike cmdCancel, has no DialogResult of its own.
		this.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.Close();
	}

	/// <summary>
	/// Only closes; no setting is written, and cmdCancel's DialogResult of Cancel is set in
	/// InitializeComponent.
	/// </summary>
	private void Button1_Click(System.Object sender, System.EventArgs e)
	{
		this.Close();
	}

	/// <summary>
	/// Also runs on the constructor's programmatic checks. Unchecking only disables the radios and
	/// keeps their selection, which cmdOK_Click ignores; checking always resets the choice to
	/// Comment.
	/// </summary>
	private void panelDetectUnusedLocalVariablesOptions(System.Object sender, System.EventArgs e)
	{
		optCommentUnusedLocalVariables.Enabled = chkDetectUnusedLocalVariables.Checked;
		optRemoveUnusedLocalVariables.Enabled = chkDetectUnusedLocalVariables.Checked;
		if (chkDetectUnusedLocalVariables.Checked)
		{
			optCommentUnusedLocalVariables.Checked = true;
		}
	}

	/// <summary>
	/// Same pattern as the unused-variable handler, resetting the choice to the actual-type option.
	/// </summary>
	private void panelChangeLocalObjectVarToInitializerTypeOptions(System.Object sender, System.EventArgs e)
	{
		optConvertLocalObjectVariableToActualType.Enabled = chkConvertLocalObjectVarToInitializerType.Checked;
		optConvertLocalObjectVariableToVar.Enabled = chkConvertLocalObjectVarToInitializerType.Checked;
		if (chkConvertLocalObjectVarToInitializerType.Checked)
		{
			optConvertLocalObjectVariableToActualType.Checked = true;
		}
	}

	/// <summary>
	/// Same pattern again; checking the box resets the choice to Comment.
	/// </summary>
	private void panelDetectUnnecessaryAssignmentsToNothingOptions(System.Object sender, System.EventArgs e)
	{
		optCommentUnnecessaryAssignmentsToNothing.Enabled = chkDetectUnnecessaryAssignmentsToNothing.Checked;
		optRemoveUnnecessaryAssignmentsToNothing.Enabled = chkDetectUnnecessaryAssignmentsToNothing.Checked;
		if (chkDetectUnnecessaryAssignmentsToNothing.Checked)
		{
			optCommentUnnecessaryAssignmentsToNothing.Checked = true;
		}
	}
}
