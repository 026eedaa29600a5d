using System;
using System.Windows.Forms;

namespace A
{
    public sealed partial class MainForm : Form
    {
        #region PHM

        /// <summary>
        /// Builds every control, component and event binding of the window in one pass. Each field
        /// assigned here is null until this method runs, so any code that reads these fields,
        /// including the handlers wired below, must run after it.
        /// </summary>
        private void InitializeComponent()
        {
            // Components created with this container are disposed when the container is disposed:
            // the image list, the tooltip provider and the two Windows Forms timers.
            this.components = new System.ComponentModel.Container();
            // Reads the resources compiled for MainForm. Every GetObject key below must exist there.
            // A missing image key returns null, which casts to a null image and leaves that item
            // blank rather than throwing.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.newMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.settingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportBookMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.fileSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.printPreviewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.recentFilesMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.recentFile1MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recentFile2MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recentFile3MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recentFile4MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recentFile5MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recentFile6MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.quitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.editScriptItemMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.editSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.undoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.redoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.cutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.findMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.showMediaTrackMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.resetMediaMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.viewSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.incrMediaZoomInMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.incrMediaZoomOutMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.editItemMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.itemPropertiesMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.moveItemUpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.moveItemDownMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.setPlayTimeMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.playFromMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.setCueItemMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.gotoCueItemMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.removeCueItemMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.importMediaMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteMediaMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.fontMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.incrFontMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.decrFontMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.fontSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.resetFontMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.playbackMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.resumePauseMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.stopMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.playbackSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.nextMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.fastMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.slowMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.previousMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.playbackSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.speaktasticMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.useSpokenAudioMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.useSampleAudioMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.playbackSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.voiceRecMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.ttsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.suspendMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.viewHelpFileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.visitWebsiteMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdatesMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.helpSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.debugMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.debugDumpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.helpSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.speakSpeakSpeakMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toottootootMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.justTestMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.quickHelpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.resetLayoutMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.resetMouseButtonsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.quickHelpSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.whatsNewMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.quickHelpSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.playbackHelpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.mediaHelpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.groupInformationMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.quickHelpSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.quickTourMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.quickTourAuthorItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quickTourConsumerItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.mainToolStrip = new System.Windows.Forms.ToolStrip();
            this.newButton = new System.Windows.Forms.ToolStripButton();
            this.toolbarSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.openButton = new System.Windows.Forms.ToolStripButton();
            this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.exportButton = new System.Windows.Forms.ToolStripButton();
            this.toolbarSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.editScriptButton = new System.Windows.Forms.ToolStripButton();
            this.nextButton = new System.Windows.Forms.ToolStripButton();
            this.undoButton = new System.Windows.Forms.ToolStripButton();
            this.redoButton = new System.Windows.Forms.ToolStripButton();
            this.toolbarSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toggleTrackButton = new System.Windows.Forms.ToolStripButton();
            this.toggleSpeaktasticButton = new System.Windows.Forms.ToolStripButton();
            this.toolbarSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.setCueButton = new System.Windows.Forms.ToolStripButton();
            this.playMediaButton = new System.Windows.Forms.ToolStripButton();
            this.gotoCueButton = new System.Windows.Forms.ToolStripButton();
            this.removeCueButton = new System.Windows.Forms.ToolStripButton();
            this.toolbarSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.helpTourButton = new System.Windows.Forms.ToolStripButton();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.locationLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.editorView = new System.Windows.Forms.Panel();
            this.mediaTrackContainer = new System.Windows.Forms.Panel();
            this.mediaTrackView = new ZalriDor.ScreenplayViewer.MediaTrack.MediaTrackView();
            this.formatToolStrip = new System.Windows.Forms.ToolStrip();
            this.fontComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.fontSizeComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.formatSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.createButton = new System.Windows.Forms.ToolStripButton();
            this.deleteButton = new System.Windows.Forms.ToolStripButton();
            this.mergeButton = new System.Windows.Forms.ToolStripButton();
            this.splitButton = new System.Windows.Forms.ToolStripButton();
            this.formatSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toggleUnionButton = new System.Windows.Forms.ToolStripButton();
            this.separateButton = new System.Windows.Forms.ToolStripButton();
            this.keepButton = new System.Windows.Forms.ToolStripButton();
            this.formatSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.moveLeftButton = new System.Windows.Forms.ToolStripButton();
            this.moveRightButton = new System.Windows.Forms.ToolStripButton();
            this.gotoLayerLabel = new System.Windows.Forms.ToolStripLabel();
            this.gotoLayerText = new System.Windows.Forms.ToolStripTextBox();
            this.dataLabel = new System.Windows.Forms.ToolStripLabel();
            this.layerDataText = new System.Windows.Forms.ToolStripTextBox();
            this.goLeftButton = new System.Windows.Forms.Button();
            this.goHomeButton = new System.Windows.Forms.Button();
            this.goEndButton = new System.Windows.Forms.Button();
            this.goRightButton = new System.Windows.Forms.Button();
            this.stopButton = new System.Windows.Forms.Button();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.playToolButton = new System.Windows.Forms.Button();
            this.scriptEditor = new A.ScriptEditor();
            this.playButton = new System.Windows.Forms.Button();
            this.mediaControlView = new System.Windows.Forms.Panel();
            this.mediaPreview = new A.ImageButton();
            this.mediaVolumeSlider = new A.ValueSlider();
            this.levelMeter = new A.LEDSoundMeter();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPage = new System.Windows.Forms.TabPage();
            this.voiceManagement = new A.VoiceManagement();
            this.saveAsDialog = new System.Windows.Forms.SaveFileDialog();
            this.saveProjectDialog = new System.Windows.Forms.SaveFileDialog();
            this.openDialog = new System.Windows.Forms.OpenFileDialog();
            this.exportDialog = new System.Windows.Forms.SaveFileDialog();
            // This timer is created without the container, unlike the Windows Forms timers below,
            // so disposing the container does not dispose it.
            this.positionTimer = new System.Timers.Timer();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.openMediaDialog = new System.Windows.Forms.OpenFileDialog();
            this.playTimer = new System.Windows.Forms.Timer(this.components);
            // Layout is suspended on every container before children are added and sized, so the
            // many property changes below trigger no intermediate layout passes. Each
            // SuspendLayout here is matched by a ResumeLayout at the end. The split container and
            // the System.Timers.Timer also enter BeginInit here, which defers their value checks
            // and start-up until EndInit.
            this.mainMenuStrip.SuspendLayout();
            this.mainToolStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.editorView.SuspendLayout();
            this.mediaTrackContainer.SuspendLayout();
            this.formatToolStrip.SuspendLayout();
            this.mediaControlView.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.positionTimer)).BeginInit();
            this.SuspendLayout();
            // 
            // _menus
            // 
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenu,
            this.editMenu,
            this.viewMenu,
            this.editItemMenu,
            this.fontMenu,
            this.playbackMenu,
            this.helpMenu,
            this.quickHelpMenu});
            this.mainMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.mainMenuStrip.Name = "_menus";
            this.mainMenuStrip.Size = new System.Drawing.Size(892, 24);
            this.mainMenuStrip.TabIndex = 0;
            this.mainMenuStrip.Text = "_menus";
            // 
            // _fileMenu
            // 
            this.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newMenuItem,
            this.openMenuItem,
            this.saveMenuItem,
            this.saveAsMenuItem,
            this.fileSeparator1,
            this.settingsMenuItem,
            this.exportBookMenu,
            this.fileSeparator2,
            this.printPreviewMenuItem,
            this.fileSeparator3,
            this.recentFilesMenu,
            this.fileSeparator4,
            this.quitMenuItem});
            this.fileMenu.Name = "_fileMenu";
            this.fileMenu.Size = new System.Drawing.Size(37, 20);
            this.fileMenu.Text = "_file";
            // DropDownOpening is raised before the items are shown, so enable and check states set
            // in its handler are what the user sees. The edit, item, view, playback, speech and
            // help menus follow the same pattern with their own handlers.
            this.fileMenu.DropDownOpening += new System.EventHandler(this.fileMenu_DropDownOpening);
            // 
            // _newMenuItem
            // 
            this.newMenuItem.Name = "_newMenuItem";
            this.newMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.newMenuItem.Size = new System.Drawing.Size(264, 22);
            this.newMenuItem.Text = "_new";
            this.newMenuItem.Click += new System.EventHandler(this.NewMenuItem_Click);
            // 
            // _openMenuItem
            // 
            this.openMenuItem.Name = "_openMenuItem";
            this.openMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openMenuItem.Size = new System.Drawing.Size(264, 22);
            this.openMenuItem.Text = "_open";
            this.openMenuItem.Click += new System.EventHandler(this.OpenMenuItem_Click);
            // 
            // _saveMenuItem
            // 
            this.saveMenuItem.Enabled = false;
            this.saveMenuItem.Name = "_saveMenuItem";
            this.saveMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveMenuItem.Size = new System.Drawing.Size(264, 22);
            this.saveMenuItem.Text = "_save";
            this.saveMenuItem.Click += new System.EventHandler(this.SaveMenuItem_Click);
            // 
            // _saveAsMenuItem
            // 
            this.saveAsMenuItem.Enabled = false;
            this.saveAsMenuItem.Name = "_saveAsMenuItem";
            this.saveAsMenuItem.Size = new System.Drawing.Size(264, 22);
            this.saveAsMenuItem.Text = "_saveAs";
            this.saveAsMenuItem.Click += new System.EventHandler(this.SaveAsMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.fileSeparator1.Name = "toolStripMenuItem1";
            this.fileSeparator1.Size = new System.Drawing.Size(261, 6);
            // 
            // _settingsMenuItem
            // 
            this.settingsMenuItem.Enabled = false;
            this.settingsMenuItem.Name = "_settingsMenuItem";
            this.settingsMenuItem.Size = new System.Drawing.Size(264, 22);
            this.settingsMenuItem.Text = "_settings";
            this.settingsMenuItem.Click += new System.EventHandler(this.AudioSettingsMenuItem_Click);
            // 
            // _exportBookMenu
            // 
            this.exportBookMenu.Enabled = false;
            this.exportBookMenu.Name = "_exportBookMenu";
            this.exportBookMenu.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.exportBookMenu.Size = new System.Drawing.Size(264, 22);
            this.exportBookMenu.Text = "_exportBook";
            this.exportBookMenu.Click += new System.EventHandler(this.exportBookMenu_Click);
            // 
            // toolStripMenuItem2
            // 
            this.fileSeparator2.Name = "toolStripMenuItem2";
            this.fileSeparator2.Size = new System.Drawing.Size(261, 6);
            // 
            // _printPreviewMenuItem
            // 
            this.printPreviewMenuItem.Name = "_printPreviewMenuItem";
            this.printPreviewMenuItem.Size = new System.Drawing.Size(264, 22);
            this.printPreviewMenuItem.Text = "_printPreview";
            this.printPreviewMenuItem.Click += new System.EventHandler(this.printPreviewMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.fileSeparator3.Name = "toolStripMenuItem3";
            this.fileSeparator3.Size = new System.Drawing.Size(261, 6);
            // 
            // _recentFilesMenu
            // 
            this.recentFilesMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.recentFile1MenuItem,
            this.recentFile2MenuItem,
            this.recentFile3MenuItem,
            this.recentFile4MenuItem,
            this.recentFile5MenuItem,
            this.recentFile6MenuItem});
            // Six fixed recent-file slots, each wired to its own handler. All start hidden. A
            // hidden item takes no space and cannot be clicked, so a slot appears only after code
            // makes it visible.
            this.recentFilesMenu.Name = "_recentFilesMenu";
            this.recentFilesMenu.Size = new System.Drawing.Size(264, 22);
            this.recentFilesMenu.Text = "_recentFiles";
            // 
            // _recentFileItem0
            // 
            this.recentFile1MenuItem.Name = "_recentFileItem0";
            this.recentFile1MenuItem.Size = new System.Drawing.Size(117, 22);
            this.recentFile1MenuItem.Text = "-0-";
            this.recentFile1MenuItem.Visible = false;
            this.recentFile1MenuItem.Click += new System.EventHandler(this.recentFile1MenuItem_Click);
            // 
            // _recentFileItem1
            // 
            this.recentFile2MenuItem.Name = "_recentFileItem1";
            this.recentFile2MenuItem.Size = new System.Drawing.Size(117, 22);
            this.recentFile2MenuItem.Text = "-1-";
            this.recentFile2MenuItem.Visible = false;
            this.recentFile2MenuItem.Click += new System.EventHandler(this.recentFile2MenuItem_Click);
            // 
            // _recentFileItem2
            // 
            this.recentFile3MenuItem.Name = "_recentFileItem2";
            this.recentFile3MenuItem.Size = new System.Drawing.Size(117, 22);
            this.recentFile3MenuItem.Text = "-2-";
            this.recentFile3MenuItem.Visible = false;
            this.recentFile3MenuItem.Click += new System.EventHandler(this.recentFile3MenuItem_Click);
            // 
            // _recentFileItem3
            // 
            this.recentFile4MenuItem.Name = "_recentFileItem3";
            this.recentFile4MenuItem.Size = new System.Drawing.Size(117, 22);
            this.recentFile4MenuItem.Text = "-3-";
            this.recentFile4MenuItem.Visible = false;
            this.recentFile4MenuItem.Click += new System.EventHandler(this.recentFile4MenuItem_Click);
            // 
            // _recentFileItem4
            // 
            this.recentFile5MenuItem.Name = "_recentFileItem4";
            this.recentFile5MenuItem.Size = new System.Drawing.Size(117, 22);
            this.recentFile5MenuItem.Text = "-4-";
            this.recentFile5MenuItem.Visible = false;
            this.recentFile5MenuItem.Click += new System.EventHandler(this.recentFile5MenuItem_Click);
            // 
            // _recentFileItem5
            // 
            this.recentFile6MenuItem.Name = "_recentFileItem5";
            this.recentFile6MenuItem.Size = new System.Drawing.Size(117, 22);
            this.recentFile6MenuItem.Text = "-5-";
            this.recentFile6MenuItem.Visible = false;
            this.recentFile6MenuItem.Click += new System.EventHandler(this.recentFile6MenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.fileSeparator4.Name = "toolStripMenuItem4";
            this.fileSeparator4.Size = new System.Drawing.Size(261, 6);
            // 
            // _quitMenuItem
            // 
            this.quitMenuItem.Name = "_quitMenuItem";
            this.quitMenuItem.Size = new System.Drawing.Size(264, 22);
            this.quitMenuItem.Text = "_quit";
            this.quitMenuItem.Click += new System.EventHandler(this.ExitMenuItem_Click);
            // 
            // _editMenu
            // 
            this.editMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editScriptItemMenu,
            this.editSeparator1,
            this.undoMenuItem,
            this.redoMenuItem,
            this.editSeparator2,
            this.cutMenuItem,
            this.copyMenuItem,
            this.pasteMenuItem,
            this.selectAllMenuItem,
            this.editSeparator3,
            this.findMenuItem});
            this.editMenu.Name = "_editMenu";
            this.editMenu.Size = new System.Drawing.Size(39, 20);
            this.editMenu.Text = "_edit";
            this.editMenu.DropDownOpening += new System.EventHandler(this.EditMenu_Opening);
            // 
            // _editScriptItemMenu
            // 
            this.editScriptItemMenu.Name = "_editScriptItemMenu";
            this.editScriptItemMenu.Size = new System.Drawing.Size(164, 22);
            this.editScriptItemMenu.Text = "_editScriptItem";
            this.editScriptItemMenu.Click += new System.EventHandler(this.editScriptItemMenu_Click);
            // 
            // toolStripMenuItem5
            // 
            this.editSeparator1.Name = "toolStripMenuItem5";
            this.editSeparator1.Size = new System.Drawing.Size(161, 6);
            // 
            // _undoMenuItem
            // 
            this.undoMenuItem.Enabled = false;
            this.undoMenuItem.Name = "_undoMenuItem";
            this.undoMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.undoMenuItem.Size = new System.Drawing.Size(164, 22);
            this.undoMenuItem.Text = "_undo";
            this.undoMenuItem.Click += new System.EventHandler(this.Undo_Click);
            // 
            // _redoMenuItem
            // 
            this.redoMenuItem.Enabled = false;
            this.redoMenuItem.Name = "_redoMenuItem";
            this.redoMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
            this.redoMenuItem.Size = new System.Drawing.Size(164, 22);
            this.redoMenuItem.Text = "_redo";
            this.redoMenuItem.Click += new System.EventHandler(this.Redo_Click);
            // 
            // toolStripMenuItem6
            // 
            this.editSeparator2.Name = "toolStripMenuItem6";
            this.editSeparator2.Size = new System.Drawing.Size(161, 6);
            // 
            // _cutMenuItem
            // 
            this.cutMenuItem.Enabled = false;
            this.cutMenuItem.Name = "_cutMenuItem";
            this.cutMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.cutMenuItem.Size = new System.Drawing.Size(164, 22);
            this.cutMenuItem.Text = "_cut";
            this.cutMenuItem.Click += new System.EventHandler(this.cutMenuItem_Click);
            // 
            // _copyMenuItem
            // 
            this.copyMenuItem.Enabled = false;
            this.copyMenuItem.Name = "_copyMenuItem";
            this.copyMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyMenuItem.Size = new System.Drawing.Size(164, 22);
            this.copyMenuItem.Text = "_copy";
            this.copyMenuItem.Click += new System.EventHandler(this.copyMenuItem_Click);
            // 
            // _pasteMenuItem
            // 
            this.pasteMenuItem.Enabled = false;
            this.pasteMenuItem.Name = "_pasteMenuItem";
            this.pasteMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteMenuItem.Size = new System.Drawing.Size(164, 22);
            this.pasteMenuItem.Text = "_paste";
            this.pasteMenuItem.Click += new System.EventHandler(this.pasteMenuItem_Click);
            // 
            // _selectAllMenuItem
            // 
            this.selectAllMenuItem.Enabled = false;
            this.selectAllMenuItem.Name = "_selectAllMenuItem";
            this.selectAllMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.selectAllMenuItem.Size = new System.Drawing.Size(164, 22);
            this.selectAllMenuItem.Text = "_selectAll";
            this.selectAllMenuItem.Click += new System.EventHandler(this.SelectAllMenuItem_Click);
            // 
            // toolStripMenuItem7
            // 
            this.editSeparator3.Name = "toolStripMenuItem7";
            this.editSeparator3.Size = new System.Drawing.Size(161, 6);
            // 
            // _findMenuItem
            // 
            this.findMenuItem.Name = "_findMenuItem";
            this.findMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.findMenuItem.Size = new System.Drawing.Size(164, 22);
            this.findMenuItem.Text = "_find";
            this.findMenuItem.Click += new System.EventHandler(this.findMenuItem_Click);
            // 
            // _viewMenu
            // 
            this.viewMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showMediaTrackMenu,
            this.resetMediaMenu,
            this.viewSeparator1,
            this.incrMediaZoomInMenu,
            this.incrMediaZoomOutMenu});
            this.viewMenu.Name = "_viewMenu";
            this.viewMenu.Size = new System.Drawing.Size(56, 20);
            this.viewMenu.Text = "_view";
            // 
            // _showMediaTrackMenu
            // 
            this.showMediaTrackMenu.Checked = true;
            this.showMediaTrackMenu.CheckState = System.Windows.Forms.CheckState.Checked;
            this.showMediaTrackMenu.Name = "_showMediaTrackMenu";
            this.showMediaTrackMenu.Size = new System.Drawing.Size(187, 22);
            this.showMediaTrackMenu.Text = "_showMediaTrack";
            this.showMediaTrackMenu.Click += new System.EventHandler(this.showMediaTrackMenu_Click);
            // 
            // _resetMediaMenu
            // 
            this.resetMediaMenu.Name = "_resetMediaMenu";
            this.resetMediaMenu.Size = new System.Drawing.Size(187, 22);
            this.resetMediaMenu.Text = "_resetMedia";
            this.resetMediaMenu.Click += new System.EventHandler(this.resetMediaMenu_Click);
            // 
            // toolStripMenuItem9
            // 
            this.viewSeparator1.Name = "toolStripMenuItem9";
            this.viewSeparator1.Size = new System.Drawing.Size(184, 6);
            // 
            // _incrMediaZoomInMenu
            // 
            this.incrMediaZoomInMenu.Name = "_incrMediaZoomInMenu";
            this.incrMediaZoomInMenu.Size = new System.Drawing.Size(187, 22);
            this.incrMediaZoomInMenu.Text = "_incrMediaZoomIn";
            this.incrMediaZoomInMenu.Click += new System.EventHandler(this.incrMediaZoomInMenu_Click);
            // 
            // _incrMediaZoomOutMenu
            // 
            this.incrMediaZoomOutMenu.Name = "_incrMediaZoomOutMenu";
            this.incrMediaZoomOutMenu.Size = new System.Drawing.Size(187, 22);
            this.incrMediaZoomOutMenu.Text = "_incrMediaZoomOut";
            this.incrMediaZoomOutMenu.Click += new System.EventHandler(this.incrMediaZoomOutMenu_Click);
            // 
            // _editItemMenu
            // 
            this.editItemMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemPropertiesMenu,
            this.itemSeparator1,
            this.moveItemUpMenu,
            this.moveItemDownMenu,
            this.itemSeparator2,
            this.setPlayTimeMenu,
            this.playFromMenu,
            this.itemSeparator3,
            this.setCueItemMenu,
            this.gotoCueItemMenu,
            this.removeCueItemMenu,
            this.itemSeparator4,
            this.importMediaMenu,
            this.deleteMediaMenu});
            this.editItemMenu.Name = "_editItemMenu";
            this.editItemMenu.Size = new System.Drawing.Size(49, 20);
            this.editItemMenu.Text = "_item";
            this.editItemMenu.DropDownOpening += new System.EventHandler(this.editItemMenu_DropDownOpening);
            // 
            // _itemPropertiesMenu
            // 
            this.itemPropertiesMenu.Name = "_itemPropertiesMenu";
            this.itemPropertiesMenu.Size = new System.Drawing.Size(202, 22);
            this.itemPropertiesMenu.Text = "_itemProperties";
            this.itemPropertiesMenu.Click += new System.EventHandler(this.itemPropertiesMenu_Click);
            // 
            // toolStripMenuItem10
            // 
            this.itemSeparator1.Name = "toolStripMenuItem10";
            this.itemSeparator1.Size = new System.Drawing.Size(199, 6);
            // 
            // _moveItemUpMenu
            // 
            this.moveItemUpMenu.Enabled = false;
            this.moveItemUpMenu.Name = "_moveItemUpMenu";
            this.moveItemUpMenu.Size = new System.Drawing.Size(202, 22);
            this.moveItemUpMenu.Text = "_moveItemUp";
            this.moveItemUpMenu.Click += new System.EventHandler(this.moveItemUpMenu_Click);
            // 
            // _moveItemDownMenu
            // 
            this.moveItemDownMenu.Enabled = false;
            this.moveItemDownMenu.Name = "_moveItemDownMenu";
            this.moveItemDownMenu.Size = new System.Drawing.Size(202, 22);
            this.moveItemDownMenu.Text = "_moveItemDown";
            this.moveItemDownMenu.Click += new System.EventHandler(this.moveItemDownMenu_Click);
            // 
            // toolStripMenuItem11
            // 
            this.itemSeparator2.Name = "toolStripMenuItem11";
            this.itemSeparator2.Size = new System.Drawing.Size(199, 6);
            // 
            // _setPlayTimeMenu
            // 
            this.setPlayTimeMenu.Enabled = false;
            this.setPlayTimeMenu.Name = "_setPlayTimeMenu";
            this.setPlayTimeMenu.Size = new System.Drawing.Size(202, 22);
            this.setPlayTimeMenu.Text = "_setPlayTime";
            // 
            // _playFromMenu
            // 
            this.playFromMenu.Enabled = false;
            this.playFromMenu.Name = "_playFromMenu";
            this.playFromMenu.Size = new System.Drawing.Size(202, 22);
            this.playFromMenu.Text = "_playFrom";
            this.playFromMenu.Click += new System.EventHandler(this.PlayFrom_Click);
            // 
            // toolStripMenuItem12
            // 
            this.itemSeparator3.Name = "toolStripMenuItem12";
            this.itemSeparator3.Size = new System.Drawing.Size(199, 6);
            // 
            // _setCueItemMenu
            // 
            this.setCueItemMenu.Enabled = false;
            this.setCueItemMenu.Name = "_setCueItemMenu";
            this.setCueItemMenu.Size = new System.Drawing.Size(202, 22);
            this.setCueItemMenu.Text = "_setCue";
            this.setCueItemMenu.Click += new System.EventHandler(this.SetCue_Click);
            // 
            // _gotoCueItemMenu
            // 
            this.gotoCueItemMenu.Enabled = false;
            this.gotoCueItemMenu.Name = "_gotoCueItemMenu";
            this.gotoCueItemMenu.Size = new System.Drawing.Size(202, 22);
            this.gotoCueItemMenu.Text = "_gotoCue";
            this.gotoCueItemMenu.Click += new System.EventHandler(this.gotoCueItemMenu_Click);
            // 
            // _removeCueItemMenu
            // 
            this.removeCueItemMenu.Enabled = false;
            this.removeCueItemMenu.Name = "_removeCueItemMenu";
            this.removeCueItemMenu.Size = new System.Drawing.Size(202, 22);
            this.removeCueItemMenu.Text = "_removeCue";
            this.removeCueItemMenu.Click += new System.EventHandler(this.RemoveCue_Click);
            // 
            // toolStripMenuItem13
            // 
            this.itemSeparator4.Name = "toolStripMenuItem13";
            this.itemSeparator4.Size = new System.Drawing.Size(199, 6);
            // 
            // _importMediaMenu
            // 
            this.importMediaMenu.Enabled = false;
            this.importMediaMenu.Name = "_importMediaMenu";
            this.importMediaMenu.Size = new System.Drawing.Size(202, 22);
            this.importMediaMenu.Text = "_importMedia";
            this.importMediaMenu.Click += new System.EventHandler(this.importMediaMenu_Click);
            // 
            // _deleteMediaMenu
            // 
            this.deleteMediaMenu.Enabled = false;
            this.deleteMediaMenu.Name = "_deleteMediaMenu";
            this.deleteMediaMenu.Size = new System.Drawing.Size(202, 22);
            this.deleteMediaMenu.Text = "_deleteMedia";
            this.deleteMediaMenu.Click += new System.EventHandler(this.deleteMediaMenu_Click);
            // 
            // _viewMenu
            // 
            this.fontMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.incrFontMenu,
            this.decrFontMenu,
            this.fontSeparator1,
            this.resetFontMenu});
            this.fontMenu.Name = "_viewMenu";
            this.fontMenu.Size = new System.Drawing.Size(48, 20);
            this.fontMenu.Text = "_view";
            this.fontMenu.DropDownOpening += new System.EventHandler(this.FontMenu_Opening);
            // 
            // _incrFontMenu
            // 
            this.incrFontMenu.Name = "_incrFontMenu";
            this.incrFontMenu.Size = new System.Drawing.Size(139, 22);
            this.incrFontMenu.Text = "_incrFont";
            this.incrFontMenu.Click += new System.EventHandler(this.incrFontMenu_Click);
            // 
            // _decrFontMenu
            // 
            this.decrFontMenu.Enabled = false;
            this.decrFontMenu.Name = "_decrFontMenu";
            this.decrFontMenu.Size = new System.Drawing.Size(139, 22);
            this.decrFontMenu.Text = "_decrFont";
            this.decrFontMenu.Click += new System.EventHandler(this.decrFontMenu_Click);
            // 
            // toolStripMenuItem9
            // 
            this.fontSeparator1.Name = "toolStripMenuItem9";
            this.fontSeparator1.Size = new System.Drawing.Size(136, 6);
            // 
            // _resetFontMenu
            // 
            this.resetFontMenu.Enabled = false;
            this.resetFontMenu.Name = "_resetFontMenu";
            this.resetFontMenu.Size = new System.Drawing.Size(139, 22);
            this.resetFontMenu.Text = "_resetFont";
            this.resetFontMenu.Click += new System.EventHandler(this.resetFontMenu_Click);
            // 
            // _playbackMenu
            // 
            this.playbackMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resumePauseMenu,
            this.stopMenu,
            this.playbackSeparator1,
            this.nextMenu,
            this.fastMenu,
            this.slowMenu,
            this.previousMenu,
            this.playbackSeparator2,
            this.speaktasticMenu,
            this.playbackSeparator3,
            this.voiceRecMenu,
            this.ttsMenu,
            this.suspendMenu});
            this.playbackMenu.Name = "_playbackMenu";
            this.playbackMenu.Size = new System.Drawing.Size(44, 20);
            this.playbackMenu.Text = "_playback";
            this.playbackMenu.DropDownOpening += new System.EventHandler(this.playbackMenu_DropDownOpening);
            // 
            // _resumePauseMenu
            // 
            this.resumePauseMenu.Name = "_resumePauseMenu";
            this.resumePauseMenu.Size = new System.Drawing.Size(225, 22);
            this.resumePauseMenu.Text = "_resumePause";
            this.resumePauseMenu.Click += new System.EventHandler(this.resumePauseMenu_Click);
            // 
            // _stopMenu
            // 
            this.stopMenu.Name = "_stopMenu";
            this.stopMenu.Size = new System.Drawing.Size(225, 22);
            this.stopMenu.Text = "_stop";
            this.stopMenu.Click += new System.EventHandler(this.stopMenu_Click);
            // 
            // toolStripMenuItem1
            // 
            this.playbackSeparator1.Name = "toolStripMenuItem1";
            this.playbackSeparator1.Size = new System.Drawing.Size(222, 6);
            // 
            // _nextMenu
            // 
            this.nextMenu.Name = "_nextMenu";
            this.nextMenu.Size = new System.Drawing.Size(225, 22);
            this.nextMenu.Text = "_next";
            this.nextMenu.Click += new System.EventHandler(this.NextLine_Click);
            // 
            // _fastMenu
            // 
            this.fastMenu.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Alt)));
            // The shortcut set just above combines Keys flags that add up to the value of
            // Keys.Left: LButton 1 + MButton 4 + Space 32 = 37. The effective shortcut is
            // therefore Alt+Left. Adding or dropping one of those flags changes the key itself,
            // not a modifier.
            this.fastMenu.Name = "_fastMenu";
            this.fastMenu.Size = new System.Drawing.Size(225, 22);
            this.fastMenu.Text = "_fast";
            this.fastMenu.Click += new System.EventHandler(this.Faster_Click);
            // 
            // _slowMenu
            // 
            this.slowMenu.Name = "_slowMenu";
            // Same arithmetic as the fast item: LButton 1 + RButton 2 + MButton 4 + Space 32 = 39,
            // the value of Keys.Right. This shortcut is therefore Alt+Right.
            this.slowMenu.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.RButton)
                        | System.Windows.Forms.Keys.MButton)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Alt)));
            this.slowMenu.Size = new System.Drawing.Size(225, 22);
            this.slowMenu.Text = "_slow";
            this.slowMenu.Click += new System.EventHandler(this.Slower_Click);
            // 
            // _previousMenu
            // 
            this.previousMenu.Name = "_previousMenu";
            this.previousMenu.Size = new System.Drawing.Size(225, 22);
            this.previousMenu.Text = "_previous";
            this.previousMenu.Click += new System.EventHandler(this.PreviousLine_Click);
            // 
            // toolStripMenuItem2
            // 
            this.playbackSeparator2.Name = "toolStripMenuItem2";
            this.playbackSeparator2.Size = new System.Drawing.Size(222, 6);
            // 
            // _speaktasticMenu
            // 
            this.speaktasticMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.useSpokenAudioMenu,
            this.useSampleAudioMenu});
            this.speaktasticMenu.Name = "_speaktasticMenu";
            this.speaktasticMenu.Size = new System.Drawing.Size(225, 22);
            this.speaktasticMenu.Text = "_speaktastic";
            this.speaktasticMenu.DropDownOpening += new System.EventHandler(this.speaktasticMenu_DropDownOpening);
            // 
            // _useSpokenAudioMenu
            // 
            this.useSpokenAudioMenu.Name = "_useSpokenAudioMenu";
            this.useSpokenAudioMenu.Size = new System.Drawing.Size(136, 22);
            this.useSpokenAudioMenu.Text = "_useSpokenAudio";
            this.useSpokenAudioMenu.Click += new System.EventHandler(this.useSpokenAudioMenu_Click);
            // 
            // _useSampleAudioMenu
            // 
            this.useSampleAudioMenu.Name = "_useSampleAudioMenu";
            this.useSampleAudioMenu.Size = new System.Drawing.Size(136, 22);
            this.useSampleAudioMenu.Text = "_useSampleAudio";
            this.useSampleAudioMenu.Click += new System.EventHandler(this.useSampleAudioMenu_Click);
            // 
            // toolStripMenuItem4
            // 
            this.playbackSeparator3.Name = "toolStripMenuItem4";
            this.playbackSeparator3.Size = new System.Drawing.Size(222, 6);
            // 
            // _voiceRecMenu
            // 
            this.voiceRecMenu.Name = "_voiceRecMenu";
            this.voiceRecMenu.Size = new System.Drawing.Size(225, 22);
            this.voiceRecMenu.Text = "_voiceRec";
            this.voiceRecMenu.Click += new System.EventHandler(this.voiceRecMenu_Click);
            // 
            // _ttsMenu
            // 
            this.ttsMenu.Name = "_ttsMenu";
            this.ttsMenu.Size = new System.Drawing.Size(225, 22);
            this.ttsMenu.Text = "_tts";
            this.ttsMenu.Click += new System.EventHandler(this.ttsMenu_Click);
            // 
            // _suspendMenu
            // 
            this.suspendMenu.Name = "_suspendMenu";
            this.suspendMenu.Size = new System.Drawing.Size(225, 22);
            this.suspendMenu.Text = "_suspend";
            this.suspendMenu.Click += new System.EventHandler(this.suspendMenu_Click);
            // 
            // _helpMenu
            // 
            this.helpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewHelpFileMenu,
            this.visitWebsiteMenu,
            this.checkForUpdatesMenu,
            this.helpSeparator1,
            this.debugMenu,
            this.debugDumpMenu,
            this.helpSeparator2,
            this.speakSpeakSpeakMenu,
            this.toottootootMenu,
            this.justTestMenu});
            this.helpMenu.Name = "_helpMenu";
            this.helpMenu.Size = new System.Drawing.Size(48, 20);
            this.helpMenu.Text = "_help";
            this.helpMenu.DropDownOpening += new System.EventHandler(this.helpMenu_DropDownOpening);
            // 
            // _viewHelpFileMenu
            // 
            this.viewHelpFileMenu.Enabled = false;
            this.viewHelpFileMenu.Name = "_viewHelpFileMenu";
            this.viewHelpFileMenu.Size = new System.Drawing.Size(224, 22);
            this.viewHelpFileMenu.Text = "_viewHelpFile";
            this.viewHelpFileMenu.Click += new System.EventHandler(this.viewHelpFileMenu_Click);
            // 
            // _visitWebsiteMenu
            // 
            this.visitWebsiteMenu.Enabled = false;
            this.visitWebsiteMenu.Name = "_visitWebsiteMenu";
            this.visitWebsiteMenu.Size = new System.Drawing.Size(224, 22);
            this.visitWebsiteMenu.Text = "_visitWebsite";
            this.visitWebsiteMenu.Click += new System.EventHandler(this.WebSiteMenuItem_Click);
            // 
            // _checkForUpdatesMenu
            // 
            this.checkForUpdatesMenu.Enabled = false;
            this.checkForUpdatesMenu.Name = "_checkForUpdatesMenu";
            this.checkForUpdatesMenu.Size = new System.Drawing.Size(224, 22);
            this.checkForUpdatesMenu.Text = "_checkForUpdates";
            this.checkForUpdatesMenu.Click += new System.EventHandler(this.CheckForUpdatesMenuItem_Click);
            // 
            // toolStripMenuItem9
            // 
            this.helpSeparator1.Name = "toolStripMenuItem9";
            this.helpSeparator1.Size = new System.Drawing.Size(221, 6);
            // 
            // _debugMenu
            // 
            this.debugMenu.Name = "_debugMenu";
            this.debugMenu.Size = new System.Drawing.Size(224, 22);
            this.debugMenu.Text = "_debug";
            this.debugMenu.Click += new System.EventHandler(this.ReportProblemMenuItem_Click);
            // 
            // _debugDumpMenu
            // 
            this.debugDumpMenu.Name = "_debugDumpMenu";
            this.debugDumpMenu.Size = new System.Drawing.Size(224, 22);
            this.debugDumpMenu.Text = "_debugDump";
            this.debugDumpMenu.Click += new System.EventHandler(this.debugDumpMenu_Click);
            // 
            // toolStripMenuItem2
            // 
            this.helpSeparator2.Name = "toolStripMenuItem2";
            this.helpSeparator2.Size = new System.Drawing.Size(221, 6);
            // Hidden together with the three items that follow it. If those items stayed hidden
            // while this separator showed, the menu would end in a lone separator.
            this.helpSeparator2.Visible = false;
            // 
            // speak speak speak
            // 
            this.speakSpeakSpeakMenu.Name = "speakSpeakSpeakMenu";
            this.speakSpeakSpeakMenu.Size = new System.Drawing.Size(224, 22);
            this.speakSpeakSpeakMenu.Text = "speak speak speak";
            this.speakSpeakSpeakMenu.Visible = false;
            this.speakSpeakSpeakMenu.Click += new System.EventHandler(this.speakSpeakSpeakMenu_Click);
            // 
            // toottootoot
            // 
            this.toottootootMenu.Name = "toottootootMenu";
            this.toottootootMenu.Size = new System.Drawing.Size(224, 22);
            this.toottootootMenu.Text = "toottoot~toot";
            this.toottootootMenu.Visible = false;
            this.toottootootMenu.Click += new System.EventHandler(this.toottootootMenu_Click);
            // 
            // jsut test
            // 
            this.justTestMenu.Name = "justTestMenu";
            this.justTestMenu.Size = new System.Drawing.Size(224, 22);
            this.justTestMenu.Text = "just test";
            this.justTestMenu.Visible = false;
            this.justTestMenu.Click += new System.EventHandler(this.justTestMenu_Click);
            // 
            // quickHelpMenu
            // 
            this.quickHelpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resetLayoutMenu,
            this.resetMouseButtonsMenu,
            this.quickHelpSeparator1,
            this.whatsNewMenu,
            this.quickHelpSeparator2,
            this.playbackHelpMenu,
            this.mediaHelpMenu,
            this.groupInformationMenu,
            this.quickHelpSeparator3,
            this.quickTourMenu,
            this.aboutMenu});
            this.quickHelpMenu.Name = "quickHelpMenu";
            this.quickHelpMenu.Size = new System.Drawing.Size(44, 20);
            this.quickHelpMenu.Text = "?";
            // 
            // _resetLayoutMenu
            // 
            this.resetLayoutMenu.Name = "_resetLayoutMenu";
            this.resetLayoutMenu.Size = new System.Drawing.Size(256, 22);
            this.resetLayoutMenu.Text = "_resetLayout";
            this.resetLayoutMenu.Click += new System.EventHandler(this.resetLayoutMenu_Click);
            // 
            // _resetMouseButtonsMenu
            // 
            this.resetMouseButtonsMenu.Name = "_resetMouseButtonsMenu";
            this.resetMouseButtonsMenu.Size = new System.Drawing.Size(256, 22);
            this.resetMouseButtonsMenu.Text = "_resetMouseButtons";
            this.resetMouseButtonsMenu.Click += new System.EventHandler(this.resetMouseButtonsMenu_Click);
            // 
            // toolStripMenuItem1
            // 
            this.quickHelpSeparator1.Name = "toolStripMenuItem1";
            this.quickHelpSeparator1.Size = new System.Drawing.Size(253, 6);
            // 
            // _whatsNewMenu
            // 
            this.whatsNewMenu.Name = "_whatsNewMenu";
            this.whatsNewMenu.Size = new System.Drawing.Size(256, 22);
            this.whatsNewMenu.Text = "_whatsNew";
            this.whatsNewMenu.Click += new System.EventHandler(this.ProductPageMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.quickHelpSeparator2.Name = "toolStripMenuItem2";
            this.quickHelpSeparator2.Size = new System.Drawing.Size(253, 6);
            // 
            // _playbackHelpMenu
            // 
            this.playbackHelpMenu.Name = "_playbackHelpMenu";
            this.playbackHelpMenu.Size = new System.Drawing.Size(256, 22);
            this.playbackHelpMenu.Text = "_playbackHelp";
            this.playbackHelpMenu.Click += new System.EventHandler(this.SupportLink1_Click);
            // 
            // _mediaHelpMenu
            // 
            this.mediaHelpMenu.Name = "_mediaHelpMenu";
            this.mediaHelpMenu.Size = new System.Drawing.Size(256, 22);
            this.mediaHelpMenu.Text = "_mediaHelp";
            this.mediaHelpMenu.Click += new System.EventHandler(this.SupportLink2_Click);
            // 
            // _groupInformationMenu
            // 
            this.groupInformationMenu.Name = "_groupInformationMenu";
            this.groupInformationMenu.Size = new System.Drawing.Size(256, 22);
            this.groupInformationMenu.Text = "_groupInformation";
            this.groupInformationMenu.Click += new System.EventHandler(this.groupInformationMenu_Click);
            // 
            // toolStripMenuItem3
            // 
            this.quickHelpSeparator3.Name = "toolStripMenuItem3";
            this.quickHelpSeparator3.Size = new System.Drawing.Size(253, 6);
            // 
            // _quickTourMenu
            // 
            this.quickTourMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.quickTourAuthorItem,
            this.quickTourConsumerItem});
            this.quickTourMenu.Name = "_quickTourMenu";
            this.quickTourMenu.Size = new System.Drawing.Size(256, 22);
            this.quickTourMenu.Text = "_quickTour";
            // 
            // _quickTourAuthorItem
            // 
            this.quickTourAuthorItem.Name = "_quickTourAuthorItem";
            this.quickTourAuthorItem.Size = new System.Drawing.Size(180, 22);
            this.quickTourAuthorItem.Text = "_quickTourAuthor";
            this.quickTourAuthorItem.Click += new System.EventHandler(this.SupportLink3_Click);
            // 
            // _quickTourConsumerItem
            // 
            this.quickTourConsumerItem.Name = "_quickTourConsumerItem";
            this.quickTourConsumerItem.Size = new System.Drawing.Size(180, 22);
            this.quickTourConsumerItem.Text = "_quickTourConsumer";
            this.quickTourConsumerItem.Click += new System.EventHandler(this.SupportLink4_Click);
            // 
            // _about main menu item
            // 
            this.aboutMenu.Name = "_aboutMenu";
            this.aboutMenu.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.aboutMenu.Size = new System.Drawing.Size(256, 22);
            this.aboutMenu.Text = "_about";
            this.aboutMenu.Click += new System.EventHandler(this.ShowInfoDialog_Click);
            // 
            // _toolbar
            // 
            this.mainToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newButton,
            this.toolbarSeparator1,
            this.openButton,
            this.saveToolStripButton,
            this.exportButton,
            this.toolbarSeparator2,
            this.editScriptButton,
            this.nextButton,
            this.undoButton,
            this.redoButton,
            this.toolbarSeparator3,
            this.toggleTrackButton,
            this.toggleSpeaktasticButton,
            this.toolbarSeparator4,
            this.setCueButton,
            this.playMediaButton,
            this.gotoCueButton,
            this.removeCueButton,
            this.toolbarSeparator5,
            this.helpTourButton});
            this.mainToolStrip.Location = new System.Drawing.Point(0, 24);
            this.mainToolStrip.Name = "_toolbar";
            this.mainToolStrip.Size = new System.Drawing.Size(892, 25);
            this.mainToolStrip.TabIndex = 1;
            this.mainToolStrip.Text = "_toolbar";
            // 
            // _newButton
            // 
            this.newButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newButton.Image = ((System.Drawing.Image)(resources.GetObject("_newButton.Image")));
            // Magenta pixels in toolbar images are drawn as transparent. An image that uses
            // magenta as a real colour loses those pixels.
            this.newButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            // Only the left margin differs from the default button margin of (0, 1, 0, 2). This
            // gives an 8 px inset before the first toolbar button.
            this.newButton.Margin = new System.Windows.Forms.Padding(8, 1, 0, 2);
            this.newButton.Name = "_newButton";
            this.newButton.Size = new System.Drawing.Size(23, 22);
            // With DisplayStyle Image the Text is never drawn. A ToolStripButton shows its Text as
            // the tooltip while ToolTipText is unset, so on the new, open, save and export buttons
            // this Text is what the user sees on hover. On buttons that set ToolTipText, that
            // value wins.
            this.newButton.Text = "_newToolTip";
            this.newButton.Click += new System.EventHandler(this.NewToolButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolbarSeparator1.Name = "toolStripSeparator1";
            this.toolbarSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // _openButton
            // 
            this.openButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.openButton.Image = ((System.Drawing.Image)(resources.GetObject("_openButton.Image")));
            this.openButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.openButton.Name = "_openButton";
            this.openButton.Size = new System.Drawing.Size(23, 22);
            this.openButton.Text = "_openToolTip";
            this.openButton.Click += new System.EventHandler(this.OpenToolButton_Click);
            // 
            // _saveButton
            // 
            this.saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("_saveButton.Image")));
            this.saveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripButton.Name = "_saveButton";
            this.saveToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.saveToolStripButton.Text = "_saveToolTip";
            this.saveToolStripButton.Click += new System.EventHandler(this.SaveToolButton_Click);
            // 
            // _exportButton
            // 
            this.exportButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.exportButton.Image = ((System.Drawing.Image)(resources.GetObject("_exportButton.Image")));
            this.exportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exportButton.Name = "_exportButton";
            this.exportButton.Size = new System.Drawing.Size(23, 22);
            this.exportButton.Text = "_exportBookToolTip";
            this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolbarSeparator2.Name = "toolStripSeparator2";
            this.toolbarSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // _prevButton
            // 
            this.editScriptButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.editScriptButton.Image = ((System.Drawing.Image)(resources.GetObject("_prevButton.Image")));
            this.editScriptButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.editScriptButton.Name = "_prevButton";
            this.editScriptButton.Size = new System.Drawing.Size(23, 22);
            this.editScriptButton.Text = "_supply";
            this.editScriptButton.ToolTipText = "_prevToolTip";
            this.editScriptButton.Click += new System.EventHandler(this.editScriptButton_Click);
            // 
            // _nextButton
            // 
            this.nextButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.nextButton.Image = ((System.Drawing.Image)(resources.GetObject("_nextButton.Image")));
            this.nextButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.nextButton.Name = "_nextButton";
            this.nextButton.Size = new System.Drawing.Size(23, 22);
            this.nextButton.Text = "_supply";
            this.nextButton.ToolTipText = "_nextToolTip";
            this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
            // 
            // _undoButton
            // 
            this.undoButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.undoButton.Enabled = false;
            this.undoButton.Image = ((System.Drawing.Image)(resources.GetObject("_undoButton.Image")));
            this.undoButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.undoButton.Name = "_undoButton";
            this.undoButton.Size = new System.Drawing.Size(23, 22);
            this.undoButton.Text = "_supply";
            this.undoButton.ToolTipText = "_undoToolTip";
            // Same handler as the undo menu item, so any change to Undo_Click affects both.
            this.undoButton.Click += new System.EventHandler(this.Undo_Click);
            // 
            // _redoButton
            // 
            this.redoButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.redoButton.Enabled = false;
            this.redoButton.Image = ((System.Drawing.Image)(resources.GetObject("_redoButton.Image")));
            this.redoButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.redoButton.Name = "_redoButton";
            this.redoButton.Size = new System.Drawing.Size(23, 22);
            this.redoButton.Text = "_supply";
            this.redoButton.ToolTipText = "_redoToolTip";
            this.redoButton.Click += new System.EventHandler(this.Redo_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolbarSeparator3.Name = "toolStripSeparator3";
            this.toolbarSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // _toggleTrackButton
            // 
            this.toggleTrackButton.Checked = true;
            // With CheckOnClick the button flips Checked before Click is raised, so its handler
            // sees the new state. The media-track item in the view menu has no CheckOnClick, so
            // its check mark changes only when code sets it. Both start checked and have to be
            // kept in step by code.
            this.toggleTrackButton.CheckOnClick = true;
            this.toggleTrackButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toggleTrackButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toggleTrackButton.Image = ((System.Drawing.Image)(resources.GetObject("_toggleTrackButton.Image")));
            this.toggleTrackButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toggleTrackButton.Name = "_toggleTrackButton";
            this.toggleTrackButton.Size = new System.Drawing.Size(23, 22);
            this.toggleTrackButton.ToolTipText = "_toggleMediaTrackToolTip";
            this.toggleTrackButton.Click += new System.EventHandler(this.toggleTrackButton_Click);
            // 
            // _toggleSpeaktasticButton
            // 
            this.toggleSpeaktasticButton.Checked = true;
            this.toggleSpeaktasticButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toggleSpeaktasticButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toggleSpeaktasticButton.Image = ((System.Drawing.Image)(resources.GetObject("_toggleSpeaktasticButton.Image")));
            this.toggleSpeaktasticButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toggleSpeaktasticButton.Name = "_toggleSpeaktasticButton";
            this.toggleSpeaktasticButton.Size = new System.Drawing.Size(23, 22);
            this.toggleSpeaktasticButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.toggleSpeaktasticButton.ToolTipText = "_toggleUseSpokenAudioToolTip";
            this.toggleSpeaktasticButton.Click += new System.EventHandler(this.toggleSpeaktasticButton_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolbarSeparator4.Name = "toolStripSeparator4";
            this.toolbarSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // _setCueButton
            // 
            this.setCueButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.setCueButton.Enabled = false;
            this.setCueButton.Image = ((System.Drawing.Image)(resources.GetObject("_setCueButton.Image")));
            this.setCueButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.setCueButton.Name = "_setCueButton";
            this.setCueButton.Size = new System.Drawing.Size(23, 22);
            this.setCueButton.ToolTipText = "_setMediaCueToolTip";
            this.setCueButton.Click += new System.EventHandler(this.SetCue_Click);
            // 
            // _playButton
            // 
            this.playMediaButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.playMediaButton.Enabled = false;
            this.playMediaButton.Image = ((System.Drawing.Image)(resources.GetObject("_playButton.Image")));
            this.playMediaButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.playMediaButton.Name = "_playButton";
            this.playMediaButton.Size = new System.Drawing.Size(23, 22);
            this.playMediaButton.ToolTipText = "_playMediaToolTip";
            this.playMediaButton.Click += new System.EventHandler(this.PlayFrom_Click);
            // 
            // _gotoCueButton
            // 
            this.gotoCueButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.gotoCueButton.Enabled = false;
            this.gotoCueButton.Image = ((System.Drawing.Image)(resources.GetObject("_gotoCueButton.Image")));
            this.gotoCueButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.gotoCueButton.Name = "_gotoCueButton";
            this.gotoCueButton.Size = new System.Drawing.Size(23, 22);
            this.gotoCueButton.ToolTipText = "_gotoMediaCueToolTip";
            this.gotoCueButton.Click += new System.EventHandler(this.gotoCueButton_Click);
            // 
            // _removeCueButton
            // 
            this.removeCueButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.removeCueButton.Enabled = false;
            this.removeCueButton.Image = ((System.Drawing.Image)(resources.GetObject("_removeCueButton.Image")));
            this.removeCueButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.removeCueButton.Name = "_removeCueButton";
            this.removeCueButton.Size = new System.Drawing.Size(23, 22);
            this.removeCueButton.ToolTipText = "_removeMediaCueToolTip";
            // Same handler as the remove-cue menu item.
            this.removeCueButton.Click += new System.EventHandler(this.RemoveCue_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolbarSeparator5.Name = "toolStripSeparator5";
            this.toolbarSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // _helpTourButton
            // 
            this.helpTourButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.helpTourButton.Image = ((System.Drawing.Image)(resources.GetObject("_helpTourButton.Image")));
            this.helpTourButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.helpTourButton.Name = "_helpTourButton";
            this.helpTourButton.Size = new System.Drawing.Size(23, 22);
            this.helpTourButton.ToolTipText = "_helpTourToolTip";
            // Same handler as the about menu item, so the toolbar button and F1 both reach it.
            this.helpTourButton.Click += new System.EventHandler(this.ShowInfoDialog_Click);
            // 
            // _statusbar
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel,
            this.locationLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 544);
            this.statusStrip.Name = "_statusbar";
            this.statusStrip.Size = new System.Drawing.Size(892, 22);
            this.statusStrip.TabIndex = 2;
            this.statusStrip.Text = "_statusbar";
            // 
            // _activityIndicator
            // 
            this.statusLabel.Name = "_activityIndicator";
            this.statusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // _statusText
            // 
            this.locationLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.locationLabel.Name = "_statusText";
            this.locationLabel.Size = new System.Drawing.Size(877, 17);
            // Spring gives the status text all the width the activity indicator leaves, so its 877
            // px here is only the design-time width. The indicator starts at width 0.
            this.locationLabel.Spring = true;
            this.locationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _mainView
            // 
            this.splitContainer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            // Dock Fill overrides this Location and the Size below once layout runs.
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 49);
            this.splitContainer.Name = "_mainView";
            // Horizontal orientation stacks the two panels top and bottom. SplitterDistance and
            // Panel2MinSize are therefore heights, not widths.
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // _mainView.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.editorView);
            // 
            // _mainView.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.mediaControlView);
            this.splitContainer.Panel2.Controls.Add(this.tabControl);
            // The splitter cannot be dragged to leave the lower panel shorter than 150 px.
            this.splitContainer.Panel2MinSize = 150;
            this.splitContainer.Size = new System.Drawing.Size(892, 495);
            // This is set while the split container is inside BeginInit, so it is checked only at
            // EndInit. With height 495, the default 4 px splitter and a Panel2 minimum of 150, the
            // distance may be at most 495 - 4 - 150 = 341, ignoring the 3D border. 283 fits within
            // that.
            this.splitContainer.SplitterDistance = 283;
            this.splitContainer.TabIndex = 3;
            // 
            // _editorView
            // 
            this.editorView.Controls.Add(this.mediaTrackContainer);
            this.editorView.Controls.Add(this.formatToolStrip);
            this.editorView.Controls.Add(this.goLeftButton);
            this.editorView.Controls.Add(this.goHomeButton);
            this.editorView.Controls.Add(this.goEndButton);
            this.editorView.Controls.Add(this.goRightButton);
            this.editorView.Controls.Add(this.stopButton);
            this.editorView.Controls.Add(this.playToolButton);
            this.editorView.Controls.Add(this.scriptEditor);
            this.editorView.Controls.Add(this.playButton);
            this.editorView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.editorView.Location = new System.Drawing.Point(0, 0);
            this.editorView.Name = "_editorView";
            this.editorView.Size = new System.Drawing.Size(888, 279);
            this.editorView.TabIndex = 2;
            this.editorView.Paint += new System.Windows.Forms.PaintEventHandler(this.editorView_Paint);
            // 
            // _mediaTrackContainer
            // 
            this.mediaTrackContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mediaTrackContainer.Controls.Add(this.mediaTrackView);
            // Anchored top, bottom and right, this container keeps its 4 px gap to the right edge
            // (757 + 127 = 884 of 888) and stretches vertically with the panel. It overlaps the
            // right part of the editor, which spans 6 to 885. It was added to the panel first, so
            // it sits at the front of the z-order and draws over the editor.
            this.mediaTrackContainer.Location = new System.Drawing.Point(757, 6);
            this.mediaTrackContainer.Name = "_mediaTrackContainer";
            this.mediaTrackContainer.Size = new System.Drawing.Size(127, 239);
            this.mediaTrackContainer.TabIndex = 9;
            this.mediaTrackContainer.Paint += new System.Windows.Forms.PaintEventHandler(this.mediaTrackContainer_Paint);
            this.mediaTrackContainer.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.mediaTrackContainer_MouseDoubleClick);
            this.mediaTrackContainer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mediaTrackContainer_MouseDown);
            this.mediaTrackContainer.MouseLeave += new System.EventHandler(this.MediaPanel_MouseLeave);
            this.mediaTrackContainer.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mediaTrackContainer_MouseMove);
            this.mediaTrackContainer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mediaTrackContainer_MouseUp);
            // 
            // _mediaTrack
            // 
            this.mediaTrackView.AllowDrop = true;
            this.mediaTrackView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mediaTrackView.AutoScroll = true;
            // The minimum scroll width of 174 is wider than the track's 116 px, so a horizontal
            // scroll bar shows at this size. Height 0 sets no vertical minimum, so no vertical bar
            // is forced.
            this.mediaTrackView.AutoScrollMinSize = new System.Drawing.Size(174, 0);
            this.mediaTrackView.BackColor = System.Drawing.SystemColors.ControlDark;
            this.mediaTrackView.Cursor = System.Windows.Forms.Cursors.Default;
            this.mediaTrackView.IsRTBEditMode = false;
            // The track starts 10 px in from its container's left edge and is 116 px wide, ending
            // at 126 of the container's 127. Its four-side anchor keeps those margins as the
            // container grows.
            this.mediaTrackView.Location = new System.Drawing.Point(10, 0);
            this.mediaTrackView.Name = "_mediaTrack";
            this.mediaTrackView.Size = new System.Drawing.Size(116, 239);
            this.mediaTrackView.TabIndex = 0;
            // 
            // _editorTools
            // 
            this.formatToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.formatToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fontComboBox,
            this.fontSizeComboBox,
            this.formatSeparator1,
            this.createButton,
            this.deleteButton,
            this.mergeButton,
            this.splitButton,
            this.formatSeparator2,
            this.toggleUnionButton,
            this.separateButton,
            this.keepButton,
            this.formatSeparator3,
            this.moveLeftButton,
            this.moveRightButton,
            this.gotoLayerLabel,
            this.gotoLayerText,
            this.dataLabel,
            this.layerDataText});
            this.formatToolStrip.Location = new System.Drawing.Point(0, 0);
            this.formatToolStrip.Name = "_editorTools";
            this.formatToolStrip.Size = new System.Drawing.Size(888, 25);
            this.formatToolStrip.TabIndex = 8;
            this.formatToolStrip.Visible = false;
            // 
            // _scriptSelector
            // 
            this.fontComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fontComboBox.DropDownWidth = 180;
            this.fontComboBox.Margin = new System.Windows.Forms.Padding(8, 0, 2, 0);
            this.fontComboBox.Name = "_scriptSelector";
            this.fontComboBox.Size = new System.Drawing.Size(160, 25);
            this.fontComboBox.ToolTipText = "_scriptSelectorToolTip";
            this.fontComboBox.SelectedIndexChanged += new System.EventHandler(this.fontComboBox_SelectedIndexChanged);
            // 
            // _layerSelector
            // 
            this.fontSizeComboBox.AutoSize = false;
            this.fontSizeComboBox.DropDownWidth = 46;
            // MaxLength limits typed input to four characters. Text assigned from code is not cut
            // to that length.
            this.fontSizeComboBox.MaxLength = 4;
            this.fontSizeComboBox.Name = "_layerSelector";
            this.fontSizeComboBox.Size = new System.Drawing.Size(46, 23);
            this.fontSizeComboBox.ToolTipText = "_layerSelectorToolTip";
            // The layer selector is editable, and typing text does not raise SelectedIndexChanged.
            // KeyUp and Validating are wired so that values entered by hand are seen as well.
            // Setting Cancel in the Validating handler keeps focus in the box.
            this.fontSizeComboBox.SelectedIndexChanged += new System.EventHandler(this.fontSizeComboBox_SelectedIndexChanged);
            this.fontSizeComboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.fontSizeComboBox_KeyUp);
            this.fontSizeComboBox.Validating += new System.ComponentModel.CancelEventHandler(this.fontSizeComboBox_Validating);
            // 
            // toolStripSeparator6
            // 
            this.formatSeparator1.Name = "toolStripSeparator6";
            this.formatSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // _createButton
            // 
            this.createButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.createButton.Image = ((System.Drawing.Image)(resources.GetObject("_createButton.Image")));
            this.createButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.createButton.Name = "_createButton";
            this.createButton.Size = new System.Drawing.Size(23, 22);
            this.createButton.Text = "_createSys";
            this.createButton.Click += new System.EventHandler(this.createButton_Click);
            // 
            // _deleteButton
            // 
            this.deleteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deleteButton.Image = ((System.Drawing.Image)(resources.GetObject("_deleteButton.Image")));
            this.deleteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.deleteButton.Name = "_deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(23, 22);
            this.deleteButton.Text = "_deleteSys";
            this.deleteButton.ToolTipText = "_deleteSys";
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // _mergeButton
            // 
            this.mergeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mergeButton.Image = ((System.Drawing.Image)(resources.GetObject("_mergeButton.Image")));
            this.mergeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mergeButton.Name = "_mergeButton";
            this.mergeButton.Size = new System.Drawing.Size(23, 22);
            this.mergeButton.Text = "_mergeSys";
            this.mergeButton.ToolTipText = "_mergeSys";
            this.mergeButton.Click += new System.EventHandler(this.mergeButton_Click);
            // 
            // _splitButton
            // 
            this.splitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.splitButton.Image = ((System.Drawing.Image)(resources.GetObject("_splitButton.Image")));
            this.splitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.splitButton.Name = "_splitButton";
            this.splitButton.Size = new System.Drawing.Size(23, 22);
            this.splitButton.Text = "_splitSys";
            this.splitButton.ToolTipText = "_splitSys";
            this.splitButton.Click += new System.EventHandler(this.splitButton_Click);
            // 
            // toolStripSeparator7
            // 
            this.formatSeparator2.Name = "toolStripSeparator7";
            this.formatSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // _toggleUnionButton
            // 
            this.toggleUnionButton.Checked = true;
            this.toggleUnionButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toggleUnionButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toggleUnionButton.Image = ((System.Drawing.Image)(resources.GetObject("_toggleUnionButton.Image")));
            this.toggleUnionButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toggleUnionButton.Name = "_toggleUnionButton";
            this.toggleUnionButton.Size = new System.Drawing.Size(23, 22);
            this.toggleUnionButton.Text = "_toggleUnion";
            this.toggleUnionButton.Click += new System.EventHandler(this.toggleUnionButton_Click);
            // 
            // _sperateButton
            // 
            this.separateButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.separateButton.Image = ((System.Drawing.Image)(resources.GetObject("_sperateButton.Image")));
            this.separateButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.separateButton.Name = "_sperateButton";
            this.separateButton.Size = new System.Drawing.Size(23, 22);
            this.separateButton.Text = "_toggleOnSplit";
            this.separateButton.Click += new System.EventHandler(this.separateButton_Click);
            // 
            // _keepButton
            // 
            this.keepButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.keepButton.Image = ((System.Drawing.Image)(resources.GetObject("_keepButton.Image")));
            this.keepButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.keepButton.Name = "_keepButton";
            this.keepButton.Size = new System.Drawing.Size(23, 22);
            this.keepButton.Text = "_toggleOnMerge";
            this.keepButton.Click += new System.EventHandler(this.keepButton_Click);
            // 
            // toolStripSeparator8
            // 
            this.formatSeparator3.Name = "toolStripSeparator8";
            this.formatSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // _moveLeftButton
            // 
            this.moveLeftButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.moveLeftButton.Image = ((System.Drawing.Image)(resources.GetObject("_moveLeftButton.Image")));
            this.moveLeftButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.moveLeftButton.Name = "_moveLeftButton";
            this.moveLeftButton.Size = new System.Drawing.Size(23, 22);
            this.moveLeftButton.Text = "_moveSelectionLeft";
            this.moveLeftButton.Click += new System.EventHandler(this.moveLeftButton_Click);
            // 
            // _moveRightButton
            // 
            this.moveRightButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.moveRightButton.Image = ((System.Drawing.Image)(resources.GetObject("_moveRightButton.Image")));
            this.moveRightButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.moveRightButton.Name = "_moveRightButton";
            this.moveRightButton.Size = new System.Drawing.Size(23, 22);
            this.moveRightButton.Text = "_moveSelectionRight";
            this.moveRightButton.Click += new System.EventHandler(this.moveRightButton_Click);
            // 
            // _gotoLayerLabel
            // 
            this.gotoLayerLabel.Name = "_gotoLayerLabel";
            this.gotoLayerLabel.Size = new System.Drawing.Size(30, 22);
            this.gotoLayerLabel.Text = "_goTo";
            // 
            // _gotoLayerText
            // 
            this.gotoLayerText.MaxLength = 4;
            this.gotoLayerText.Name = "_gotoLayerText";
            this.gotoLayerText.Size = new System.Drawing.Size(40, 25);
            this.gotoLayerText.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gotoLayerText_KeyUp);
            this.gotoLayerText.Validating += new System.ComponentModel.CancelEventHandler(this.gotoLayerText_Validating);
            // 
            // _dataLabel
            // 
            this.dataLabel.Name = "_dataLabel";
            this.dataLabel.Size = new System.Drawing.Size(38, 22);
            this.dataLabel.Text = "_data";
            // 
            // _layerDataText
            // 
            this.layerDataText.MaxLength = 4;
            // Same four-character limit and the same KeyUp and Validating pattern, here bound to
            // the layerDataText handlers.
            this.layerDataText.Name = "_layerDataText";
            this.layerDataText.Size = new System.Drawing.Size(40, 25);
            this.layerDataText.KeyUp += new System.Windows.Forms.KeyEventHandler(this.layerDataText_KeyUp);
            this.layerDataText.Validating += new System.ComponentModel.CancelEventHandler(this.layerDataText_Validating);
            // 
            // _goLeftButton
            // 
            this.goLeftButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.goLeftButton.Image = ((System.Drawing.Image)(resources.GetObject("_goLeftButton.Image")));
            // These four buttons are anchored bottom-right, so they keep a fixed distance from the
            // panel's right edge. The last one ends at 549 + 36 = 585, which is 303 px from the
            // 888 px edge. The three buttons at x 6, 52 and 91 are anchored bottom-left instead
            // and stay at the left.
            this.goLeftButton.Location = new System.Drawing.Point(447, 251);
            this.goLeftButton.Name = "_goLeftButton";
            this.goLeftButton.Size = new System.Drawing.Size(36, 23);
            this.goLeftButton.TabIndex = 4;
            // Plain Buttons get tooltips only through the shared ToolTip provider. Toolstrip items
            // carry their own tooltip text.
            this.toolTip.SetToolTip(this.goLeftButton, "_goLeftToolTip");
            this.goLeftButton.UseVisualStyleBackColor = true;
            this.goLeftButton.Click += new System.EventHandler(this.NextLine_Click);
            // 
            // _goHomeButton
            // 
            this.goHomeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.goHomeButton.Image = ((System.Drawing.Image)(resources.GetObject("_goHomeButton.Image")));
            this.goHomeButton.Location = new System.Drawing.Point(487, 251);
            this.goHomeButton.Name = "_goHomeButton";
            this.goHomeButton.Size = new System.Drawing.Size(28, 23);
            this.goHomeButton.TabIndex = 5;
            this.toolTip.SetToolTip(this.goHomeButton, "_goHomeToolTip");
            this.goHomeButton.UseVisualStyleBackColor = true;
            this.goHomeButton.Click += new System.EventHandler(this.Faster_Click);
            // 
            // _goEndButton
            // 
            this.goEndButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.goEndButton.Image = ((System.Drawing.Image)(resources.GetObject("_goEndButton.Image")));
            this.goEndButton.Location = new System.Drawing.Point(518, 251);
            this.goEndButton.Name = "_goEndButton";
            this.goEndButton.Size = new System.Drawing.Size(28, 23);
            this.goEndButton.TabIndex = 6;
            this.toolTip.SetToolTip(this.goEndButton, "goEndToolTip");
            this.goEndButton.UseVisualStyleBackColor = true;
            this.goEndButton.Click += new System.EventHandler(this.Slower_Click);
            // 
            // _goRightButton
            // 
            this.goRightButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.goRightButton.Image = ((System.Drawing.Image)(resources.GetObject("_goRightButton.Image")));
            this.goRightButton.Location = new System.Drawing.Point(549, 251);
            this.goRightButton.Name = "_goRightButton";
            this.goRightButton.Size = new System.Drawing.Size(36, 23);
            this.goRightButton.TabIndex = 7;
            this.toolTip.SetToolTip(this.goRightButton, "_goRightToolTip");
            this.goRightButton.UseVisualStyleBackColor = true;
            this.goRightButton.Click += new System.EventHandler(this.PreviousLine_Click);
            // 
            // _playOnButton
            // 
            this.stopButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            // The image is chosen by position in the shared image list, not by key name.
            this.stopButton.ImageIndex = 3;
            this.stopButton.ImageList = this.imageList;
            this.stopButton.Location = new System.Drawing.Point(91, 251);
            this.stopButton.Name = "_playOnButton";
            this.stopButton.Size = new System.Drawing.Size(36, 23);
            this.stopButton.TabIndex = 3;
            this.toolTip.SetToolTip(this.stopButton, "_scriptSelectorToolTip");
            this.stopButton.UseVisualStyleBackColor = true;
            this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
            // 
            // _imagelist
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imagelist.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // SetKeyName only names images that already exist, so the image stream must be loaded
            // before these lines. Buttons below pick images by index: 0 for the play tool button,
            // 1 for the reload button, 3 for the play-on button. Reordering the stream or the keys
            // changes which image each button shows.
            this.imageList.Images.SetKeyName(0, "resume.gif");
            this.imageList.Images.SetKeyName(1, "pause.gif");
            this.imageList.Images.SetKeyName(2, "hilite.gif");
            this.imageList.Images.SetKeyName(3, "stop.gif");
            // 
            // _playToolButton
            // 
            this.playToolButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.playToolButton.ImageIndex = 0;
            this.playToolButton.ImageList = this.imageList;
            this.playToolButton.Location = new System.Drawing.Point(6, 251);
            this.playToolButton.Name = "_playToolButton";
            this.playToolButton.Size = new System.Drawing.Size(36, 23);
            this.playToolButton.TabIndex = 1;
            this.toolTip.SetToolTip(this.playToolButton, "_resumePauseToolTip");
            this.playToolButton.UseVisualStyleBackColor = true;
            this.playToolButton.Click += new System.EventHandler(this.playToolButton_Click);
            // 
            // _editor
            // 
            this.scriptEditor.AcceptsTab = true;
            this.scriptEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.scriptEditor.AutoWordSelection = true;
            this.scriptEditor.BackColor = System.Drawing.SystemColors.Window;
            // A monospaced face keeps every character the same width in the editor.
            this.scriptEditor.Font = new System.Drawing.Font("Courier New", 9.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.scriptEditor.NormalFont = new System.Drawing.Font("Courier New", 12F);
            this.scriptEditor.ForeColor = System.Drawing.Color.Black;
            // With HideSelection off, the selection stays highlighted when focus moves to the
            // menus, toolbars or media track.
            this.scriptEditor.HideSelection = false;
            this.scriptEditor.Location = new System.Drawing.Point(6, 4);
            this.scriptEditor.Name = "_editor";
            // ReadOnly blocks typing, but text changes made from code still go through, and each
            // one still raises TextChanged to scriptEditor_TextChanged.
            this.scriptEditor.ReadOnly = true;
            this.scriptEditor.RightMargin = 840;
            this.scriptEditor.Size = new System.Drawing.Size(879, 243);
            // Tab order in this panel runs from the editor (0) to play (1), reload (2) and play-on
            // (3). It continues through the four navigation buttons (4 to 7), then the editor
            // tools (8) and the media track container (9).
            this.scriptEditor.TabIndex = 0;
            this.scriptEditor.Text = "";
            this.scriptEditor.Loading = false;
            this.scriptEditor.TextChanged += new System.EventHandler(this.scriptEditor_TextChanged);
            // 
            // _scriptReloadButton
            // 
            this.playButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.playButton.ImageIndex = 1;
            this.playButton.ImageList = this.imageList;
            this.playButton.Location = new System.Drawing.Point(52, 251);
            this.playButton.Name = "_scriptReloadButton";
            this.playButton.Size = new System.Drawing.Size(36, 23);
            this.playButton.TabIndex = 2;
            this.toolTip.SetToolTip(this.playButton, "_scriptReloadToolTip");
            this.playButton.UseVisualStyleBackColor = true;
            this.playButton.Click += new System.EventHandler(this.playFromCursor_Click);
            // 
            // _mediaControlView
            // 
            this.mediaControlView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mediaControlView.BackColor = System.Drawing.SystemColors.ControlDark;
            this.mediaControlView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mediaControlView.Controls.Add(this.mediaPreview);
            this.mediaControlView.Controls.Add(this.mediaVolumeSlider);
            this.mediaControlView.Controls.Add(this.levelMeter);
            // 589 + 299 = 888, the full width of the lower panel, so the media controls sit flush
            // with its right edge. The tab control runs from -2 to 590 and overlaps them by one
            // pixel. It was added after them, so it lies behind.
            this.mediaControlView.Location = new System.Drawing.Point(589, 1);
            this.mediaControlView.Name = "_mediaControlView";
            this.mediaControlView.Size = new System.Drawing.Size(299, 180);
            this.mediaControlView.TabIndex = 11;
            // 
            // _mediaPreview
            // 
            this.mediaPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mediaPreview.BackColor = System.Drawing.Color.Black;
            this.mediaPreview.FrameColor = System.Drawing.Color.Black;
            this.mediaPreview.ImagePath = "";
            this.mediaPreview.FromProjectFile = false;
            this.mediaPreview.Location = new System.Drawing.Point(12, 7);
            this.mediaPreview.Name = "_mediaPreview";
            this.mediaPreview.Size = new System.Drawing.Size(243, 157);
            this.mediaPreview.TabIndex = 8;
            // 
            // _mediaVolumeh
            // 
            this.mediaVolumeSlider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mediaVolumeSlider.BackColor = System.Drawing.Color.Transparent;
            this.mediaVolumeSlider.ThumbImage = ((System.Drawing.Image)(resources.GetObject("_mediaVolumeh.Foreground")));
            this.mediaVolumeSlider.Value = 100;
            this.mediaVolumeSlider.ShowCenterLine = false;
            this.mediaVolumeSlider.Location = new System.Drawing.Point(274, 8);
            this.mediaVolumeSlider.Maximum = 200;
            this.mediaVolumeSlider.Minimum = 0;
            this.mediaVolumeSlider.Name = "_mediaVolumeh";
            this.mediaVolumeSlider.Size = new System.Drawing.Size(19, 155);
            this.mediaVolumeSlider.TabIndex = 10;
            this.mediaVolumeSlider.TrackImage = ((System.Drawing.Image)(resources.GetObject("_mediaVolumeh.Background")));
            this.mediaVolumeSlider.FillImage = ((System.Drawing.Image)(resources.GetObject("_mediaVolumeh.Shadow")));
            this.toolTip.SetToolTip(this.mediaVolumeSlider, "_mediaVolumeTooltip");
            // Binds the handler whose parameters match the A.PositionChangedHandler delegate.
            this.mediaVolumeSlider.ValueChanged += new A.PositionChangedHandler(this.mediaVolumeSlider_ValueChanged);
            // 
            // _mediaDuration
            // 
            this.levelMeter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.levelMeter.BackColor = System.Drawing.Color.Transparent;
            this.levelMeter.LeftEnergy = 0F;
            this.levelMeter.Location = new System.Drawing.Point(258, 7);
            this.levelMeter.Name = "_mediaDuration";
            this.levelMeter.Orientation = MeterOrientation.Vertical;
            this.levelMeter.RightEnergy = 0F;
            this.levelMeter.Size = new System.Drawing.Size(14, 157);
            this.levelMeter.TabIndex = 9;
            this.levelMeter.Text = "_mediaDuration";
            this.toolTip.SetToolTip(this.levelMeter, "_mediaSeekTooltip");
            this.levelMeter.DBRange = 32000F;
            this.levelMeter.EffectImage = null;
            // 
            // _miscPanelContainer
            // 
            this.tabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabPage);
            // With OwnerDrawFixed, tab captions are painted only by the DrawItem handler; without
            // that handler the tabs show no text. Every tab gets the same fixed size.
            this.tabControl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl.Location = new System.Drawing.Point(-2, 1);
            this.tabControl.Name = "_miscPanelContainer";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(592, 200);
            this.tabControl.TabIndex = 1;
            this.tabControl.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControl_DrawItem);
            // 
            // _miscPanelTab
            // 
            this.tabPage.Controls.Add(this.voiceManagement);
            this.tabPage.Location = new System.Drawing.Point(4, 4);
            this.tabPage.Name = "_miscPanelTab";
            this.tabPage.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage.Size = new System.Drawing.Size(584, 174);
            this.tabPage.TabIndex = 0;
            this.tabPage.Text = "_mainTab";
            this.tabPage.UseVisualStyleBackColor = true;
            // 
            // _miscControlPanel
            // 
            this.voiceManagement.AutoScroll = true;
            this.voiceManagement.BackColor = System.Drawing.SystemColors.Control;
            this.voiceManagement.Dock = System.Windows.Forms.DockStyle.Fill;
            this.voiceManagement.Location = new System.Drawing.Point(3, 3);
            this.voiceManagement.Name = "_miscControlPanel";
            this.voiceManagement.TabStop = true;
            this.voiceManagement.Size = new System.Drawing.Size(578, 168);
            this.voiceManagement.TabIndex = 0;
            // 
            // _saveAsDialog
            // 
            this.saveAsDialog.Title = "_saveAs";
            // 
            // _exportBookDialog
            // 
            this.saveProjectDialog.Title = "_saveToolTip";
            // 
            // _openDialog
            // 
            this.openDialog.FileName = "*";
            this.openDialog.Title = "_openToolTip";
            // 
            // _importMediaDialog
            // 
            this.exportDialog.Title = "_importMedia";
            // 
            // welpTimer
            // 
            this.positionTimer.AutoReset = false;
            // With AutoReset false, as set above, each Start raises Elapsed at most once, 1000 ms
            // later; the timer must be started again for another run. Enabled is not set here, so
            // the timer starts stopped.
            this.positionTimer.Interval = 1000;
            // SynchronizingObject makes Elapsed run on the form's UI thread, so the handler may
            // touch controls directly. Without it, Elapsed would be raised on a thread-pool
            // thread.
            this.positionTimer.SynchronizingObject = this;
            this.positionTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.PositionTimer_Elapsed);
            // 
            // timer2
            // 
            this.timer2.Enabled = true;
            // Enabled is set above, so this timer ticks every 250 ms, four times a second, once
            // the message loop runs. Ticks arrive on the UI thread and keep coming until code
            // stops the timer.
            this.timer2.Interval = 250;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // _openMediaDialog
            // 
            this.openMediaDialog.FileName = "*";
            // 
            // playTimer
            // 
            this.playTimer.Tick += new System.EventHandler(this.playTimer_Tick);
            // 
            // Form1
            // 
            this.AllowDrop = true;
            // With Font scaling, 6 x 13 is the average character size of the design font. Where
            // the default font measures differently, every position and size in this method is
            // scaled by that ratio when the form loads.
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            // The 566 px height splits as menu 24 + toolbar 25 + split container 495 + status bar
            // 22. That is why the split container sits at y 49 (24 + 25) and the status bar at y
            // 544 (566 - 22).
            this.ClientSize = new System.Drawing.Size(892, 566);
            // Docked controls are laid out from the last added back to the first. The menu strip,
            // added last, takes the top edge at y 0; the toolbar docks under it at y 24; the
            // status strip takes the bottom; the split container, added first and set to Fill,
            // gets what remains. The three strips set no Dock, so they use their defaults: top for
            // menu and tool strips, bottom for the status strip. Reordering these Add calls
            // changes which strip ends up on top.
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.mainToolStrip);
            this.Controls.Add(this.mainMenuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            // Naming the main menu strip lets Alt and menu mnemonics reach it. It is also the
            // strip used when menus are merged.
            this.MainMenuStrip = this.mainMenuStrip;
            // The user cannot shrink the window below 600 x 480, outer size including the frame.
            this.MinimumSize = new System.Drawing.Size(600, 480);
            this.Name = "Form1";
            this.Text = "_mainFormTitle";
            this.Activated += new System.EventHandler(this.MainForm_Activated);
            this.Deactivate += new System.EventHandler(this.MainForm_Deactivate);
            // Setting Cancel in this handler keeps the window open.
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
            // DragOver has to set an effect other than None, or DragDrop is never raised.
            // AllowDrop above is required for either event to fire at all.
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.MainForm_DragOver);
            // Each strip resumes without an immediate layout and then performs one, children
            // before the form. Panels that hold only anchored children resume without
            // PerformLayout. The form's own PerformLayout at the end then runs once, with every
            // size already in place.
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.mainToolStrip.ResumeLayout(false);
            this.mainToolStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            // The split container's EndInit, just above, runs before its ResumeLayout. Its
            // deferred splitter checks are therefore done before layout resumes on it.
            this.splitContainer.ResumeLayout(false);
            this.editorView.ResumeLayout(false);
            this.editorView.PerformLayout();
            this.mediaTrackContainer.ResumeLayout(false);
            this.formatToolStrip.ResumeLayout(false);
            this.formatToolStrip.PerformLayout();
            this.mediaControlView.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.positionTimer)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
