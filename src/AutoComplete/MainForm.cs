/*
 * A document window pairs a text editor with an output list and routes the File, Edit, Run and
 * Help commands from the menus, toolbar and context menu to shared handlers. The file commands go
 * through CheckSaveState, SaveCurrentFile and BrowseSaveFile. Every change of the current path
 * goes through the CurrentFile setter, which also recomputes the read-only flag and swaps the
 * toolbar Save and Save As buttons. Run commands lock the interface with SetRunning, clear the
 * output list and hand the editor text to the compiler or automaton form, with AppendOutput
 * collecting each output line. Editor events refresh which commands are enabled, and Help commands
 * start viewer processes that are tracked in Children so closing the form can close them.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Diagnostics;
using JALRIBEX;

namespace AutoComplete
{
    using System.Collections.Generic;

    public class MainForm : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem menuFile;
        private System.Windows.Forms.ToolStripMenuItem menuFileNew;
        private System.Windows.Forms.ToolStripMenuItem menuFileOpen;
        private System.Windows.Forms.ToolStripMenuItem menuFileSave;
        private System.Windows.Forms.ToolStripMenuItem menuFileSaveAs;
        private System.Windows.Forms.ToolStripSeparator menuFileSeparator;
        private System.Windows.Forms.ToolStripMenuItem menuFileExit;
        private System.Windows.Forms.ToolStripMenuItem menuEdit;
        private System.Windows.Forms.ToolStripMenuItem menuEditUndo;
        private System.Windows.Forms.ToolStripMenuItem menuEditRedo;
        private System.Windows.Forms.ToolStripSeparator menuEditSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuEditCut;
        private System.Windows.Forms.ToolStripMenuItem menuEditCopy;
        private System.Windows.Forms.ToolStripMenuItem menuEditPaste;
        private System.Windows.Forms.ToolStripMenuItem menuEditDelete;
        private System.Windows.Forms.ToolStripSeparator menuEditSeparator2;
        private System.Windows.Forms.ToolStripMenuItem menuEditGoTo;
        private System.Windows.Forms.ToolStripMenuItem menuEditSelectAll;
        private System.Windows.Forms.ToolStripMenuItem menuRun;
        private System.Windows.Forms.ToolStripMenuItem menuRunAnalyze;
        private System.Windows.Forms.ToolStripSeparator menuRunSeparator;
        private System.Windows.Forms.ToolStripMenuItem menuRunStructured;
        private System.Windows.Forms.ToolStripMenuItem menuRunAutomaton;
        private System.Windows.Forms.ToolStripMenuItem menuHelp;
        private System.Windows.Forms.ToolStripMenuItem menuHelpLog;
        private System.Windows.Forms.ToolStripSeparator menuHelpSeparator2;
        private System.Windows.Forms.ToolStripMenuItem menuHelpAbout;
        private System.Windows.Forms.ListBox outputList;
        private System.Windows.Forms.Label outputLabel;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolNew;
        private System.Windows.Forms.ToolStripButton toolOpen;
        private System.Windows.Forms.ToolStripButton toolSave;
        private System.Windows.Forms.ToolStripSeparator toolSeparator1;
        private System.Windows.Forms.ToolStripButton toolCut;
        private System.Windows.Forms.ToolStripButton toolCopy;
        private System.Windows.Forms.ToolStripButton toolPaste;
        private System.Windows.Forms.ToolStripSeparator toolSeparator2;
        private System.Windows.Forms.ToolStripButton toolUndo;
        private System.Windows.Forms.ToolStripButton toolRedo;
        private System.Windows.Forms.ToolStripSeparator toolSeparator3;
        private System.Windows.Forms.ToolStripButton toolRunAnalyze;
        private System.Windows.Forms.ToolStripButton toolRunStructured;
        private System.Windows.Forms.ToolStripButton toolRunAutomaton;
        private System.Windows.Forms.ToolStripSeparator toolSeparator5;
        private System.Windows.Forms.ToolStripButton toolHelp;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.ToolStripMenuItem menuEditFind;
        private System.Windows.Forms.ToolStripMenuItem menuEditFindNext;
        private System.Windows.Forms.ToolStripMenuItem menuEditReplace;
        private System.Windows.Forms.ToolStripSeparator menuEditSeparator3;
        private System.Windows.Forms.ToolStripButton toolFind;
        private System.Windows.Forms.ContextMenuStrip editorContextMenu;
        private System.Windows.Forms.ToolStripMenuItem contextUndo;
        private System.Windows.Forms.ToolStripMenuItem contextRedo;
        private System.Windows.Forms.ToolStripSeparator contextSeparator2;
        private System.Windows.Forms.ToolStripMenuItem contextCut;
        private System.Windows.Forms.ToolStripMenuItem contextCopy;
        private System.Windows.Forms.ToolStripMenuItem contextPaste;
        private System.Windows.Forms.ToolStripMenuItem contextDelete;
        private System.Windows.Forms.ToolStripSeparator contextSeparator3;
        private System.Windows.Forms.ToolStripMenuItem contextSelectAll;
        private System.Windows.Forms.ToolStripSeparator toolSeparator4;
        private System.Windows.Forms.ToolStripMenuItem menuRunCompiled;
        private System.Windows.Forms.ToolStripSeparator contextSeparator1;
        private System.Windows.Forms.ToolStripMenuItem contextRepair;
        private SuggestionTextBox editor;
        private System.Windows.Forms.ToolStripMenuItem menuRunGotoOnly;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private System.Windows.Forms.ToolStripStatusLabel statusPosition;
        private System.Windows.Forms.ToolStripStatusLabel statusLine;
        private System.Windows.Forms.ToolStripStatusLabel statusLength;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripMenuItem menuHelpManual;
        private System.Windows.Forms.ToolStripButton toolSaveAs;
        private System.Windows.Forms.ToolStripMenuItem menuHelpContents;
        private System.Windows.Forms.ToolStripSeparator menuHelpSeparator1;

        /// <summary>
        /// Help viewer processes started by this form. Every access takes a lock on the list
        /// because Exited handlers remove entries from another thread while FormClosing iterates
        /// it.
        /// </summary>
        private readonly List<Process> Children = new List<Process>();
    	/// <summary>
    	/// Backing field for CurrentFile; an empty string marks an untitled document, and the code
    	/// compares against "" rather than null.
    	/// </summary>
    	string currentFilePath = "";
        /// <summary>
        /// True when the current file has the read-only attribute; SaveCurrentFile then diverts to
        /// the Save As dialog instead of overwriting.
        /// </summary>
        private bool isReadOnly;
    	/// <summary>
    	/// Last state applied by SetUserInterfaceEnabled, so repeated TextChanged events that keep
    	/// the same emptiness skip reassigning every Enabled property.
    	/// </summary>
    	private bool uiEnabled = true;
    	/// <summary>
    	/// Cached CanRedo, CanUndo and has-selection states from the last refresh. They start true
    	/// to match the controls' default Enabled state, so the first refresh from MainForm_Load
    	/// disables whatever the empty editor cannot do.
    	/// </summary>
    	bool OldCanRedo = true;
    	bool OldCanUndo = true;
    	bool OldCanCutCopyDelete = true;
        /// <summary>
        /// Created once in the constructor around the editor and reused by Find, Find Next and
        /// Replace, which show these instances rather than create new ones.
        /// </summary>
        FindForm SearchForm;
        ReplaceForm ReplaceForm;
        /// <summary>
        /// One instance serves every run command; menuRunCompiled calls RunCompiledProgram on it
        /// without compiling the editor text first.
        /// </summary>
        Pseudo_Compiler Compiler;
        CanvasForm AutomatonForm;

    	/// <summary>
    	/// Disposes the designer container, which owns the context menu passed to it in
    	/// InitializeComponent, then lets the base Form dispose its child controls.
    	/// </summary>
    	protected override void Dispose(bool disposing)
        {
    		if (disposing)
            {
    			if (this.components != null)
                {
    				this.components.Dispose();
    			}
    		}
    		base.Dispose(disposing);
    	}

    	/// <summary>
    	/// Creates every control, sets layout, text and shortcuts, and attaches handlers. Toolbar
    	/// buttons and context items reuse the menu handlers, so each command has one
    	/// implementation. toolSaveAs starts hidden and the CurrentFile setter swaps it with
    	/// toolSave. Layout is suspended while items are added and resumed at the end, so the form
    	/// lays out once instead of after every addition.
    	/// </summary>
    	private void InitializeComponent()
        {
    		this.components = new System.ComponentModel.Container();
    		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileNew = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.menuFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuEditCut = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuEditFind = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditFindNext = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditReplace = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditGoTo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEditSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuEditSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRun = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRunAnalyze = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRunCompiled = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRunSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.menuRunStructured = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRunGotoOnly = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRunAutomaton = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpContents = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuHelpLog = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpManual = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.outputList = new System.Windows.Forms.ListBox();
            this.outputLabel = new System.Windows.Forms.Label();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolNew = new System.Windows.Forms.ToolStripButton();
            this.toolOpen = new System.Windows.Forms.ToolStripButton();
            this.toolSave = new System.Windows.Forms.ToolStripButton();
            this.toolSaveAs = new System.Windows.Forms.ToolStripButton();
            this.toolSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolCut = new System.Windows.Forms.ToolStripButton();
            this.toolCopy = new System.Windows.Forms.ToolStripButton();
            this.toolPaste = new System.Windows.Forms.ToolStripButton();
            this.toolSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolUndo = new System.Windows.Forms.ToolStripButton();
            this.toolRedo = new System.Windows.Forms.ToolStripButton();
            this.toolFind = new System.Windows.Forms.ToolStripButton();
            this.toolSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolRunAnalyze = new System.Windows.Forms.ToolStripButton();
            this.toolSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolRunStructured = new System.Windows.Forms.ToolStripButton();
            this.toolRunAutomaton = new System.Windows.Forms.ToolStripButton();
            this.toolSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolHelp = new System.Windows.Forms.ToolStripButton();
            this.editorContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.contextRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.contextSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.contextRepair = new System.Windows.Forms.ToolStripMenuItem();
            this.contextSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.contextCut = new System.Windows.Forms.ToolStripMenuItem();
            this.contextCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.contextPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.contextDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.contextSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.contextSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.editor = new SuggestionTextBox();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusPosition = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLine = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLength = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.menuStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.editorContextMenu.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            this.menuStrip.Items.AddRange(new ToolStripItem[] { this.menuFile, this.menuEdit, this.menuRun, this.menuHelp });
    		this.menuStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
    		this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(624, 26);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "";
            this.menuFile.DropDownItems.AddRange(new ToolStripItem[] { this.menuFileNew, this.menuFileOpen, this.menuFileSave, this.menuFileSaveAs, this.menuFileSeparator, this.menuFileExit });
            this.menuFile.Name = "menuFile";
            this.menuFile.Size = new System.Drawing.Size(85, 22);
            this.menuFile.Text = "ファイル(&F)";
            this.menuFileNew.Image = global::JALRIBEX.Properties.Resources.NewDocumentHS;
            this.menuFileNew.Name = "menuFileNew";
            this.menuFileNew.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N);
            this.menuFileNew.Size = new System.Drawing.Size(238, 22);
            this.menuFileNew.Text = "新規作成(&N)";
            this.menuFileNew.Click += new System.EventHandler(this.menuFileNew_Click);
            this.menuFileOpen.Image = global::JALRIBEX.Properties.Resources.openHS;
            this.menuFileOpen.Name = "menuFileOpen";
            this.menuFileOpen.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O);
            this.menuFileOpen.Size = new System.Drawing.Size(238, 22);
            this.menuFileOpen.Text = "開く(&O)...";
            this.menuFileOpen.Click += new System.EventHandler(this.menuFileOpen_Click);
            this.menuFileSave.Image = global::JALRIBEX.Properties.Resources.saveHS;
            this.menuFileSave.Name = "menuFileSave";
            this.menuFileSave.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S);
            this.menuFileSave.Size = new System.Drawing.Size(238, 22);
            this.menuFileSave.Text = "上書き保存(&S)";
            this.menuFileSave.Click += new System.EventHandler(this.menuFileSave_Click);
            this.menuFileSaveAs.Image = global::JALRIBEX.Properties.Resources.SaveAsHH;
            this.menuFileSaveAs.ImageTransparentColor = System.Drawing.Color.Black;
            this.menuFileSaveAs.Name = "menuFileSaveAs";
            this.menuFileSaveAs.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D);
            this.menuFileSaveAs.Size = new System.Drawing.Size(238, 22);
            this.menuFileSaveAs.Text = "名前を付けて保存(&A)...";
            this.menuFileSaveAs.Click += new System.EventHandler(this.menuFileSaveAs_Click);
            this.menuFileSeparator.Name = "menuFileSeparator";
            this.menuFileSeparator.Size = new System.Drawing.Size(235, 6);
            this.menuFileExit.ImageTransparentColor = System.Drawing.Color.White;
            this.menuFileExit.Name = "menuFileExit";
            this.menuFileExit.ShortcutKeys = (System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4);
            this.menuFileExit.Size = new System.Drawing.Size(238, 22);
            this.menuFileExit.Text = "終了(&X)";
            this.menuFileExit.Click += new System.EventHandler(this.menuFileExit_Click);
            this.menuEdit.DropDownItems.AddRange(new ToolStripItem[] { this.menuEditUndo, this.menuEditRedo, this.menuEditSeparator1, this.menuEditCut, this.menuEditCopy, this.menuEditPaste, this.menuEditDelete, this.menuEditSeparator2, this.menuEditFind, this.menuEditFindNext, this.menuEditReplace, this.menuEditGoTo, this.menuEditSeparator3, this.menuEditSelectAll });
            this.menuEdit.Name = "menuEdit";
            this.menuEdit.Size = new System.Drawing.Size(61, 22);
            this.menuEdit.Text = "編集(&E)";
            this.menuEditUndo.BackColor = System.Drawing.SystemColors.Control;
            this.menuEditUndo.Image = global::JALRIBEX.Properties.Resources.Edit_UndoHS;
            this.menuEditUndo.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.menuEditUndo.Name = "menuEditUndo";
            this.menuEditUndo.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z);
            this.menuEditUndo.Size = new System.Drawing.Size(215, 22);
            this.menuEditUndo.Text = "元に戻す(&U)";
            this.menuEditUndo.Click += new System.EventHandler(this.menuEditUndo_Click);
            this.menuEditRedo.Image = global::JALRIBEX.Properties.Resources.Edit_RedoHS;
            this.menuEditRedo.Name = "menuEditRedo";
            this.menuEditRedo.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y);
            this.menuEditRedo.Size = new System.Drawing.Size(215, 22);
            this.menuEditRedo.Text = "やり直し(&R)";
            this.menuEditRedo.Click += new System.EventHandler(this.menuEditRedo_Click);
            this.menuEditSeparator1.Name = "menuEditSeparator1";
            this.menuEditSeparator1.Size = new System.Drawing.Size(212, 6);
            this.menuEditCut.Image = global::JALRIBEX.Properties.Resources.CutHS;
            this.menuEditCut.Name = "menuEditCut";
            this.menuEditCut.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X);
            this.menuEditCut.Size = new System.Drawing.Size(215, 22);
            this.menuEditCut.Text = "切り取り(&T)";
            this.menuEditCut.Click += new System.EventHandler(this.menuEditCut_Click);
            this.menuEditCopy.Image = global::JALRIBEX.Properties.Resources.CopyHS;
            this.menuEditCopy.Name = "menuEditCopy";
            this.menuEditCopy.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C);
            this.menuEditCopy.Size = new System.Drawing.Size(215, 22);
            this.menuEditCopy.Text = "コピー(&C)";
            this.menuEditCopy.Click += new System.EventHandler(this.menuEditCopy_Click);
            this.menuEditPaste.Image = global::JALRIBEX.Properties.Resources.PasteHS;
            this.menuEditPaste.Name = "menuEditPaste";
            this.menuEditPaste.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V);
            this.menuEditPaste.Size = new System.Drawing.Size(215, 22);
            this.menuEditPaste.Text = "貼り付け(&P)";
            this.menuEditPaste.Click += new System.EventHandler(this.menuEditPaste_Click);
            this.menuEditDelete.Image = global::JALRIBEX.Properties.Resources.DeleteHS;
            this.menuEditDelete.Name = "menuEditDelete";
            this.menuEditDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.menuEditDelete.Size = new System.Drawing.Size(215, 22);
            this.menuEditDelete.Text = "削除(&D)";
            this.menuEditDelete.Click += new System.EventHandler(this.menuEditDelete_Click);
            this.menuEditSeparator2.Name = "menuEditSeparator2";
            this.menuEditSeparator2.Size = new System.Drawing.Size(212, 6);
            this.menuEditFind.Image = global::JALRIBEX.Properties.Resources.Search;
            this.menuEditFind.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.menuEditFind.Name = "menuEditFind";
            this.menuEditFind.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F);
            this.menuEditFind.Size = new System.Drawing.Size(215, 22);
            this.menuEditFind.Text = "検索(&F)...";
            this.menuEditFind.Click += new System.EventHandler(this.menuEditFind_Click);
            this.menuEditFindNext.Name = "menuEditFindNext";
            this.menuEditFindNext.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.menuEditFindNext.Size = new System.Drawing.Size(215, 22);
            this.menuEditFindNext.Text = "次を検索(&N)";
            this.menuEditFindNext.Click += new System.EventHandler(this.menuEditFindNext_Click);
            this.menuEditReplace.Name = "menuEditReplace";
            this.menuEditReplace.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H);
            this.menuEditReplace.Size = new System.Drawing.Size(215, 22);
            this.menuEditReplace.Text = "置換(&H)...";
            this.menuEditReplace.Click += new System.EventHandler(this.menuEditReplace_Click);
            this.menuEditGoTo.Name = "menuEditGoTo";
            this.menuEditGoTo.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G);
            this.menuEditGoTo.Size = new System.Drawing.Size(215, 22);
            this.menuEditGoTo.Text = "指定行へ移動(&G)...";
            this.menuEditGoTo.Click += new System.EventHandler(this.menuEditGoTo_Click);
            this.menuEditSeparator3.Name = "menuEditSeparator3";
            this.menuEditSeparator3.Size = new System.Drawing.Size(212, 6);
            this.menuEditSelectAll.Name = "menuEditSelectAll";
            this.menuEditSelectAll.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A);
            this.menuEditSelectAll.Size = new System.Drawing.Size(215, 22);
            this.menuEditSelectAll.Text = "すべて選択(&A)";
            this.menuEditSelectAll.Click += new System.EventHandler(this.menuEditSelectAll_Click);
            this.menuRun.DropDownItems.AddRange(new ToolStripItem[] { this.menuRunAnalyze, this.menuRunCompiled, this.menuRunSeparator, this.menuRunStructured, this.menuRunGotoOnly, this.menuRunAutomaton });
            this.menuRun.Name = "menuRun";
            this.menuRun.Size = new System.Drawing.Size(98, 22);
            this.menuRun.Text = "実行(&R)";
            this.menuRunAnalyze.Image = global::JALRIBEX.Properties.Resources.PlayHS;
            this.menuRunAnalyze.Name = "menuRunAnalyze";
            this.menuRunAnalyze.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.menuRunAnalyze.Size = new System.Drawing.Size(234, 22);
            this.menuRunAnalyze.Text = "解析実行(&A)";
            this.menuRunAnalyze.Click += new System.EventHandler(this.menuRunAnalyze_Click);
            this.menuRunCompiled.Name = "menuRunCompiled";
            this.menuRunCompiled.Size = new System.Drawing.Size(234, 22);
            this.menuRunCompiled.Text = "解析済みプログラムを実行(&C)";
            this.menuRunCompiled.Click += new System.EventHandler(this.menuRunCompiled_Click);
            this.menuRunSeparator.Name = "menuRunSeparator";
            this.menuRunSeparator.Size = new System.Drawing.Size(231, 6);
            this.menuRunStructured.Image = global::JALRIBEX.Properties.Resources.Control_ActiveDocumentHost;
            this.menuRunStructured.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.menuRunStructured.Name = "menuRunStructured";
            this.menuRunStructured.Size = new System.Drawing.Size(234, 22);
            this.menuRunStructured.Text = "構造実行(&S)";
            this.menuRunStructured.Click += new System.EventHandler(this.menuRunStructured_Click);
            this.menuRunGotoOnly.Image = global::JALRIBEX.Properties.Resources.Control_ActiveDocumentHost;
            this.menuRunGotoOnly.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.menuRunGotoOnly.Name = "menuRunGotoOnly";
            this.menuRunGotoOnly.Size = new System.Drawing.Size(234, 22);
            this.menuRunGotoOnly.Text = "GOTO文限定実行(&G)";
            this.menuRunGotoOnly.Click += new System.EventHandler(this.menuRunGotoOnly_Click);
            this.menuRunAutomaton.Image = global::JALRIBEX.Properties.Resources.RelationshipsHS;
            this.menuRunAutomaton.Name = "menuRunAutomaton";
            this.menuRunAutomaton.Size = new System.Drawing.Size(234, 22);
            this.menuRunAutomaton.Text = "自動機(&M)";
            this.menuRunAutomaton.Click += new System.EventHandler(this.menuRunAutomaton_Click);
            this.menuHelp.DropDownItems.AddRange(new ToolStripItem[] { this.menuHelpContents, this.menuHelpSeparator1, this.menuHelpLog, this.menuHelpManual, this.menuHelpSeparator2, this.menuHelpAbout });
            this.menuHelp.Name = "menuHelp";
            this.menuHelp.Size = new System.Drawing.Size(75, 22);
            this.menuHelp.Text = "ヘルプ(&H)";
            this.menuHelpContents.Image = global::JALRIBEX.Properties.Resources.Help;
            this.menuHelpContents.Name = "menuHelpContents";
            this.menuHelpContents.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.menuHelpContents.Size = new System.Drawing.Size(212, 22);
            this.menuHelpContents.Text = "目次(&C)";
            this.menuHelpContents.Click += new System.EventHandler(this.menuHelpContents_Click);
            this.menuHelpSeparator1.Name = "menuHelpSeparator1";
            this.menuHelpSeparator1.Size = new System.Drawing.Size(209, 6);
            this.menuHelpLog.Image = global::JALRIBEX.Properties.Resources.Book_openHS;
            this.menuHelpLog.ImageTransparentColor = System.Drawing.Color.Black;
            this.menuHelpLog.Name = "menuHelpLog";
            this.menuHelpLog.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.menuHelpLog.Size = new System.Drawing.Size(212, 22);
            this.menuHelpLog.Text = "更新履歴(&L)";
            this.menuHelpLog.Click += new System.EventHandler(this.menuHelpLog_Click);
            this.menuHelpManual.Image = global::JALRIBEX.Properties.Resources.hakase;
            this.menuHelpManual.Name = "menuHelpManual";
            this.menuHelpManual.ShortcutKeys = System.Windows.Forms.Keys.F4;
            this.menuHelpManual.Size = new System.Drawing.Size(212, 22);
            this.menuHelpManual.Text = "マニュアル(&M)";
            this.menuHelpManual.Click += new System.EventHandler(this.menuHelpManual_Click);
            this.menuHelpSeparator2.Name = "menuHelpSeparator2";
            this.menuHelpSeparator2.Size = new System.Drawing.Size(209, 6);
            this.menuHelpAbout.Name = "menuHelpAbout";
            this.menuHelpAbout.Size = new System.Drawing.Size(212, 22);
            this.menuHelpAbout.Text = "バージョン情報(&A)...";
            this.menuHelpAbout.Click += new System.EventHandler(this.menuHelpAbout_Click);
            this.outputList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outputList.FormattingEnabled = true;
            this.outputList.ItemHeight = 12;
            this.outputList.Location = new System.Drawing.Point(0, 12);
            this.outputList.Name = "outputList";
            this.outputList.Size = new System.Drawing.Size(624, 112);
            this.outputList.TabIndex = 6;
            this.outputLabel.AutoSize = true;
            this.outputLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.outputLabel.Location = new System.Drawing.Point(0, 0);
            this.outputLabel.Name = "outputLabel";
            this.outputLabel.Size = new System.Drawing.Size(130, 12);
            this.outputLabel.TabIndex = 3;
            this.outputLabel.Text = "";
            this.toolStrip.Items.AddRange(new ToolStripItem[] { this.toolNew, this.toolOpen, this.toolSave, this.toolSaveAs, this.toolSeparator1, this.toolCut, this.toolCopy, this.toolPaste, this.toolSeparator2, this.toolUndo, this.toolRedo, this.toolFind, this.toolSeparator3, this.toolRunAnalyze, this.toolSeparator4, this.toolRunStructured, this.toolRunAutomaton, this.toolSeparator5, this.toolHelp });
            this.toolStrip.Location = new System.Drawing.Point(0, 26);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(624, 25);
            this.toolStrip.TabIndex = 7;
            this.toolStrip.Text = "";
            this.toolNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolNew.Image = global::JALRIBEX.Properties.Resources.NewDocumentHS;
            this.toolNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolNew.Name = "toolNew";
            this.toolNew.Size = new System.Drawing.Size(23, 22);
            this.toolNew.Text = "";
            this.toolNew.ToolTipText = "新規作成";
            this.toolNew.Click += new System.EventHandler(this.menuFileNew_Click);
            this.toolOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolOpen.Image = global::JALRIBEX.Properties.Resources.openHS;
            this.toolOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolOpen.Name = "toolOpen";
            this.toolOpen.Size = new System.Drawing.Size(23, 22);
            this.toolOpen.Text = "";
            this.toolOpen.ToolTipText = "開く";
            this.toolOpen.Click += new System.EventHandler(this.menuFileOpen_Click);
            this.toolSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolSave.Image = global::JALRIBEX.Properties.Resources.saveHS;
            this.toolSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolSave.Name = "toolSave";
            this.toolSave.Size = new System.Drawing.Size(23, 22);
            this.toolSave.Text = "";
            this.toolSave.ToolTipText = "上書き保存";
            this.toolSave.Click += new System.EventHandler(this.menuFileSave_Click);
            this.toolSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolSaveAs.Image = global::JALRIBEX.Properties.Resources.SaveAsHH;
            this.toolSaveAs.ImageTransparentColor = System.Drawing.Color.Black;
            this.toolSaveAs.Name = "toolSaveAs";
            this.toolSaveAs.Size = new System.Drawing.Size(23, 22);
            this.toolSaveAs.Text = "";
            this.toolSaveAs.ToolTipText = "名前を付けて保存";
            this.toolSaveAs.Visible = false;
            this.toolSaveAs.Click += new System.EventHandler(this.menuFileSaveAs_Click);
            this.toolSeparator1.Name = "toolSeparator1";
            this.toolSeparator1.Size = new System.Drawing.Size(6, 25);
            this.toolCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolCut.Image = global::JALRIBEX.Properties.Resources.CutHS;
            this.toolCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolCut.Name = "toolCut";
            this.toolCut.Size = new System.Drawing.Size(23, 22);
            this.toolCut.Text = "";
            this.toolCut.ToolTipText = "切り取り";
            this.toolCut.Click += new System.EventHandler(this.menuEditCut_Click);
            this.toolCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolCopy.Image = global::JALRIBEX.Properties.Resources.CopyHS;
            this.toolCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolCopy.Name = "toolCopy";
            this.toolCopy.Size = new System.Drawing.Size(23, 22);
            this.toolCopy.Text = "";
            this.toolCopy.ToolTipText = "コピー";
            this.toolCopy.Click += new System.EventHandler(this.menuEditCopy_Click);
            this.toolPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolPaste.Image = global::JALRIBEX.Properties.Resources.PasteHS;
            this.toolPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolPaste.Name = "toolPaste";
            this.toolPaste.Size = new System.Drawing.Size(23, 22);
            this.toolPaste.Text = "";
            this.toolPaste.ToolTipText = "貼り付け";
            this.toolPaste.Click += new System.EventHandler(this.menuEditPaste_Click);
            this.toolSeparator2.Name = "toolSeparator2";
            this.toolSeparator2.Size = new System.Drawing.Size(6, 25);
            this.toolUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolUndo.Image = global::JALRIBEX.Properties.Resources.Edit_UndoHS;
            this.toolUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolUndo.Name = "toolUndo";
            this.toolUndo.Size = new System.Drawing.Size(23, 22);
            this.toolUndo.Text = "";
            this.toolUndo.ToolTipText = "元に戻す";
            this.toolUndo.Click += new System.EventHandler(this.menuEditUndo_Click);
            this.toolRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolRedo.Image = global::JALRIBEX.Properties.Resources.Edit_RedoHS;
            this.toolRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolRedo.Name = "toolRedo";
            this.toolRedo.Size = new System.Drawing.Size(23, 22);
            this.toolRedo.Text = "";
            this.toolRedo.ToolTipText = "やり直し";
            this.toolRedo.Click += new System.EventHandler(this.menuEditRedo_Click);
            this.toolFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolFind.Image = global::JALRIBEX.Properties.Resources.Search;
            this.toolFind.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolFind.Name = "toolFind";
            this.toolFind.Size = new System.Drawing.Size(23, 22);
            this.toolFind.Text = "";
            this.toolFind.ToolTipText = "検索";
            this.toolFind.Click += new System.EventHandler(this.menuEditFind_Click);
            this.toolSeparator3.Name = "toolSeparator3";
            this.toolSeparator3.Size = new System.Drawing.Size(6, 25);
            this.toolRunAnalyze.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolRunAnalyze.Image = global::JALRIBEX.Properties.Resources.PlayHS;
            this.toolRunAnalyze.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolRunAnalyze.Name = "toolRunAnalyze";
            this.toolRunAnalyze.Size = new System.Drawing.Size(23, 22);
            this.toolRunAnalyze.Text = "";
            this.toolRunAnalyze.ToolTipText = "解析実行";
            this.toolRunAnalyze.Click += new System.EventHandler(this.menuRunAnalyze_Click);
            this.toolSeparator4.Name = "toolSeparator4";
            this.toolSeparator4.Size = new System.Drawing.Size(6, 25);
            this.toolRunStructured.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolRunStructured.Image = global::JALRIBEX.Properties.Resources.Control_ActiveDocumentHost;
            this.toolRunStructured.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolRunStructured.Name = "toolRunStructured";
            this.toolRunStructured.Size = new System.Drawing.Size(23, 22);
            this.toolRunStructured.Text = "";
            this.toolRunStructured.ToolTipText = "構造実行";
            this.toolRunStructured.Click += new System.EventHandler(this.menuRunStructured_Click);
            this.toolRunAutomaton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolRunAutomaton.Image = global::JALRIBEX.Properties.Resources.RelationshipsHS;
            this.toolRunAutomaton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolRunAutomaton.Name = "toolRunAutomaton";
            this.toolRunAutomaton.Size = new System.Drawing.Size(23, 22);
            this.toolRunAutomaton.Text = "";
            this.toolRunAutomaton.ToolTipText = "自動機";
            this.toolRunAutomaton.Click += new System.EventHandler(this.menuRunAutomaton_Click);
            this.toolSeparator5.Name = "toolSeparator5";
            this.toolSeparator5.Size = new System.Drawing.Size(6, 25);
            this.toolHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolHelp.Image = global::JALRIBEX.Properties.Resources.Help;
            this.toolHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolHelp.Name = "toolHelp";
            this.toolHelp.Size = new System.Drawing.Size(23, 22);
            this.toolHelp.Text = "";
            this.toolHelp.ToolTipText = "目次";
            this.toolHelp.Click += new System.EventHandler(this.menuHelpContents_Click);
            this.editorContextMenu.Items.AddRange(new ToolStripItem[] { this.contextUndo, this.contextRedo, this.contextSeparator1, this.contextRepair, this.contextSeparator2, this.contextCut, this.contextCopy, this.contextPaste, this.contextDelete, this.contextSeparator3, this.contextSelectAll });
            this.editorContextMenu.Name = "contextMenu1";
            this.editorContextMenu.Size = new System.Drawing.Size(167, 198);
            this.contextUndo.Image = global::JALRIBEX.Properties.Resources.Edit_UndoHS;
            this.contextUndo.Name = "contextUndo";
            this.contextUndo.Size = new System.Drawing.Size(166, 22);
            this.contextUndo.Text = "元に戻す(&U)";
            this.contextUndo.Click += new System.EventHandler(this.menuEditUndo_Click);
            this.contextRedo.Image = global::JALRIBEX.Properties.Resources.Edit_RedoHS;
            this.contextRedo.Name = "contextRedo";
            this.contextRedo.Size = new System.Drawing.Size(166, 22);
            this.contextRedo.Text = "やり直し(&R)";
            this.contextRedo.Click += new System.EventHandler(this.menuEditRedo_Click);
            this.contextSeparator1.Name = "contextSeparator1";
            this.contextSeparator1.Size = new System.Drawing.Size(163, 6);
            this.contextRepair.Name = "contextRepair";
            this.contextRepair.Size = new System.Drawing.Size(166, 22);
            this.contextRepair.Text = "候補を表示(&L)";
            this.contextRepair.Click += new System.EventHandler(this.menuEditRepair_Click);
            this.contextSeparator2.Name = "contextSeparator2";
            this.contextSeparator2.Size = new System.Drawing.Size(163, 6);
            this.contextCut.Image = global::JALRIBEX.Properties.Resources.CutHS;
            this.contextCut.Name = "contextCut";
            this.contextCut.Size = new System.Drawing.Size(166, 22);
            this.contextCut.Text = "切り取り(&T)";
            this.contextCut.Click += new System.EventHandler(this.menuEditCut_Click);
            this.contextCopy.Image = global::JALRIBEX.Properties.Resources.CopyHS;
            this.contextCopy.Name = "contextCopy";
            this.contextCopy.Size = new System.Drawing.Size(166, 22);
            this.contextCopy.Text = "コピー(&C)";
            this.contextCopy.Click += new System.EventHandler(this.menuEditCopy_Click);
            this.contextPaste.Image = global::JALRIBEX.Properties.Resources.PasteHS;
            this.contextPaste.Name = "contextPaste";
            this.contextPaste.Size = new System.Drawing.Size(166, 22);
            this.contextPaste.Text = "貼り付け(&P)";
            this.contextPaste.Click += new System.EventHandler(this.menuEditPaste_Click);
            this.contextDelete.Image = global::JALRIBEX.Properties.Resources.DeleteHS;
            this.contextDelete.Name = "contextDelete";
            this.contextDelete.Size = new System.Drawing.Size(166, 22);
            this.contextDelete.Text = "削除(&D)";
            this.contextDelete.Click += new System.EventHandler(this.menuEditDelete_Click);
            this.contextSeparator3.Name = "contextSeparator3";
            this.contextSeparator3.Size = new System.Drawing.Size(163, 6);
            this.contextSelectAll.Name = "contextSelectAll";
            this.contextSelectAll.Size = new System.Drawing.Size(166, 22);
            this.contextSelectAll.Text = "すべて選択(&A)";
            this.contextSelectAll.Click += new System.EventHandler(this.menuEditSelectAll_Click);
            this.openFileDialog.FileName = "";
            this.openFileDialog.Filter = "Structure-Focused εditor Document (*.SARAP)|*.SARAP|All Files (*.*)|*.*";
            this.openFileDialog.Title = "";
            this.saveFileDialog.DefaultExt = "SARAP";
            this.saveFileDialog.Filter = "Structure-Focused εditor Document (*.SARAP)|*.SARAP|All Files (*.*)|*.*";
            this.saveFileDialog.Title = "";
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 51);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer.Panel1.Controls.Add(this.editor);
            this.splitContainer.Panel2.Controls.Add(this.outputList);
            this.splitContainer.Panel2.Controls.Add(this.outputLabel);
            this.splitContainer.Size = new System.Drawing.Size(624, 369);
            this.splitContainer.SplitterDistance = 231;
            this.splitContainer.TabIndex = 9;
            this.editor.AcceptsTab = true;
            this.editor.AllowDrop = true;
            this.editor.ContextMenuStrip = this.editorContextMenu;
            this.editor.DetectUrls = false;
            this.editor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.editor.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.editor.HideSelection = false;
            this.editor.Location = new System.Drawing.Point(0, 0);
            this.editor.Name = "editor";
            this.editor.Size = new System.Drawing.Size(624, 231);
            this.editor.TabIndex = 8;
            this.editor.TabStop = false;
            this.editor.Text = "";
            this.editor.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDropFile);
            this.editor.SelectionChanged += new System.EventHandler(this.editor_SelectionChanged);
            this.editor.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnterFile);
            this.editor.ModifiedChanged += new System.EventHandler(this.editor_ModifiedChanged);
            this.editor.TextChanged += new System.EventHandler(this.editor_TextChanged);
            this.statusLabel.AutoSize = false;
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(134, 18);
            this.statusLabel.Text = "";
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.statusPosition.Name = "statusPosition";
            this.statusPosition.Size = new System.Drawing.Size(80, 18);
            this.statusPosition.Text = "";
            this.statusLine.Name = "statusLine";
            this.statusLine.Size = new System.Drawing.Size(44, 18);
            this.statusLine.Text = "";
            this.statusLength.Name = "statusLength";
            this.statusLength.Size = new System.Drawing.Size(68, 18);
            this.statusLength.Text = "";
            this.statusStrip.Items.AddRange(new ToolStripItem[] { this.statusLabel, this.statusPosition, this.statusLine, this.statusLength });
            this.statusStrip.Location = new System.Drawing.Point(0, 420);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(624, 23);
            this.statusStrip.TabIndex = 4;
            this.statusStrip.Text = "";
            this.AllowDrop = true;
    		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
    		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    		this.ClientSize = new System.Drawing.Size(624, 443);
    		this.Controls.Add(this.splitContainer);
    		this.Controls.Add(this.toolStrip);
    		this.Controls.Add(this.menuStrip);
    		this.Controls.Add(this.statusStrip);
    		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
    		this.MainMenuStrip = this.menuStrip;
    		this.Name = "JALRIBEX";
    		this.Text = "JALRIBEX";
    		this.Load += new System.EventHandler(this.MainForm_Load);
    		this.Activated += new System.EventHandler(this.MainForm_Activated);
    		this.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDropFile);
    		this.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnterFile);
    		this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
    		this.menuStrip.ResumeLayout(false);
    		this.menuStrip.PerformLayout();
    		this.toolStrip.ResumeLayout(false);
    		this.toolStrip.PerformLayout();
    		this.editorContextMenu.ResumeLayout(false);
    		this.splitContainer.Panel1.ResumeLayout(false);
    		this.splitContainer.Panel2.ResumeLayout(false);
    		this.splitContainer.Panel2.PerformLayout();
    		this.splitContainer.ResumeLayout(false);
    		this.statusStrip.ResumeLayout(false);
    		this.statusStrip.PerformLayout();
    		this.ResumeLayout(false);
    		this.PerformLayout();
    	}

        /// <summary>
        /// InitializeComponent must run first because the find and replace forms receive the editor
        /// field, which is null until it is created there.
        /// </summary>
        public MainForm()
        {
            this.InitializeComponent();
            this.SearchForm = new FindForm(editor);
            this.ReplaceForm = new ReplaceForm(editor);
            this.Compiler = new JALRIBEX.Pseudo_Compiler();
            this.AutomatonForm = new CanvasForm();
        }

        /// <summary>
        /// Invokes the three editor handlers once with null arguments, which they ignore, so the
        /// menus, toolbar, status bar and title match the empty document before any editor event
        /// has fired.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            editor_TextChanged(null, null);
            editor_SelectionChanged(null, null);
            editor_ModifiedChanged(null, null);
        }

        /// <summary>
        /// The close is cancelled when the user cancels the save prompt or a Save As dialog. Only
        /// when closing goes ahead is each tracked viewer asked to close its main window.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = !CheckSaveState();
            if (e.Cancel) return;
            lock (Children) foreach (var child in Children)
            {
                child.CloseMainWindow();
            }
        }

        /// <summary>
        /// Output sink passed to the compiler and the automaton form; selecting the newest item
        /// scrolls the list so the latest line stays in view.
        /// </summary>
        public void AppendOutput(string line)
        {
            outputList.Items.Add(line);
            outputList.SelectedIndex = (outputList.Items.Count - 1);
        }

        /// <summary>
        /// Returns true when the buffer may be discarded: it is unmodified, the user chose No, or
        /// the user chose Yes and the save completed.
        /// </summary>
        private bool CheckSaveState()
        {
            // Check if current buffer has been changed from the last time
            if (editor.Modified)
            {
                const string body = "プログラムには，まだ保存していないデータが残っています。\r\n\r\n" +
                                    "保存してから終了しますか？";
                // If changed then ask the user to save it
                DialogResult res = MessageBox.Show(body
                    , "JALRIBEX",
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question);
                // Any result other than Yes or No, which for a YesNoCancel box means Cancel or
                // closing the dialog, falls through to false.
                switch (res)
                {
                    case DialogResult.Yes:
                        // Save the file and return true
                        return SaveCurrentFile();

                    case DialogResult.No:
                        // Return true without saving
                        return true;
                }
                // Return false (user wants to cancel the close operation)
                return false;
            }
            // Return true since buffer has not been changed since last save
            return true;
        }

        private bool BrowseSaveFile()
        {
            // The dialog is prefilled with the current path, which is empty for an untitled
            // document.
            saveFileDialog.FileName = CurrentFile;
            DialogResult dr = saveFileDialog.ShowDialog();
            // A dismissed dialog writes nothing and returns false, so CheckSaveState treats it as
            // a cancel.
            if (dr != DialogResult.OK) return false;
            File.WriteAllText(saveFileDialog.FileName, editor.Text, System.Text.Encoding.Default); // LoadFile と同じ既定の文字コードで保存する
            // The path is assigned only after the write, because the CurrentFile setter reads the
            // file's attributes and File.GetAttributes throws for a path that does not exist yet.
            CurrentFile = saveFileDialog.FileName;
            editor.Modified = false;
            return true;
        }

        private bool SaveCurrentFile()
        {
            // Untitled and read-only documents go through the Save As dialog; for example, a
            // read-only file opens the dialog instead of failing on the write.
            if (CurrentFile == "" | isReadOnly) return (BrowseSaveFile());
            File.WriteAllText(CurrentFile, editor.Text, System.Text.Encoding.Default); // LoadFile と同じ既定の文字コードで保存する
            editor.Modified = false;
            return true;
        }

        // Properties section

        private string CurrentFile { 
            // Returns the stored path; it is empty for an untitled document.
            get
            {
                return currentFilePath;
            }
            // Each assignment recomputes isReadOnly; an empty path skips the attribute lookup and
            // counts as writable. For example, opening a file marked read-only sets isReadOnly to
            // true, which hides toolSave and shows toolSaveAs.
            set
            {
                currentFilePath = value;
                isReadOnly = false;
                if (value != "")
                {
                    isReadOnly = (File.GetAttributes(value) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
                }
                toolSaveAs.Visible = isReadOnly;
                toolSave.Visible = !isReadOnly;
            }
        }

    	private void menuFileNew_Click(object sender, EventArgs e)
        {
            // Check if it's ok to close the current file (prompt user to save if it's changed)
            if (!this.CheckSaveState()) return;
            // Empty the rich text editor
            editor.Clear();
            // Set flags
            editor.Modified = false;
            CurrentFile = "";
            // Called directly so the title drops the old file name even when Modified was already
            // false and no ModifiedChanged event fires.
            editor_ModifiedChanged(null, null);
            // Clearing the undo history keeps Undo from bringing back the previous document's
            // text.
            editor.ClearUndo();
        }

    	private void menuFileOpen_Click(object sender, EventArgs e)
        {
            // Check if it's ok to close the current file (prompt user to save if it's changed)
            if (CheckSaveState() == false) return;
            // Open the filedialog
            openFileDialog.FileName = "";
            // The dialog starts in the folder of the current file when there is one; otherwise the
            // dialog's own default applies.
            if (CurrentFile != "") openFileDialog.InitialDirectory = Path.GetDirectoryName(CurrentFile);
            DialogResult result = openFileDialog.ShowDialog();
            if (result != DialogResult.OK) return;
            // The path is set before loading, and the loaded file exists, so the setter can read
            // its read-only attribute.
            CurrentFile = openFileDialog.FileName;
            // Open the file
            editor.LoadFile(CurrentFile, RichTextBoxStreamType.PlainText);
            // Set flags
            editor.Modified = false;
            // Loading replaces the text, so Modified is reset first, and the undo history is
            // cleared so the pre-load text cannot be restored.
            editor.ClearUndo();
    	}

    	/// <summary>
    	/// Accepts the drag when at least one dropped path has the .sarap extension in any letter
    	/// case, because the extension is lowered before the comparison; otherwise the no-drop
    	/// cursor shows.
    	/// </summary>
    	public void OnDragEnterFile(object sender, DragEventArgs e)
        {
    		e.Effect = DragDropEffects.None;
    		if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
    			string[] array = (string[])e.Data.GetData(DataFormats.FileDrop);
    			for (int i = 0; i < array.Length; i++) {
    				string path = array[i];
    				if (Path.GetExtension(path).ToLower() == ".sarap") {
    					e.Effect = DragDropEffects.All;
    					break;
    				}
    			}
    		}
    	}

    	/// <summary>
    	/// Loads the first .sarap path that the user agrees to switch to. If the save prompt is
    	/// cancelled, the loop moves on to the next .sarap path and prompts again; after a load it
    	/// stops, so at most one file opens per drop.
    	/// </summary>
    	public void OnDragDropFile(object sender, DragEventArgs e)
        {
    		if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
    			string[] array = (string[])e.Data.GetData(DataFormats.FileDrop);
    			for (int i = 0; i < array.Length; i++) {
    				string path = array[i];
    				if (Path.GetExtension(path).ToLower() == ".sarap") 
                    {
                        if (!CheckSaveState())
                        {
                            continue;
                        }
    					CurrentFile = path;
                        editor.LoadFile(CurrentFile, RichTextBoxStreamType.PlainText);
                        editor.Modified = false;
                        editor.ClearUndo();
                        break;
    				}
    			}
    		}
    	}

    	private void menuFileSave_Click(object sender, EventArgs e)
        {
    		SaveCurrentFile();
    	}

    	private void menuFileExit_Click(object sender, EventArgs e)
        {
    		Close();
    	}

    	private void menuFileSaveAs_Click(object sender, EventArgs e)
        {
            BrowseSaveFile();
    		// Refreshes the title directly, because a new name changes the file shown there, and
    		// ModifiedChanged fires only when Modified actually flips.
    		editor_ModifiedChanged(sender, e);
    	}

    	private void menuEditUndo_Click(object sender, EventArgs e)
        {
    		editor.Undo();
    	}

    	private void menuEditRedo_Click(object sender, EventArgs e)
        {
    		editor.Redo();
    	}

    	private void menuEditCut_Click(object sender, EventArgs e)
        {
    		editor.Cut();
    		// Cut puts text on the clipboard, so the handler is called again to re-enable Paste.
    		editor_ModifiedChanged(sender, e);
    	}

    	private void menuEditCopy_Click(object sender, EventArgs e)
        {
    		editor.Copy();
    		// Copy changes only the clipboard, not the document; this call re-enables the Paste
    		// items now that text is available.
    		editor_ModifiedChanged(sender, e);
    	}

    	private void menuEditPaste_Click(object sender, EventArgs e)
        {
    		// Only the plain-text clipboard format is requested, matching the CanPaste checks in
    		// editor_ModifiedChanged.
    		editor.Paste(DataFormats.GetFormat(DataFormats.Text));
    	}

    	private void menuEditDelete_Click(object sender, EventArgs e)
        {
    		editor.SelectedText = ""; // Mono は全て選んで SelectedRtf に "" を入れると落ちる
    	}

    	private void menuEditFind_Click(object sender, EventArgs e)
        {
            // The selection seeds the search key only when it is shorter than 20 characters. For
            // example, a 5-character selection becomes the key, a 30-character one leaves the
            // previous key, and an empty selection (0 < 20) clears it.
            int selectionLength = editor.SelectedText.Length;
            int maxKeyLength = 20;
            if (selectionLength < maxKeyLength)
            {
                SearchForm.SearchKey = editor.SelectedText;
            }
            this.SearchForm.Show();
    	}

    	private void menuEditFindNext_Click(object sender, EventArgs e)
        {
            // Reuses the key and settings already held by the search form.
            this.SearchForm.SearchNext();
    	}

    	private void menuEditReplace_Click(object sender, EventArgs e)
        {
            this.ReplaceForm.Show();
    	}

    	private void menuEditGoTo_Click(object sender, EventArgs e)
        {
    		new GoToLineForm(editor);
    	}

    	private void menuEditSelectAll_Click(object sender, EventArgs e)
        {
    		editor.SelectAll();
    	}

    	/// <summary>
    	/// While arg is true, the status bar reads as running, File, Edit, each Run item and the
    	/// context menu are disabled, and the editor is read-only. Runs call it in pairs around
    	/// synchronous work, and the false call restores each of these.
    	/// </summary>
    	private void SetRunning(bool arg)
        {
            statusLabel.Text = arg ? "実行中" : "";
            this.menuFile.Enabled = !arg;
            this.menuEdit.Enabled = !arg;
            this.menuRunAnalyze.Enabled = !arg;
            this.menuRunAutomaton.Enabled = !arg;
            this.menuRunGotoOnly.Enabled = !arg;
            this.menuRunStructured.Enabled = !arg;
            this.menuRunCompiled.Enabled = !arg;
            this.editor.ReadOnly = arg;
            this.editorContextMenu.Enabled = !arg;
        }

    	private void menuRunAnalyze_Click(object sender, EventArgs e)         // 解析実行
        {
            SetRunning(true);
            outputList.Items.Clear();
            // Output is cleared twice: first so compile messages start fresh, then again on
            // success so only program output remains. On failure the compile messages stay in the
            // list.
            if (Compiler.CompileScript(editor.Text, CompileMode.Pseudo_Compile_Mode_Analysis, AppendOutput))
            {
                // 解析に成功したら出力をクリアして実行
                outputList.Items.Clear();
                Compiler.RunCompiledProgram(AppendOutput);
            }
            SetRunning(false);
    	}

    	private void menuRunCompiled_Click(object sender, EventArgs e)         // 解析済みプログラムを実行
        {
            SetRunning(true);
            outputList.Items.Clear();
    		// Runs whatever the compiler currently holds; the editor text is not compiled here.
    		Compiler.RunCompiledProgram(AppendOutput);
            SetRunning(false);
    	}

    	private void menuRunStructured_Click(object sender, EventArgs e)         // 構造実行
        {
            SetRunning(true);
            outputList.Items.Clear();
            // Only compiles in the structured mode; the boolean result is ignored and the output
            // list shows whatever CompileScript reports through AppendOutput.
            Compiler.CompileScript(editor.Text, CompileMode.Pseudo_Compile_Mode_Structured, AppendOutput);
            SetRunning(false);
    	}

    	private void menuRunGotoOnly_Click(object sender, EventArgs e)         // GOTO文限定実行
        {
            SetRunning(true);
            outputList.Items.Clear();
            // Same as the structured run but in the mode that excludes IF; again the result is
            // ignored.
            Compiler.CompileScript(editor.Text, CompileMode.Pseudo_Compile_Mode_Exclude_If, AppendOutput);
            SetRunning(false);
    	}

    	/// <summary>
    	/// Does not call SetRunning. The canvas form is shown only when RunCommand returns true; on
    	/// failure it stays hidden and any messages stay in the output list.
    	/// </summary>
    	private void menuRunAutomaton_Click(object sender, EventArgs e)         // 自動機
        {
            outputList.Items.Clear();
            if (AutomatonForm.RunCommand(editor.Text, AppendOutput) == false)
                return;
            this.AutomatonForm.Show();
    	}

    	private void menuHelpContents_Click(object sender, EventArgs e)
        {
    		try
            {
                // The document is opened through the shell from a folder under the application
                // directory, and the returned process is tracked so FormClosing can close it.
                // Process.Start can return null when the shell hands the file to an already
                // running viewer; the resulting exception and any other failure, such as a missing
                // file, are swallowed, and that viewer is not tracked.
                Process child = Process.Start(Application.StartupPath + @"\製作説明\" + "jalribex.html");
                child.EnableRaisingEvents = true;
                child.Exited += SubProcess_Exited;
                lock (Children) Children.Add(child);
    		}
            catch (Exception)
            {
    		}
    	}

    	private void menuHelpLog_Click(object sender, EventArgs e)
        {
            try
            {
                // Same pattern as the contents page: the change log is opened through the shell
                // and tracked, and failures are ignored.
                Process child = Process.Start(Application.StartupPath + @"\製作説明\" + "jalribex2_log.txt");
                child.EnableRaisingEvents = true;
                child.Exited += SubProcess_Exited;
                lock (Children) Children.Add(child);
            }
            catch (Exception)
            {
            }
    	}

    	private void menuHelpAbout_Click(object sender, EventArgs e)
        {
            // The form is created without being kept, since nothing here reuses it.
            new AboutForm();
    	}

    	private void menuHelpManual_Click(object sender, EventArgs e)
        {
            try
            {
                // Same pattern for the compiled help manual: it opens through the shell, is
                // tracked in Children, and failures are ignored.
                Process child = Process.Start(Application.StartupPath + @"\製作説明\" + "JALRIBEX.chm");
                child.EnableRaisingEvents = true;
                child.Exited += SubProcess_Exited;
                lock (Children) Children.Add(child);
            }
            catch (Exception)
            {
            }
    	}

        /// <summary>
        /// Predicate for List.RemoveAll in SubProcess_Exited.
        /// </summary>
        private bool ProcessHasExited(Process arg)
        {
            return arg.HasExited;
        }

    	private void SubProcess_Exited(object sender, EventArgs e)
        {
            // Removes every tracked process that has exited by now, not only the sender, so one
            // event can clear several entries.
            lock (Children) Children.RemoveAll(ProcessHasExited); // Exited は別のスレッドで起きる
    	}

    	/// <summary>
    	/// Enables or disables the commands that need text: the Run menu, find, find next, go to,
    	/// replace, select all and the run and find buttons. The assignments are skipped when the
    	/// state is unchanged.
    	/// </summary>
    	private void SetUserInterfaceEnabled(bool b)
        {
    		if (this.uiEnabled != b) {
                this.menuRun.Enabled = 
    			menuEditFind.Enabled = 
    			menuEditFindNext.Enabled =
    			menuEditGoTo.Enabled =
    			menuEditSelectAll.Enabled =
    			menuEditReplace.Enabled =
    			contextSelectAll.Enabled =
    			toolFind.Enabled =
    			toolRunAnalyze.Enabled =
    			toolRunStructured.Enabled =
    			toolRunAutomaton.Enabled = b;
    			this.uiEnabled = b;
    		}
    	}

    	/// <summary>
    	/// Runs on every edit. Text-dependent commands are disabled when the editor becomes empty,
    	/// and the undo and redo items on the menu, toolbar and context menu are updated only when
    	/// CanUndo or CanRedo differs from the cached value.
    	/// </summary>
    	private void editor_TextChanged(object sender, EventArgs e)
        {
    		SetUserInterfaceEnabled(editor.Text.Length != 0);
    		if (this.OldCanRedo != editor.CanRedo) {
                menuEditRedo.Enabled = editor.CanRedo;
                toolRedo.Enabled = editor.CanRedo;
                contextRedo.Enabled = editor.CanRedo;
    			this.OldCanRedo = editor.CanRedo;
    		}
    		if (this.OldCanUndo != editor.CanUndo) {
                menuEditUndo.Enabled = editor.CanUndo;
    			toolUndo.Enabled = editor.CanUndo;
                contextUndo.Enabled = editor.CanUndo;
    			this.OldCanUndo = editor.CanUndo;
    		}
    	}

    	private void editor_SelectionChanged(object sender, EventArgs e)
        {
    		// Cut, copy and delete need a non-empty selection; the controls are updated only when
    		// that state flips.
    		if (this.OldCanCutCopyDelete != editor.SelectionLength > 0) {
    			this.OldCanCutCopyDelete = (editor.SelectionLength > 0);
                menuEditCopy.Enabled = OldCanCutCopyDelete;
    			menuEditCut.Enabled = 
                menuEditDelete.Enabled = 
                contextCopy.Enabled = 
                contextCut.Enabled = 
                contextDelete.Enabled =
                toolCopy.Enabled =
                toolCut.Enabled = OldCanCutCopyDelete;
    		}
    		// The status bar shows start and end offsets and 1-based line numbers. For example,
    		// selecting six characters from offset 4 on the first line gives "Position: 4, 10" and
    		// "Line: 1, 1".
    		statusPosition.Text = "Position: " + editor.SelectionStart + ", " + (editor.SelectionStart + editor.SelectionLength);
    		statusLine.Text = "Line: " + (editor.GetLineFromCharIndex(editor.SelectionStart) + 1) + ", " + (editor.GetLineFromCharIndex(editor.SelectionStart + editor.SelectionLength) + 1);
    		statusLength.Text = ("Length: " + editor.Text.Length);
    	}

    	/// <summary>
    	/// Rechecks paste availability when the window regains focus, since another program may
    	/// have changed the clipboard meanwhile.
    	/// </summary>
    	private void MainForm_Activated(object sender, EventArgs e)
        {
    		editor_ModifiedChanged(sender, e);
    	}

    	/// <summary>
    	/// Besides the Paste state, the title is rebuilt from scratch on each call: the file name
    	/// if any, the version resource and the product version, then the read-only marker, and a
    	/// leading * when modified. Because it is rebuilt each time, the * never stacks.
    	/// </summary>
    	private void editor_ModifiedChanged(object sender, EventArgs e)
        {
    		menuEditPaste.Enabled = editor.CanPaste(DataFormats.GetFormat(DataFormats.Text));
            contextPaste.Enabled = editor.CanPaste(DataFormats.GetFormat(DataFormats.Text));
            toolPaste.Enabled = editor.CanPaste(DataFormats.GetFormat(DataFormats.Text));
    		if (CurrentFile.Length == 0) {
                this.Text = JALRIBEX.Properties.Resources.Version + Application.ProductVersion;
            }
    		else {
    			this.Text = Path.GetFileName(CurrentFile) + JALRIBEX.Properties.Resources.Version + Application.ProductVersion;
                if (isReadOnly) this.Text = Text + JALRIBEX.Properties.Resources.ReadOnly;
    		}
    		if (editor.Modified) this.Text = "*" + this.Text;
    	}

    	private void menuEditRepair_Click(object sender, EventArgs e)
        {
    		// The context-menu item calls the editor's HandleTextChanged directly with null
    		// arguments.
    		editor.HandleTextChanged(null, null);
    	}
    }
}
