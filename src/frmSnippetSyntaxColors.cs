/*
 * Runs a modal dialog where the user picks a syntax color for five snippet categories: keywords,
 * types, comments, string literals and preprocessor terms. Each category has a group with Default,
 * None and Other radios, a preview label and a named-color dropdown. The constructor fills the
 * dropdowns, reads each current color from TorbeLio and checks the matching radio. It then blocks
 * in ShowDialog and reports through its out parameter whether OK was pressed. Radio and dropdown
 * events only change the enabled state and the preview; nothing is written back until cmdOK_Click
 * sends each category's choice to TorbeLio. An include-file group is built but hidden, and it is
 * never read or saved.
 */
using System.Linq;

internal class frmSnippetSyntaxColors : System.Windows.Forms.Form
{
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	/// <summary>
	/// Every category group has the same four kinds of control: an example label, three radios and
	/// a dropdown. They are matched by name across the constructor, cmdOK_Click and the handlers,
	/// so a new category needs all of them.
	/// </summary>
	private System.Windows.Forms.GroupBox grpKeywords;
	private System.Windows.Forms.ComboBox cboKeywordColor;
	private System.Windows.Forms.RadioButton optKeywordsOther;
	private System.Windows.Forms.RadioButton optKeywordsNoColor;
	private System.Windows.Forms.RadioButton optKeywordsDefault;
	private System.Windows.Forms.Label lblKeywordExample;
	private System.Windows.Forms.GroupBox grpTypes;
	private System.Windows.Forms.Label lblTypeExample;
	private System.Windows.Forms.ComboBox cboTypeColor;
	private System.Windows.Forms.RadioButton optTypesOther;
	private System.Windows.Forms.RadioButton optTypesNoColor;
	private System.Windows.Forms.RadioButton optTypesDefault;
	private System.Windows.Forms.GroupBox grpComments;
	private System.Windows.Forms.Label lblCommentExample;
	private System.Windows.Forms.ComboBox cboCommentColor;
	private System.Windows.Forms.RadioButton optCommentsOther;
	private System.Windows.Forms.RadioButton optCommentsNoColor;
	private System.Windows.Forms.RadioButton optCommentsDefault;
	private System.Windows.Forms.GroupBox grpStringLiterals;
	private System.Windows.Forms.Label lblStringLiteralExample;
	private System.Windows.Forms.ComboBox cboStringLiteralColor;
	private System.Windows.Forms.RadioButton optStringLiteralsOther;
	private System.Windows.Forms.RadioButton optStringLiteralsNoColor;
	private System.Windows.Forms.RadioButton optStringLiteralsDefault;
	private System.Windows.Forms.GroupBox grpPreprocessorKeywords;
	private System.Windows.Forms.Label lblPreprocessorExample;
	private System.Windows.Forms.ComboBox cboPreprocessorColor;
	private System.Windows.Forms.RadioButton optPreprocessorOther;
	private System.Windows.Forms.RadioButton optPreprocessorNoColor;
	private System.Windows.Forms.RadioButton optPreprocessorDefault;
	private System.Windows.Forms.GroupBox grpIncludeFiles;
	private System.Windows.Forms.Label lblIncludeFileExample;
	private System.Windows.Forms.ComboBox cboIncludeFileColor;
	private System.Windows.Forms.RadioButton optIncludeFilesOther;
	private System.Windows.Forms.RadioButton optIncludeFilesNoColor;
	private System.Windows.Forms.RadioButton optIncludeFilesDefault;
	private System.ComponentModel.Container components;
	/// <summary>
	/// Only cmdOK_Click sets this to true. It stays false when the form is closed any other way,
	/// and the constructor copies it to its out parameter after ShowDialog returns.
	/// </summary>
	private bool dialogResultOK;

