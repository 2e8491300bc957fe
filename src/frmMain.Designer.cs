using System;
using System.Windows.Forms;

internal partial class frmMain : System.Windows.Forms.Form
{
	//Form overrides dispose to clean up the component list.
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private System.Windows.Forms.TabControl tabMain;
	private System.Windows.Forms.TabPage tabAggregate;
	private System.Windows.Forms.TabPage tabSnippet;
	private System.Windows.Forms.LinkLabel linkViewTargetFolder;
	private System.Windows.Forms.LinkLabel linkConversionMessages;
	private System.Windows.Forms.LinkLabel linkCompare;
	private System.Windows.Forms.LinkLabel linkLaunchConvertedProject;
	private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
	private System.Windows.Forms.ToolStripMenuItem mnuLaunchProject;
	private System.Windows.Forms.ToolStripMenuItem mnuViewTargetFolder;
	private System.Windows.Forms.ToolStripMenuItem mnuCompareConvertedCodeToOriginalCode;
	private System.Windows.Forms.ToolStripMenuItem mnuConversionMessages;
	private System.Windows.Forms.ToolStripMenuItem mnuDeleteFromList;
	private System.Windows.Forms.ToolStripMenuItem mnuClearEntireList;
	private System.Windows.Forms.Label lblConversionHistory;
	private System.Windows.Forms.ListView lsvHistory;
	private System.Windows.Forms.ColumnHeader columnHeader1;
	private System.Windows.Forms.ColumnHeader columnHeader2;
	private System.Windows.Forms.ColumnHeader columnHeader3;
	private System.Windows.Forms.ColumnHeader columnHeader4;
	private System.Windows.Forms.RadioButton optConvertFolderFiles;
	private System.Windows.Forms.RadioButton optConvertProject;
	private System.Windows.Forms.TextBox txtProjectSource;
	private System.Windows.Forms.Button cmdProjectBrowse;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Label lblPass;
	private System.Windows.Forms.Button cmdConvert;
	private System.Windows.Forms.TextBox txtFolderSource;
	private System.Windows.Forms.TextBox txtFolder;
	private System.Windows.Forms.Label lblFile;
	private System.Windows.Forms.Label lblProgress;
	private System.Windows.Forms.Button cmdTargetBrowse;
	private System.Windows.Forms.Button cmdFolder1Browse;
	private System.Windows.Forms.ProgressBar prgProgress;
	private System.Windows.Forms.Label lblSource;
	private System.Windows.Forms.Label lblTarget;
	private System.Windows.Forms.ToolTip tipOriginalCode;
	private System.Windows.Forms.ContextMenuStrip ctxSourceRightClickMenu;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceConvert;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceInsertFile;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceConvertFromClipboard;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
	private System.Windows.Forms.ToolStripMenuItem mnuCancelConversion;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceSelectAllAndCopy;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceClear;
	private System.Windows.Forms.ToolStripSeparator mnuSeparatorBeforeSamples;
	private System.Windows.Forms.ToolStripMenuItem mnuSamples;
	private System.Windows.Forms.ToolStripMenuItem mnuSamplesHidden;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceFind;
	private System.Windows.Forms.ToolStripMenuItem mnuScrollConvertedCodeToSamePosition;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceCut;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceCopy;
	private System.Windows.Forms.ToolStripMenuItem mnuSourcePaste;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceUndo;
	private System.Windows.Forms.ContextMenuStrip ctxTargetRightClickMenu;
	private System.Windows.Forms.ToolStripMenuItem mnuTargetSelectAndCopyAll;
	private System.Windows.Forms.ToolStripMenuItem mnuTargetClear;
	private System.Windows.Forms.ToolStripMenuItem mnuTargetCopySelected;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
	private System.Windows.Forms.ToolStripMenuItem mnuTargetSave;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
	private System.Windows.Forms.ToolStripMenuItem mnuTargetFind;
	private System.Windows.Forms.ToolStripMenuItem mnuScrollOriginalCodeToSamePosition;
	private System.Windows.Forms.MenuStrip menuStrip1;
	private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
	private System.Windows.Forms.ToolStripMenuItem mnuSave;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
	private System.Windows.Forms.ToolStripMenuItem mnuExportSettingsToBackupFile;
	private System.Windows.Forms.ToolStripMenuItem mnuImportSettingsFromBackupFile;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
	private System.Windows.Forms.ToolStripMenuItem mnuExit;
	private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
	private System.Windows.Forms.ToolStripMenuItem mnuCut;
	private System.Windows.Forms.ToolStripMenuItem mnuCopy;
	private System.Windows.Forms.ToolStripMenuItem mnuPaste;
	private System.Windows.Forms.ToolStripMenuItem mnuUndo;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
	private System.Windows.Forms.ToolStripMenuItem mnuClear;
	private System.Windows.Forms.ToolStripMenuItem mnuSelectAndCopyConvertedCodeViaMainMenu;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
	private System.Windows.Forms.ToolStripMenuItem mnuInsertFile;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
	private System.Windows.Forms.ToolStripMenuItem mnuFind;
	private System.Windows.Forms.ToolStripMenuItem mnuFindAgain;
	private System.Windows.Forms.ToolStripMenuItem mnuOptionsHeader;
	private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
	private System.Windows.Forms.ToolStripMenuItem mnuConvertProject;
	private System.Windows.Forms.ToolStripMenuItem mnuConvertFolder;
	private System.Windows.Forms.ToolStripMenuItem mnuConvertSnippet;
	private System.Windows.Forms.ToolStripMenuItem mnuQuickFolderConvert;
	private System.Windows.Forms.ToolStripMenuItem mnuConvertGroup;
	private System.Windows.Forms.ToolStripMenuItem mnuTests;
	private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem mnuHelpContents;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
	private System.Windows.Forms.ToolStripMenuItem mnuOrderPremiumEdition;
	private System.Windows.Forms.ToolStripSeparator mnuSeparatorAfterOrderItem;
	private System.Windows.Forms.ToolStripMenuItem mnuUpdates;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
	private System.Windows.Forms.ToolStripMenuItem mnuWebSite;
	private System.Windows.Forms.ToolStripMenuItem mnuContactSupport;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
	private System.Windows.Forms.ToolStripMenuItem mnuAbout;
	private System.Windows.Forms.ToolStrip toolStrip1;
	private System.Windows.Forms.ToolStripButton tbConvert;
	private System.Windows.Forms.ToolStripButton tbCancel;
	private System.Windows.Forms.ToolStripButton tbPaste;
	private System.Windows.Forms.ToolStripButton tbInsertFile;
	private System.Windows.Forms.ToolStripButton tbSelectAndCopyAllConvertedCode;
	private System.Windows.Forms.ToolStripButton tbClear;
	private System.Windows.Forms.ToolStripButton tbSave;
	private System.Windows.Forms.ToolStripButton tbFind;
	private System.Windows.Forms.ToolStripSeparator tbSeparator1;
	private System.Windows.Forms.ToolStripDropDownButton tbOptionsDropDown;
	private System.Windows.Forms.ToolStripButton tbHelp;
	private System.Windows.Forms.ToolStripButton tbNewBuild;
	private System.Windows.Forms.ToolStripSeparator tbSeparator2;
	private System.Windows.Forms.ToolStripLabel tbOutputLabel;
	private System.Windows.Forms.ToolStripComboBox tbOutputStructure;
	private System.Windows.Forms.ToolStripComboBox tbOutputLanguage;
	private System.Windows.Forms.ToolStripButton tbUnlockPremiumEdition;
	private System.Windows.Forms.ToolStripMenuItem mnuEnterPremiumEditionCode;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceFont;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
	private System.Windows.Forms.ToolStripMenuItem mnuSnippetTargetFontViaMainMenu;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
	private System.Windows.Forms.ToolStripSeparator toolStripSeparator18;
	private System.Windows.Forms.ToolStripMenuItem mnuTargetColorCoding;
	private System.Windows.Forms.ToolStripMenuItem mnuColorCodingViaMainMenu;
	private System.Windows.Forms.ToolStripMenuItem mnuTargetFont;
	private System.Windows.Forms.ToolStripMenuItem mnuSnippetSourceFontViaMainMenu;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceSelectAll;
	private System.Windows.Forms.ToolStripMenuItem mnuTargetSelectAll;
	private System.Windows.Forms.ToolStripMenuItem mnuDeactivateRegCode;
	private System.Windows.Forms.ToolStripMenuItem mnuLicenseAgreement;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceAssumedSnippetNamespaces;
	private System.Windows.Forms.ToolStripMenuItem mnuAssumedSnippetNamespacesViaMainMenu;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceAssumeUsingNamespaceStd;
	private System.Windows.Forms.ToolStripMenuItem mnuAssumeUsingNamespaceStdViaMainMenu;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceAssumeImportJavaUtil;
	private System.Windows.Forms.ToolStripMenuItem mnuAssumeImportJavaUtilViaMainMenu;
	private System.Windows.Forms.Panel pnlSource1Target2;
	private System.Windows.Forms.Button cmdInsertFile;
	private System.Windows.Forms.Button cmdSaveSnippet;
	private System.Windows.Forms.Button cmdConvertSnippet;
	private System.Windows.Forms.RichTextBox txtTargetCode;
	private System.Windows.Forms.Splitter splitter1;
	private System.Windows.Forms.RichTextBox txtSourceCode;
	private System.Windows.Forms.Button cmdSelectAndCopyAll;
	private System.Windows.Forms.Button cmdClear;
	private System.Windows.Forms.ToolStripMenuItem mnuSourceAssumedSnippetAssemblies;
	private System.Windows.Forms.ToolStripMenuItem mnuAssumedSnippetAssembliesViaMainMenu;
	private System.Windows.Forms.ToolStripMenuItem mnuRepeatConversion;
	private System.ComponentModel.IContainer components;

	[STAThread]
	static void Main(string[] sArgs)
	{
		Application.EnableVisualStyles();

		App.IsFreemium = !App.UpdateRegistrationInfoFromKeystore();

		ThreadExceptionHandler h = new ThreadExceptionHandler();
		Application.ThreadException += h.OnThreadException;

		_args = sArgs;
        AppUI.EnvIsBatchConversion = _args.Length > 0;

		Application.Run(new frmMain());
	}

