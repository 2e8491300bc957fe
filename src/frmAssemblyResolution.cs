    /*
     * Shows a modal dialog that lists unresolved assembly references and lets the user resolve
     * each one by browsing to a dll, or ignore it for this run or for every run. The constructor
     * fills the list, leaving out names held in a colon-delimited "ignored" option, then blocks in
     * ShowDialog. The browse, double-click and ignore handlers each remove items from the list.
     * Once the list is empty the dialog closes itself. The Closing handler sets m_bPageComplete,
     * which the constructor passes back through bSuccess after the dialog returns.
     */
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    
    class frmAssemblyResolution : Form
    {
        /// <summary>
        /// Option key under which the ignored names are stored as one string, each name wrapped in
        /// colons, e.g. ":Foo:Bar:".
        /// </summary>
        const string g_cIgnoredAssemblies = "Ignored assemblies";
        /// <summary>
        /// Key under which resolved paths are recorded for the current conversion, alongside the
        /// g_cLastUsed record.
        /// </summary>
        string m_strConversion;
        
        ListView lsvUnresolved;
        TextBox txtAssemblyPath;
        Button cmdAssemblyPath;
        Button cmdClose;
        Label lblIntro;
        Label lblAssemblyPath;
        ColumnHeader chrUnresolvedReference;
        Button cmdIgnoreThisConversion;
        Button cmdIgnoreForAllConversions;
        System.ComponentModel.Container components;

        /// <summary>
        /// Result returned through bSuccess. It starts true and is set again by the Closing
        /// handler.
        /// </summary>
        bool m_bPageComplete = true;
        
        /// <summary>
        /// When no items remain after filtering, the method returns before ShowDialog and bSuccess
        /// keeps whatever value the caller passed in.
        /// </summary>
        internal frmAssemblyResolution(Form frmParent, string strConversion, string strInsertPointProject, List<UnresolvedAssembly> arrReferences, ref bool bSuccess)
        {
            InitializeComponent();
            
            if (strInsertPointProject.Length > 0)
            {
                Text = Text + " in " + strInsertPointProject;
            }

            // Replaces the designer's resource text; "&" is doubled so the label shows a literal
            // ampersand instead of a mnemonic underline.
            lblIntro.Text = "Some referenced assemblies could not be resolved by name or bin path alone. For the best possible conversion, specify the path where " + App.ProductName.Replace("&", "&&") + " can find the following assemblies referenced by the original project.";
            m_strConversion = strConversion;
            
            string strIgnored = TorbeLio.GetOptionValue(g_cIgnoredAssemblies, "");
                        
            foreach (UnresolvedAssembly item in arrReferences)
            {
                // Colons on both sides make the match whole-name only: with ":Foo:Bar:" stored,
                // "Bar" matches but "Ba" does not.
                if (strIgnored.IndexOf(":" + item.AssemblyName + ":") <= -1)
                {                                                        
                    ListViewItem litm = new ListViewItem();
                    // Falls back to the project name; if both names are empty the item text stays
                    // empty.
                    if (item.AssemblyName.Length > 0)
                    {
                        litm.Text = item.AssemblyName;
                    }
                    else if (item.ProjectName.Length > 0)
                    {
                        litm.Text = item.ProjectName;                    
                    }
                    // The COM flag rides in Tag and is cast back to bool when the assembly is
                    // loaded.
                    litm.Tag = item.IsComReference;
                        
                    lsvUnresolved.Items.Add(litm);
                }
            }
            // Pre-selecting a lone item lets Browse and the Ignore buttons work without a click,
            // since they all require exactly one selection.
            if (lsvUnresolved.Items.Count == 1)
            {
                lsvUnresolved.Items[0].Selected = true;
            }
            else if (lsvUnresolved.Items.Count == 0)
            {
                return;
            }

            
            ShowDialog(frmParent);
            bSuccess = m_bPageComplete;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
            
        /// <summary>
        /// Cancel is both cmdClose's DialogResult and the form's CancelButton, so Escape closes the
        /// dialog through the same Closing handler.
        /// </summary>
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAssemblyResolution));
            this.lsvUnresolved = new System.Windows.Forms.ListView();
            this.chrUnresolvedReference = new System.Windows.Forms.ColumnHeader();
            this.txtAssemblyPath = new System.Windows.Forms.TextBox();
            this.lblAssemblyPath = new System.Windows.Forms.Label();
            this.cmdAssemblyPath = new System.Windows.Forms.Button();
            this.cmdClose = new System.Windows.Forms.Button();
            this.lblIntro = new System.Windows.Forms.Label();
            this.cmdIgnoreThisConversion = new System.Windows.Forms.Button();
            this.cmdIgnoreForAllConversions = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lsvUnresolved
            // 
            this.lsvUnresolved.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            |System.Windows.Forms.AnchorStyles.Left) 
            |System.Windows.Forms.AnchorStyles.Right)));
            this.lsvUnresolved.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chrUnresolvedReference});
            this.lsvUnresolved.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lsvUnresolved.HideSelection = false;
            this.lsvUnresolved.Location = new System.Drawing.Point(12, 77);
            this.lsvUnresolved.MultiSelect = false;
            this.lsvUnresolved.Name = "lsvUnresolved";
            this.lsvUnresolved.Size = new System.Drawing.Size(549, 126);
            this.lsvUnresolved.TabIndex = 2;
            this.lsvUnresolved.UseCompatibleStateImageBehavior = false;
            this.lsvUnresolved.View = System.Windows.Forms.View.Details;
            this.lsvUnresolved.DoubleClick += new System.EventHandler(this.lsvUnresolved_DoubleClick);
            // 
            // chrUnresolvedReference
            // 
            this.chrUnresolvedReference.Text = "Unresolved Assembly References";
            this.chrUnresolvedReference.Width = 545;
            // 
            // txtAssemblyPath
            // 
            this.txtAssemblyPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            |System.Windows.Forms.AnchorStyles.Right)));
            this.txtAssemblyPath.Location = new System.Drawing.Point(12, 227);
            this.txtAssemblyPath.Name = "txtAssemblyPath";
            this.txtAssemblyPath.ReadOnly = true;
            this.txtAssemblyPath.Size = new System.Drawing.Size(468, 22);
            this.txtAssemblyPath.TabIndex = 4;
            // 
            // lblAssemblyPath
            // 
            this.lblAssemblyPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblAssemblyPath.Location = new System.Drawing.Point(12, 208);
            this.lblAssemblyPath.Name = "lblAssemblyPath";
            this.lblAssemblyPath.Size = new System.Drawing.Size(160, 17);
            this.lblAssemblyPath.TabIndex = 3;
            this.lblAssemblyPath.Text = "Assembly path:";
            // 
            // cmdAssemblyPath
            // 
            this.cmdAssemblyPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdAssemblyPath.Location = new System.Drawing.Point(486, 226);
            this.cmdAssemblyPath.Name = "cmdAssemblyPath";
            this.cmdAssemblyPath.Size = new System.Drawing.Size(75, 23);
            this.cmdAssemblyPath.TabIndex = 5;
            this.cmdAssemblyPath.Text = "&Browse...";
            this.cmdAssemblyPath.UseVisualStyleBackColor = true;
            this.cmdAssemblyPath.Click += new System.EventHandler(this.cmdAssemblyPath_Click);
            // 
            // cmdClose
            // 
            this.cmdClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdClose.Location = new System.Drawing.Point(486, 287);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(75, 23);
            this.cmdClose.TabIndex = 8;
            this.cmdClose.Text = "Close";
            this.cmdClose.UseVisualStyleBackColor = true;
            this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // lblIntro
            // 
            this.lblIntro.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            |System.Windows.Forms.AnchorStyles.Right)));
            this.lblIntro.Location = new System.Drawing.Point(12, 12);
            this.lblIntro.Name = "lblIntro";
            this.lblIntro.Size = new System.Drawing.Size(546, 62);
            this.lblIntro.TabIndex = 1;
            this.lblIntro.Text = resources.GetString("lblIntro.Text");
            // 
            // cmdIgnoreThisConversion
            // 
            this.cmdIgnoreThisConversion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdIgnoreThisConversion.Location = new System.Drawing.Point(12, 264);
            this.cmdIgnoreThisConversion.Name = "cmdIgnoreThisConversion";
            this.cmdIgnoreThisConversion.Size = new System.Drawing.Size(200, 23);
            this.cmdIgnoreThisConversion.TabIndex = 6;
            this.cmdIgnoreThisConversion.Text = "Ignore - &This Conversion";
            this.cmdIgnoreThisConversion.UseVisualStyleBackColor = true;
            this.cmdIgnoreThisConversion.Click += new System.EventHandler(this.cmdIgnoreThisConversion_Click);
            // 
            // cmdIgnoreForAllConversions
            // 
            this.cmdIgnoreForAllConversions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdIgnoreForAllConversions.Location = new System.Drawing.Point(219, 264);
            this.cmdIgnoreForAllConversions.Name = "cmdIgnoreForAllConversions";
            this.cmdIgnoreForAllConversions.Size = new System.Drawing.Size(200, 23);
            this.cmdIgnoreForAllConversions.TabIndex = 7;
            this.cmdIgnoreForAllConversions.Text = "Ignore - &All Conversions";
            this.cmdIgnoreForAllConversions.UseVisualStyleBackColor = true;
            this.cmdIgnoreForAllConversions.Click += new System.EventHandler(this.cmdIgnoreForAllConversions_Click);
            // 
            // frmAssemblyResolution
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.cmdClose;
            this.ClientSize = new System.Drawing.Size(570, 319);
            this.Controls.Add(this.cmdIgnoreForAllConversions);
            this.Controls.Add(this.cmdIgnoreThisConversion);
            this.Controls.Add(this.lblIntro);
            this.Controls.Add(this.cmdClose);
            this.Controls.Add(this.cmdAssemblyPath);
            this.Controls.Add(this.lblAssemblyPath);
            this.Controls.Add(this.txtAssemblyPath);
            this.Controls.Add(this.lsvUnresolved);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 300);
            this.Name = "frmAssemblyResolution";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Resolution of Referenced Assemblies";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmAssemblyResolution_HelpButtonClicked);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmAssemblyResolution_Closing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
        void cmdClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        void cmdAssemblyPath_Click(object sender, EventArgs e)
        {
            OpenAssemblyFile();
        }

        /// <summary>
        /// Does not cancel the close. It only records whether the user accepts leaving references
        /// unresolved, and an empty list always counts as complete.
        /// </summary>
        void frmAssemblyResolution_Closing(object sender, CancelEventArgs e)
        {
            if (lsvUnresolved.Items.Count > 0)
            {
                if (AppUI.DisplayYesNoMessageBox(this, "Some assemblies have not been resolved. Continue with the conversion anyway?", true))
                {
                    m_bPageComplete = true;
                }
                else
                {
                    m_bPageComplete = false;
                }
            }
            else
            {
                m_bPageComplete = true;
            }
        }
        
        void lsvUnresolved_DoubleClick(object sender, EventArgs e)
        {
            OpenAssemblyFile();
        }

        /// <summary>
        /// Shared by the Browse button and double-click. The selected item and the ones it resolves
        /// are removed only when LoadAssemblyTypes reports success.
        /// </summary>
        void OpenAssemblyFile()
        {
            if (lsvUnresolved.SelectedItems.Count != 1)
            {
                AppUI.DisplayMessageBox(this, "Select an assembly.");
                lsvUnresolved.Focus();
                return;
            }

            string strPath = AppUI.OpenFileSelected("Select the dll for the assembly: " + lsvUnresolved.SelectedItems[0].Text, "Assemblies (*.dll)|*.dll", ".dll", "", "", this);
            if (strPath.Length > 0)
            {
                try
                {
                    // Sits inside the try so that the finally's Remove always pairs with this Add,
                    // even when loading throws.
                    BusyCursor.Add();

                    ListViewItem litm = lsvUnresolved.SelectedItems[0];
                    bool bLoaded = FrameworkTypeInfo.LoadAssemblyTypes(strPath, (bool)litm.Tag);
                    if (bLoaded)
                    {
                        txtAssemblyPath.Text = strPath;
                        lsvUnresolved.Items.Remove(litm);
                        // Each path is recorded twice: once under this conversion and once under
                        // the shared g_cLastUsed key.
                        TorbeLio.AddResolvedAssembly(m_strConversion, litm.Text, txtAssemblyPath.Text);
                        TorbeLio.AddResolvedAssembly(TorbeLio.g_cLastUsed, litm.Text, txtAssemblyPath.Text);
                        FrameworkTypeInfo.LastAssemblyResolutionFolder = Path.GetDirectoryName(strPath);
        
                        //try to resolve the remaining unresolved assemblies from the same path
                        string strPath2 = Path.GetDirectoryName(strPath);
                        // Probes the chosen folder for "<item text>.dll" for every remaining item.
                        // For example, picking C:\lib\A.dll also tries C:\lib\B.dll.
                        for (int i = 0; i < lsvUnresolved.Items.Count; i++)
                        {
                            string strPath3 = strPath2 + Path.DirectorySeparatorChar + lsvUnresolved.Items[i].Text + ".dll";
                            if (File.Exists(strPath3))
                            {
                                if (FrameworkTypeInfo.LoadAssemblyTypes(strPath3, (bool)lsvUnresolved.Items[i].Tag))
                                {
                                    TorbeLio.AddResolvedAssembly(m_strConversion, lsvUnresolved.Items[i].Text, strPath3);
                                    TorbeLio.AddResolvedAssembly(TorbeLio.g_cLastUsed, lsvUnresolved.Items[i].Text, strPath3);
                                    lsvUnresolved.Items.RemoveAt(i);
                                    // RemoveAt shifts later items down, so the index steps back:
                                    // with [B,C], removing B at 0 moves C to 0, and i-- then ++
                                    // checks C next.
                                    i--;
                                }
                            }
                        }

                        // Close here raises Closing with an empty list, so the result is complete
                        // with no prompt.
                        if (lsvUnresolved.Items.Count == 0)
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
                    BusyCursor.Remove(); 
                }
            }
        }    
    
        void frmAssemblyResolution_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            CompanyLinks.OpenUrl(CompanyLinks.WebsiteUrl + "/help/assembly-resolution.html");
            // Cancelling suppresses the form's built-in help cursor once the page has been opened.
            e.Cancel = true;
        }

        /// <summary>
        /// Removes the item from this dialog only; nothing is persisted, so the name reappears in
        /// later conversions.
        /// </summary>
        void cmdIgnoreThisConversion_Click(object sender, EventArgs e)
        {
            if (lsvUnresolved.SelectedItems.Count != 1)
            {
                AppUI.DisplayMessageBox(this, "Select an assembly.");
                lsvUnresolved.Focus();
                return;
            }
            
            ListViewItem litm = lsvUnresolved.SelectedItems[0];
            lsvUnresolved.Items.RemoveAt(litm.Index);
            
            if (lsvUnresolved.Items.Count == 0)
            {
                AppUI.DisplayMessageBox(this, "All assemblies have been resolved or ignored.");
                Close();
            }
        }

        void cmdIgnoreForAllConversions_Click(object sender, EventArgs e)
        {
            if (lsvUnresolved.SelectedItems.Count != 1)
            {
                AppUI.DisplayMessageBox(this, "Select an assembly.");
                lsvUnresolved.Focus();
                return;
            }
            
            ListViewItem litm = lsvUnresolved.SelectedItems[0];
            string strIgnored = TorbeLio.GetOptionValue(g_cIgnoredAssemblies, "");
            if (strIgnored.Length == 0)
            {
                // Seeds the leading colon so that every stored name ends up wrapped in colons: ""
                // becomes ":Foo:", then ":Foo:Bar:".
                strIgnored = ":";
            }
            
            strIgnored += litm.Text + ":";
        
            TorbeLio.SetOptionValue(g_cIgnoredAssemblies, strIgnored);
            // The item is removed by index after the option is saved.
            lsvUnresolved.Items.RemoveAt(litm.Index);
            
            if (lsvUnresolved.Items.Count == 0)
            {
                AppUI.DisplayMessageBox(this, "All assemblies have been resolved or ignored.");
                Close();
            }
        }

    }