	/// <summary>
	/// Shows the dialog modally from inside the constructor, so the caller gets control back only
	/// after the form has closed. DialogResult then says whether OK applied the choices, and parent
	/// becomes the owner window.
	/// </summary>
	internal frmSnippetSyntaxColors(System.Windows.Forms.Form parent, out bool DialogResult)
	{
		// The controls must exist before the dropdowns are filled and the radios checked below.
		// Checking a radio here already fires the CheckedChanged handlers that InitializeComponent
		// wires up.
		this.InitializeComponent();

		{
			// Reflection over Color: the public properties whose type is Color itself are the
			// static named colors. Each is read with a null target because it is static.
			System.Type withBlock = typeof(System.Drawing.Color);
			System.Collections.Generic.IEnumerable<System.Drawing.Color> colorList = from info in withBlock.GetProperties()
			where info.PropertyType == withBlock
			select (System.Drawing.Color)info.GetValue(null, null);

			// Transparent is skipped, so it can never be chosen through Other. The include-file
			// dropdown gets no items at all.
			foreach (System.Drawing.Color currentColor in colorList)
			{
				if (currentColor.Name != "Transparent")
				{
					this.cboKeywordColor.Items.Add(currentColor);
					this.cboTypeColor.Items.Add(currentColor);
					this.cboCommentColor.Items.Add(currentColor);
					this.cboStringLiteralColor.Items.Add(currentColor);
					this.cboPreprocessorColor.Items.Add(currentColor);
				}
			}
		}

		// The radio is chosen by a fixed rule. A color equal to the default wins first, so if the
		// default were itself the empty color, Default would be checked rather than None. A color
		// whose Name equals that of an empty Color means None, and anything else means Other.
		System.Drawing.Color currentKeywordColor = TorbeLio.GetSnippetColor(SnippetColorItem.KeywordItems);

		if (currentKeywordColor == TorbeLio.DefaultSnippetColor(SnippetColorItem.KeywordItems))
		{
			this.optKeywordsDefault.Checked = true;
			this.cboKeywordColor.Enabled = false;
		}
		else if (currentKeywordColor.Name == new System.Drawing.Color().Name)
		{
			this.optKeywordsNoColor.Checked = true;
			this.cboKeywordColor.Enabled = false;
		}
		else
		{
			// Checking Other fires KeywordColorOptionChanged, which selects the default color in
			// the dropdown and previews it. The next line then replaces that with the stored
			// color, so this order must stay. Example: with a stored Navy and a default of Blue,
			// the dropdown is briefly Blue, then Navy.
			this.optKeywordsOther.Checked = true;
			// Selection matches items by Color equality, so a stored color that equals none of the
			// listed named colors selects nothing.
			this.cboKeywordColor.SelectedItem = currentKeywordColor;
		}

		// The caption names the default color, for example "Default (Blue)" if that default were
		// Blue.
		this.optKeywordsDefault.Text = "Default (" + TorbeLio.DefaultSnippetColor(SnippetColorItem.KeywordItems).Name + ")";
		// The preview uses the stored color directly. For None this is the empty color, which
		// leaves the label with its inherited foreground color.
		this.lblKeywordExample.ForeColor = currentKeywordColor;

		// Types, comments, string literals and preprocessor terms repeat the keyword steps, each
		// with its own controls and SnippetColorItem value.
		System.Drawing.Color currentTypeColor = TorbeLio.GetSnippetColor(SnippetColorItem.TypeItems);

		if (currentTypeColor == TorbeLio.DefaultSnippetColor(SnippetColorItem.TypeItems))
		{
			this.optTypesDefault.Checked = true;
			this.cboTypeColor.Enabled = false;
		}
		else if (currentTypeColor.Name == new System.Drawing.Color().Name)
		{
			this.optTypesNoColor.Checked = true;
			this.cboTypeColor.Enabled = false;
		}
		else
		{
			this.optTypesOther.Checked = true;
			this.cboTypeColor.SelectedItem = currentTypeColor;
		}

		this.optTypesDefault.Text = "Default (" + TorbeLio.DefaultSnippetColor(SnippetColorItem.TypeItems).Name + ")";
		this.lblTypeExample.ForeColor = currentTypeColor;

		System.Drawing.Color currentCommentColor = TorbeLio.GetSnippetColor(SnippetColorItem.CommentItems);

		if (currentCommentColor == TorbeLio.DefaultSnippetColor(SnippetColorItem.CommentItems))
		{
			this.optCommentsDefault.Checked = true;
			this.cboCommentColor.Enabled = false;
		}
		else if (currentCommentColor.Name == new System.Drawing.Color().Name)
		{
			this.optCommentsNoColor.Checked = true;
			this.cboCommentColor.Enabled = false;
		}
		else
		{
			this.optCommentsOther.Checked = true;
			this.cboCommentColor.SelectedItem = currentCommentColor;
		}

		this.optCommentsDefault.Text = "Default (" + TorbeLio.DefaultSnippetColor(SnippetColorItem.CommentItems).Name + ")";
		this.lblCommentExample.ForeColor = currentCommentColor;

		System.Drawing.Color currentStringLiteralColor = TorbeLio.GetSnippetColor(SnippetColorItem.StringLiteralItems);

		if (currentStringLiteralColor == TorbeLio.DefaultSnippetColor(SnippetColorItem.StringLiteralItems))
		{
			this.optStringLiteralsDefault.Checked = true;
			this.cboStringLiteralColor.Enabled = false;
		}
		else if (currentStringLiteralColor.Name == new System.Drawing.Color().Name)
		{
			this.optStringLiteralsNoColor.Checked = true;
			this.cboStringLiteralColor.Enabled = false;
		}
		else
		{
			this.optStringLiteralsOther.Checked = true;
			this.cboStringLiteralColor.SelectedItem = currentStringLiteralColor;
		}

		this.optStringLiteralsDefault.Text = "Default (" + TorbeLio.DefaultSnippetColor(SnippetColorItem.StringLiteralItems).Name + ")";
		this.lblStringLiteralExample.ForeColor = currentStringLiteralColor;

		System.Drawing.Color currentPreprocessorColor = TorbeLio.GetSnippetColor(SnippetColorItem.PreprocessorTermItems);

		if (currentPreprocessorColor == TorbeLio.DefaultSnippetColor(SnippetColorItem.PreprocessorTermItems))
		{
			this.optPreprocessorDefault.Checked = true;
			this.cboPreprocessorColor.Enabled = false;
		}
		else if (currentPreprocessorColor.Name == new System.Drawing.Color().Name)
		{
			this.optPreprocessorNoColor.Checked = true;
			this.cboPreprocessorColor.Enabled = false;
		}
		else
		{
			this.optPreprocessorOther.Checked = true;
			this.cboPreprocessorColor.SelectedItem = currentPreprocessorColor;
		}

		this.optPreprocessorDefault.Text = "Default (" + TorbeLio.DefaultSnippetColor(SnippetColorItem.PreprocessorTermItems).Name + ")";
		this.lblPreprocessorExample.ForeColor = currentPreprocessorColor;

		// The include-file group is hidden and none of its radios is checked here, so its setting
		// is neither shown nor saved.
		this.grpIncludeFiles.Visible = false;

		// Blocks until cmdOK_Click or cmdCancel_Click closes the form, or the user closes it
		// through the title bar or with Esc via CancelButton.
		this.ShowDialog(parent);

		DialogResult = this.dialogResultOK;
	}