	private void InitializeComponent()
	{
        this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
        this.tabMain = new System.Windows.Forms.TabControl();
        this.tabAggregate = new System.Windows.Forms.TabPage();
        this.optConvertFolderFiles = new System.Windows.Forms.RadioButton();
        this.optConvertProject = new System.Windows.Forms.RadioButton();
        this.txtProjectSource = new System.Windows.Forms.TextBox();
        this.cmdProjectBrowse = new System.Windows.Forms.Button();
        this.cmdCancel = new System.Windows.Forms.Button();
        this.lblPass = new System.Windows.Forms.Label();
        this.cmdConvert = new System.Windows.Forms.Button();
        this.txtFolderSource = new System.Windows.Forms.TextBox();
        this.txtFolder = new System.Windows.Forms.TextBox();
        this.lblFile = new System.Windows.Forms.Label();
        this.lblProgress = new System.Windows.Forms.Label();
        this.cmdTargetBrowse = new System.Windows.Forms.Button();
        this.cmdFolder1Browse = new System.Windows.Forms.Button();
        this.prgProgress = new System.Windows.Forms.ProgressBar();
        this.lblSource = new System.Windows.Forms.Label();
        this.lblTarget = new System.Windows.Forms.Label();
        this.lblConversionHistory = new System.Windows.Forms.Label();
        this.lsvHistory = new System.Windows.Forms.ListView();
        this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
        this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
        this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
        this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
        this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.mnuLaunchProject = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuViewTargetFolder = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuRepeatConversion = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuCompareConvertedCodeToOriginalCode = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuConversionMessages = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuDeleteFromList = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuClearEntireList = new System.Windows.Forms.ToolStripMenuItem();
        this.linkLaunchConvertedProject = new System.Windows.Forms.LinkLabel();
        this.linkCompare = new System.Windows.Forms.LinkLabel();
        this.linkConversionMessages = new System.Windows.Forms.LinkLabel();
        this.linkViewTargetFolder = new System.Windows.Forms.LinkLabel();
        this.tabSnippet = new System.Windows.Forms.TabPage();
        this.cmdClear = new System.Windows.Forms.Button();
        this.cmdSelectAndCopyAll = new System.Windows.Forms.Button();
        this.cmdInsertFile = new System.Windows.Forms.Button();
        this.cmdSaveSnippet = new System.Windows.Forms.Button();
        this.cmdConvertSnippet = new System.Windows.Forms.Button();
        this.pnlSource1Target2 = new System.Windows.Forms.Panel();
        this.txtTargetCode = new System.Windows.Forms.RichTextBox();
        this.ctxTargetRightClickMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.mnuTargetSelectAll = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuTargetSelectAndCopyAll = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuTargetClear = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuTargetCopySelected = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        this.mnuTargetSave = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
        this.mnuTargetFont = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuTargetColorCoding = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
        this.mnuTargetFind = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuScrollOriginalCodeToSamePosition = new System.Windows.Forms.ToolStripMenuItem();
        this.splitter1 = new System.Windows.Forms.Splitter();
        this.txtSourceCode = new System.Windows.Forms.RichTextBox();
        this.ctxSourceRightClickMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.mnuSourceConvert = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuSourceInsertFile = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuSourceConvertFromClipboard = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuSourceAssumedSnippetAssemblies = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuSourceAssumedSnippetNamespaces = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuSourceAssumeUsingNamespaceStd = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuSourceAssumeImportJavaUtil = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
        this.mnuCancelConversion = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
        this.mnuSourceSelectAll = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuSourceSelectAllAndCopy = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuSourceClear = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuSeparatorBeforeSamples = new System.Windows.Forms.ToolStripSeparator();
        this.mnuSamples = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuSamplesHidden = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
        this.mnuSourceFind = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuScrollConvertedCodeToSamePosition = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
        this.mnuSourceFont = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
        this.mnuSourceCut = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuSourceCopy = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuSourcePaste = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuSourceUndo = new System.Windows.Forms.ToolStripMenuItem();
        this.tipOriginalCode = new System.Windows.Forms.ToolTip(this.components);
        this.menuStrip1 = new System.Windows.Forms.MenuStrip();
        this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuSave = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
        this.mnuExportSettingsToBackupFile = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuImportSettingsFromBackupFile = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
        this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuCut = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuCopy = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuPaste = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuUndo = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
        this.mnuClear = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuSelectAndCopyConvertedCodeViaMainMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
        this.mnuInsertFile = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuAssumedSnippetAssembliesViaMainMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuAssumedSnippetNamespacesViaMainMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuAssumeUsingNamespaceStdViaMainMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuAssumeImportJavaUtilViaMainMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
        this.mnuSnippetSourceFontViaMainMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuSnippetTargetFontViaMainMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuColorCodingViaMainMenu = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
        this.mnuFind = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuFindAgain = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuOptionsHeader = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuConvertProject = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuConvertFolder = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuConvertSnippet = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuQuickFolderConvert = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuConvertGroup = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuTests = new System.Windows.Forms.ToolStripMenuItem();
        this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuHelpContents = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
        this.mnuOrderPremiumEdition = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuEnterPremiumEditionCode = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuSeparatorAfterOrderItem = new System.Windows.Forms.ToolStripSeparator();
        this.mnuUpdates = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuLicenseAgreement = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuDeactivateRegCode = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
        this.mnuWebSite = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuContactSupport = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
        this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStrip1 = new System.Windows.Forms.ToolStrip();
        this.tbConvert = new System.Windows.Forms.ToolStripButton();
        this.tbCancel = new System.Windows.Forms.ToolStripButton();
        this.tbPaste = new System.Windows.Forms.ToolStripButton();
        this.tbInsertFile = new System.Windows.Forms.ToolStripButton();
        this.tbSelectAndCopyAllConvertedCode = new System.Windows.Forms.ToolStripButton();
        this.tbClear = new System.Windows.Forms.ToolStripButton();
        this.tbSave = new System.Windows.Forms.ToolStripButton();
        this.tbFind = new System.Windows.Forms.ToolStripButton();
        this.tbSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.tbOptionsDropDown = new System.Windows.Forms.ToolStripDropDownButton();
        this.tbHelp = new System.Windows.Forms.ToolStripButton();
        this.tbNewBuild = new System.Windows.Forms.ToolStripButton();
        this.tbSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        this.tbOutputLabel = new System.Windows.Forms.ToolStripLabel();
        this.tbOutputStructure = new System.Windows.Forms.ToolStripComboBox();
        this.tbOutputLanguage = new System.Windows.Forms.ToolStripComboBox();
        this.tbUnlockPremiumEdition = new System.Windows.Forms.ToolStripButton();
        this.tabMain.SuspendLayout();
        this.tabAggregate.SuspendLayout();
        this.contextMenuStrip1.SuspendLayout();
        this.tabSnippet.SuspendLayout();
        this.pnlSource1Target2.SuspendLayout();
        this.ctxTargetRightClickMenu.SuspendLayout();
        this.ctxSourceRightClickMenu.SuspendLayout();
        this.menuStrip1.SuspendLayout();
        this.toolStrip1.SuspendLayout();
        this.SuspendLayout();
        //
        //tabMain
        //
        this.tabMain.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
        this.tabMain.Controls.Add(this.tabAggregate);
        this.tabMain.Controls.Add(this.tabSnippet);
        this.tabMain.Location = new System.Drawing.Point(9, 65);
        this.tabMain.Name = "tabMain";
        this.tabMain.SelectedIndex = 0;
        this.tabMain.Size = new System.Drawing.Size(891, 446);
        this.tabMain.TabIndex = 0;
        this.tabMain.SelectedIndexChanged += this.tabMain_SelectedIndexChanged;
        //
        //tabAggregate
        //
        this.tabAggregate.BackColor = System.Drawing.Color.Transparent;
        this.tabAggregate.Controls.Add(this.optConvertFolderFiles);
        this.tabAggregate.Controls.Add(this.optConvertProject);
        this.tabAggregate.Controls.Add(this.txtProjectSource);
        this.tabAggregate.Controls.Add(this.cmdProjectBrowse);
        this.tabAggregate.Controls.Add(this.cmdCancel);
        this.tabAggregate.Controls.Add(this.lblPass);
        this.tabAggregate.Controls.Add(this.cmdConvert);
        this.tabAggregate.Controls.Add(this.txtFolderSource);
        this.tabAggregate.Controls.Add(this.txtFolder);
        this.tabAggregate.Controls.Add(this.lblFile);
        this.tabAggregate.Controls.Add(this.lblProgress);
        this.tabAggregate.Controls.Add(this.cmdTargetBrowse);
        this.tabAggregate.Controls.Add(this.cmdFolder1Browse);
        this.tabAggregate.Controls.Add(this.prgProgress);
        this.tabAggregate.Controls.Add(this.lblSource);
        this.tabAggregate.Controls.Add(this.lblTarget);
        this.tabAggregate.Controls.Add(this.lblConversionHistory);
        this.tabAggregate.Controls.Add(this.lsvHistory);
        this.tabAggregate.Controls.Add(this.linkLaunchConvertedProject);
        this.tabAggregate.Controls.Add(this.linkCompare);
        this.tabAggregate.Controls.Add(this.linkConversionMessages);
        this.tabAggregate.Controls.Add(this.linkViewTargetFolder);
        this.tabAggregate.Location = new System.Drawing.Point(4, 25);
        this.tabAggregate.Name = "tabAggregate";
        this.tabAggregate.Size = new System.Drawing.Size(883, 417);
        this.tabAggregate.TabIndex = 0;
        this.tabAggregate.Text = "Project && Folder Converter";
        this.tabAggregate.UseVisualStyleBackColor = true;
        //
        //optConvertFolderFiles
        //
        this.optConvertFolderFiles.BackColor = System.Drawing.Color.Transparent;
        this.optConvertFolderFiles.Location = new System.Drawing.Point(10, 40);
        this.optConvertFolderFiles.Name = "optConvertFolderFiles";
        this.optConvertFolderFiles.Size = new System.Drawing.Size(167, 21);
        this.optConvertFolderFiles.TabIndex = 3;
        this.optConvertFolderFiles.Text = "Folder:";
        this.optConvertFolderFiles.UseVisualStyleBackColor = true;
        //
        //optConvertProject
        //
        this.optConvertProject.BackColor = System.Drawing.Color.Transparent;
        this.optConvertProject.Checked = true;
        this.optConvertProject.Location = new System.Drawing.Point(10, 12);
        this.optConvertProject.Name = "optConvertProject";
        this.optConvertProject.Size = new System.Drawing.Size(167, 21);
        this.optConvertProject.TabIndex = 0;
        this.optConvertProject.TabStop = true;
        this.optConvertProject.Text = "Project or solution:";
        this.optConvertProject.UseVisualStyleBackColor = true;
        //
        //txtProjectSource
        //
        this.txtProjectSource.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
        this.txtProjectSource.Location = new System.Drawing.Point(183, 12);
        this.txtProjectSource.Name = "txtProjectSource";
        this.txtProjectSource.Size = new System.Drawing.Size(609, 22);
        this.txtProjectSource.TabIndex = 1;
        //
        //cmdProjectBrowse
        //
        this.cmdProjectBrowse.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
        this.cmdProjectBrowse.Location = new System.Drawing.Point(799, 10);
        this.cmdProjectBrowse.Name = "cmdProjectBrowse";
        this.cmdProjectBrowse.Size = new System.Drawing.Size(75, 24);
        this.cmdProjectBrowse.TabIndex = 2;
        this.cmdProjectBrowse.Text = "&Browse...";
        this.cmdProjectBrowse.UseVisualStyleBackColor = true;
        //
        //cmdCancel
        //
        this.cmdCancel.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
        this.cmdCancel.Location = new System.Drawing.Point(799, 122);
        this.cmdCancel.Name = "cmdCancel";
        this.cmdCancel.Size = new System.Drawing.Size(75, 24);
        this.cmdCancel.TabIndex = 15;
        this.cmdCancel.Text = "Cancel";
        this.cmdCancel.UseVisualStyleBackColor = true;
        this.cmdCancel.Visible = false;
        this.cmdCancel.Click += this.cmdCancel_Click;
        //
        //lblPass
        //
        this.lblPass.BackColor = System.Drawing.Color.Transparent;
        this.lblPass.Location = new System.Drawing.Point(10, 125);
        this.lblPass.Name = "lblPass";
        this.lblPass.Size = new System.Drawing.Size(122, 17);
        this.lblPass.TabIndex = 13;
        //
        //cmdConvert
        //
        this.cmdConvert.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
        this.cmdConvert.Location = new System.Drawing.Point(799, 94);
        this.cmdConvert.Name = "cmdConvert";
        this.cmdConvert.Size = new System.Drawing.Size(75, 24);
        this.cmdConvert.TabIndex = 12;
        this.cmdConvert.Text = "Con&vert";
        this.cmdConvert.UseVisualStyleBackColor = true;
        this.cmdConvert.Click += this.cmdConvert_Click;
        //
        //txtFolderSource
        //
        this.txtFolderSource.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
        this.txtFolderSource.Location = new System.Drawing.Point(183, 40);
        this.txtFolderSource.Name = "txtFolderSource";
        this.txtFolderSource.Size = new System.Drawing.Size(609, 22);
        this.txtFolderSource.TabIndex = 5;
        //
        //txtFolder
        //
        this.txtFolder.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
        this.txtFolder.Location = new System.Drawing.Point(183, 68);
        this.txtFolder.Name = "txtTarget";
        this.txtFolder.Size = new System.Drawing.Size(609, 22);
        this.txtFolder.TabIndex = 8;
        this.txtFolder.DoubleClick += this.txtFolder_DoubleClick;
        //
        //lblFile
        //
        this.lblFile.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
        this.lblFile.BackColor = System.Drawing.Color.Transparent;
        this.lblFile.Location = new System.Drawing.Point(133, 125);
        this.lblFile.Name = "lblFile";
        this.lblFile.Size = new System.Drawing.Size(660, 17);
        this.lblFile.TabIndex = 14;
        this.lblFile.TextAlign = System.Drawing.ContentAlignment.TopRight;
        //
        //lblProgress
        //
        this.lblProgress.BackColor = System.Drawing.Color.Transparent;
        this.lblProgress.Location = new System.Drawing.Point(10, 100);
        this.lblProgress.Name = "lblProgress";
        this.lblProgress.Size = new System.Drawing.Size(169, 17);
        this.lblProgress.TabIndex = 10;
        this.lblProgress.Text = "Progress:";
        //
        //cmdTargetBrowse
        //
        this.cmdTargetBrowse.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
        this.cmdTargetBrowse.Location = new System.Drawing.Point(799, 66);
        this.cmdTargetBrowse.Name = "cmdTargetBrowse";
        this.cmdTargetBrowse.Size = new System.Drawing.Size(75, 24);
        this.cmdTargetBrowse.TabIndex = 9;
        this.cmdTargetBrowse.Text = "B&rowse...";
        this.cmdTargetBrowse.UseVisualStyleBackColor = true;
        this.cmdTargetBrowse.Click += this.cmdTargetBrowse_Click;
        //
        //cmdFolder1Browse
        //
        this.cmdFolder1Browse.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
        this.cmdFolder1Browse.Location = new System.Drawing.Point(799, 38);
        this.cmdFolder1Browse.Name = "cmdFolderBrowse";
        this.cmdFolder1Browse.Size = new System.Drawing.Size(75, 24);
        this.cmdFolder1Browse.TabIndex = 6;
        this.cmdFolder1Browse.Text = "&Browse...";
        this.cmdFolder1Browse.UseVisualStyleBackColor = true;
        this.cmdFolder1Browse.Click += this.cmdFolder1Browse_Click;
        //
        //prgProgress
        //
        this.prgProgress.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
        this.prgProgress.Location = new System.Drawing.Point(183, 97);
        this.prgProgress.Name = "prgProgress";
        this.prgProgress.Size = new System.Drawing.Size(609, 22);
        this.prgProgress.TabIndex = 11;
        //
        //lblSource
        //
        this.lblSource.BackColor = System.Drawing.Color.Transparent;
        this.lblSource.Location = new System.Drawing.Point(10, 42);
        this.lblSource.Name = "lblSource";
        this.lblSource.Size = new System.Drawing.Size(169, 17);
        this.lblSource.TabIndex = 4;
        this.lblSource.Text = "<source>";
        //
        //lblTarget
        //
        this.lblTarget.BackColor = System.Drawing.Color.Transparent;
        this.lblTarget.Location = new System.Drawing.Point(10, 70);
        this.lblTarget.Name = "lblTarget";
        this.lblTarget.Size = new System.Drawing.Size(169, 17);
        this.lblTarget.TabIndex = 7;
        this.lblTarget.Text = "<target>";
        //
        //lblConversionHistory
        //
        this.lblConversionHistory.BackColor = System.Drawing.Color.Transparent;
        this.lblConversionHistory.ForeColor = System.Drawing.SystemColors.ControlText;
        this.lblConversionHistory.Location = new System.Drawing.Point(10, 174);
        this.lblConversionHistory.Name = "lblConversionHistory";
        this.lblConversionHistory.Size = new System.Drawing.Size(203, 17);
        this.lblConversionHistory.TabIndex = 20;
        this.lblConversionHistory.Text = "Conversion history:";
        //
        //lsvHistory
        //
        this.lsvHistory.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
        this.lsvHistory.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader2,
			this.columnHeader3,
			this.columnHeader4});
        this.lsvHistory.ContextMenuStrip = this.contextMenuStrip1;
        this.lsvHistory.FullRowSelect = true;
        this.lsvHistory.Location = new System.Drawing.Point(10, 193);
        this.lsvHistory.Name = "lsvHistory";
        this.lsvHistory.Size = new System.Drawing.Size(863, 215);
        this.lsvHistory.Sorting = System.Windows.Forms.SortOrder.Ascending;
        this.lsvHistory.TabIndex = 21;
        this.lsvHistory.UseCompatibleStateImageBehavior = false;
        this.lsvHistory.View = System.Windows.Forms.View.Details;
        this.lsvHistory.ColumnClick += this.lsvHistory_ColumnClick;
        this.lsvHistory.DoubleClick += this.lsvHistory_DoubleClick;
        //
        //columnHeader1
        //
        this.columnHeader1.Text = "Source";
        this.columnHeader1.Width = 245;
        //
        //columnHeader2
        //
        this.columnHeader2.Text = "Destination";
        this.columnHeader2.Width = 245;
        //
        //columnHeader3
        //
        this.columnHeader3.Text = "Date Converted";
        this.columnHeader3.Width = 120;
        //
        //columnHeader4
        //
        this.columnHeader4.Text = "Original Messages";
        this.columnHeader4.Width = 220;
        //
        //contextMenuStrip1
        //
        this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
        this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuLaunchProject,
			this.mnuViewTargetFolder,
			this.mnuRepeatConversion,
			this.mnuCompareConvertedCodeToOriginalCode,
			this.mnuConversionMessages,
			this.mnuDeleteFromList,
			this.mnuClearEntireList});
        this.contextMenuStrip1.Name = "contextMenuStrip1";
        this.contextMenuStrip1.Size = new System.Drawing.Size(374, 172);
        this.contextMenuStrip1.Opening += this.contextMenuStrip1_Opening;
        //
        //mnuLaunchProject
        //
        this.mnuLaunchProject.Name = "mnuLaunchProject";
        this.mnuLaunchProject.Size = new System.Drawing.Size(373, 24);
        this.mnuLaunchProject.Text = "&Launch Project";
        //
        //mnuViewTargetFolder
        //
        this.mnuViewTargetFolder.Name = "mnuViewDestinationFolder";
        this.mnuViewTargetFolder.Size = new System.Drawing.Size(373, 24);
        this.mnuViewTargetFolder.Text = "&View Target Folder...";
        this.mnuViewTargetFolder.Click += this.mnuViewTargetFolder_Click;
        //
        //mnuRepeatConversion
        //
        this.mnuRepeatConversion.Name = "mnuRepeatConversion";
        this.mnuRepeatConversion.Size = new System.Drawing.Size(373, 24);
        this.mnuRepeatConversion.Text = "&Repeat this Conversion";
        this.mnuRepeatConversion.Click += this.mnuRepeatConversion_Click;
        //
        //mnuCompareConvertedCodeToOriginalCode
        //
        this.mnuCompareConvertedCodeToOriginalCode.Name = "mnuCompareConvertedCodeToOriginalCode";
        this.mnuCompareConvertedCodeToOriginalCode.Size = new System.Drawing.Size(373, 24);
        this.mnuCompareConvertedCodeToOriginalCode.Text = "&Compare Converted Code to Original Code...";
        //
        //mnuConversionMessages
        //
        this.mnuConversionMessages.Name = "mnuConversionMessages";
        this.mnuConversionMessages.Size = new System.Drawing.Size(373, 24);
        this.mnuConversionMessages.Text = "Remaining Conversion &Messages...";
        this.mnuConversionMessages.Click += this.mnuConversionMessages_Click;
        //
        //mnuDeleteFromList
        //
        this.mnuDeleteFromList.Name = "mnuDeleteFromList";
        this.mnuDeleteFromList.Size = new System.Drawing.Size(373, 24);
        this.mnuDeleteFromList.Text = "Remove from this List";
        this.mnuDeleteFromList.Click += this.mnuDeleteFromList_Click;
        //
        //mnuClearEntireList
        //
        this.mnuClearEntireList.Name = "mnuClearEntireList";
        this.mnuClearEntireList.Size = new System.Drawing.Size(373, 24);
        this.mnuClearEntireList.Text = "Clear Entire List";
        this.mnuClearEntireList.Click += this.mnuClearEntireList_Click;
        //
        //linkLaunchConvertedProject
        //
        this.linkLaunchConvertedProject.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top);
        this.linkLaunchConvertedProject.BackColor = System.Drawing.Color.Transparent;
        this.linkLaunchConvertedProject.Enabled = false;
        this.linkLaunchConvertedProject.Location = new System.Drawing.Point(224, 150);
        this.linkLaunchConvertedProject.Name = "linkLaunchConvertedProject";
        this.linkLaunchConvertedProject.Size = new System.Drawing.Size(194, 20);
        this.linkLaunchConvertedProject.TabIndex = 17;
        this.linkLaunchConvertedProject.TabStop = true;
        this.linkLaunchConvertedProject.Text = "Launch converted project";
        //
        //linkCompare
        //
        this.linkCompare.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top);
        this.linkCompare.BackColor = System.Drawing.Color.Transparent;
        this.linkCompare.Enabled = false;
        this.linkCompare.Location = new System.Drawing.Point(471, 150);
        this.linkCompare.Name = "linkCompare";
        this.linkCompare.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.linkCompare.Size = new System.Drawing.Size(235, 20);
        this.linkCompare.TabIndex = 18;
        this.linkCompare.TabStop = true;
        this.linkCompare.Text = "Compare converted code to original";
        this.linkCompare.TextAlign = System.Drawing.ContentAlignment.TopRight;
        this.linkCompare.LinkClicked += this.linkCompare_LinkClicked;
        //
        //linkConversionMessages
        //
        this.linkConversionMessages.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
        this.linkConversionMessages.BackColor = System.Drawing.Color.Transparent;
        this.linkConversionMessages.Enabled = false;
        this.linkConversionMessages.Location = new System.Drawing.Point(763, 150);
        this.linkConversionMessages.Name = "linkConversionMessages";
        this.linkConversionMessages.Size = new System.Drawing.Size(112, 20);
        this.linkConversionMessages.TabIndex = 19;
        this.linkConversionMessages.TabStop = true;
        this.linkConversionMessages.Text = "Messages";
        this.linkConversionMessages.TextAlign = System.Drawing.ContentAlignment.TopRight;
        this.linkConversionMessages.LinkClicked += this.linkConversionMessages_LinkClicked;
        //
        //linkViewTargetFolder
        //
        this.linkViewTargetFolder.BackColor = System.Drawing.Color.Transparent;
        this.linkViewTargetFolder.Enabled = false;
        this.linkViewTargetFolder.Location = new System.Drawing.Point(10, 150);
        this.linkViewTargetFolder.Name = "linkViewTargetFolder";
        this.linkViewTargetFolder.Size = new System.Drawing.Size(163, 20);
        this.linkViewTargetFolder.TabIndex = 16;
        this.linkViewTargetFolder.TabStop = true;
        this.linkViewTargetFolder.Text = "View target folder";
        this.linkViewTargetFolder.LinkClicked += this.linkViewTargetFolder_LinkClicked;
        //
        //tabSnippet
        //
        this.tabSnippet.BackColor = System.Drawing.Color.Transparent;
        this.tabSnippet.Controls.Add(this.cmdClear);
        this.tabSnippet.Controls.Add(this.cmdSelectAndCopyAll);
        this.tabSnippet.Controls.Add(this.cmdInsertFile);
        this.tabSnippet.Controls.Add(this.cmdSaveSnippet);
        this.tabSnippet.Controls.Add(this.cmdConvertSnippet);
        this.tabSnippet.Controls.Add(this.pnlSource1Target2);
        this.tabSnippet.Location = new System.Drawing.Point(4, 25);
        this.tabSnippet.Name = "tabSnippet";
        this.tabSnippet.Size = new System.Drawing.Size(883, 417);
        this.tabSnippet.TabIndex = 1;
        this.tabSnippet.Text = "File && Snippet Converter";
        //
        //cmdClear
        //
        this.cmdClear.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
        this.cmdClear.Location = new System.Drawing.Point(201, 382);
        this.cmdClear.Name = "cmdClear";
        this.cmdClear.Size = new System.Drawing.Size(75, 24);
        this.cmdClear.TabIndex = 5;
        this.cmdClear.Text = "C&lear";
        this.cmdClear.UseVisualStyleBackColor = true;
        this.cmdClear.Click += this.cmdClear_Click;
        //
        //cmdSelectAndCopyAll
        //
        this.cmdSelectAndCopyAll.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
        this.cmdSelectAndCopyAll.Location = new System.Drawing.Point(664, 382);
        this.cmdSelectAndCopyAll.Name = "cmdSelectAndCopyAll";
        this.cmdSelectAndCopyAll.Size = new System.Drawing.Size(124, 24);
        this.cmdSelectAndCopyAll.TabIndex = 6;
        this.cmdSelectAndCopyAll.Text = "Select && Copy &All";
        this.cmdSelectAndCopyAll.UseVisualStyleBackColor = true;
        this.cmdSelectAndCopyAll.Click += this.cmdSelectAndCopyAll_Click;
        //
        //cmdInsertFile
        //
        this.cmdInsertFile.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
        this.cmdInsertFile.Location = new System.Drawing.Point(93, 382);
        this.cmdInsertFile.Name = "cmdInsertFile";
        this.cmdInsertFile.Size = new System.Drawing.Size(100, 24);
        this.cmdInsertFile.TabIndex = 4;
        this.cmdInsertFile.Text = "&Insert File...";
        this.cmdInsertFile.UseVisualStyleBackColor = true;
        this.cmdInsertFile.Click += this.cmdInsertFile_Click;
        //
        //cmdSaveSnippet
        //
        this.cmdSaveSnippet.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
        this.cmdSaveSnippet.Location = new System.Drawing.Point(797, 382);
        this.cmdSaveSnippet.Name = "cmdSaveSnippet";
        this.cmdSaveSnippet.Size = new System.Drawing.Size(75, 24);
        this.cmdSaveSnippet.TabIndex = 7;
        this.cmdSaveSnippet.Text = "&Save...";
        this.cmdSaveSnippet.UseVisualStyleBackColor = true;
        this.cmdSaveSnippet.Click += this.cmdSaveSnippet_Click;
        //
        //cmdConvertSnippet
        //
        this.cmdConvertSnippet.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
        this.cmdConvertSnippet.Location = new System.Drawing.Point(10, 382);
        this.cmdConvertSnippet.Name = "cmdConvertSnippet";
        this.cmdConvertSnippet.Size = new System.Drawing.Size(75, 24);
        this.cmdConvertSnippet.TabIndex = 3;
        this.cmdConvertSnippet.Text = "Con&vert";
        this.cmdConvertSnippet.UseVisualStyleBackColor = true;
        this.cmdConvertSnippet.Click += this.cmdConvertSnippet_Click;
        //
        //pnlSource1Target2
        //
        this.pnlSource1Target2.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
        this.pnlSource1Target2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.pnlSource1Target2.Controls.Add(this.txtTargetCode);
        this.pnlSource1Target2.Controls.Add(this.splitter1);
        this.pnlSource1Target2.Controls.Add(this.txtSourceCode);
        this.pnlSource1Target2.Location = new System.Drawing.Point(0, 0);
        this.pnlSource1Target2.Name = "panel1";
        this.pnlSource1Target2.Size = new System.Drawing.Size(883, 370);
        this.pnlSource1Target2.TabIndex = 0;
        //
        //txtTargetCode
        //
        this.txtTargetCode.BackColor = System.Drawing.Color.White;
        this.txtTargetCode.ContextMenuStrip = this.ctxTargetRightClickMenu;
        this.txtTargetCode.DetectUrls = false;
        this.txtTargetCode.Dock = System.Windows.Forms.DockStyle.Fill;
        this.txtTargetCode.Font = new System.Drawing.Font("Consolas", 10.2f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.txtTargetCode.HideSelection = false;
        this.txtTargetCode.Location = new System.Drawing.Point(429, 0);
        this.txtTargetCode.MaxLength = 2000000;
        this.txtTargetCode.Name = "txtTargetCode";
        this.txtTargetCode.ReadOnly = true;
        this.txtTargetCode.Size = new System.Drawing.Size(452, 368);
        this.txtTargetCode.TabIndex = 2;
        this.txtTargetCode.Text = "";
        this.tipOriginalCode.SetToolTip(this.txtTargetCode, "The converted output will appear here");
        this.txtTargetCode.WordWrap = false;
        this.txtTargetCode.Enter += this.txtNewFile_Enter;
        //
        //ctxTargetRightClickMenu
        //
        this.ctxTargetRightClickMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
        this.ctxTargetRightClickMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuTargetSelectAll,
			this.mnuTargetSelectAndCopyAll,
			this.mnuTargetClear,
			this.mnuTargetCopySelected,
			this.toolStripSeparator2,
			this.mnuTargetSave,
			this.toolStripSeparator18,
			this.mnuTargetFont,
			this.mnuTargetColorCoding,
			this.toolStripSeparator3,
			this.mnuTargetFind,
			this.mnuScrollOriginalCodeToSamePosition});
        this.ctxTargetRightClickMenu.Name = "contextMenuStrip1";
        this.ctxTargetRightClickMenu.Size = new System.Drawing.Size(381, 256);
        //
        //mnuTargetSelectAll
        //
        this.mnuTargetSelectAll.Name = "mnuTargetSelectAll";
        this.mnuTargetSelectAll.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A));
        this.mnuTargetSelectAll.Size = new System.Drawing.Size(380, 26);
        this.mnuTargetSelectAll.Text = "Select All";
        this.mnuTargetSelectAll.Click += this.mnuTargetSelectAll_Click;
        //
        //mnuTargetSelectAndCopyAll
        //
        this.mnuTargetSelectAndCopyAll.Image = ((System.Drawing.Image)(resources.GetObject("mnuTargetSelectAndCopyAll.Image")));
        this.mnuTargetSelectAndCopyAll.Name = "mnuTargetSelectAndCopyAll";
        this.mnuTargetSelectAndCopyAll.Size = new System.Drawing.Size(380, 26);
        this.mnuTargetSelectAndCopyAll.Text = "Select && Copy &All";
        this.mnuTargetSelectAndCopyAll.Click += this.mnuTargetSelectAndCopyAll_Click;
        //
        //mnuTargetClear
        //
        this.mnuTargetClear.Image = ((System.Drawing.Image)(resources.GetObject("mnuTargetClear.Image")));
        this.mnuTargetClear.Name = "mnuTargetClear";
        this.mnuTargetClear.Size = new System.Drawing.Size(380, 26);
        this.mnuTargetClear.Text = "C&lear";
        this.mnuTargetClear.Click += this.mnuTargetClear_Click;
        //
        //mnuTargetCopySelected
        //
        this.mnuTargetCopySelected.Name = "mnuTargetCopySelected";
        this.mnuTargetCopySelected.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C));
        this.mnuTargetCopySelected.Size = new System.Drawing.Size(380, 26);
        this.mnuTargetCopySelected.Text = "&Copy Selected Text";
        this.mnuTargetCopySelected.Click += this.mnuTargetCopySelected_Click;
        //
        //toolStripSeparator2
        //
        this.toolStripSeparator2.Name = "toolStripSeparator2";
        this.toolStripSeparator2.Size = new System.Drawing.Size(377, 6);
        //
        //mnuTargetSave
        //
        this.mnuTargetSave.Image = ((System.Drawing.Image)(resources.GetObject("mnuTargetSave.Image")));
        this.mnuTargetSave.Name = "mnuTargetSave";
        this.mnuTargetSave.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S));
        this.mnuTargetSave.Size = new System.Drawing.Size(380, 26);
        this.mnuTargetSave.Text = "&Save...";
        this.mnuTargetSave.Click += this.mnuTargetSave_Click;
        //
        //toolStripSeparator18
        //
        this.toolStripSeparator18.Name = "toolStripSeparator18";
        this.toolStripSeparator18.Size = new System.Drawing.Size(377, 6);
        //
        //mnuTargetFont
        //
        this.mnuTargetFont.Image = ((System.Drawing.Image)(resources.GetObject("mnuTargetFont.Image")));
        this.mnuTargetFont.Name = "mnuTargetFont";
        this.mnuTargetFont.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O));
        this.mnuTargetFont.Size = new System.Drawing.Size(380, 26);
        this.mnuTargetFont.Text = "F&ont...";
        this.mnuTargetFont.Click += this.mnuTargetFont_Click;
        //
        //mnuTargetColorCoding
        //
        this.mnuTargetColorCoding.Image = ((System.Drawing.Image)(resources.GetObject("mnuTargetColorCoding.Image")));
        this.mnuTargetColorCoding.Name = "mnuTargetColorCoding";
        this.mnuTargetColorCoding.Size = new System.Drawing.Size(380, 26);
        this.mnuTargetColorCoding.Text = "Color Coding...";
        this.mnuTargetColorCoding.Click += this.mnuTargetColorCoding_Click;
        //
        //toolStripSeparator3
        //
        this.toolStripSeparator3.Name = "toolStripSeparator3";
        this.toolStripSeparator3.Size = new System.Drawing.Size(377, 6);
        //
        //mnuTargetFind
        //
        this.mnuTargetFind.Image = ((System.Drawing.Image)(resources.GetObject("mnuTargetFind.Image")));
        this.mnuTargetFind.Name = "mnuTargetFind";
        this.mnuTargetFind.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F));
        this.mnuTargetFind.Size = new System.Drawing.Size(380, 26);
        this.mnuTargetFind.Text = "&Find...";
        this.mnuTargetFind.Click += this.mnuTargetFind_Click;
        //
        //mnuScrollOriginalCodeToSamePosition
        //
        this.mnuScrollOriginalCodeToSamePosition.Name = "mnuScrollOriginalCodeToSamePosition";
        this.mnuScrollOriginalCodeToSamePosition.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P));
        this.mnuScrollOriginalCodeToSamePosition.Size = new System.Drawing.Size(380, 26);
        this.mnuScrollOriginalCodeToSamePosition.Text = "Sc&roll Original Code to Same Position";
        this.mnuScrollOriginalCodeToSamePosition.Click += this.mnuScrollOriginalCodeToSamePosition_Click;
        //
        //splitter1
        //
        this.splitter1.BackColor = System.Drawing.SystemColors.Control;
        this.splitter1.Location = new System.Drawing.Point(425, 0);
        this.splitter1.MinExtra = SPLITTER_MIN_DIST;
        this.splitter1.MinSize = SPLITTER_MIN_DIST;
        this.splitter1.Name = "splitter1";
        this.splitter1.Size = new System.Drawing.Size(4, 368);
        this.splitter1.TabIndex = 46;
        this.splitter1.TabStop = false;
        this.splitter1.SplitterMoved += this.pnlSource1Target2_SplitterMoved;
        //
        //txtSourceCode
        //
        this.txtSourceCode.AcceptsTab = true;
        this.txtSourceCode.BackColor = System.Drawing.Color.White;
        this.txtSourceCode.ContextMenuStrip = this.ctxSourceRightClickMenu;
        this.txtSourceCode.DetectUrls = false;
        this.txtSourceCode.Dock = System.Windows.Forms.DockStyle.Left;
        this.txtSourceCode.Font = new System.Drawing.Font("Consolas", 10.2f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.txtSourceCode.HideSelection = false;
        this.txtSourceCode.Location = new System.Drawing.Point(0, 0);
        this.txtSourceCode.MaxLength = 2000000;
        this.txtSourceCode.Name = "txtSourceCode";
        this.txtSourceCode.Size = new System.Drawing.Size(425, 368);
        this.txtSourceCode.TabIndex = 1;
        this.txtSourceCode.Text = "";
        this.tipOriginalCode.SetToolTip(this.txtSourceCode, "Enter code to convert here");
        this.txtSourceCode.WordWrap = false;
        this.txtSourceCode.TextChanged += this.txtOriginalCode_TextChanged;
        this.txtSourceCode.Enter += this.txtOriginalCode_Enter;
        //
        //ctxSourceRightClickMenu
        //
        this.ctxSourceRightClickMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
        this.ctxSourceRightClickMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuSourceConvert,
			this.mnuSourceInsertFile,
			this.mnuSourceConvertFromClipboard,
			this.mnuSourceAssumedSnippetAssemblies,
			this.mnuSourceAssumedSnippetNamespaces,
			this.mnuSourceAssumeUsingNamespaceStd,
			this.mnuSourceAssumeImportJavaUtil,
			this.toolStripSeparator12,
			this.mnuCancelConversion,
			this.toolStripSeparator4,
			this.mnuSourceSelectAll,
			this.mnuSourceSelectAllAndCopy,
			this.mnuSourceClear,
			this.mnuSeparatorBeforeSamples,
			this.mnuSamples,
			this.toolStripSeparator14,
			this.mnuSourceFind,
			this.mnuScrollConvertedCodeToSamePosition,
			this.toolStripSeparator6,
			this.mnuSourceFont,
			this.toolStripSeparator16,
			this.mnuSourceCut,
			this.mnuSourceCopy,
			this.mnuSourcePaste,
			this.mnuSourceUndo});
        this.ctxSourceRightClickMenu.Name = "ctxSourceRightClickMenu";
        this.ctxSourceRightClickMenu.Size = new System.Drawing.Size(396, 534);
        //
        //mnuSourceConvert
        //
        this.mnuSourceConvert.Image = ((System.Drawing.Image)(resources.GetObject("mnuSourceConvert.Image")));
        this.mnuSourceConvert.Name = "mnuSourceConvert";
        this.mnuSourceConvert.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S));
        this.mnuSourceConvert.Size = new System.Drawing.Size(395, 26);
        this.mnuSourceConvert.Text = "Con&vert Snippet";
        this.mnuSourceConvert.Click += this.mnuSourceConvert_Click;
        //
        //mnuSourceInsertFile
        //
        this.mnuSourceInsertFile.Image = ((System.Drawing.Image)(resources.GetObject("mnuSourceInsertFile.Image")));
        this.mnuSourceInsertFile.Name = "mnuSourceInsertFile";
        this.mnuSourceInsertFile.Size = new System.Drawing.Size(395, 26);
        this.mnuSourceInsertFile.Text = "&Insert && Convert File...";
        this.mnuSourceInsertFile.Click += this.mnuSourceInsertFile_Click;
        //
        //mnuSourceConvertFromClipboard
        //
        this.mnuSourceConvertFromClipboard.Name = "mnuSourceConvertFromClipboard";
        this.mnuSourceConvertFromClipboard.ShortcutKeys = System.Windows.Forms.Keys.F5;
        this.mnuSourceConvertFromClipboard.Size = new System.Drawing.Size(395, 26);
        this.mnuSourceConvertFromClipboard.Text = "Co&nvert from Clipboard";
        this.mnuSourceConvertFromClipboard.Click += this.mnuSourceConvertFromClipboard_Click;
        //
        //mnuSourceAssumedSnippetAssemblies
        //
        this.mnuSourceAssumedSnippetAssemblies.Name = "mnuSourceAssumedSnippetAssemblies";
        this.mnuSourceAssumedSnippetAssemblies.Size = new System.Drawing.Size(395, 26);
        this.mnuSourceAssumedSnippetAssemblies.Text = "Assumed Snippet Assemblies...";
        this.mnuSourceAssumedSnippetAssemblies.Click += this.mnuAssumedAssemblies_Click;
        //
        //mnuSourceAssumedSnippetNamespaces
        //
        this.mnuSourceAssumedSnippetNamespaces.Name = "mnuSourceAssumedSnippetNamespaces";
        this.mnuSourceAssumedSnippetNamespaces.Size = new System.Drawing.Size(395, 26);
        this.mnuSourceAssumedSnippetNamespaces.Text = "Assumed Snippet Namespaces...";
        this.mnuSourceAssumedSnippetNamespaces.Click += this.mnuAssumedNamespaces_Click;
        //
        //mnuSourceAssumeUsingNamespaceStd
        //
        this.mnuSourceAssumeUsingNamespaceStd.Checked = true;
        this.mnuSourceAssumeUsingNamespaceStd.CheckOnClick = true;
        this.mnuSourceAssumeUsingNamespaceStd.CheckState = System.Windows.Forms.CheckState.Checked;
        this.mnuSourceAssumeUsingNamespaceStd.Name = "mnuSourceAssumeUsingNamespaceStd";
        this.mnuSourceAssumeUsingNamespaceStd.Size = new System.Drawing.Size(395, 26);
        this.mnuSourceAssumeUsingNamespaceStd.Text = "Assume 'using namespace std' for snippets";
        this.mnuSourceAssumeUsingNamespaceStd.Click += this.mnuAssumeUsingNamespaceStd_Click;
        //
        //mnuSourceAssumeImportJavaUtil
        //
        this.mnuSourceAssumeImportJavaUtil.Checked = true;
        this.mnuSourceAssumeImportJavaUtil.CheckOnClick = true;
        this.mnuSourceAssumeImportJavaUtil.CheckState = System.Windows.Forms.CheckState.Checked;
        this.mnuSourceAssumeImportJavaUtil.Name = "mnuSourceAssumeImportJavaUtil";
        this.mnuSourceAssumeImportJavaUtil.Size = new System.Drawing.Size(395, 26);
        this.mnuSourceAssumeImportJavaUtil.Text = "Assume 'import java.util.*' for snippets";
        this.mnuSourceAssumeImportJavaUtil.Click += this.mnuAssumeImportJavaUtil_Click;
        //
        //toolStripSeparator12
        //
        this.toolStripSeparator12.Name = "toolStripSeparator12";
        this.toolStripSeparator12.Size = new System.Drawing.Size(392, 6);
        //
        //mnuCancelConversion
        //
        this.mnuCancelConversion.Enabled = false;
        this.mnuCancelConversion.Image = ((System.Drawing.Image)(resources.GetObject("mnuCancelConversion.Image")));
        this.mnuCancelConversion.Name = "mnuCancelConversion";
        this.mnuCancelConversion.Size = new System.Drawing.Size(395, 26);
        this.mnuCancelConversion.Text = "Cancel the Conversion";
        this.mnuCancelConversion.Click += this.mnuCancelConversion_Click;
        //
        //toolStripSeparator4
        //
        this.toolStripSeparator4.Name = "toolStripSeparator4";
        this.toolStripSeparator4.Size = new System.Drawing.Size(392, 6);
        //
        //mnuSourceSelectAll
        //
        this.mnuSourceSelectAll.Name = "mnuSourceSelectAll";
        this.mnuSourceSelectAll.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A));
        this.mnuSourceSelectAll.Size = new System.Drawing.Size(395, 26);
        this.mnuSourceSelectAll.Text = "Select All";
        this.mnuSourceSelectAll.Click += this.mnuSourceSelectAll_Click;
        //
        //mnuSourceSelectAllAndCopy
        //
        this.mnuSourceSelectAllAndCopy.Name = "mnuSourceSelectAllAndCopy";
        this.mnuSourceSelectAllAndCopy.Size = new System.Drawing.Size(395, 26);
        this.mnuSourceSelectAllAndCopy.Text = "Select && Copy &All";
        this.mnuSourceSelectAllAndCopy.Click += this.mnuSourceSelectAllAndCopy_Click;
        //
        //mnuSourceClear
        //
        this.mnuSourceClear.Image = ((System.Drawing.Image)(resources.GetObject("mnuSourceClear.Image")));
        this.mnuSourceClear.Name = "mnuSourceClear";
        this.mnuSourceClear.Size = new System.Drawing.Size(395, 26);
        this.mnuSourceClear.Text = "C&lear";
        this.mnuSourceClear.Click += this.mnuSourceClear_Click;
        //
        //mnuSeparatorBeforeSamples
        //
        this.mnuSeparatorBeforeSamples.Name = "mnuSeparatorBeforeSamples";
        this.mnuSeparatorBeforeSamples.Size = new System.Drawing.Size(392, 6);
        //
        //mnuSamples
        //
        this.mnuSamples.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuSamplesHidden });
        this.mnuSamples.Name = "mnuSamples";
        this.mnuSamples.Size = new System.Drawing.Size(395, 26);
        this.mnuSamples.Text = "&Samples";
        //
        //mnuSamplesHidden
        //
        this.mnuSamplesHidden.Name = "mnuSamplesHidden";
        this.mnuSamplesHidden.Size = new System.Drawing.Size(133, 26);
        this.mnuSamplesHidden.Text = "Hidden";
        //
        //toolStripSeparator14
        //
        this.toolStripSeparator14.Name = "toolStripSeparator14";
        this.toolStripSeparator14.Size = new System.Drawing.Size(392, 6);
        //
        //mnuSourceFind
        //
        this.mnuSourceFind.Image = ((System.Drawing.Image)(resources.GetObject("mnuSourceFind.Image")));
        this.mnuSourceFind.Name = "mnuSourceFind";
        this.mnuSourceFind.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F));
        this.mnuSourceFind.Size = new System.Drawing.Size(395, 26);
        this.mnuSourceFind.Text = "&Find...";
        this.mnuSourceFind.Click += this.mnuSourceFind_Click;
        //
        //mnuScrollConvertedCodeToSamePosition
        //
        this.mnuScrollConvertedCodeToSamePosition.Name = "mnuScrollConvertedCodeToSamePosition";
        this.mnuScrollConvertedCodeToSamePosition.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P));
        this.mnuScrollConvertedCodeToSamePosition.Size = new System.Drawing.Size(395, 26);
        this.mnuScrollConvertedCodeToSamePosition.Text = "Sc&roll Converted Code to Same Position";
        this.mnuScrollConvertedCodeToSamePosition.Click += this.mnuScrollConvertedCodeToSamePosition_Click;
        //
        //toolStripSeparator6
        //
        this.toolStripSeparator6.Name = "toolStripSeparator6";
        this.toolStripSeparator6.Size = new System.Drawing.Size(392, 6);
        //
        //mnuSourceFont
        //
        this.mnuSourceFont.Image = ((System.Drawing.Image)(resources.GetObject("mnuSourceFont.Image")));
        this.mnuSourceFont.Name = "mnuSourceFont";
        this.mnuSourceFont.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O));
        this.mnuSourceFont.Size = new System.Drawing.Size(395, 26);
        this.mnuSourceFont.Text = "F&ont...";
        this.mnuSourceFont.Click += this.mnuSourceFont_Click;
        //
        //toolStripSeparator16
        //
        this.toolStripSeparator16.Name = "toolStripSeparator16";
        this.toolStripSeparator16.Size = new System.Drawing.Size(392, 6);
        //
        //mnuSourceCut
        //
        this.mnuSourceCut.Image = ((System.Drawing.Image)(resources.GetObject("mnuSourceCut.Image")));
        this.mnuSourceCut.Name = "mnuSourceCut";
        this.mnuSourceCut.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X));
        this.mnuSourceCut.Size = new System.Drawing.Size(395, 26);
        this.mnuSourceCut.Text = "Cu&t";
        this.mnuSourceCut.Click += this.mnuSourceCut_Click;
        //
        //mnuSourceCopy
        //
        this.mnuSourceCopy.Image = ((System.Drawing.Image)(resources.GetObject("mnuSourceCopy.Image")));
        this.mnuSourceCopy.Name = "mnuSourceCopy";
        this.mnuSourceCopy.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C));
        this.mnuSourceCopy.Size = new System.Drawing.Size(395, 26);
        this.mnuSourceCopy.Text = "&Copy";
        this.mnuSourceCopy.Click += this.mnuSourceCopy_Click;
        //
        //mnuSourcePaste
        //
        this.mnuSourcePaste.Image = ((System.Drawing.Image)(resources.GetObject("mnuSourcePaste.Image")));
        this.mnuSourcePaste.Name = "mnuSourcePaste";
        this.mnuSourcePaste.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V));
        this.mnuSourcePaste.Size = new System.Drawing.Size(395, 26);
        this.mnuSourcePaste.Text = "&Paste";
        this.mnuSourcePaste.Click += this.mnuSourcePaste_Click;
        //
        //mnuSourceUndo
        //
        this.mnuSourceUndo.Name = "mnuSourceUndo";
        this.mnuSourceUndo.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z));
        this.mnuSourceUndo.Size = new System.Drawing.Size(395, 26);
        this.mnuSourceUndo.Text = "&Undo";
        this.mnuSourceUndo.Click += this.mnuSourceUndo_Click;
        //
        //tipOriginalCode
        //
        this.tipOriginalCode.Popup += this.tipOriginalCode_Popup;
        //
        //menuStrip1
        //
        this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
        this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem1,
			this.toolStripMenuItem2,
			this.mnuOptionsHeader,
			this.toolStripMenuItem4,
			this.helpToolStripMenuItem});
        this.menuStrip1.Location = new System.Drawing.Point(0, 0);
        this.menuStrip1.Name = "menuStrip1";
        this.menuStrip1.Size = new System.Drawing.Size(908, 28);
        this.menuStrip1.TabIndex = 44;
        this.menuStrip1.Text = "menuStrip1";
        //
        //toolStripMenuItem1
        //
        this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuSave,
			this.toolStripSeparator8,
			this.mnuExportSettingsToBackupFile,
			this.mnuImportSettingsFromBackupFile,
			this.toolStripSeparator15,
			this.mnuExit});
        this.toolStripMenuItem1.Name = "toolStripMenuItem1";
        this.toolStripMenuItem1.Size = new System.Drawing.Size(44, 24);
        this.toolStripMenuItem1.Text = "&File";
        //
        //mnuSave
        //
        this.mnuSave.Image = ((System.Drawing.Image)(resources.GetObject("mnuSave.Image")));
        this.mnuSave.Name = "mnuSave";
        this.mnuSave.Size = new System.Drawing.Size(310, 26);
        this.mnuSave.Text = "&Save Output...";
        this.mnuSave.Click += this.mnuSave_Click;
        //
        //toolStripSeparator8
        //
        this.toolStripSeparator8.Name = "toolStripSeparator8";
        this.toolStripSeparator8.Size = new System.Drawing.Size(307, 6);
        //
        //mnuExportSettingsToBackupFile
        //
        this.mnuExportSettingsToBackupFile.Name = "mnuExportSettingsToBackupFile";
        this.mnuExportSettingsToBackupFile.Size = new System.Drawing.Size(310, 26);
        this.mnuExportSettingsToBackupFile.Text = "&Export Settings to Backup File...";
        this.mnuExportSettingsToBackupFile.Click += this.mnuExportSettingsToBackupFile_Click;
        //
        //mnuImportSettingsFromBackupFile
        //
        this.mnuImportSettingsFromBackupFile.Name = "mnuImportSettingsFromBackupFile";
        this.mnuImportSettingsFromBackupFile.Size = new System.Drawing.Size(310, 26);
        this.mnuImportSettingsFromBackupFile.Text = "&Import Settings from Backup File...";
        this.mnuImportSettingsFromBackupFile.Click += this.mnuImportSettingsFromBackupFile_Click;
        //
        //toolStripSeparator15
        //
        this.toolStripSeparator15.Name = "toolStripSeparator15";
        this.toolStripSeparator15.Size = new System.Drawing.Size(307, 6);
        //
        //mnuExit
        //
        this.mnuExit.Name = "mnuExit";
        this.mnuExit.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4));
        this.mnuExit.Size = new System.Drawing.Size(310, 26);
        this.mnuExit.Text = "E&xit";
        this.mnuExit.Click += this.mnuExit_Click;
        //
        //toolStripMenuItem2
        //
        this.toolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuCut,
			this.mnuCopy,
			this.mnuPaste,
			this.mnuUndo,
			this.toolStripSeparator9,
			this.mnuClear,
			this.mnuSelectAndCopyConvertedCodeViaMainMenu,
			this.toolStripSeparator10,
			this.mnuInsertFile,
			this.mnuAssumedSnippetAssembliesViaMainMenu,
			this.mnuAssumedSnippetNamespacesViaMainMenu,
			this.mnuAssumeUsingNamespaceStdViaMainMenu,
			this.mnuAssumeImportJavaUtilViaMainMenu,
			this.toolStripSeparator5,
			this.mnuSnippetSourceFontViaMainMenu,
			this.mnuSnippetTargetFontViaMainMenu,
			this.mnuColorCodingViaMainMenu,
			this.toolStripSeparator17,
			this.mnuFind,
			this.mnuFindAgain});
        this.toolStripMenuItem2.Name = "toolStripMenuItem2";
        this.toolStripMenuItem2.Size = new System.Drawing.Size(47, 24);
        this.toolStripMenuItem2.Text = "&Edit";
        //
        //mnuCut
        //
        this.mnuCut.Image = ((System.Drawing.Image)(resources.GetObject("mnuCut.Image")));
        this.mnuCut.Name = "mnuCut";
        this.mnuCut.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X));
        this.mnuCut.Size = new System.Drawing.Size(365, 26);
        this.mnuCut.Text = "Cu&t";
        this.mnuCut.Click += this.mnuCut_Click;
        //
        //mnuCopy
        //
        this.mnuCopy.Image = ((System.Drawing.Image)(resources.GetObject("mnuCopy.Image")));
        this.mnuCopy.Name = "mnuCopy";
        this.mnuCopy.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C));
        this.mnuCopy.Size = new System.Drawing.Size(365, 26);
        this.mnuCopy.Text = "&Copy";
        this.mnuCopy.Click += this.mnuCopy_Click;
        //
        //mnuPaste
        //
        this.mnuPaste.Image = ((System.Drawing.Image)(resources.GetObject("mnuPaste.Image")));
        this.mnuPaste.Name = "mnuPaste";
        this.mnuPaste.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V));
        this.mnuPaste.Size = new System.Drawing.Size(365, 26);
        this.mnuPaste.Text = "&Paste";
        this.mnuPaste.Click += this.mnuPaste_Click;
        //
        //mnuUndo
        //
        this.mnuUndo.Name = "mnuUndo";
        this.mnuUndo.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z));
        this.mnuUndo.Size = new System.Drawing.Size(365, 26);
        this.mnuUndo.Text = "&Undo";
        this.mnuUndo.Click += this.mnuUndo_Click;
        //
        //toolStripSeparator9
        //
        this.toolStripSeparator9.Name = "toolStripSeparator9";
        this.toolStripSeparator9.Size = new System.Drawing.Size(362, 6);
        //
        //mnuClear
        //
        this.mnuClear.Image = ((System.Drawing.Image)(resources.GetObject("mnuClear.Image")));
        this.mnuClear.Name = "mnuClear";
        this.mnuClear.Size = new System.Drawing.Size(365, 26);
        this.mnuClear.Text = "C&lear all Text";
        this.mnuClear.Click += this.mnuClear_Click;
        //
        //mnuSelectAndCopyConvertedCodeViaMainMenu
        //
        this.mnuSelectAndCopyConvertedCodeViaMainMenu.Image = ((System.Drawing.Image)(resources.GetObject("mnuSelectAndCopyConvertedCodeViaMainMenu.Image")));
        this.mnuSelectAndCopyConvertedCodeViaMainMenu.Name = "mnuSelectAndCopyConvertedCodeViaMainMenu";
        this.mnuSelectAndCopyConvertedCodeViaMainMenu.Size = new System.Drawing.Size(365, 26);
        this.mnuSelectAndCopyConvertedCodeViaMainMenu.Text = "Select && Copy &All Converted Code";
        this.mnuSelectAndCopyConvertedCodeViaMainMenu.Click += this.mnuSelectAndCopyConvertedCodeViaMainMenu_Click;
        //
        //toolStripSeparator10
        //
        this.toolStripSeparator10.Name = "toolStripSeparator10";
        this.toolStripSeparator10.Size = new System.Drawing.Size(362, 6);
        //
        //mnuInsertFile
        //
        this.mnuInsertFile.Image = ((System.Drawing.Image)(resources.GetObject("mnuInsertFile.Image")));
        this.mnuInsertFile.Name = "mnuInsertFile";
        this.mnuInsertFile.Size = new System.Drawing.Size(365, 26);
        this.mnuInsertFile.Text = "&Insert && Convert File...";
        this.mnuInsertFile.Click += this.mnuInsertFile_Click;
        //
        //mnuAssumedSnippetAssembliesViaMainMenu
        //
        this.mnuAssumedSnippetAssembliesViaMainMenu.Name = "mnuAssumedSnippetAssembliesViaMainMenu";
        this.mnuAssumedSnippetAssembliesViaMainMenu.Size = new System.Drawing.Size(365, 26);
        this.mnuAssumedSnippetAssembliesViaMainMenu.Text = "Assumed Snippet Assemblies...";
        this.mnuAssumedSnippetAssembliesViaMainMenu.Click += this.mnuAssumedAssemblies_Click;
        //
        //mnuAssumedSnippetNamespacesViaMainMenu
        //
        this.mnuAssumedSnippetNamespacesViaMainMenu.Name = "mnuAssumedSnippetNamespacesViaMainMenu";
        this.mnuAssumedSnippetNamespacesViaMainMenu.Size = new System.Drawing.Size(365, 26);
        this.mnuAssumedSnippetNamespacesViaMainMenu.Text = "Assumed Snippet Namespaces...";
        this.mnuAssumedSnippetNamespacesViaMainMenu.Click += this.mnuAssumedNamespaces_Click;
        //
        //mnuAssumeUsingNamespaceStdViaMainMenu
        //
        this.mnuAssumeUsingNamespaceStdViaMainMenu.Checked = true;
        this.mnuAssumeUsingNamespaceStdViaMainMenu.CheckOnClick = true;
        this.mnuAssumeUsingNamespaceStdViaMainMenu.CheckState = System.Windows.Forms.CheckState.Checked;
        this.mnuAssumeUsingNamespaceStdViaMainMenu.Name = "mnuAssumeUsingNamespaceStdViaMainMenu";
        this.mnuAssumeUsingNamespaceStdViaMainMenu.Size = new System.Drawing.Size(365, 26);
        this.mnuAssumeUsingNamespaceStdViaMainMenu.Text = "Assume 'using namespace std' for snippets";
        this.mnuAssumeUsingNamespaceStdViaMainMenu.Click += this.mnuAssumeUsingNamespaceStd_Click;
        //
        //mnuAssumeImportJavaUtilViaMainMenu
        //
        this.mnuAssumeImportJavaUtilViaMainMenu.Checked = true;
        this.mnuAssumeImportJavaUtilViaMainMenu.CheckOnClick = true;
        this.mnuAssumeImportJavaUtilViaMainMenu.CheckState = System.Windows.Forms.CheckState.Checked;
        this.mnuAssumeImportJavaUtilViaMainMenu.Name = "mnuAssumeImportJavaUtilViaMainMenu";
        this.mnuAssumeImportJavaUtilViaMainMenu.Size = new System.Drawing.Size(365, 26);
        this.mnuAssumeImportJavaUtilViaMainMenu.Text = "Assume 'import java.util.*' for snippets";
        this.mnuAssumeImportJavaUtilViaMainMenu.Click += this.mnuAssumeImportJavaUtil_Click;
        //
        //toolStripSeparator5
        //
        this.toolStripSeparator5.Name = "toolStripSeparator5";
        this.toolStripSeparator5.Size = new System.Drawing.Size(362, 6);
        //
        //mnuSnippetSourceFontViaMainMenu
        //
        this.mnuSnippetSourceFontViaMainMenu.Name = "mnuSnippetSourceFontViaMainMenu";
        this.mnuSnippetSourceFontViaMainMenu.Size = new System.Drawing.Size(365, 26);
        this.mnuSnippetSourceFontViaMainMenu.Text = "Snippet Source Code Font...";
        this.mnuSnippetSourceFontViaMainMenu.Click += this.mnuSnippetSourceFontViaMainMenu_Click;
        //
        //mnuSnippetTargetFontViaMainMenu
        //
        this.mnuSnippetTargetFontViaMainMenu.Name = "mnuSnippetTargetFontViaMainMenu";
        this.mnuSnippetTargetFontViaMainMenu.Size = new System.Drawing.Size(365, 26);
        this.mnuSnippetTargetFontViaMainMenu.Text = "Snippet Target Code Font...";
        this.mnuSnippetTargetFontViaMainMenu.Click += this.mnuSnippetTargetFontViaMainMenu_Click;
        //
        //mnuColorCodingViaMainMenu
        //
        this.mnuColorCodingViaMainMenu.Image = ((System.Drawing.Image)(resources.GetObject("mnuColorCodingViaMainMenu.Image")));
        this.mnuColorCodingViaMainMenu.Name = "mnuColorCodingViaMainMenu";
        this.mnuColorCodingViaMainMenu.Size = new System.Drawing.Size(365, 26);
        this.mnuColorCodingViaMainMenu.Text = "Snippet Target Color Coding...";
        this.mnuColorCodingViaMainMenu.Click += this.mnuColorCodingViaMainMenu_Click;
        //
        //toolStripSeparator17
        //
        this.toolStripSeparator17.Name = "toolStripSeparator17";
        this.toolStripSeparator17.Size = new System.Drawing.Size(362, 6);
        //
        //mnuFind
        //
        this.mnuFind.Image = ((System.Drawing.Image)(resources.GetObject("mnuFind.Image")));
        this.mnuFind.Name = "mnuFind";
        this.mnuFind.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F));
        this.mnuFind.Size = new System.Drawing.Size(365, 26);
        this.mnuFind.Text = "&Find...";
        this.mnuFind.Click += this.mnuFind_Click;
        //
        //mnuFindAgain
        //
        this.mnuFindAgain.Name = "mnuFindAgain";
        this.mnuFindAgain.ShortcutKeys = System.Windows.Forms.Keys.F3;
        this.mnuFindAgain.Size = new System.Drawing.Size(365, 26);
        this.mnuFindAgain.Text = "Find Again";
        this.mnuFindAgain.Click += this.mnuFindAgain_Click;
        //
        //mnuOptionsHeader
        //
        this.mnuOptionsHeader.Name = "mnuOptionsHeader";
        this.mnuOptionsHeader.Size = new System.Drawing.Size(73, 24);
        this.mnuOptionsHeader.Text = "&Options";
        //
        //toolStripMenuItem4
        //
        this.toolStripMenuItem4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuConvertProject,
			this.mnuConvertFolder,
			this.mnuConvertSnippet,
			this.mnuQuickFolderConvert,
			this.mnuConvertGroup,
			this.mnuTests});
        this.toolStripMenuItem4.Name = "toolStripMenuItem4";
        this.toolStripMenuItem4.Size = new System.Drawing.Size(72, 24);
        this.toolStripMenuItem4.Text = "&Convert";
        //
        //mnuConvertProject
        //
        this.mnuConvertProject.Name = "mnuConvertProject";
        this.mnuConvertProject.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P));
        this.mnuConvertProject.Size = new System.Drawing.Size(271, 26);
        this.mnuConvertProject.Text = "Convert &Project";
        //
        //mnuConvertFolder
        //
        this.mnuConvertFolder.Name = "mnuConvertFolder";
        this.mnuConvertFolder.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F));
        this.mnuConvertFolder.Size = new System.Drawing.Size(271, 26);
        this.mnuConvertFolder.Text = "Convert &Folder";
        this.mnuConvertFolder.Click += this.mnuConvertFolder_Click;
        //
        //mnuConvertSnippet
        //
        this.mnuConvertSnippet.Name = "mnuConvertSnippet";
        this.mnuConvertSnippet.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S));
        this.mnuConvertSnippet.Size = new System.Drawing.Size(271, 26);
        this.mnuConvertSnippet.Text = "Convert &Snippet";
        this.mnuConvertSnippet.Click += this.mnuConvertSnippet_Click;
        //
        //mnuQuickFolderConvert
        //
        this.mnuQuickFolderConvert.Name = "mnuQuickFolderConvert";
        this.mnuQuickFolderConvert.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Q));
        this.mnuQuickFolderConvert.Size = new System.Drawing.Size(271, 26);
        this.mnuQuickFolderConvert.Text = "Quick Folder Convert";
        this.mnuQuickFolderConvert.Visible = false;
        //
        //mnuConvertGroup
        //
        this.mnuConvertGroup.Name = "mnuConvertGroup";
        this.mnuConvertGroup.Size = new System.Drawing.Size(271, 26);
        this.mnuConvertGroup.Text = "Convert &Group";
        //
        //mnuTests
        //
        this.mnuTests.Name = "mnuTests";
        this.mnuTests.Size = new System.Drawing.Size(271, 26);
        this.mnuTests.Text = "Tests";
        //
        //helpToolStripMenuItem
        //
        this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuHelpContents,
			this.toolStripSeparator7,
			this.mnuOrderPremiumEdition,
			this.mnuEnterPremiumEditionCode,
			this.mnuSeparatorAfterOrderItem,
			this.mnuUpdates,
			this.mnuLicenseAgreement,
			this.mnuDeactivateRegCode,
			this.toolStripSeparator11,
			this.mnuWebSite,
			this.mnuContactSupport,
			this.toolStripSeparator13,
			this.mnuAbout});
        this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
        this.helpToolStripMenuItem.Size = new System.Drawing.Size(53, 24);
        this.helpToolStripMenuItem.Text = "&Help";
        //
        //mnuHelpContents
        //
        this.mnuHelpContents.Image = ((System.Drawing.Image)(resources.GetObject("mnuHelpContents.Image")));
        this.mnuHelpContents.Name = "mnuHelpContents";
        this.mnuHelpContents.ShortcutKeys = System.Windows.Forms.Keys.F1;
        this.mnuHelpContents.Size = new System.Drawing.Size(305, 26);
        this.mnuHelpContents.Text = "&Help...";
        this.mnuHelpContents.Click += this.mnuHelpContents_Click;
        //
        //toolStripSeparator7
        //
        this.toolStripSeparator7.Name = "toolStripSeparator7";
        this.toolStripSeparator7.Size = new System.Drawing.Size(302, 6);
        //
        //mnuOrderPremiumEdition
        //
        this.mnuOrderPremiumEdition.Image = ((System.Drawing.Image)(resources.GetObject("mnuOrderPremiumEdition.Image")));
        this.mnuOrderPremiumEdition.Name = "mnuOrderPremiumEdition";
        this.mnuOrderPremiumEdition.Size = new System.Drawing.Size(305, 26);
        this.mnuOrderPremiumEdition.Text = "&Order the Premium Edition...";
        this.mnuOrderPremiumEdition.Click += this.mnuOrderPremiumEdition_Click;
        //
        //mnuEnterPremiumEditionCode
        //
        this.mnuEnterPremiumEditionCode.Image = ((System.Drawing.Image)(resources.GetObject("mnuEnterPremiumEditionCode.Image")));
        this.mnuEnterPremiumEditionCode.Name = "mnuEnterPremiumEditionCode";
        this.mnuEnterPremiumEditionCode.Size = new System.Drawing.Size(305, 26);
        this.mnuEnterPremiumEditionCode.Text = "&Enter the Premium Edition Code...";
        this.mnuEnterPremiumEditionCode.Click += this.mnuEnterPremiumEditionCode_Click;
        //
        //mnuSeparatorAfterOrderItem
        //
        this.mnuSeparatorAfterOrderItem.Name = "mnuSeparatorAfterOrderItem";
        this.mnuSeparatorAfterOrderItem.Size = new System.Drawing.Size(302, 6);
        //
        //mnuUpdates
        //
        this.mnuUpdates.Image = ((System.Drawing.Image)(resources.GetObject("mnuUpdates.Image")));
        this.mnuUpdates.Name = "mnuUpdates";
        this.mnuUpdates.Size = new System.Drawing.Size(305, 26);
        this.mnuUpdates.Text = "&Updates...";
        this.mnuUpdates.Click += this.mnuUpdates_Click;
        //
        //mnuLicenseAgreement
        //
        this.mnuLicenseAgreement.Name = "mnuLicenseAgreement";
        this.mnuLicenseAgreement.Size = new System.Drawing.Size(305, 26);
        this.mnuLicenseAgreement.Text = "&License Agreement...";
        this.mnuLicenseAgreement.Click += this.mnuLicenseAgreement_Click;
        //
        //mnuDeactivateRegCode
        //
        this.mnuDeactivateRegCode.Name = "mnuDeactivateRegCode";
        this.mnuDeactivateRegCode.Size = new System.Drawing.Size(305, 26);
        this.mnuDeactivateRegCode.Text = "Deactivate Premium Edition...";
        this.mnuDeactivateRegCode.Click += this.mnuDeactivateRegCode_Click;
        //
        //toolStripSeparator11
        //
        this.toolStripSeparator11.Name = "toolStripSeparator11";
        this.toolStripSeparator11.Size = new System.Drawing.Size(302, 6);
        //
        //mnuWebSite
        //
        this.mnuWebSite.Name = "mnuWebSite";
        this.mnuWebSite.Size = new System.Drawing.Size(305, 26);
        this.mnuWebSite.Text = "Our &Web Site...";
        this.mnuWebSite.Click += this.mnuWebSite_Click;
        //
        //mnuContactSupport
        //
        this.mnuContactSupport.Name = "mnuContactSupport";
        this.mnuContactSupport.Size = new System.Drawing.Size(305, 26);
        this.mnuContactSupport.Text = "&Contact Support...";
        this.mnuContactSupport.Click += this.mnuContactSupport_Click;
        //
        //toolStripSeparator13
        //
        this.toolStripSeparator13.Name = "toolStripSeparator13";
        this.toolStripSeparator13.Size = new System.Drawing.Size(302, 6);
        //
        //mnuAbout
        //
        this.mnuAbout.Name = "mnuAbout";
        this.mnuAbout.Size = new System.Drawing.Size(305, 26);
        this.mnuAbout.Text = "&About...";
        this.mnuAbout.Click += this.mnuAbout_Click;
        //
        //toolStrip1
        //
        this.toolStrip1.AllowMerge = false;
        this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
        this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tbConvert,
			this.tbCancel,
			this.tbPaste,
			this.tbInsertFile,
			this.tbSelectAndCopyAllConvertedCode,
			this.tbClear,
			this.tbSave,
			this.tbFind,
			this.tbSeparator1,
			this.tbOptionsDropDown,
			this.tbHelp,
			this.tbNewBuild,
			this.tbSeparator2,
			this.tbOutputLabel,
			this.tbOutputStructure,
			this.tbOutputLanguage,
			this.tbUnlockPremiumEdition});
        this.toolStrip1.Location = new System.Drawing.Point(0, 28);
        this.toolStrip1.Name = "toolStrip1";
        this.toolStrip1.Size = new System.Drawing.Size(908, 28);
        this.toolStrip1.TabIndex = 45;
        this.toolStrip1.Text = "toolStrip1";
        this.toolStrip1.ItemClicked += this.toolStrip1_ItemClicked;
        //
        //tbConvert
        //
        this.tbConvert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.tbConvert.Image = ((System.Drawing.Image)(resources.GetObject("tbConvert.Image")));
        this.tbConvert.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tbConvert.Name = "tbConvert";
        this.tbConvert.Size = new System.Drawing.Size(24, 25);
        this.tbConvert.ToolTipText = "Convert code";
        //
        //tbCancel
        //
        this.tbCancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.tbCancel.Enabled = false;
        this.tbCancel.Image = ((System.Drawing.Image)(resources.GetObject("tbCancel.Image")));
        this.tbCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tbCancel.Name = "tbCancel";
        this.tbCancel.Size = new System.Drawing.Size(24, 25);
        this.tbCancel.ToolTipText = "Cancel the conversion";
        //
        //tbPaste
        //
        this.tbPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.tbPaste.Image = ((System.Drawing.Image)(resources.GetObject("tbPaste.Image")));
        this.tbPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tbPaste.Name = "tbPaste";
        this.tbPaste.Size = new System.Drawing.Size(24, 25);
        this.tbPaste.ToolTipText = "Paste code snippet";
        //
        //tbInsertFile
        //
        this.tbInsertFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.tbInsertFile.Image = ((System.Drawing.Image)(resources.GetObject("tbInsertFile.Image")));
        this.tbInsertFile.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tbInsertFile.Name = "tbInsertFile";
        this.tbInsertFile.Size = new System.Drawing.Size(24, 25);
        this.tbInsertFile.ToolTipText = "Insert file & convert";
        //
        //tbSelectAndCopyAllConvertedCode
        //
        this.tbSelectAndCopyAllConvertedCode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.tbSelectAndCopyAllConvertedCode.Image = ((System.Drawing.Image)(resources.GetObject("tbSelectAndCopyAllConvertedCode.Image")));
        this.tbSelectAndCopyAllConvertedCode.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tbSelectAndCopyAllConvertedCode.Name = "tbSelectAndCopyAllConvertedCode";
        this.tbSelectAndCopyAllConvertedCode.Size = new System.Drawing.Size(24, 25);
        this.tbSelectAndCopyAllConvertedCode.ToolTipText = "Select & copy all converted code";
        //
        //tbClear
        //
        this.tbClear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.tbClear.Image = ((System.Drawing.Image)(resources.GetObject("tbClear.Image")));
        this.tbClear.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tbClear.Name = "tbClear";
        this.tbClear.Size = new System.Drawing.Size(24, 25);
        this.tbClear.ToolTipText = "Clear all text";
        //
        //tbSave
        //
        this.tbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.tbSave.Image = ((System.Drawing.Image)(resources.GetObject("tbSave.Image")));
        this.tbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tbSave.Name = "tbSave";
        this.tbSave.Size = new System.Drawing.Size(24, 25);
        this.tbSave.ToolTipText = "Save converted output";
        //
        //tbFind
        //
        this.tbFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.tbFind.Image = ((System.Drawing.Image)(resources.GetObject("tbFind.Image")));
        this.tbFind.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tbFind.Name = "tbFind";
        this.tbFind.Size = new System.Drawing.Size(24, 25);
        this.tbFind.ToolTipText = "Find";
        //
        //tbSeparator1
        //
        this.tbSeparator1.Name = "tbSeparator1";
        this.tbSeparator1.Size = new System.Drawing.Size(6, 28);
        //
        //tbOptionsDropDown
        //
        this.tbOptionsDropDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.tbOptionsDropDown.Image = ((System.Drawing.Image)(resources.GetObject("tbOptionsDropDown.Image")));
        this.tbOptionsDropDown.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tbOptionsDropDown.Name = "tbOptionsDropDown";
        this.tbOptionsDropDown.Size = new System.Drawing.Size(34, 25);
        this.tbOptionsDropDown.Tag = "";
        this.tbOptionsDropDown.ToolTipText = "Options";
        //
        //tbHelp
        //
        this.tbHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.tbHelp.Image = ((System.Drawing.Image)(resources.GetObject("tbHelp.Image")));
        this.tbHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tbHelp.Name = "tbHelp";
        this.tbHelp.Size = new System.Drawing.Size(24, 25);
        this.tbHelp.ToolTipText = "Help for the current tab";
        //
        //tbNewBuild
        //
        this.tbNewBuild.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.tbNewBuild.Image = ((System.Drawing.Image)(resources.GetObject("tbNewBuild.Image")));
        this.tbNewBuild.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tbNewBuild.Name = "tbNewBuild";
        this.tbNewBuild.Size = new System.Drawing.Size(24, 25);
        this.tbNewBuild.ToolTipText = "Update to the newest build";
        //
        //tbSeparator2
        //
        this.tbSeparator2.Name = "tbSeparator2";
        this.tbSeparator2.Size = new System.Drawing.Size(6, 28);
        //
        //tbOutputLabel
        //
        this.tbOutputLabel.Name = "tbOutputLabel";
        this.tbOutputLabel.Size = new System.Drawing.Size(58, 25);
        this.tbOutputLabel.Text = "Output:";
        //
        //tbOutputStructure
        //
        this.tbOutputStructure.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.tbOutputStructure.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.tbOutputStructure.Name = "cboOutputStructure";
        this.tbOutputStructure.Size = new System.Drawing.Size(140, 28);
        //
        //tbOutputLanguage
        //
        this.tbOutputLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.tbOutputLanguage.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.tbOutputLanguage.Name = "cboOutputLanguage";
        this.tbOutputLanguage.Size = new System.Drawing.Size(112, 28);
        //
        //tbUnlockPremiumEdition
        //
        this.tbUnlockPremiumEdition.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.tbUnlockPremiumEdition.AutoToolTip = false;
        this.tbUnlockPremiumEdition.Image = ((System.Drawing.Image)(resources.GetObject("tbUnlockPremiumEdition.Image")));
        this.tbUnlockPremiumEdition.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tbUnlockPremiumEdition.Name = "tbUnlockPremiumEdition";
        this.tbUnlockPremiumEdition.Size = new System.Drawing.Size(217, 25);
        this.tbUnlockPremiumEdition.Text = "&Unlock the Premium Edition";
        this.tbUnlockPremiumEdition.Click += this.tbUnlockPremiumEdition_Click;
        //
        //frmMain
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(96.0f, 96.0f);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.ClientSize = new System.Drawing.Size(908, 519);
        this.Controls.Add(this.toolStrip1);
        this.Controls.Add(this.menuStrip1);
        this.Controls.Add(this.tabMain);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MinimumSize = new System.Drawing.Size(833, 493);
        this.Name = "frmMain";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Closing += this.frmMain_Closing;
        this.Load += this.frmMain_Load;
        this.Shown += this.frmMain_Shown;
        this.Resize += this.frmMain_Resize;
        this.tabMain.ResumeLayout(false);
        this.tabAggregate.ResumeLayout(false);
        this.tabAggregate.PerformLayout();
        this.contextMenuStrip1.ResumeLayout(false);
        this.tabSnippet.ResumeLayout(false);
        this.pnlSource1Target2.ResumeLayout(false);
        this.ctxTargetRightClickMenu.ResumeLayout(false);
        this.ctxSourceRightClickMenu.ResumeLayout(false);
        this.menuStrip1.ResumeLayout(false);
        this.menuStrip1.PerformLayout();
        this.toolStrip1.ResumeLayout(false);
        this.toolStrip1.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

	#region  Enums 

	private enum TargetFolderType
	{
		ProjectOrSolutionSource,
		FolderSource
	}

	private enum TabPages
	{
		Aggregate,
		Snippet
	}

	#endregion
}
