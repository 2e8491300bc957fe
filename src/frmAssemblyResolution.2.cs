/*
 * A modal dialog lists assembly references the converter could not resolve, skipping names already
 * in the stored ignore list. The user can point each one to a dll, ignore it for this run, or
 * ignore it permanently. The constructor fills the list and shows the dialog only if something
 * remains, then copies the closing decision back through its ref parameter. Resolve checks a
 * chosen file with the loader, records it under both the conversion file and the last-used key,
 * then resolves any other listed names found as dlls in the same folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;

/// ***********************************************************************
/// This class is used to resolve referenced assemblies unable to be resolved during conversion.
/// ***********************************************************************

internal class frmAssemblyResolution: Form
{
	/// <summary>
	/// Decision returned through the constructor's ref parameter; only the closing handler changes
	/// it.
	/// </summary>
	private bool __Allow = true;
	private string __ConvFileName;
	/// <summary>
	/// Option key whose stored value is a colon-delimited name list such as ":A:B:".
	/// </summary>
	private const string IGNORED_ASSEMBLIES = "Ignored assemblies";

	private System.Windows.Forms.ListView lsvUnresolved;
	private System.Windows.Forms.TextBox txtAssemblyPath;
	private System.Windows.Forms.Button cmdAssemblyPath;
	private System.Windows.Forms.Button cmdClose;
	private System.Windows.Forms.Label lblIntro;
	private System.Windows.Forms.Label lblAssemblyPath;
	private System.Windows.Forms.ColumnHeader colUnresolved;
	private System.Windows.Forms.LinkLabel linkHelp;
	private System.Windows.Forms.Button cmdIgnoreThisConversion;
	private System.Windows.Forms.Button cmdIgnoreForAllConversions;
	private System.ComponentModel.Container components;
	
	/// <summary>
	/// Blocks until the dialog closes. If every reference is already ignored, it returns without
	/// showing anything and leaves the caller's allow value untouched.
	/// </summary>
	internal frmAssemblyResolution(Form frmParent, string convFileName, string projectName, List<Assemblyinfo> unresolved, ref bool allow)
	{
		InitializeComponent();
		AppUI.FormIconFromEXE(this.linkHelp, this);
		
		if (projectName.Length > 0)
		{
			this.Text += " in " + projectName;
		}
		
		// Doubling each ampersand stops the label from treating it as a mnemonic prefix.
		lblIntro.Text = "Some referenced assemblies could not be resolved by name or bin path alone. For the best possible conversion, specify the path where " + App.ProductName.Replace("&", "&&") + " can find the following assemblies referenced by the original project.";
		__ConvFileName = convFileName;
		
		string ignored = TorbeLio.GetOptionValue(IGNORED_ASSEMBLIES, "");
		foreach (Assemblyinfo a in unresolved)
		{
			// Surrounding colons force a whole-name match: with ":A:B:" stored, "A" is skipped but
			// "AB" is still listed.
			if (!(ignored.IndexOf(":" + a.AssemblyName + ":") > -1))
			{
				ListViewItem lvi = new ListViewItem();
				// Falls back to the project name; if both are empty, the item shows no text.
				if (a.AssemblyName.Length > 0)
				{
					lvi.Text = a.AssemblyName;
				}
				else if (a.ProjectName.Length > 0)
				{
					lvi.Text = a.ProjectName;
				}
				// Converted to bool later and passed to IsAssembly for this reference.
				lvi.Tag = a.DotNetMode;
				this.lsvUnresolved.Items.Add(lvi);
			}
		}
		// Preselecting a lone item lets Browse or the ignore buttons work without a click.
		if (this.lsvUnresolved.Items.Count == 1)
		{
			this.lsvUnresolved.Items[0].Selected = true;
		}
		else if (this.lsvUnresolved.Items.Count == 0)
		{
			return;
		}
		this.ShowDialog(frmParent);
		allow = __Allow;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAssemblyResolution));
		this.lsvUnresolved = new System.Windows.Forms.ListView();
		this.colUnresolved = new System.Windows.Forms.ColumnHeader();
		this.txtAssemblyPath = new System.Windows.Forms.TextBox();
		this.lblAssemblyPath = new System.Windows.Forms.Label();
		this.cmdAssemblyPath = new System.Windows.Forms.Button();
		this.cmdClose = new System.Windows.Forms.Button();
		this.lblIntro = new System.Windows.Forms.Label();
		this.linkHelp = new System.Windows.Forms.LinkLabel();
		this.cmdIgnoreThisConversion = new System.Windows.Forms.Button();
		this.cmdIgnoreForAllConversions = new System.Windows.Forms.Button();
		this.SuspendLayout();
		//
		//lsvUnresolved
		//
		this.lsvUnresolved.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.lsvUnresolved.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.colUnresolved});
		this.lsvUnresolved.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.lsvUnresolved.HideSelection = false;
		this.lsvUnresolved.Location = new System.Drawing.Point(8, 59);
		this.lsvUnresolved.MultiSelect = false;
		this.lsvUnresolved.Name = "lsvUnresolved";
		this.lsvUnresolved.Size = new System.Drawing.Size(553, 120);
		this.lsvUnresolved.TabIndex = 2;
		this.lsvUnresolved.UseCompatibleStateImageBehavior = false;
		this.lsvUnresolved.View = System.Windows.Forms.View.Details;
		this.lsvUnresolved.DoubleClick += new System.EventHandler(this.lsvUnresolved_DoubleClick);
		//
		//colUnresolved
		//
		this.colUnresolved.Text = "Unresolved Assembly References";
		this.colUnresolved.Width = 545;
		//
		//txtAssemblyPath
		//
		this.txtAssemblyPath.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.txtAssemblyPath.Location = new System.Drawing.Point(8, 203);
		this.txtAssemblyPath.Name = "txtAssemblyPath";
		this.txtAssemblyPath.ReadOnly = true;
		this.txtAssemblyPath.Size = new System.Drawing.Size(473, 20);
		this.txtAssemblyPath.TabIndex = 4;
		//
		//lblAssemblyPath
		//
		this.lblAssemblyPath.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.lblAssemblyPath.Location = new System.Drawing.Point(8, 184);
		this.lblAssemblyPath.Name = "lblAssemblyPath";
		this.lblAssemblyPath.Size = new System.Drawing.Size(115, 16);
		this.lblAssemblyPath.TabIndex = 3;
		this.lblAssemblyPath.Text = "Assembly path:";
		//
		//cmdAssemblyPath
		//
		this.cmdAssemblyPath.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.cmdAssemblyPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.cmdAssemblyPath.Location = new System.Drawing.Point(486, 201);
		this.cmdAssemblyPath.Name = "cmdAssemblyPath";
		this.cmdAssemblyPath.Size = new System.Drawing.Size(75, 23);
		this.cmdAssemblyPath.TabIndex = 5;
		this.cmdAssemblyPath.Text = "&Browse...";
		this.cmdAssemblyPath.UseVisualStyleBackColor = true;
		this.cmdAssemblyPath.Click += new System.EventHandler(this.cmdAssemblyPath_Click);
		//
		//cmdClose
		//
		this.cmdClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdClose.Location = new System.Drawing.Point(486, 267);
		this.cmdClose.Name = "cmdClose";
		this.cmdClose.Size = new System.Drawing.Size(75, 23);
		this.cmdClose.TabIndex = 8;
		this.cmdClose.Text = "Close";
		this.cmdClose.UseVisualStyleBackColor = true;
		this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
		//
		//lblIntro
		//
		this.lblIntro.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.lblIntro.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
		this.lblIntro.Location = new System.Drawing.Point(8, 8);
		this.lblIntro.Name = "lblIntro";
		this.lblIntro.Size = new System.Drawing.Size(534, 48);
		this.lblIntro.TabIndex = 1;
		this.lblIntro.Text = resources.GetString("lblIntro.Text");
		//
		//linkHelp
		//
		this.linkHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		this.linkHelp.Image = (System.Drawing.Image)resources.GetObject("linkHelp.Image");
		this.linkHelp.Location = new System.Drawing.Point(548, 10);
		this.linkHelp.Name = "linkHelp";
		this.linkHelp.Size = new System.Drawing.Size(16, 16);
		this.linkHelp.TabIndex = 0;
		this.linkHelp.Click += new System.EventHandler(this.linkHelp_Click);
		//
		//cmdIgnoreThisConversion
		//
		this.cmdIgnoreThisConversion.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.cmdIgnoreThisConversion.Location = new System.Drawing.Point(8, 240);
		this.cmdIgnoreThisConversion.Name = "cmdIgnoreThisConversion";
		this.cmdIgnoreThisConversion.Size = new System.Drawing.Size(144, 23);
		this.cmdIgnoreThisConversion.TabIndex = 6;
		this.cmdIgnoreThisConversion.Text = "Ignore - &this conversion";
		this.cmdIgnoreThisConversion.UseVisualStyleBackColor = true;
		this.cmdIgnoreThisConversion.Click += new System.EventHandler(this.cmdIgnoreThisConversion_Click);
		//
		//cmdIgnoreForAllConversions
		//
		this.cmdIgnoreForAllConversions.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.cmdIgnoreForAllConversions.Location = new System.Drawing.Point(158, 240);
		this.cmdIgnoreForAllConversions.Name = "cmdIgnoreForAllConversions";
		this.cmdIgnoreForAllConversions.Size = new System.Drawing.Size(144, 23);
		this.cmdIgnoreForAllConversions.TabIndex = 7;
		this.cmdIgnoreForAllConversions.Text = "Ignore - &all conversions";
		this.cmdIgnoreForAllConversions.UseVisualStyleBackColor = true;
		this.cmdIgnoreForAllConversions.Click += new System.EventHandler(this.cmdIgnoreForAllConversions_Click);
		//
		//frmAssemblyResolution
		//
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.cmdClose;
		this.ClientSize = new System.Drawing.Size(570, 299);
		this.Controls.Add(this.cmdIgnoreForAllConversions);
		this.Controls.Add(this.cmdIgnoreThisConversion);
		this.Controls.Add(this.linkHelp);
		this.Controls.Add(this.lblIntro);
		this.Controls.Add(this.cmdClose);
		this.Controls.Add(this.cmdAssemblyPath);
		this.Controls.Add(this.lblAssemblyPath);
		this.Controls.Add(this.txtAssemblyPath);
		this.Controls.Add(this.lsvUnresolved);
		this.MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(500, 300);
		this.Name = "frmAssemblyResolution";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Resolution of Referenced Assemblies";
		this.Closing += new System.ComponentModel.CancelEventHandler(this.FormClosing_Renamed);
		this.ResumeLayout(false);
		this.PerformLayout();
	}
	
	private void cmdClose_Click(object eventSender, System.EventArgs eventArgs)
	{
		Close();
	}
	
	private void cmdAssemblyPath_Click(object eventSender, System.EventArgs eventArgs)
	{
		Resolve();
	}
	
	/// <summary>
	/// Runs on every close, including the Close calls after the list empties. It never cancels the
	/// close; it only records whether conversion should proceed.
	/// </summary>
	private void FormClosing_Renamed(object eventSender, System.ComponentModel.CancelEventArgs e)
	{
		if (this.lsvUnresolved.Items.Count > 0)
		{
			if (AppUI.RequestYesNoMessageBox(this, "Some assemblies have not been resolved. Continue with the conversion anyway?", true))
			{
				__Allow = true;
			}
			else
			{
				__Allow = false;
			}
		}
		else
		{
			__Allow = true;
		}
	}
	
	private void lsvUnresolved_DoubleClick(object eventSender, System.EventArgs eventArgs)
	{
		Resolve();
	}
	
	private void Resolve()
	{
		if (this.lsvUnresolved.SelectedItems.Count != 1)
		{
			AppUI.DisplayMessageBox(this, "Select an assembly.");
			this.lsvUnresolved.Focus();
			return;
		}
		string file = AppUI.OpenFileSelected("Select the dll for the assembly: " + this.lsvUnresolved.SelectedItems[0].Text, "Assemblies (*.dll)|*.dll", ".dll", "", "", this);
		if (file.Length > 0)
		{
			try
			{
				// Added before loading and removed in the finally block, so the pair holds even
				// when IsAssembly throws.
				AssemblyResolveHandler.Add();
				ListViewItem lvi = this.lsvUnresolved.SelectedItems[0];
				if (ReferenceResolver.Loader.IsAssembly(file, System.Convert.ToBoolean(lvi.Tag)))
				{
					this.txtAssemblyPath.Text = file;
					this.lsvUnresolved.Items.Remove(lvi);
					// Stored under this conversion file and under the last-used key.
					TorbeLio.AddResolvedAssembly(__ConvFileName, lvi.Text, this.txtAssemblyPath.Text);
					TorbeLio.AddResolvedAssembly(TorbeLio.g_cLastUsed, lvi.Text, this.txtAssemblyPath.Text);
					
					ReferenceResolver.LastHintPath = Path.GetDirectoryName(file);
					string path = Path.GetDirectoryName(file);
					// Picking C:\libs\A.dll also resolves a listed B if C:\libs\B.dll exists and
					// loads as an assembly.
					for (int i = 0; i < this.lsvUnresolved.Items.Count; i++)
					{
						string fileName = path + Path.DirectorySeparatorChar + this.lsvUnresolved.Items[i].Text + ".dll";
						if (File.Exists(fileName) && ReferenceResolver.Loader.IsAssembly(fileName, System.Convert.ToBoolean(this.lsvUnresolved.Items[i].Tag)))
						{
							lvi = this.lsvUnresolved.Items[i];
							TorbeLio.AddResolvedAssembly(__ConvFileName, lvi.Text, fileName);
							TorbeLio.AddResolvedAssembly(TorbeLio.g_cLastUsed, lvi.Text, fileName);
							this.lsvUnresolved.Items.RemoveAt(i);
							// RemoveAt shifts later items down, so stepping back keeps the next
							// item from being skipped.
							i--;
						}
					}
					// An empty list lets the closing handler set the result to true without
					// asking.
					if (this.lsvUnresolved.Items.Count == 0)
					{
						AppUI.DisplayMessageBox(this, "All assemblies have been resolved or ignored.");
						Close();
					}
				}
				else
				{
					AppUI.DisplayMessageBox(this, "The file selected could not be loaded as an assembly.");
				}
			}
			catch
			{
				AppUI.DisplayMessageBox(this, "The file selected could not be loaded as an assembly.");
			}
			finally
			{
				AssemblyResolveHandler.Remove();
			}
		}
	}
	
	private void linkHelp_Click(object eventSender, System.EventArgs eventArgs)
	{
		AppUI.ShowHelp("html\\hs100.htm");
	}
	
	/// <summary>
	/// Removes the item from the list only; nothing is saved, so the reference is listed again next
	/// time.
	/// </summary>
	private void cmdIgnoreThisConversion_Click(object eventSender, System.EventArgs eventArgs)
	{
		if (this.lsvUnresolved.SelectedItems.Count != 1)
		{
			AppUI.DisplayMessageBox(this, "Select an assembly.");
			this.lsvUnresolved.Focus();
			return;
		}
		ListViewItem lvi = this.lsvUnresolved.SelectedItems[0];
		this.lsvUnresolved.Items.RemoveAt(lvi.Index);
		
		if (this.lsvUnresolved.Items.Count == 0)
		{
			AppUI.DisplayMessageBox(this, "All assemblies have been resolved or ignored.");
			Close();
		}
	}
	
	private void cmdIgnoreForAllConversions_Click(object eventSender, System.EventArgs eventArgs)
	{
		if (this.lsvUnresolved.SelectedItems.Count != 1)
		{
			AppUI.DisplayMessageBox(this, "Select an assembly.");
			this.lsvUnresolved.Focus();
			return;
		}
		ListViewItem lvi = this.lsvUnresolved.SelectedItems[0];
		
		string value = TorbeLio.GetOptionValue(IGNORED_ASSEMBLIES, "");
		
		// Seeding ":" keeps a colon on both sides of every name: "" plus "A" gives ":A:", then
		// ":A:B:".
		if (value.Length == 0)
		{
			value = ":";
		}
		
		value = value + lvi.Text + ":";
		TorbeLio.SetOptionValue(IGNORED_ASSEMBLIES, value);
		
		// The name is saved before removal, so it is skipped on later conversions.
		this.lsvUnresolved.Items.RemoveAt(lvi.Index);
		
		if (this.lsvUnresolved.Items.Count == 0)
		{
			AppUI.DisplayMessageBox(this, "All assemblies have been resolved or ignored.");
			Close();
		}
	}
}