	/// <summary>
	/// Releases the components container when disposing from code, then lets Form release its child
	/// controls.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Designer layout with six identical 273x169 group boxes in a two-column grid. Each has a
	/// Consolas example label on white, Default, None and Other radios, and a DropDownList combo,
	/// so only listed items can be picked. It wires every CheckedChanged and SelectedIndexChanged
	/// handler and makes OK the AcceptButton and Cancel the CancelButton. Layout is suspended while
	/// controls are added and resumed at the end.
	/// </summary>
	private void InitializeComponent()
	{
		this.cmdCancel = new System.Windows.Forms.Button();
		this.cmdOK = new System.Windows.Forms.Button();
		this.grpKeywords = new System.Windows.Forms.GroupBox();
		this.lblKeywordExample = new System.Windows.Forms.Label();
		this.cboKeywordColor = new System.Windows.Forms.ComboBox();
		this.optKeywordsOther = new System.Windows.Forms.RadioButton();
		this.optKeywordsNoColor = new System.Windows.Forms.RadioButton();
		this.optKeywordsDefault = new System.Windows.Forms.RadioButton();
		this.grpTypes = new System.Windows.Forms.GroupBox();
		this.lblTypeExample = new System.Windows.Forms.Label();
		this.cboTypeColor = new System.Windows.Forms.ComboBox();
		this.optTypesOther = new System.Windows.Forms.RadioButton();
		this.optTypesNoColor = new System.Windows.Forms.RadioButton();
		this.optTypesDefault = new System.Windows.Forms.RadioButton();
		this.grpComments = new System.Windows.Forms.GroupBox();
		this.lblCommentExample = new System.Windows.Forms.Label();
		this.cboCommentColor = new System.Windows.Forms.ComboBox();
		this.optCommentsOther = new System.Windows.Forms.RadioButton();
		this.optCommentsNoColor = new System.Windows.Forms.RadioButton();
		this.optCommentsDefault = new System.Windows.Forms.RadioButton();
		this.grpStringLiterals = new System.Windows.Forms.GroupBox();
		this.lblStringLiteralExample = new System.Windows.Forms.Label();
		this.cboStringLiteralColor = new System.Windows.Forms.ComboBox();
		this.optStringLiteralsOther = new System.Windows.Forms.RadioButton();
		this.optStringLiteralsNoColor = new System.Windows.Forms.RadioButton();
		this.optStringLiteralsDefault = new System.Windows.Forms.RadioButton();
		this.grpPreprocessorKeywords = new System.Windows.Forms.GroupBox();
		this.lblPreprocessorExample = new System.Windows.Forms.Label();
		this.cboPreprocessorColor = new System.Windows.Forms.ComboBox();
		this.optPreprocessorOther = new System.Windows.Forms.RadioButton();
		this.optPreprocessorNoColor = new System.Windows.Forms.RadioButton();
		this.optPreprocessorDefault = new System.Windows.Forms.RadioButton();
		this.grpIncludeFiles = new System.Windows.Forms.GroupBox();
		this.lblIncludeFileExample = new System.Windows.Forms.Label();
		this.cboIncludeFileColor = new System.Windows.Forms.ComboBox();
		this.optIncludeFilesOther = new System.Windows.Forms.RadioButton();
		this.optIncludeFilesNoColor = new System.Windows.Forms.RadioButton();
		this.optIncludeFilesDefault = new System.Windows.Forms.RadioButton();
		this.grpKeywords.SuspendLayout();
		this.grpTypes.SuspendLayout();
		this.grpComments.SuspendLayout();
		this.grpStringLiterals.SuspendLayout();
		this.grpPreprocessorKeywords.SuspendLayout();
		this.grpIncludeFiles.SuspendLayout();
		this.SuspendLayout();
		//
		// cmdCancel
		//
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(501, 573);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(75, 23);
		this.cmdCancel.TabIndex = 7;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
		//
		// cmdOK
		//
		this.cmdOK.Location = new System.Drawing.Point(421, 573);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(75, 23);
		this.cmdOK.TabIndex = 6;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		//
		// grpKeywords
		//
		this.grpKeywords.Controls.Add(this.lblKeywordExample);
		this.grpKeywords.Controls.Add(this.cboKeywordColor);
		this.grpKeywords.Controls.Add(this.optKeywordsOther);
		this.grpKeywords.Controls.Add(this.optKeywordsNoColor);
		this.grpKeywords.Controls.Add(this.optKeywordsDefault);
		this.grpKeywords.Location = new System.Drawing.Point(12, 12);
		this.grpKeywords.Name = "grpKeywords";
		this.grpKeywords.Size = new System.Drawing.Size(273, 169);
		this.grpKeywords.TabIndex = 0;
		this.grpKeywords.TabStop = false;
		this.grpKeywords.Text = "Keywords";
		//
		// lblKeywordExample
		//
		this.lblKeywordExample.BackColor = System.Drawing.Color.White;
		this.lblKeywordExample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.lblKeywordExample.Font = new System.Drawing.Font("Consolas", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.lblKeywordExample.Location = new System.Drawing.Point(22, 27);
		this.lblKeywordExample.Name = "lblKeywordExample";
		this.lblKeywordExample.Size = new System.Drawing.Size(119, 23);
		this.lblKeywordExample.TabIndex = 0;
		this.lblKeywordExample.Text = "Example";
		//
		// cboKeywordColor
		//
		this.cboKeywordColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cboKeywordColor.FormattingEnabled = true;
		this.cboKeywordColor.Location = new System.Drawing.Point(122, 128);
		this.cboKeywordColor.Name = "cboKeywordColor";
		this.cboKeywordColor.Size = new System.Drawing.Size(137, 24);
		this.cboKeywordColor.TabIndex = 4;
		this.cboKeywordColor.SelectedIndexChanged += new System.EventHandler(this.cboKeywordColor_SelectedIndexChanged);
		//
		// optKeywordsOther
		//
		this.optKeywordsOther.Location = new System.Drawing.Point(22, 103);
		this.optKeywordsOther.Name = "optKeywordsOther";
		this.optKeywordsOther.Size = new System.Drawing.Size(137, 21);
		this.optKeywordsOther.TabIndex = 3;
		this.optKeywordsOther.Text = "Other";
		this.optKeywordsOther.UseVisualStyleBackColor = true;
		this.optKeywordsOther.CheckedChanged += new System.EventHandler(this.optKeywordsOther_CheckedChanged);
		//
		// optKeywordsNoColor
		//
		this.optKeywordsNoColor.Location = new System.Drawing.Point(22, 81);
		this.optKeywordsNoColor.Name = "optKeywordsNoColor";
		this.optKeywordsNoColor.Size = new System.Drawing.Size(137, 21);
		this.optKeywordsNoColor.TabIndex = 2;
		this.optKeywordsNoColor.Text = "None";
		this.optKeywordsNoColor.UseVisualStyleBackColor = true;
		this.optKeywordsNoColor.CheckedChanged += new System.EventHandler(this.optKeywordsNoColor_CheckedChanged);
		//
		// optKeywordsDefault
		//
		this.optKeywordsDefault.Location = new System.Drawing.Point(22, 59);
		this.optKeywordsDefault.Name = "optKeywordsDefault";
		this.optKeywordsDefault.Size = new System.Drawing.Size(137, 21);
		this.optKeywordsDefault.TabIndex = 1;
		this.optKeywordsDefault.Text = "Default";
		this.optKeywordsDefault.UseVisualStyleBackColor = true;
		this.optKeywordsDefault.CheckedChanged += new System.EventHandler(this.optKeywordsDefault_CheckedChanged);
		//
		// grpTypes
		//
		this.grpTypes.Controls.Add(this.lblTypeExample);
		this.grpTypes.Controls.Add(this.cboTypeColor);
		this.grpTypes.Controls.Add(this.optTypesOther);
		this.grpTypes.Controls.Add(this.optTypesNoColor);
		this.grpTypes.Controls.Add(this.optTypesDefault);
		this.grpTypes.Location = new System.Drawing.Point(303, 12);
		this.grpTypes.Name = "grpTypes";
		this.grpTypes.Size = new System.Drawing.Size(273, 169);
		this.grpTypes.TabIndex = 1;
		this.grpTypes.TabStop = false;
		this.grpTypes.Text = "Types";
		//
		// lblTypeExample
		//
		this.lblTypeExample.BackColor = System.Drawing.Color.White;
		this.lblTypeExample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.lblTypeExample.Font = new System.Drawing.Font("Consolas", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.lblTypeExample.Location = new System.Drawing.Point(22, 27);
		this.lblTypeExample.Name = "lblTypeExample";
		this.lblTypeExample.Size = new System.Drawing.Size(119, 23);
		this.lblTypeExample.TabIndex = 0;
		this.lblTypeExample.Text = "Example";
		//
		// cboTypeColor
		//
		this.cboTypeColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cboTypeColor.FormattingEnabled = true;
		this.cboTypeColor.Location = new System.Drawing.Point(122, 128);
		this.cboTypeColor.Name = "cboTypeColor";
		this.cboTypeColor.Size = new System.Drawing.Size(137, 24);
		this.cboTypeColor.TabIndex = 4;
		this.cboTypeColor.SelectedIndexChanged += new System.EventHandler(this.cboTypeColor_SelectedIndexChanged);
		//
		// optTypesOther
		//
		this.optTypesOther.Location = new System.Drawing.Point(22, 103);
		this.optTypesOther.Name = "optTypesOther";
		this.optTypesOther.Size = new System.Drawing.Size(137, 21);
		this.optTypesOther.TabIndex = 3;
		this.optTypesOther.Text = "Other";
		this.optTypesOther.UseVisualStyleBackColor = true;
		this.optTypesOther.CheckedChanged += new System.EventHandler(this.optTypesOther_CheckedChanged);
		//
		// optTypesNoColor
		//
		this.optTypesNoColor.Location = new System.Drawing.Point(22, 81);
		this.optTypesNoColor.Name = "optTypesNoColor";
		this.optTypesNoColor.Size = new System.Drawing.Size(137, 21);
		this.optTypesNoColor.TabIndex = 2;
		this.optTypesNoColor.Text = "None";
		this.optTypesNoColor.UseVisualStyleBackColor = true;
		this.optTypesNoColor.CheckedChanged += new System.EventHandler(this.optTypesNoColor_CheckedChanged);
		//
		// optTypesDefault
		//
		this.optTypesDefault.Location = new System.Drawing.Point(22, 59);
		this.optTypesDefault.Name = "optTypesDefault";
		this.optTypesDefault.Size = new System.Drawing.Size(137, 21);
		this.optTypesDefault.TabIndex = 1;
		this.optTypesDefault.Text = "Default";
		this.optTypesDefault.UseVisualStyleBackColor = true;
		this.optTypesDefault.CheckedChanged += new System.EventHandler(this.optTypesDefault_CheckedChanged);
		//
		// grpComments
		//
		this.grpComments.Controls.Add(this.lblCommentExample);
		this.grpComments.Controls.Add(this.cboCommentColor);
		this.grpComments.Controls.Add(this.optCommentsOther);
		this.grpComments.Controls.Add(this.optCommentsNoColor);
		this.grpComments.Controls.Add(this.optCommentsDefault);
		this.grpComments.Location = new System.Drawing.Point(12, 197);
		this.grpComments.Name = "grpComments";
		this.grpComments.Size = new System.Drawing.Size(273, 169);
		this.grpComments.TabIndex = 2;
		this.grpComments.TabStop = false;
		this.grpComments.Text = "Comments";
		//
		// lblCommentExample
		//
		this.lblCommentExample.BackColor = System.Drawing.Color.White;
		this.lblCommentExample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.lblCommentExample.Font = new System.Drawing.Font("Consolas", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.lblCommentExample.Location = new System.Drawing.Point(22, 27);
		this.lblCommentExample.Name = "lblCommentExample";
		this.lblCommentExample.Size = new System.Drawing.Size(119, 23);
		this.lblCommentExample.TabIndex = 0;
		this.lblCommentExample.Text = "Example";
		//
		// cboCommentColor
		//
		this.cboCommentColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cboCommentColor.FormattingEnabled = true;
		this.cboCommentColor.Location = new System.Drawing.Point(122, 128);
		this.cboCommentColor.Name = "cboCommentColor";
		this.cboCommentColor.Size = new System.Drawing.Size(137, 24);
		this.cboCommentColor.TabIndex = 4;
		this.cboCommentColor.SelectedIndexChanged += new System.EventHandler(this.cboCommentColor_SelectedIndexChanged);
		//
		// optCommentsOther
		//
		this.optCommentsOther.Location = new System.Drawing.Point(22, 103);
		this.optCommentsOther.Name = "optCommentsOther";
		this.optCommentsOther.Size = new System.Drawing.Size(137, 21);
		this.optCommentsOther.TabIndex = 3;
		this.optCommentsOther.Text = "Other";
		this.optCommentsOther.UseVisualStyleBackColor = true;
		this.optCommentsOther.CheckedChanged += new System.EventHandler(this.optCommentsOther_CheckedChanged);
		//
		// optCommentsNoColor
		//
		this.optCommentsNoColor.Location = new System.Drawing.Point(22, 81);
		this.optCommentsNoColor.Name = "optCommentsNoColor";
		this.optCommentsNoColor.Size = new System.Drawing.Size(137, 21);
		this.optCommentsNoColor.TabIndex = 2;
		this.optCommentsNoColor.Text = "None";
		this.optCommentsNoColor.UseVisualStyleBackColor = true;
		this.optCommentsNoColor.CheckedChanged += new System.EventHandler(this.optCommentsNoColor_CheckedChanged);
		//
		// optCommentsDefault
		//
		this.optCommentsDefault.Location = new System.Drawing.Point(22, 59);
		this.optCommentsDefault.Name = "optCommentsDefault";
		this.optCommentsDefault.Size = new System.Drawing.Size(137, 21);
		this.optCommentsDefault.TabIndex = 1;
		this.optCommentsDefault.Text = "Default";
		this.optCommentsDefault.UseVisualStyleBackColor = true;
		this.optCommentsDefault.CheckedChanged += new System.EventHandler(this.optCommentsDefault_CheckedChanged);
		//
		// grpStringLiterals
		//
		this.grpStringLiterals.Controls.Add(this.lblStringLiteralExample);
		this.grpStringLiterals.Controls.Add(this.cboStringLiteralColor);
		this.grpStringLiterals.Controls.Add(this.optStringLiteralsOther);
		this.grpStringLiterals.Controls.Add(this.optStringLiteralsNoColor);
		this.grpStringLiterals.Controls.Add(this.optStringLiteralsDefault);
		this.grpStringLiterals.Location = new System.Drawing.Point(303, 197);
		this.grpStringLiterals.Name = "grpStringLiterals";
		this.grpStringLiterals.Size = new System.Drawing.Size(273, 169);
		this.grpStringLiterals.TabIndex = 3;
		this.grpStringLiterals.TabStop = false;
		this.grpStringLiterals.Text = "String Literals";
		//
		// lblStringLiteralExample
		//
		this.lblStringLiteralExample.BackColor = System.Drawing.Color.White;
		this.lblStringLiteralExample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.lblStringLiteralExample.Font = new System.Drawing.Font("Consolas", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.lblStringLiteralExample.Location = new System.Drawing.Point(22, 27);
		this.lblStringLiteralExample.Name = "lblStringLiteralExample";
		this.lblStringLiteralExample.Size = new System.Drawing.Size(119, 23);
		this.lblStringLiteralExample.TabIndex = 0;
		this.lblStringLiteralExample.Text = "Example";
		//
		// cboStringLiteralColor
		//
		this.cboStringLiteralColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cboStringLiteralColor.FormattingEnabled = true;
		this.cboStringLiteralColor.Location = new System.Drawing.Point(122, 128);
		this.cboStringLiteralColor.Name = "cboStringLiteralColor";
		this.cboStringLiteralColor.Size = new System.Drawing.Size(137, 24);
		this.cboStringLiteralColor.TabIndex = 4;
		this.cboStringLiteralColor.SelectedIndexChanged += new System.EventHandler(this.cboStringLiteralColor_SelectedIndexChanged);
		//
		// optStringLiteralsOther
		//
		this.optStringLiteralsOther.Location = new System.Drawing.Point(22, 103);
		this.optStringLiteralsOther.Name = "optStringLiteralsOther";
		this.optStringLiteralsOther.Size = new System.Drawing.Size(137, 21);
		this.optStringLiteralsOther.TabIndex = 3;
		this.optStringLiteralsOther.Text = "Other";
		this.optStringLiteralsOther.UseVisualStyleBackColor = true;
		this.optStringLiteralsOther.CheckedChanged += new System.EventHandler(this.optStringLiteralsOther_CheckedChanged);
		//
		// optStringLiteralsNoColor
		//
		this.optStringLiteralsNoColor.Location = new System.Drawing.Point(22, 81);
		this.optStringLiteralsNoColor.Name = "optStringLiteralsNoColor";
		this.optStringLiteralsNoColor.Size = new System.Drawing.Size(137, 21);
		this.optStringLiteralsNoColor.TabIndex = 2;
		this.optStringLiteralsNoColor.Text = "None";
		this.optStringLiteralsNoColor.UseVisualStyleBackColor = true;
		this.optStringLiteralsNoColor.CheckedChanged += new System.EventHandler(this.optStringLiteralsNoColor_CheckedChanged);
		//
		// optStringLiteralsDefault
		//
		this.optStringLiteralsDefault.Location = new System.Drawing.Point(22, 59);
		this.optStringLiteralsDefault.Name = "optStringLiteralsDefault";
		this.optStringLiteralsDefault.Size = new System.Drawing.Size(137, 21);
		this.optStringLiteralsDefault.TabIndex = 1;
		this.optStringLiteralsDefault.Text = "Default";
		this.optStringLiteralsDefault.UseVisualStyleBackColor = true;
		this.optStringLiteralsDefault.CheckedChanged += new System.EventHandler(this.optStringLiteralsDefault_CheckedChanged);
		//
		// grpPreprocessorKeywords
		//
		this.grpPreprocessorKeywords.Controls.Add(this.lblPreprocessorExample);
		this.grpPreprocessorKeywords.Controls.Add(this.cboPreprocessorColor);
		this.grpPreprocessorKeywords.Controls.Add(this.optPreprocessorOther);
		this.grpPreprocessorKeywords.Controls.Add(this.optPreprocessorNoColor);
		this.grpPreprocessorKeywords.Controls.Add(this.optPreprocessorDefault);
		this.grpPreprocessorKeywords.Location = new System.Drawing.Point(12, 382);
		this.grpPreprocessorKeywords.Name = "grpPreprocessorKeywords";
		this.grpPreprocessorKeywords.Size = new System.Drawing.Size(273, 169);
		this.grpPreprocessorKeywords.TabIndex = 4;
		this.grpPreprocessorKeywords.TabStop = false;
		this.grpPreprocessorKeywords.Text = "Preprocessor Keywords";
		//
		// lblPreprocessorExample
		//
		this.lblPreprocessorExample.BackColor = System.Drawing.Color.White;
		this.lblPreprocessorExample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.lblPreprocessorExample.Font = new System.Drawing.Font("Consolas", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.lblPreprocessorExample.Location = new System.Drawing.Point(22, 27);
		this.lblPreprocessorExample.Name = "lblPreprocessorExample";
		this.lblPreprocessorExample.Size = new System.Drawing.Size(119, 23);
		this.lblPreprocessorExample.TabIndex = 0;
		this.lblPreprocessorExample.Text = "Example";
		//
		// cboPreprocessorColor
		//
		this.cboPreprocessorColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cboPreprocessorColor.FormattingEnabled = true;
		this.cboPreprocessorColor.Location = new System.Drawing.Point(122, 128);
		this.cboPreprocessorColor.Name = "cboPreprocessorColor";
		this.cboPreprocessorColor.Size = new System.Drawing.Size(137, 24);
		this.cboPreprocessorColor.TabIndex = 4;
		this.cboPreprocessorColor.SelectedIndexChanged += new System.EventHandler(this.cboPreprocessorColor_SelectedIndexChanged);
		//
		// optPreprocessorOther
		//
		this.optPreprocessorOther.Location = new System.Drawing.Point(22, 103);
		this.optPreprocessorOther.Name = "optPreprocessorOther";
		this.optPreprocessorOther.Size = new System.Drawing.Size(137, 21);
		this.optPreprocessorOther.TabIndex = 3;
		this.optPreprocessorOther.Text = "Other";
		this.optPreprocessorOther.UseVisualStyleBackColor = true;
		this.optPreprocessorOther.CheckedChanged += new System.EventHandler(this.optPreprocessorOther_CheckedChanged);
		//
		// optPreprocessorNoColor
		//
		this.optPreprocessorNoColor.Location = new System.Drawing.Point(22, 81);
		this.optPreprocessorNoColor.Name = "optPreprocessorNoColor";
		this.optPreprocessorNoColor.Size = new System.Drawing.Size(137, 21);
		this.optPreprocessorNoColor.TabIndex = 2;
		this.optPreprocessorNoColor.Text = "None";
		this.optPreprocessorNoColor.UseVisualStyleBackColor = true;
		this.optPreprocessorNoColor.CheckedChanged += new System.EventHandler(this.optPreprocessorNoColor_CheckedChanged);
		//
		// optPreprocessorDefault
		//
		this.optPreprocessorDefault.Location = new System.Drawing.Point(22, 59);
		this.optPreprocessorDefault.Name = "optPreprocessorDefault";
		this.optPreprocessorDefault.Size = new System.Drawing.Size(137, 21);
		this.optPreprocessorDefault.TabIndex = 1;
		this.optPreprocessorDefault.Text = "Default";
		this.optPreprocessorDefault.UseVisualStyleBackColor = true;
		this.optPreprocessorDefault.CheckedChanged += new System.EventHandler(this.optPreprocessorDefault_CheckedChanged);
		//
		// grpIncludeFiles
		//
		this.grpIncludeFiles.Controls.Add(this.lblIncludeFileExample);
		this.grpIncludeFiles.Controls.Add(this.cboIncludeFileColor);
		this.grpIncludeFiles.Controls.Add(this.optIncludeFilesOther);
		this.grpIncludeFiles.Controls.Add(this.optIncludeFilesNoColor);
		this.grpIncludeFiles.Controls.Add(this.optIncludeFilesDefault);
		this.grpIncludeFiles.Location = new System.Drawing.Point(303, 382);
		this.grpIncludeFiles.Name = "grpIncludeFiles";
		this.grpIncludeFiles.Size = new System.Drawing.Size(273, 169);
		this.grpIncludeFiles.TabIndex = 5;
		this.grpIncludeFiles.TabStop = false;
		this.grpIncludeFiles.Text = "Include Files";
		//
		// lblIncludeFileExample
		//
		this.lblIncludeFileExample.BackColor = System.Drawing.Color.White;
		this.lblIncludeFileExample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.lblIncludeFileExample.Font = new System.Drawing.Font("Consolas", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.lblIncludeFileExample.Location = new System.Drawing.Point(22, 27);
		this.lblIncludeFileExample.Name = "lblIncludeFileExample";
		this.lblIncludeFileExample.Size = new System.Drawing.Size(119, 23);
		this.lblIncludeFileExample.TabIndex = 0;
		this.lblIncludeFileExample.Text = "Example";
		//
		// cboIncludeFileColor
		//
		this.cboIncludeFileColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cboIncludeFileColor.FormattingEnabled = true;
		this.cboIncludeFileColor.Location = new System.Drawing.Point(122, 128);
		this.cboIncludeFileColor.Name = "cboIncludeFileColor";
		this.cboIncludeFileColor.Size = new System.Drawing.Size(137, 24);
		this.cboIncludeFileColor.TabIndex = 4;
		this.cboIncludeFileColor.SelectedIndexChanged += new System.EventHandler(this.cboIncludeFileColor_SelectedIndexChanged);
		//
		// optIncludeFilesOther
		//
		this.optIncludeFilesOther.Location = new System.Drawing.Point(22, 103);
		this.optIncludeFilesOther.Name = "optIncludeFilesOther";
		this.optIncludeFilesOther.Size = new System.Drawing.Size(137, 21);
		this.optIncludeFilesOther.TabIndex = 3;
		this.optIncludeFilesOther.Text = "Other";
		this.optIncludeFilesOther.UseVisualStyleBackColor = true;
		this.optIncludeFilesOther.CheckedChanged += new System.EventHandler(this.optIncludeFilesOther_CheckedChanged);
		//
		// optIncludeFilesNoColor
		//
		this.optIncludeFilesNoColor.Location = new System.Drawing.Point(22, 81);
		this.optIncludeFilesNoColor.Name = "optIncludeFilesNoColor";
		this.optIncludeFilesNoColor.Size = new System.Drawing.Size(137, 21);
		this.optIncludeFilesNoColor.TabIndex = 2;
		this.optIncludeFilesNoColor.Text = "None";
		this.optIncludeFilesNoColor.UseVisualStyleBackColor = true;
		this.optIncludeFilesNoColor.CheckedChanged += new System.EventHandler(this.optIncludeFilesNoColor_CheckedChanged);
		//
		// optIncludeFilesDefault
		//
		this.optIncludeFilesDefault.Location = new System.Drawing.Point(22, 59);
		this.optIncludeFilesDefault.Name = "optIncludeFilesDefault";
		this.optIncludeFilesDefault.Size = new System.Drawing.Size(137, 21);
		this.optIncludeFilesDefault.TabIndex = 1;
		this.optIncludeFilesDefault.Text = "Default";
		this.optIncludeFilesDefault.UseVisualStyleBackColor = true;
		this.optIncludeFilesDefault.CheckedChanged += new System.EventHandler(this.optIncludeFilesDefault_CheckedChanged);
		//
		// frmSnippetSyntaxColors
		//
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(588, 607);
		this.Controls.Add(this.grpIncludeFiles);
		this.Controls.Add(this.grpPreprocessorKeywords);
		this.Controls.Add(this.grpStringLiterals);
		this.Controls.Add(this.grpComments);
		this.Controls.Add(this.grpTypes);
		this.Controls.Add(this.grpKeywords);
		this.Controls.Add(this.cmdOK);
		this.Controls.Add(this.cmdCancel);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmSnippetSyntaxColors";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Snippet Syntax Coloring";
		this.grpKeywords.ResumeLayout(false);
		this.grpTypes.ResumeLayout(false);
		this.grpComments.ResumeLayout(false);
		this.grpStringLiterals.ResumeLayout(false);
		this.grpPreprocessorKeywords.ResumeLayout(false);
		this.grpIncludeFiles.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	/// <summary>
	/// Closes without touching any color, so dialogResultOK stays false.
	/// </summary>
	private void cmdCancel_Click(object sender, System.EventArgs e)
	{
		this.Close();
	}

	/// <summary>
	/// Applies the choice for each of the five visible categories. Default calls SetColorToDefault,
	/// None stores an empty Color (the value the constructor reads back as None), and Other stores
	/// the Color selected in the dropdown. Success is flagged only after all five have been sent.
	/// </summary>
	private void cmdOK_Click(object sender, System.EventArgs e)
	{
		if (this.optKeywordsDefault.Checked)
		{
			TorbeLio.SetColorToDefault(SnippetColorItem.KeywordItems);
		}
		else if (this.optKeywordsNoColor.Checked)
		{
			TorbeLio.SetSnippetColor(SnippetColorItem.KeywordItems, new System.Drawing.Color());
		}
		else if (this.optKeywordsOther.Checked)
		{
			// Unboxes the Color object that the constructor put into the dropdown's item list.
			TorbeLio.SetSnippetColor(SnippetColorItem.KeywordItems, (System.Drawing.Color)this.cboKeywordColor.SelectedItem);
		}

		if (this.optTypesDefault.Checked)
		{
			TorbeLio.SetColorToDefault(SnippetColorItem.TypeItems);
		}
		else if (this.optTypesNoColor.Checked)
		{
			TorbeLio.SetSnippetColor(SnippetColorItem.TypeItems, new System.Drawing.Color());
		}
		else if (this.optTypesOther.Checked)
		{
			TorbeLio.SetSnippetColor(SnippetColorItem.TypeItems, (System.Drawing.Color)this.cboTypeColor.SelectedItem);
		}

		if (this.optCommentsDefault.Checked)
		{
			TorbeLio.SetColorToDefault(SnippetColorItem.CommentItems);
		}
		else if (this.optCommentsNoColor.Checked)
		{
			TorbeLio.SetSnippetColor(SnippetColorItem.CommentItems, new System.Drawing.Color());
		}
		else if (this.optCommentsOther.Checked)
		{
			TorbeLio.SetSnippetColor(SnippetColorItem.CommentItems, (System.Drawing.Color)this.cboCommentColor.SelectedItem);
		}

		if (this.optStringLiteralsDefault.Checked)
		{
			TorbeLio.SetColorToDefault(SnippetColorItem.StringLiteralItems);
		}
		else if (this.optStringLiteralsNoColor.Checked)
		{
			TorbeLio.SetSnippetColor(SnippetColorItem.StringLiteralItems, new System.Drawing.Color());
		}
		else if (this.optStringLiteralsOther.Checked)
		{
			TorbeLio.SetSnippetColor(SnippetColorItem.StringLiteralItems, (System.Drawing.Color)this.cboStringLiteralColor.SelectedItem);
		}

		if (this.optPreprocessorDefault.Checked)
		{
			TorbeLio.SetColorToDefault(SnippetColorItem.PreprocessorTermItems);
		}
		else if (this.optPreprocessorNoColor.Checked)
		{
			TorbeLio.SetSnippetColor(SnippetColorItem.PreprocessorTermItems, new System.Drawing.Color());
		}
		else if (this.optPreprocessorOther.Checked)
		{
			TorbeLio.SetSnippetColor(SnippetColorItem.PreprocessorTermItems, (System.Drawing.Color)this.cboPreprocessorColor.SelectedItem);
		}

		// Set before Close so that the constructor, resuming after ShowDialog, reports true.
		this.dialogResultOK = true;
		this.Close();
	}

	/// <summary>
	/// All three radios of a group call one shared method, because what it does depends only on
	/// which radio is now checked.
	/// </summary>
	private void optKeywordsOther_CheckedChanged(object sender, System.EventArgs e)
	{
		this.KeywordColorOptionChanged();
	}

	private void optKeywordsDefault_CheckedChanged(object sender, System.EventArgs e)
	{
		this.KeywordColorOptionChanged();
	}

	private void optKeywordsNoColor_CheckedChanged(object sender, System.EventArgs e)
	{
		this.KeywordColorOptionChanged();
	}

	/// <summary>
	/// Recomputes the keyword group from the radios' current state. CheckedChanged fires for both
	/// the radio losing the check and the one gaining it, so this runs twice per switch; reading
	/// Checked rather than the sender makes both runs agree. Picking Other resets the dropdown to
	/// the default color as a starting point. Default and None disable the dropdown and change only
	/// the preview, leaving its last selection in place.
	/// </summary>
	private void KeywordColorOptionChanged()
	{
		this.cboKeywordColor.Enabled = this.optKeywordsOther.Checked;

		if (this.optKeywordsOther.Checked)
		{
			// Setting SelectedItem fires cboKeywordColor_SelectedIndexChanged only if the index
			// actually changes. The next line sets the preview for the case where it did not.
			this.cboKeywordColor.SelectedItem = TorbeLio.DefaultSnippetColor(SnippetColorItem.KeywordItems);
			this.lblKeywordExample.ForeColor = TorbeLio.DefaultSnippetColor(SnippetColorItem.KeywordItems);
		}
		else if (this.optKeywordsDefault.Checked)
		{
			this.lblKeywordExample.ForeColor = TorbeLio.DefaultSnippetColor(SnippetColorItem.KeywordItems);
		}
		else if (this.optKeywordsNoColor.Checked)
		{
			// The empty Color returns the label to its inherited foreground, which previews "no
			// coloring".
			this.lblKeywordExample.ForeColor = new System.Drawing.Color();
		}
	}

	/// <summary>
	/// Previews each pick in the dropdown at once; the choice is stored only when OK is pressed.
	/// </summary>
	private void cboKeywordColor_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		this.lblKeywordExample.ForeColor = (System.Drawing.Color)this.cboKeywordColor.SelectedItem;
	}

	private void optTypesDefault_CheckedChanged(object sender, System.EventArgs e)
	{
		this.TypeColorOptionChanged();
	}

	private void optTypesNoColor_CheckedChanged(object sender, System.EventArgs e)
	{
		this.TypeColorOptionChanged();
	}

	private void optTypesOther_CheckedChanged(object sender, System.EventArgs e)
	{
		this.TypeColorOptionChanged();
	}

	/// <summary>
	/// Applies the same rules as KeywordColorOptionChanged to the type group.
	/// </summary>
	private void TypeColorOptionChanged()
	{
		this.cboTypeColor.Enabled = this.optTypesOther.Checked;

		if (this.optTypesOther.Checked)
		{
			this.cboTypeColor.SelectedItem = TorbeLio.DefaultSnippetColor(SnippetColorItem.TypeItems);
			this.lblTypeExample.ForeColor = TorbeLio.DefaultSnippetColor(SnippetColorItem.TypeItems);
		}
		else if (this.optTypesDefault.Checked)
		{
			this.lblTypeExample.ForeColor = TorbeLio.DefaultSnippetColor(SnippetColorItem.TypeItems);
		}
		else if (this.optTypesNoColor.Checked)
		{
			this.lblTypeExample.ForeColor = new System.Drawing.Color();
		}
	}

	private void cboTypeColor_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		this.lblTypeExample.ForeColor = (System.Drawing.Color)this.cboTypeColor.SelectedItem;
	}

	private void optCommentsDefault_CheckedChanged(object sender, System.EventArgs e)
	{
		this.CommentColorOptionChanged();
	}

	private void optCommentsNoColor_CheckedChanged(object sender, System.EventArgs e)
	{
		this.CommentColorOptionChanged();
	}

	private void optCommentsOther_CheckedChanged(object sender, System.EventArgs e)
	{
		this.CommentColorOptionChanged();
	}

	/// <summary>
	/// Applies the same rules as KeywordColorOptionChanged to the comment group.
	/// </summary>
	private void CommentColorOptionChanged()
	{
		this.cboCommentColor.Enabled = this.optCommentsOther.Checked;

		if (this.optCommentsOther.Checked)
		{
			this.cboCommentColor.SelectedItem = TorbeLio.DefaultSnippetColor(SnippetColorItem.CommentItems);
			this.lblCommentExample.ForeColor = TorbeLio.DefaultSnippetColor(SnippetColorItem.CommentItems);
		}
		else if (this.optCommentsDefault.Checked)
		{
			this.lblCommentExample.ForeColor = TorbeLio.DefaultSnippetColor(SnippetColorItem.CommentItems);
		}
		else if (this.optCommentsNoColor.Checked)
		{
			this.lblCommentExample.ForeColor = new System.Drawing.Color();
		}
	}

	private void cboCommentColor_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		this.lblCommentExample.ForeColor = (System.Drawing.Color)this.cboCommentColor.SelectedItem;
	}

	private void optStringLiteralsDefault_CheckedChanged(object sender, System.EventArgs e)
	{
		this.StringLiteralColorOptionChanged();
	}

	private void optStringLiteralsNoColor_CheckedChanged(object sender, System.EventArgs e)
	{
		this.StringLiteralColorOptionChanged();
	}

	private void optStringLiteralsOther_CheckedChanged(object sender, System.EventArgs e)
	{
		this.StringLiteralColorOptionChanged();
	}

	/// <summary>
	/// Applies the same rules as KeywordColorOptionChanged to the string literal group.
	/// </summary>
	private void StringLiteralColorOptionChanged()
	{
		this.cboStringLiteralColor.Enabled = this.optStringLiteralsOther.Checked;

		if (this.optStringLiteralsOther.Checked)
		{
			this.cboStringLiteralColor.SelectedItem = TorbeLio.DefaultSnippetColor(SnippetColorItem.StringLiteralItems);
			this.lblStringLiteralExample.ForeColor = TorbeLio.DefaultSnippetColor(SnippetColorItem.StringLiteralItems);
		}
		else if (this.optStringLiteralsDefault.Checked)
		{
			this.lblStringLiteralExample.ForeColor = TorbeLio.DefaultSnippetColor(SnippetColorItem.StringLiteralItems);
		}
		else if (this.optStringLiteralsNoColor.Checked)
		{
			this.lblStringLiteralExample.ForeColor = new System.Drawing.Color();
		}
	}

	private void cboStringLiteralColor_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		this.lblStringLiteralExample.ForeColor = (System.Drawing.Color)this.cboStringLiteralColor.SelectedItem;
	}

	private void optPreprocessorDefault_CheckedChanged(object sender, System.EventArgs e)
	{
		this.PreprocessorColorOptionChanged();
	}

	private void optPreprocessorNoColor_CheckedChanged(object sender, System.EventArgs e)
	{
		this.PreprocessorColorOptionChanged();
	}

	private void optPreprocessorOther_CheckedChanged(object sender, System.EventArgs e)
	{
		this.PreprocessorColorOptionChanged();
	}

	/// <summary>
	/// Applies the same rules as KeywordColorOptionChanged to the preprocessor group.
	/// </summary>
	private void PreprocessorColorOptionChanged()
	{
		this.cboPreprocessorColor.Enabled = this.optPreprocessorOther.Checked;

		if (this.optPreprocessorOther.Checked)
		{
			this.cboPreprocessorColor.SelectedItem = TorbeLio.DefaultSnippetColor(SnippetColorItem.PreprocessorTermItems);
			this.lblPreprocessorExample.ForeColor = TorbeLio.DefaultSnippetColor(SnippetColorItem.PreprocessorTermItems);
		}
		else if (this.optPreprocessorDefault.Checked)
		{
			this.lblPreprocessorExample.ForeColor = TorbeLio.DefaultSnippetColor(SnippetColorItem.PreprocessorTermItems);
		}
		else if (this.optPreprocessorNoColor.Checked)
		{
			this.lblPreprocessorExample.ForeColor = new System.Drawing.Color();
		}
	}

	private void cboPreprocessorColor_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		this.lblPreprocessorExample.ForeColor = (System.Drawing.Color)this.cboPreprocessorColor.SelectedItem;
	}

	private void optIncludeFilesDefault_CheckedChanged(object sender, System.EventArgs e)
	{
		this.IncludeFileColorOptionChanged();
	}

	private void optIncludeFilesNoColor_CheckedChanged(object sender, System.EventArgs e)
	{
		this.IncludeFileColorOptionChanged();
	}

	private void optIncludeFilesOther_CheckedChanged(object sender, System.EventArgs e)
	{
		this.IncludeFileColorOptionChanged();
	}

	/// <summary>
	/// Follows the same pattern for the include-file group. Its dropdown holds no items, so
	/// selecting the default color below finds no match, and cmdOK_Click never reads these radios.
	/// </summary>
	private void IncludeFileColorOptionChanged()
	{
		this.cboIncludeFileColor.Enabled = this.optIncludeFilesOther.Checked;

		if (this.optIncludeFilesOther.Checked)
		{
			this.cboIncludeFileColor.SelectedItem = TorbeLio.DefaultSnippetColor(SnippetColorItem.IncludeFileItems);
			this.lblIncludeFileExample.ForeColor = TorbeLio.DefaultSnippetColor(SnippetColorItem.IncludeFileItems);
		}
		else if (this.optIncludeFilesDefault.Checked)
		{
			this.lblIncludeFileExample.ForeColor = TorbeLio.DefaultSnippetColor(SnippetColorItem.IncludeFileItems);
		}
		else if (this.optIncludeFilesNoColor.Checked)
		{
			this.lblIncludeFileExample.ForeColor = new System.Drawing.Color();
		}
	}

	/// <summary>
	/// Previews a pick in the include-file dropdown in the same way as the keyword handler.
	/// </summary>
	private void cboIncludeFileColor_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		this.lblIncludeFileExample.ForeColor = (System.Drawing.Color)this.cboIncludeFileColor.SelectedItem;
	}
}
