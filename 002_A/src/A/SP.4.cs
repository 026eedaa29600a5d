using System;
using System.Windows.Forms;

namespace A
{
    public sealed partial class SP : Form
    {
        #region PHM

        /// <summary>
        /// Builds every control, component and event binding of the window in one pass. Each field
        /// assigned here is null until this method runs, so any code that reads these fields,
        /// including the handlers wired below, must run after it. Many handler names are bound to
        /// events of different delegate types; for each binding C# picks the overload whose
        /// parameters fit that delegate.
        /// </summary>
        private void InitializeComponent()
        {
            // Components created with this container are disposed when the container is disposed:
            // the image list, the tooltip provider and the two Windows Forms timers.
            this.pw = new System.ComponentModel.Container();
            // Reads the resources compiled for SP. Every GetObject key below must exist there. A
            // missing image key returns null, which casts to a null image and leaves that item
            // blank rather than throwing.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SP));
            this.px = new System.Windows.Forms.MenuStrip();
            this.qc = new System.Windows.Forms.ToolStripMenuItem();
            this.qh = new System.Windows.Forms.ToolStripMenuItem();
            this.qi = new System.Windows.Forms.ToolStripMenuItem();
            this.qj = new System.Windows.Forms.ToolStripMenuItem();
            this.qk = new System.Windows.Forms.ToolStripMenuItem();
            this.ql = new System.Windows.Forms.ToolStripSeparator();
            this.rf = new System.Windows.Forms.ToolStripMenuItem();
            this.qm = new System.Windows.Forms.ToolStripMenuItem();
            this.qn = new System.Windows.Forms.ToolStripSeparator();
            this.rd = new System.Windows.Forms.ToolStripMenuItem();
            this.re = new System.Windows.Forms.ToolStripSeparator();
            this.ry = new System.Windows.Forms.ToolStripMenuItem();
            this.sa = new System.Windows.Forms.ToolStripMenuItem();
            this.sb = new System.Windows.Forms.ToolStripMenuItem();
            this.sc = new System.Windows.Forms.ToolStripMenuItem();
            this.sd = new System.Windows.Forms.ToolStripMenuItem();
            this.se = new System.Windows.Forms.ToolStripMenuItem();
            this.sf = new System.Windows.Forms.ToolStripMenuItem();
            this.rz = new System.Windows.Forms.ToolStripSeparator();
            this.qo = new System.Windows.Forms.ToolStripMenuItem();
            this.qp = new System.Windows.Forms.ToolStripMenuItem();
            this.ve = new System.Windows.Forms.ToolStripMenuItem();
            this.vf = new System.Windows.Forms.ToolStripSeparator();
            this.tk = new System.Windows.Forms.ToolStripMenuItem();
            this.tl = new System.Windows.Forms.ToolStripMenuItem();
            this.tm = new System.Windows.Forms.ToolStripSeparator();
            this.va = new System.Windows.Forms.ToolStripMenuItem();
            this.qq = new System.Windows.Forms.ToolStripMenuItem();
            this.vb = new System.Windows.Forms.ToolStripMenuItem();
            this.qr = new System.Windows.Forms.ToolStripMenuItem();
            this.tc = new System.Windows.Forms.ToolStripSeparator();
            this.td = new System.Windows.Forms.ToolStripMenuItem();
            this.wc = new System.Windows.Forms.ToolStripMenuItem();
            this.wd = new System.Windows.Forms.ToolStripMenuItem();
            this.we = new System.Windows.Forms.ToolStripMenuItem();
            this.wf = new System.Windows.Forms.ToolStripSeparator();
            this.wg = new System.Windows.Forms.ToolStripMenuItem();
            this.wh = new System.Windows.Forms.ToolStripMenuItem();
            this.sr = new System.Windows.Forms.ToolStripMenuItem();
            this.vu = new System.Windows.Forms.ToolStripMenuItem();
            this.vv = new System.Windows.Forms.ToolStripSeparator();
            this.ua = new System.Windows.Forms.ToolStripMenuItem();
            this.ub = new System.Windows.Forms.ToolStripMenuItem();
            this.uc = new System.Windows.Forms.ToolStripSeparator();
            this.ud = new System.Windows.Forms.ToolStripMenuItem();
            this.vc = new System.Windows.Forms.ToolStripMenuItem();
            this.vg = new System.Windows.Forms.ToolStripSeparator();
            this.vd = new System.Windows.Forms.ToolStripMenuItem();
            this.wb = new System.Windows.Forms.ToolStripMenuItem();
            this.vh = new System.Windows.Forms.ToolStripMenuItem();
            this.vn = new System.Windows.Forms.ToolStripSeparator();
            this.vo = new System.Windows.Forms.ToolStripMenuItem();
            this.vp = new System.Windows.Forms.ToolStripMenuItem();
            this.ss = new System.Windows.Forms.ToolStripMenuItem();
            this.su = new System.Windows.Forms.ToolStripMenuItem();
            this.sv = new System.Windows.Forms.ToolStripMenuItem();
            this.sw = new System.Windows.Forms.ToolStripSeparator();
            this.sx = new System.Windows.Forms.ToolStripMenuItem();
            this.st = new System.Windows.Forms.ToolStripMenuItem();
            this.tn = new System.Windows.Forms.ToolStripMenuItem();
            this.to = new System.Windows.Forms.ToolStripMenuItem();
            this.tp = new System.Windows.Forms.ToolStripSeparator();
            this.sy = new System.Windows.Forms.ToolStripMenuItem();
            this.sz = new System.Windows.Forms.ToolStripMenuItem();
            this.ta = new System.Windows.Forms.ToolStripMenuItem();
            this.tb = new System.Windows.Forms.ToolStripMenuItem();
            this.tq = new System.Windows.Forms.ToolStripSeparator();
            this.vx = new System.Windows.Forms.ToolStripMenuItem();
            this.vy = new System.Windows.Forms.ToolStripMenuItem();
            this.vz = new System.Windows.Forms.ToolStripMenuItem();
            this.wa = new System.Windows.Forms.ToolStripSeparator();
            this.tr = new System.Windows.Forms.ToolStripMenuItem();
            this.ts = new System.Windows.Forms.ToolStripMenuItem();
            this.tt = new System.Windows.Forms.ToolStripMenuItem();
            this.ru = new System.Windows.Forms.ToolStripMenuItem();
            this.rv = new System.Windows.Forms.ToolStripMenuItem();
            this.rw = new System.Windows.Forms.ToolStripMenuItem();
            this.rx = new System.Windows.Forms.ToolStripMenuItem();
            this.tw = new System.Windows.Forms.ToolStripSeparator();
            this.wm = new System.Windows.Forms.ToolStripMenuItem();
            this.vm = new System.Windows.Forms.ToolStripMenuItem();
            this.tz = new System.Windows.Forms.ToolStripSeparator();
            this.tx = new System.Windows.Forms.ToolStripMenuItem();
            this.ty = new System.Windows.Forms.ToolStripMenuItem();
            this.ue = new System.Windows.Forms.ToolStripMenuItem();
            this.qd = new System.Windows.Forms.ToolStripMenuItem();
            this.qs = new System.Windows.Forms.ToolStripMenuItem();
            this.rk = new System.Windows.Forms.ToolStripMenuItem();
            this.qt = new System.Windows.Forms.ToolStripSeparator();
            this.qu = new System.Windows.Forms.ToolStripMenuItem();
            this.qv = new System.Windows.Forms.ToolStripSeparator();
            this.qw = new System.Windows.Forms.ToolStripMenuItem();
            this.vt = new System.Windows.Forms.ToolStripMenuItem();
            this.qx = new System.Windows.Forms.ToolStripMenuItem();
            this.qy = new System.Windows.Forms.ToolStripSeparator();
            this.qz = new System.Windows.Forms.ToolStripMenuItem();
            this.ra = new System.Windows.Forms.ToolStripMenuItem();
            this.rb = new System.Windows.Forms.ToolStripMenuItem();
            this.rc = new System.Windows.Forms.ToolStripMenuItem();
            this.py = new System.Windows.Forms.ToolStrip();
            this.rm = new System.Windows.Forms.ToolStripButton();
            this.rn = new System.Windows.Forms.ToolStripSeparator();
            this.rl = new System.Windows.Forms.ToolStripButton();
            this.ro = new System.Windows.Forms.ToolStripButton();
            this.rp = new System.Windows.Forms.ToolStripButton();
            this.rq = new System.Windows.Forms.ToolStripSeparator();
            this.sk = new System.Windows.Forms.ToolStripButton();
            this.sj = new System.Windows.Forms.ToolStripButton();
            this.tu = new System.Windows.Forms.ToolStripButton();
            this.tv = new System.Windows.Forms.ToolStripButton();
            this.te = new System.Windows.Forms.ToolStripSeparator();
            this.tf = new System.Windows.Forms.ToolStripButton();
            this.wi = new System.Windows.Forms.ToolStripButton();
            this.ug = new System.Windows.Forms.ToolStripSeparator();
            this.vs = new System.Windows.Forms.ToolStripButton();
            this.vq = new System.Windows.Forms.ToolStripButton();
            this.wj = new System.Windows.Forms.ToolStripButton();
            this.vr = new System.Windows.Forms.ToolStripButton();
            this.wk = new System.Windows.Forms.ToolStripSeparator();
            this.wl = new System.Windows.Forms.ToolStripButton();
            this.pz = new System.Windows.Forms.StatusStrip();
            this.qf = new System.Windows.Forms.ToolStripStatusLabel();
            this.rr = new System.Windows.Forms.ToolStripStatusLabel();
            this.qa = new System.Windows.Forms.SplitContainer();
            this.qb = new System.Windows.Forms.Panel();
            this.vw = new System.Windows.Forms.Panel();
            this.tj = new ZalriDor.ScreenplayViewer.MediaTrack.MediaTrackView();
            this.uh = new System.Windows.Forms.ToolStrip();
            this.ui = new System.Windows.Forms.ToolStripComboBox();
            this.fontSizeComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.uk = new System.Windows.Forms.ToolStripSeparator();
            this.ul = new System.Windows.Forms.ToolStripButton();
            this.um = new System.Windows.Forms.ToolStripButton();
            this.un = new System.Windows.Forms.ToolStripButton();
            this.uo = new System.Windows.Forms.ToolStripButton();
            this.up = new System.Windows.Forms.ToolStripSeparator();
            this.uq = new System.Windows.Forms.ToolStripButton();
            this.ur = new System.Windows.Forms.ToolStripButton();
            this.us = new System.Windows.Forms.ToolStripButton();
            this.ut = new System.Windows.Forms.ToolStripSeparator();
            this.uu = new System.Windows.Forms.ToolStripButton();
            this.uv = new System.Windows.Forms.ToolStripButton();
            this.uw = new System.Windows.Forms.ToolStripLabel();
            this.ux = new System.Windows.Forms.ToolStripTextBox();
            this.uy = new System.Windows.Forms.ToolStripLabel();
            this.uz = new System.Windows.Forms.ToolStripTextBox();
            this.sn = new System.Windows.Forms.Button();
            this.so = new System.Windows.Forms.Button();
            this.sp = new System.Windows.Forms.Button();
            this.sq = new System.Windows.Forms.Button();
            this.sh = new System.Windows.Forms.Button();
            this.sg = new System.Windows.Forms.ImageList(this.pw);
            this.si = new System.Windows.Forms.Button();
            this.rj = new A.ScriptEditor();
            this.qe = new System.Windows.Forms.Button();
            this.vk = new System.Windows.Forms.Panel();
            this.sm = new A.ImageButton();
            this.vi = new A.ValueSlider();
            this.vj = new A.LEDSoundMeter();
            this.th = new System.Windows.Forms.TabControl();
            this.ti = new System.Windows.Forms.TabPage();
            this.qg = new A.VoiceManagement();
            this.rg = new System.Windows.Forms.SaveFileDialog();
            this.rh = new System.Windows.Forms.SaveFileDialog();
            this.ri = new System.Windows.Forms.OpenFileDialog();
            this.rs = new System.Windows.Forms.SaveFileDialog();
            // This timer is created without the container, unlike the Windows Forms timers below,
            // so disposing the container does not dispose it.
            this.rt = new System.Timers.Timer();
            this.sl = new System.Windows.Forms.ToolTip(this.pw);
            this.tg = new System.Windows.Forms.Timer(this.pw);
            this.uf = new System.Windows.Forms.OpenFileDialog();
            this.vl = new System.Windows.Forms.Timer(this.pw);
            // Layout is suspended on every container before children are added and sized, so the
            // many property changes below trigger no intermediate layout passes. Each
            // SuspendLayout here is matched by a ResumeLayout at the end. The split container and
            // the System.Timers.Timer also enter BeginInit here, which defers their value checks
            // and start-up until EndInit.
            this.px.SuspendLayout();
            this.py.SuspendLayout();
            this.pz.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.qa)).BeginInit();
            this.qa.Panel1.SuspendLayout();
            this.qa.Panel2.SuspendLayout();
            this.qa.SuspendLayout();
            this.qb.SuspendLayout();
            this.vw.SuspendLayout();
            this.uh.SuspendLayout();
            this.vk.SuspendLayout();
            this.th.SuspendLayout();
            this.ti.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rt)).BeginInit();
            this.SuspendLayout();
            // 
            // _menus
            // 
            this.px.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.qc,
            this.qp,
            this.wc,
            this.sr,
            this.ss,
            this.st,
            this.ru,
            this.qd});
            this.px.Location = new System.Drawing.Point(0, 0);
            this.px.Name = "_menus";
            this.px.Size = new System.Drawing.Size(892, 24);
            this.px.TabIndex = 0;
            this.px.Text = "_menus";
            // 
            // _fileMenu
            // 
            this.qc.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.qh,
            this.qi,
            this.qj,
            this.qk,
            this.ql,
            this.rf,
            this.qm,
            this.qn,
            this.rd,
            this.re,
            this.ry,
            this.rz,
            this.qo});
            this.qc.Name = "_fileMenu";
            this.qc.Size = new System.Drawing.Size(37, 20);
            this.qc.Text = "_file";
            // DropDownOpening is raised before the items are shown, so enable and check states set
            // in KU are what the user sees. The edit, item, view, playback, speech and help menus
            // follow the same pattern with their own handlers.
            this.qc.DropDownOpening += new System.EventHandler(this.KU);
            // 
            // _newMenuItem
            // 
            this.qh.Name = "_newMenuItem";
            this.qh.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.qh.Size = new System.Drawing.Size(264, 22);
            this.qh.Text = "_new";
            this.qh.Click += new System.EventHandler(this.NewMenuItem_Click);
            // 
            // _openMenuItem
            // 
            this.qi.Name = "_openMenuItem";
            this.qi.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.qi.Size = new System.Drawing.Size(264, 22);
            this.qi.Text = "_open";
            this.qi.Click += new System.EventHandler(this.OpenMenuItem_Click);
            // 
            // _saveMenuItem
            // 
            this.qj.Enabled = false;
            this.qj.Name = "_saveMenuItem";
            this.qj.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.qj.Size = new System.Drawing.Size(264, 22);
            this.qj.Text = "_save";
            this.qj.Click += new System.EventHandler(this.SaveMenuItem_Click);
            // 
            // _saveAsMenuItem
            // 
            this.qk.Enabled = false;
            this.qk.Name = "_saveAsMenuItem";
            this.qk.Size = new System.Drawing.Size(264, 22);
            this.qk.Text = "_saveAs";
            this.qk.Click += new System.EventHandler(this.SaveAsMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.ql.Name = "toolStripMenuItem1";
            this.ql.Size = new System.Drawing.Size(261, 6);
            // 
            // _settingsMenuItem
            // 
            this.rf.Enabled = false;
            this.rf.Name = "_settingsMenuItem";
            this.rf.Size = new System.Drawing.Size(264, 22);
            this.rf.Text = "_settings";
            this.rf.Click += new System.EventHandler(this.AudioSettingsMenuItem_Click);
            // 
            // _exportBookMenu
            // 
            this.qm.Enabled = false;
            this.qm.Name = "_exportBookMenu";
            this.qm.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.qm.Size = new System.Drawing.Size(264, 22);
            this.qm.Text = "_exportBook";
            this.qm.Click += new System.EventHandler(this.KD);
            // 
            // toolStripMenuItem2
            // 
            this.qn.Name = "toolStripMenuItem2";
            this.qn.Size = new System.Drawing.Size(261, 6);
            // 
            // _printPreviewMenuItem
            // 
            this.rd.Name = "_printPreviewMenuItem";
            this.rd.Size = new System.Drawing.Size(264, 22);
            this.rd.Text = "_printPreview";
            this.rd.Click += new System.EventHandler(this.N);
            // 
            // toolStripMenuItem3
            // 
            this.re.Name = "toolStripMenuItem3";
            this.re.Size = new System.Drawing.Size(261, 6);
            // 
            // _recentFilesMenu
            // 
            this.ry.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sa,
            this.sb,
            this.sc,
            this.sd,
            this.se,
            this.sf});
            // Six fixed recent-file slots, each wired to its own handler. All start hidden. A
            // hidden item takes no space and cannot be clicked, so a slot appears only after code
            // makes it visible.
            this.ry.Name = "_recentFilesMenu";
            this.ry.Size = new System.Drawing.Size(264, 22);
            this.ry.Text = "_recentFiles";
            // 
            // _recentFileItem0
            // 
            this.sa.Name = "_recentFileItem0";
            this.sa.Size = new System.Drawing.Size(117, 22);
            this.sa.Text = "-0-";
            this.sa.Visible = false;
            this.sa.Click += new System.EventHandler(this.DZ);
            // 
            // _recentFileItem1
            // 
            this.sb.Name = "_recentFileItem1";
            this.sb.Size = new System.Drawing.Size(117, 22);
            this.sb.Text = "-1-";
            this.sb.Visible = false;
            this.sb.Click += new System.EventHandler(this.ZZ);
            // 
            // _recentFileItem2
            // 
            this.sc.Name = "_recentFileItem2";
            this.sc.Size = new System.Drawing.Size(117, 22);
            this.sc.Text = "-2-";
            this.sc.Visible = false;
            this.sc.Click += new System.EventHandler(this.UZ);
            // 
            // _recentFileItem3
            // 
            this.sd.Name = "_recentFileItem3";
            this.sd.Size = new System.Drawing.Size(117, 22);
            this.sd.Text = "-3-";
            this.sd.Visible = false;
            this.sd.Click += new System.EventHandler(this.SZ);
            // 
            // _recentFileItem4
            // 
            this.se.Name = "_recentFileItem4";
            this.se.Size = new System.Drawing.Size(117, 22);
            this.se.Text = "-4-";
            this.se.Visible = false;
            this.se.Click += new System.EventHandler(this.WZ);
            // 
            // _recentFileItem5
            // 
            this.sf.Name = "_recentFileItem5";
            this.sf.Size = new System.Drawing.Size(117, 22);
            this.sf.Text = "-5-";
            this.sf.Visible = false;
            this.sf.Click += new System.EventHandler(this.OZ);
            // 
            // toolStripMenuItem4
            // 
            this.rz.Name = "toolStripMenuItem4";
            this.rz.Size = new System.Drawing.Size(261, 6);
            // 
            // _quitMenuItem
            // 
            this.qo.Name = "_quitMenuItem";
            this.qo.Size = new System.Drawing.Size(264, 22);
            this.qo.Text = "_quit";
            this.qo.Click += new System.EventHandler(this.ExitMenuItem_Click);
            // 
            // _editMenu
            // 
            this.qp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ve,
            this.vf,
            this.tk,
            this.tl,
            this.tm,
            this.va,
            this.qq,
            this.vb,
            this.qr,
            this.tc,
            this.td});
            this.qp.Name = "_editMenu";
            this.qp.Size = new System.Drawing.Size(39, 20);
            this.qp.Text = "_edit";
            this.qp.DropDownOpening += new System.EventHandler(this.EditMenu_Opening);
            // 
            // _editScriptItemMenu
            // 
            this.ve.Name = "_editScriptItemMenu";
            this.ve.Size = new System.Drawing.Size(164, 22);
            this.ve.Text = "_editScriptItem";
            this.ve.Click += new System.EventHandler(this.HZ);
            // 
            // toolStripMenuItem5
            // 
            this.vf.Name = "toolStripMenuItem5";
            this.vf.Size = new System.Drawing.Size(161, 6);
            // 
            // _undoMenuItem
            // 
            this.tk.Enabled = false;
            this.tk.Name = "_undoMenuItem";
            this.tk.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.tk.Size = new System.Drawing.Size(164, 22);
            this.tk.Text = "_undo";
            this.tk.Click += new System.EventHandler(this.DU);
            // 
            // _redoMenuItem
            // 
            this.tl.Enabled = false;
            this.tl.Name = "_redoMenuItem";
            this.tl.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
            this.tl.Size = new System.Drawing.Size(164, 22);
            this.tl.Text = "_redo";
            this.tl.Click += new System.EventHandler(this.GU);
            // 
            // toolStripMenuItem6
            // 
            this.tm.Name = "toolStripMenuItem6";
            this.tm.Size = new System.Drawing.Size(161, 6);
            // 
            // _cutMenuItem
            // 
            this.va.Enabled = false;
            this.va.Name = "_cutMenuItem";
            this.va.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.va.Size = new System.Drawing.Size(164, 22);
            this.va.Text = "_cut";
            this.va.Click += new System.EventHandler(this.EditorCommandSD_Click);
            // 
            // _copyMenuItem
            // 
            this.qq.Enabled = false;
            this.qq.Name = "_copyMenuItem";
            this.qq.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.qq.Size = new System.Drawing.Size(164, 22);
            this.qq.Text = "_copy";
            this.qq.Click += new System.EventHandler(this.EditorCommandWD_Click);
            // 
            // _pasteMenuItem
            // 
            this.vb.Enabled = false;
            this.vb.Name = "_pasteMenuItem";
            this.vb.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.vb.Size = new System.Drawing.Size(164, 22);
            this.vb.Text = "_paste";
            this.vb.Click += new System.EventHandler(this.EditorCommandUD_Click);
            // 
            // _selectAllMenuItem
            // 
            this.qr.Enabled = false;
            this.qr.Name = "_selectAllMenuItem";
            this.qr.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.qr.Size = new System.Drawing.Size(164, 22);
            this.qr.Text = "_selectAll";
            this.qr.Click += new System.EventHandler(this.SelectAllMenuItem_Click);
            // 
            // toolStripMenuItem7
            // 
            this.tc.Name = "toolStripMenuItem7";
            this.tc.Size = new System.Drawing.Size(161, 6);
            // 
            // _findMenuItem
            // 
            this.td.Name = "_findMenuItem";
            this.td.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.td.Size = new System.Drawing.Size(164, 22);
            this.td.Text = "_find";
            this.td.Click += new System.EventHandler(this.QZ);
            // 
            // _viewMenu
            // 
            this.wc.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.wd,
            this.we,
            this.wf,
            this.wg,
            this.wh});
            this.wc.Name = "_viewMenu";
            this.wc.Size = new System.Drawing.Size(56, 20);
            this.wc.Text = "_view";
            // 
            // _showMediaTrackMenu
            // 
            this.wd.Checked = true;
            this.wd.CheckState = System.Windows.Forms.CheckState.Checked;
            this.wd.Name = "_showMediaTrackMenu";
            this.wd.Size = new System.Drawing.Size(187, 22);
            this.wd.Text = "_showMediaTrack";
            this.wd.Click += new System.EventHandler(this.ED);
            // 
            // _resetMediaMenu
            // 
            this.we.Name = "_resetMediaMenu";
            this.we.Size = new System.Drawing.Size(187, 22);
            this.we.Text = "_resetMedia";
            this.we.Click += new System.EventHandler(this.YD);
            // 
            // toolStripMenuItem9
            // 
            this.wf.Name = "toolStripMenuItem9";
            this.wf.Size = new System.Drawing.Size(184, 6);
            // 
            // _incrMediaZoomInMenu
            // 
            this.wg.Name = "_incrMediaZoomInMenu";
            this.wg.Size = new System.Drawing.Size(187, 22);
            this.wg.Text = "_incrMediaZoomIn";
            this.wg.Click += new System.EventHandler(this.PU);
            // 
            // _incrMediaZoomOutMenu
            // 
            this.wh.Name = "_incrMediaZoomOutMenu";
            this.wh.Size = new System.Drawing.Size(187, 22);
            this.wh.Text = "_incrMediaZoomOut";
            this.wh.Click += new System.EventHandler(this.MU);
            // 
            // _editItemMenu
            // 
            this.sr.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.vu,
            this.vv,
            this.ua,
            this.ub,
            this.uc,
            this.ud,
            this.vc,
            this.vg,
            this.vd,
            this.wb,
            this.vh,
            this.vn,
            this.vo,
            this.vp});
            this.sr.Name = "_editItemMenu";
            this.sr.Size = new System.Drawing.Size(49, 20);
            this.sr.Text = "_item";
            this.sr.DropDownOpening += new System.EventHandler(this.CD);
            // 
            // _itemPropertiesMenu
            // 
            this.vu.Name = "_itemPropertiesMenu";
            this.vu.Size = new System.Drawing.Size(202, 22);
            this.vu.Text = "_itemProperties";
            this.vu.Click += new System.EventHandler(this.R);
            // 
            // toolStripMenuItem10
            // 
            this.vv.Name = "toolStripMenuItem10";
            this.vv.Size = new System.Drawing.Size(199, 6);
            // 
            // _moveItemUpMenu
            // 
            this.ua.Enabled = false;
            this.ua.Name = "_moveItemUpMenu";
            this.ua.Size = new System.Drawing.Size(202, 22);
            this.ua.Text = "_moveItemUp";
            this.ua.Click += new System.EventHandler(this.KZ);
            // 
            // _moveItemDownMenu
            // 
            this.ub.Enabled = false;
            this.ub.Name = "_moveItemDownMenu";
            this.ub.Size = new System.Drawing.Size(202, 22);
            this.ub.Text = "_moveItemDown";
            this.ub.Click += new System.EventHandler(this.JZ);
            // 
            // toolStripMenuItem11
            // 
            this.uc.Name = "toolStripMenuItem11";
            this.uc.Size = new System.Drawing.Size(199, 6);
            // 
            // _setPlayTimeMenu
            // 
            this.ud.Enabled = false;
            this.ud.Name = "_setPlayTimeMenu";
            this.ud.Size = new System.Drawing.Size(202, 22);
            this.ud.Text = "_setPlayTime";
            // 
            // _playFromMenu
            // 
            this.vc.Enabled = false;
            this.vc.Name = "_playFromMenu";
            this.vc.Size = new System.Drawing.Size(202, 22);
            this.vc.Text = "_playFrom";
            this.vc.Click += new System.EventHandler(this.PD);
            // 
            // toolStripMenuItem12
            // 
            this.vg.Name = "toolStripMenuItem12";
            this.vg.Size = new System.Drawing.Size(199, 6);
            // 
            // _setCueItemMenu
            // 
            this.vd.Enabled = false;
            this.vd.Name = "_setCueItemMenu";
            this.vd.Size = new System.Drawing.Size(202, 22);
            this.vd.Text = "_setCue";
            this.vd.Click += new System.EventHandler(this.BD);
            // 
            // _gotoCueItemMenu
            // 
            this.wb.Enabled = false;
            this.wb.Name = "_gotoCueItemMenu";
            this.wb.Size = new System.Drawing.Size(202, 22);
            this.wb.Text = "_gotoCue";
            this.wb.Click += new System.EventHandler(this.MD);
            // 
            // _removeCueItemMenu
            // 
            this.vh.Enabled = false;
            this.vh.Name = "_removeCueItemMenu";
            this.vh.Size = new System.Drawing.Size(202, 22);
            this.vh.Text = "_removeCue";
            this.vh.Click += new System.EventHandler(this.FU);
            // 
            // toolStripMenuItem13
            // 
            this.vn.Name = "toolStripMenuItem13";
            this.vn.Size = new System.Drawing.Size(199, 6);
            // 
            // _importMediaMenu
            // 
            this.vo.Enabled = false;
            this.vo.Name = "_importMediaMenu";
            this.vo.Size = new System.Drawing.Size(202, 22);
            this.vo.Text = "_importMedia";
            this.vo.Click += new System.EventHandler(this.GS);
            // 
            // _deleteMediaMenu
            // 
            this.vp.Enabled = false;
            this.vp.Name = "_deleteMediaMenu";
            this.vp.Size = new System.Drawing.Size(202, 22);
            this.vp.Text = "_deleteMedia";
            this.vp.Click += new System.EventHandler(this.DS);
            // 
            // _viewMenu
            // 
            this.ss.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.su,
            this.sv,
            this.sw,
            this.sx});
            this.ss.Name = "_viewMenu";
            this.ss.Size = new System.Drawing.Size(48, 20);
            this.ss.Text = "_view";
            this.ss.DropDownOpening += new System.EventHandler(this.FontMenu_Opening);
            // 
            // _incrFontMenu
            // 
            this.su.Name = "_incrFontMenu";
            this.su.Size = new System.Drawing.Size(139, 22);
            this.su.Text = "_incrFont";
            this.su.Click += new System.EventHandler(this.NZ);
            // 
            // _decrFontMenu
            // 
            this.sv.Enabled = false;
            this.sv.Name = "_decrFontMenu";
            this.sv.Size = new System.Drawing.Size(139, 22);
            this.sv.Text = "_decrFont";
            this.sv.Click += new System.EventHandler(this.CZ);
            // 
            // toolStripMenuItem9
            // 
            this.sw.Name = "toolStripMenuItem9";
            this.sw.Size = new System.Drawing.Size(136, 6);
            // 
            // _resetFontMenu
            // 
            this.sx.Enabled = false;
            this.sx.Name = "_resetFontMenu";
            this.sx.Size = new System.Drawing.Size(139, 22);
            this.sx.Text = "_resetFont";
            this.sx.Click += new System.EventHandler(this.MZ);
            // 
            // _playbackMenu
            // 
            this.st.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tn,
            this.to,
            this.tp,
            this.sy,
            this.sz,
            this.ta,
            this.tb,
            this.tq,
            this.vx,
            this.wa,
            this.tr,
            this.ts,
            this.tt});
            this.st.Name = "_playbackMenu";
            this.st.Size = new System.Drawing.Size(44, 20);
            this.st.Text = "_playback";
            this.st.DropDownOpening += new System.EventHandler(this.LD);
            // 
            // _resumePauseMenu
            // 
            this.tn.Name = "_resumePauseMenu";
            this.tn.Size = new System.Drawing.Size(225, 22);
            this.tn.Text = "_resumePause";
            this.tn.Click += new System.EventHandler(this.ZU);
            // 
            // _stopMenu
            // 
            this.to.Name = "_stopMenu";
            this.to.Size = new System.Drawing.Size(225, 22);
            this.to.Text = "_stop";
            this.to.Click += new System.EventHandler(this.UU);
            // 
            // toolStripMenuItem1
            // 
            this.tp.Name = "toolStripMenuItem1";
            this.tp.Size = new System.Drawing.Size(222, 6);
            // 
            // _nextMenu
            // 
            this.sy.Name = "_nextMenu";
            this.sy.Size = new System.Drawing.Size(225, 22);
            this.sy.Text = "_next";
            this.sy.Click += new System.EventHandler(this.BZ);
            // 
            // _fastMenu
            // 
            this.sz.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Alt)));
            // The shortcut set just above combines Keys flags that add up to the value of
            // Keys.Left: LButton 1 + MButton 4 + Space 32 = 37. The effective shortcut is
            // therefore Alt+Left. Adding or dropping one of those flags changes the key itself,
            // not a modifier.
            this.sz.Name = "_fastMenu";
            this.sz.Size = new System.Drawing.Size(225, 22);
            this.sz.Text = "_fast";
            this.sz.Click += new System.EventHandler(this.TZ);
            // 
            // _slowMenu
            // 
            this.ta.Name = "_slowMenu";
            // Same arithmetic as the fast item: LButton 1 + RButton 2 + MButton 4 + Space 32 = 39,
            // the value of Keys.Right. This shortcut is therefore Alt+Right.
            this.ta.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.RButton)
                        | System.Windows.Forms.Keys.MButton)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Alt)));
            this.ta.Size = new System.Drawing.Size(225, 22);
            this.ta.Text = "_slow";
            this.ta.Click += new System.EventHandler(this.LZ);
            // 
            // _previousMenu
            // 
            this.tb.Name = "_previousMenu";
            this.tb.Size = new System.Drawing.Size(225, 22);
            this.tb.Text = "_previous";
            this.tb.Click += new System.EventHandler(this.RZ);
            // 
            // toolStripMenuItem2
            // 
            this.tq.Name = "toolStripMenuItem2";
            this.tq.Size = new System.Drawing.Size(222, 6);
            // 
            // _speaktasticMenu
            // 
            this.vx.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.vy,
            this.vz});
            this.vx.Name = "_speaktasticMenu";
            this.vx.Size = new System.Drawing.Size(225, 22);
            this.vx.Text = "_speaktastic";
            this.vx.DropDownOpening += new System.EventHandler(this.OS);
            // 
            // _useSpokenAudioMenu
            // 
            this.vy.Name = "_useSpokenAudioMenu";
            this.vy.Size = new System.Drawing.Size(136, 22);
            this.vy.Text = "_useSpokenAudio";
            this.vy.Click += new System.EventHandler(this.KS);
            // 
            // _useSampleAudioMenu
            // 
            this.vz.Name = "_useSampleAudioMenu";
            this.vz.Size = new System.Drawing.Size(136, 22);
            this.vz.Text = "_useSampleAudio";
            this.vz.Click += new System.EventHandler(this.NS);
            // 
            // toolStripMenuItem4
            // 
            this.wa.Name = "toolStripMenuItem4";
            this.wa.Size = new System.Drawing.Size(222, 6);
            // 
            // _voiceRecMenu
            // 
            this.tr.Name = "_voiceRecMenu";
            this.tr.Size = new System.Drawing.Size(225, 22);
            this.tr.Text = "_voiceRec";
            this.tr.Click += new System.EventHandler(this.WU);
            // 
            // _ttsMenu
            // 
            this.ts.Name = "_ttsMenu";
            this.ts.Size = new System.Drawing.Size(225, 22);
            this.ts.Text = "_tts";
            this.ts.Click += new System.EventHandler(this.OU);
            // 
            // _suspendMenu
            // 
            this.tt.Name = "_suspendMenu";
            this.tt.Size = new System.Drawing.Size(225, 22);
            this.tt.Text = "_suspend";
            this.tt.Click += new System.EventHandler(this.JU);
            // 
            // _helpMenu
            // 
            this.ru.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rv,
            this.rw,
            this.rx,
            this.tw,
            this.wm,
            this.vm,
            this.tz,
            this.tx,
            this.ty,
            this.ue});
            this.ru.Name = "_helpMenu";
            this.ru.Size = new System.Drawing.Size(48, 20);
            this.ru.Text = "_help";
            this.ru.DropDownOpening += new System.EventHandler(this.VD);
            // 
            // _viewHelpFileMenu
            // 
            this.rv.Enabled = false;
            this.rv.Name = "_viewHelpFileMenu";
            this.rv.Size = new System.Drawing.Size(224, 22);
            this.rv.Text = "_viewHelpFile";
            this.rv.Click += new System.EventHandler(this.QD);
            // 
            // _visitWebsiteMenu
            // 
            this.rw.Enabled = false;
            this.rw.Name = "_visitWebsiteMenu";
            this.rw.Size = new System.Drawing.Size(224, 22);
            this.rw.Text = "_visitWebsite";
            this.rw.Click += new System.EventHandler(this.WebSiteMenuItem_Click);
            // 
            // _checkForUpdatesMenu
            // 
            this.rx.Enabled = false;
            this.rx.Name = "_checkForUpdatesMenu";
            this.rx.Size = new System.Drawing.Size(224, 22);
            this.rx.Text = "_checkForUpdates";
            this.rx.Click += new System.EventHandler(this.CheckForUpdatesMenuItem_Click);
            // 
            // toolStripMenuItem9
            // 
            this.tw.Name = "toolStripMenuItem9";
            this.tw.Size = new System.Drawing.Size(221, 6);
            // 
            // _debugMenu
            // 
            this.wm.Name = "_debugMenu";
            this.wm.Size = new System.Drawing.Size(224, 22);
            this.wm.Text = "_debug";
            this.wm.Click += new System.EventHandler(this.ReportProblemMenuItem_Click);
            // 
            // _debugDumpMenu
            // 
            this.vm.Name = "_debugDumpMenu";
            this.vm.Size = new System.Drawing.Size(224, 22);
            this.vm.Text = "_debugDump";
            this.vm.Click += new System.EventHandler(this.US);
            // 
            // toolStripMenuItem2
            // 
            this.tz.Name = "toolStripMenuItem2";
            this.tz.Size = new System.Drawing.Size(221, 6);
            // Hidden together with the three items that follow it. If those items stayed hidden
            // while this separator showed, the menu would end in a lone separator.
            this.tz.Visible = false;
            // 
            // speak speak speak
            // 
            this.tx.Name = "speakSpeakSpeakMenu";
            this.tx.Size = new System.Drawing.Size(224, 22);
            this.tx.Text = "speak speak speak";
            this.tx.Visible = false;
            this.tx.Click += new System.EventHandler(this.NU);
            // 
            // toottootoot
            // 
            this.ty.Name = "toottootootMenu";
            this.ty.Size = new System.Drawing.Size(224, 22);
            this.ty.Text = "toottoot~toot";
            this.ty.Visible = false;
            this.ty.Click += new System.EventHandler(this.CU);
            // 
            // jsut test
            // 
            this.ue.Name = "justTestMenu";
            this.ue.Size = new System.Drawing.Size(224, 22);
            this.ue.Text = "just test";
            this.ue.Visible = false;
            this.ue.Click += new System.EventHandler(this.BU);
            // 
            // quickHelpMenu
            // 
            this.qd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.qs,
            this.rk,
            this.qt,
            this.qu,
            this.qv,
            this.qw,
            this.vt,
            this.qx,
            this.qy,
            this.qz,
            this.rc});
            this.qd.Name = "quickHelpMenu";
            this.qd.Size = new System.Drawing.Size(44, 20);
            this.qd.Text = "?";
            // 
            // _resetLayoutMenu
            // 
            this.qs.Name = "_resetLayoutMenu";
            this.qs.Size = new System.Drawing.Size(256, 22);
            this.qs.Text = "_resetLayout";
            this.qs.Click += new System.EventHandler(this.S);
            // 
            // _resetMouseButtonsMenu
            // 
            this.rk.Name = "_resetMouseButtonsMenu";
            this.rk.Size = new System.Drawing.Size(256, 22);
            this.rk.Text = "_resetMouseButtons";
            this.rk.Click += new System.EventHandler(this.UD);
            // 
            // toolStripMenuItem1
            // 
            this.qt.Name = "toolStripMenuItem1";
            this.qt.Size = new System.Drawing.Size(253, 6);
            // 
            // _whatsNewMenu
            // 
            this.qu.Name = "_whatsNewMenu";
            this.qu.Size = new System.Drawing.Size(256, 22);
            this.qu.Text = "_whatsNew";
            this.qu.Click += new System.EventHandler(this.ProductPageMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.qv.Name = "toolStripMenuItem2";
            this.qv.Size = new System.Drawing.Size(253, 6);
            // 
            // _playbackHelpMenu
            // 
            this.qw.Name = "_playbackHelpMenu";
            this.qw.Size = new System.Drawing.Size(256, 22);
            this.qw.Text = "_playbackHelp";
            this.qw.Click += new System.EventHandler(this.SupportLink1_Click);
            // 
            // _mediaHelpMenu
            // 
            this.vt.Name = "_mediaHelpMenu";
            this.vt.Size = new System.Drawing.Size(256, 22);
            this.vt.Text = "_mediaHelp";
            this.vt.Click += new System.EventHandler(this.SupportLink2_Click);
            // 
            // _groupInformationMenu
            // 
            this.qx.Name = "_groupInformationMenu";
            this.qx.Size = new System.Drawing.Size(256, 22);
            this.qx.Text = "_groupInformation";
            this.qx.Click += new System.EventHandler(this.ZD);
            // 
            // toolStripMenuItem3
            // 
            this.qy.Name = "toolStripMenuItem3";
            this.qy.Size = new System.Drawing.Size(253, 6);
            // 
            // _quickTourMenu
            // 
            this.qz.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ra,
            this.rb});
            this.qz.Name = "_quickTourMenu";
            this.qz.Size = new System.Drawing.Size(256, 22);
            this.qz.Text = "_quickTour";
            // 
            // _quickTourAuthorItem
            // 
            this.ra.Name = "_quickTourAuthorItem";
            this.ra.Size = new System.Drawing.Size(180, 22);
            this.ra.Text = "_quickTourAuthor";
            this.ra.Click += new System.EventHandler(this.SupportLink3_Click);
            // 
            // _quickTourConsumerItem
            // 
            this.rb.Name = "_quickTourConsumerItem";
            this.rb.Size = new System.Drawing.Size(180, 22);
            this.rb.Text = "_quickTourConsumer";
            this.rb.Click += new System.EventHandler(this.SupportLink4_Click);
            // 
            // _about main menu item
            // 
            this.rc.Name = "_aboutMenu";
            this.rc.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.rc.Size = new System.Drawing.Size(256, 22);
            this.rc.Text = "_about";
            this.rc.Click += new System.EventHandler(this.GD);
            // 
            // _toolbar
            // 
            this.py.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.py.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rm,
            this.rn,
            this.rl,
            this.ro,
            this.rp,
            this.rq,
            this.sk,
            this.sj,
            this.tu,
            this.tv,
            this.te,
            this.tf,
            this.wi,
            this.ug,
            this.vs,
            this.vq,
            this.wj,
            this.vr,
            this.wk,
            this.wl});
            this.py.Location = new System.Drawing.Point(0, 24);
            this.py.Name = "_toolbar";
            this.py.Size = new System.Drawing.Size(892, 25);
            this.py.TabIndex = 1;
            this.py.Text = "_toolbar";
            // 
            // _newButton
            // 
            this.rm.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.rm.Image = ((System.Drawing.Image)(resources.GetObject("_newButton.Image")));
            // Magenta pixels in toolbar images are drawn as transparent. An image that uses
            // magenta as a real colour loses those pixels.
            this.rm.ImageTransparentColor = System.Drawing.Color.Magenta;
            // Only the left margin differs from the default button margin of (0, 1, 0, 2). This
            // gives an 8 px inset before the first toolbar button.
            this.rm.Margin = new System.Windows.Forms.Padding(8, 1, 0, 2);
            this.rm.Name = "_newButton";
            this.rm.Size = new System.Drawing.Size(23, 22);
            // With DisplayStyle Image the Text is never drawn. A ToolStripButton shows its Text as
            // the tooltip while ToolTipText is unset, so on the new, open, save and export buttons
            // this Text is what the user sees on hover. On buttons that set ToolTipText, that
            // value wins.
            this.rm.Text = "_newToolTip";
            this.rm.Click += new System.EventHandler(this.NewToolButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.rn.Name = "toolStripSeparator1";
            this.rn.Size = new System.Drawing.Size(6, 25);
            // 
            // _openButton
            // 
            this.rl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.rl.Image = ((System.Drawing.Image)(resources.GetObject("_openButton.Image")));
            this.rl.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.rl.Name = "_openButton";
            this.rl.Size = new System.Drawing.Size(23, 22);
            this.rl.Text = "_openToolTip";
            this.rl.Click += new System.EventHandler(this.OpenToolButton_Click);
            // 
            // _saveButton
            // 
            this.ro.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ro.Image = ((System.Drawing.Image)(resources.GetObject("_saveButton.Image")));
            this.ro.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ro.Name = "_saveButton";
            this.ro.Size = new System.Drawing.Size(23, 22);
            this.ro.Text = "_saveToolTip";
            this.ro.Click += new System.EventHandler(this.SaveToolButton_Click);
            // 
            // _exportButton
            // 
            this.rp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.rp.Image = ((System.Drawing.Image)(resources.GetObject("_exportButton.Image")));
            this.rp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.rp.Name = "_exportButton";
            this.rp.Size = new System.Drawing.Size(23, 22);
            this.rp.Text = "_exportBookToolTip";
            this.rp.Click += new System.EventHandler(this.JD);
            // 
            // toolStripSeparator2
            // 
            this.rq.Name = "toolStripSeparator2";
            this.rq.Size = new System.Drawing.Size(6, 25);
            // 
            // _prevButton
            // 
            this.sk.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sk.Image = ((System.Drawing.Image)(resources.GetObject("_prevButton.Image")));
            this.sk.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sk.Name = "_prevButton";
            this.sk.Size = new System.Drawing.Size(23, 22);
            this.sk.Text = "_supply";
            this.sk.ToolTipText = "_prevToolTip";
            this.sk.Click += new System.EventHandler(this.IZ);
            // 
            // _nextButton
            // 
            this.sj.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sj.Image = ((System.Drawing.Image)(resources.GetObject("_nextButton.Image")));
            this.sj.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sj.Name = "_nextButton";
            this.sj.Size = new System.Drawing.Size(23, 22);
            this.sj.Text = "_supply";
            this.sj.ToolTipText = "_nextToolTip";
            this.sj.Click += new System.EventHandler(this.VZ);
            // 
            // _undoButton
            // 
            this.tu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tu.Enabled = false;
            this.tu.Image = ((System.Drawing.Image)(resources.GetObject("_undoButton.Image")));
            this.tu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tu.Name = "_undoButton";
            this.tu.Size = new System.Drawing.Size(23, 22);
            this.tu.Text = "_supply";
            this.tu.ToolTipText = "_undoToolTip";
            // Same handler as the undo menu item, so any change to DU affects both.
            this.tu.Click += new System.EventHandler(this.DU);
            // 
            // _redoButton
            // 
            this.tv.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tv.Enabled = false;
            this.tv.Image = ((System.Drawing.Image)(resources.GetObject("_redoButton.Image")));
            this.tv.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tv.Name = "_redoButton";
            this.tv.Size = new System.Drawing.Size(23, 22);
            this.tv.Text = "_supply";
            this.tv.ToolTipText = "_redoToolTip";
            this.tv.Click += new System.EventHandler(this.GU);
            // 
            // toolStripSeparator3
            // 
            this.te.Name = "toolStripSeparator3";
            this.te.Size = new System.Drawing.Size(6, 25);
            // 
            // _toggleTrackButton
            // 
            this.tf.Checked = true;
            // With CheckOnClick the button flips Checked before Click is raised, so XZ already
            // sees the new state. The media-track item in the view menu has no CheckOnClick, so
            // its check mark changes only when code sets it. Both start checked and have to be
            // kept in step by code.
            this.tf.CheckOnClick = true;
            this.tf.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tf.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tf.Image = ((System.Drawing.Image)(resources.GetObject("_toggleTrackButton.Image")));
            this.tf.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tf.Name = "_toggleTrackButton";
            this.tf.Size = new System.Drawing.Size(23, 22);
            this.tf.ToolTipText = "_toggleMediaTrackToolTip";
            this.tf.Click += new System.EventHandler(this.XZ);
            // 
            // _toggleSpeaktasticButton
            // 
            this.wi.Checked = true;
            this.wi.CheckState = System.Windows.Forms.CheckState.Checked;
            this.wi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.wi.Image = ((System.Drawing.Image)(resources.GetObject("_toggleSpeaktasticButton.Image")));
            this.wi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.wi.Name = "_toggleSpeaktasticButton";
            this.wi.Size = new System.Drawing.Size(23, 22);
            this.wi.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.wi.ToolTipText = "_toggleUseSpokenAudioToolTip";
            this.wi.Click += new System.EventHandler(this.AZ);
            // 
            // toolStripSeparator4
            // 
            this.ug.Name = "toolStripSeparator4";
            this.ug.Size = new System.Drawing.Size(6, 25);
            // 
            // _setCueButton
            // 
            this.vs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.vs.Enabled = false;
            this.vs.Image = ((System.Drawing.Image)(resources.GetObject("_setCueButton.Image")));
            this.vs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.vs.Name = "_setCueButton";
            this.vs.Size = new System.Drawing.Size(23, 22);
            this.vs.ToolTipText = "_setMediaCueToolTip";
            this.vs.Click += new System.EventHandler(this.BD);
            // 
            // _playButton
            // 
            this.vq.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.vq.Enabled = false;
            this.vq.Image = ((System.Drawing.Image)(resources.GetObject("_playButton.Image")));
            this.vq.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.vq.Name = "_playButton";
            this.vq.Size = new System.Drawing.Size(23, 22);
            this.vq.ToolTipText = "_playMediaToolTip";
            this.vq.Click += new System.EventHandler(this.PD);
            // 
            // _gotoCueButton
            // 
            this.wj.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.wj.Enabled = false;
            this.wj.Image = ((System.Drawing.Image)(resources.GetObject("_gotoCueButton.Image")));
            this.wj.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.wj.Name = "_gotoCueButton";
            this.wj.Size = new System.Drawing.Size(23, 22);
            this.wj.ToolTipText = "_gotoMediaCueToolTip";
            this.wj.Click += new System.EventHandler(this.RD);
            // 
            // _removeCueButton
            // 
            this.vr.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.vr.Enabled = false;
            this.vr.Image = ((System.Drawing.Image)(resources.GetObject("_removeCueButton.Image")));
            this.vr.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.vr.Name = "_removeCueButton";
            this.vr.Size = new System.Drawing.Size(23, 22);
            this.vr.ToolTipText = "_removeMediaCueToolTip";
            // Same handler as the remove-cue menu item.
            this.vr.Click += new System.EventHandler(this.FU);
            // 
            // toolStripSeparator5
            // 
            this.wk.Name = "toolStripSeparator5";
            this.wk.Size = new System.Drawing.Size(6, 25);
            // 
            // _helpTourButton
            // 
            this.wl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.wl.Image = ((System.Drawing.Image)(resources.GetObject("_helpTourButton.Image")));
            this.wl.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.wl.Name = "_helpTourButton";
            this.wl.Size = new System.Drawing.Size(23, 22);
            this.wl.ToolTipText = "_helpTourToolTip";
            // Same handler as the about menu item, so the toolbar button and F1 both reach GD.
            this.wl.Click += new System.EventHandler(this.GD);
            // 
            // _statusbar
            // 
            this.pz.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.qf,
            this.rr});
            this.pz.Location = new System.Drawing.Point(0, 544);
            this.pz.Name = "_statusbar";
            this.pz.Size = new System.Drawing.Size(892, 22);
            this.pz.TabIndex = 2;
            this.pz.Text = "_statusbar";
            // 
            // _activityIndicator
            // 
            this.qf.Name = "_activityIndicator";
            this.qf.Size = new System.Drawing.Size(0, 17);
            // 
            // _statusText
            // 
            this.rr.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.rr.Name = "_statusText";
            this.rr.Size = new System.Drawing.Size(877, 17);
            // Spring gives the status text all the width the activity indicator leaves, so its 877
            // px here is only the design-time width. The indicator starts at width 0.
            this.rr.Spring = true;
            this.rr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _mainView
            // 
            this.qa.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            // Dock Fill overrides this Location and the Size below once layout runs.
            this.qa.Dock = System.Windows.Forms.DockStyle.Fill;
            this.qa.Location = new System.Drawing.Point(0, 49);
            this.qa.Name = "_mainView";
            // Horizontal orientation stacks the two panels top and bottom. SplitterDistance and
            // Panel2MinSize are therefore heights, not widths.
            this.qa.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // _mainView.Panel1
            // 
            this.qa.Panel1.Controls.Add(this.qb);
            // 
            // _mainView.Panel2
            // 
            this.qa.Panel2.Controls.Add(this.vk);
            this.qa.Panel2.Controls.Add(this.th);
            // The splitter cannot be dragged to leave the lower panel shorter than 150 px.
            this.qa.Panel2MinSize = 150;
            this.qa.Size = new System.Drawing.Size(892, 495);
            // This is set while the split container is inside BeginInit, so it is checked only at
            // EndInit. With height 495, the default 4 px splitter and a Panel2 minimum of 150, the
            // distance may be at most 495 - 4 - 150 = 341, ignoring the 3D border. 283 fits within
            // that.
            this.qa.SplitterDistance = 283;
            this.qa.TabIndex = 3;
            // 
            // _editorView
            // 
            this.qb.Controls.Add(this.vw);
            this.qb.Controls.Add(this.uh);
            this.qb.Controls.Add(this.sn);
            this.qb.Controls.Add(this.so);
            this.qb.Controls.Add(this.sp);
            this.qb.Controls.Add(this.sq);
            this.qb.Controls.Add(this.sh);
            this.qb.Controls.Add(this.si);
            this.qb.Controls.Add(this.rj);
            this.qb.Controls.Add(this.qe);
            this.qb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.qb.Location = new System.Drawing.Point(0, 0);
            this.qb.Name = "_editorView";
            this.qb.Size = new System.Drawing.Size(888, 279);
            this.qb.TabIndex = 2;
            this.qb.Paint += new System.Windows.Forms.PaintEventHandler(this.G);
            // 
            // _mediaTrackContainer
            // 
            this.vw.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vw.Controls.Add(this.tj);
            // Anchored top, bottom and right, this container keeps its 4 px gap to the right edge
            // (757 + 127 = 884 of 888) and stretches vertically with the panel. It overlaps the
            // right part of the editor, which spans 6 to 885. It was added to the panel first, so
            // it sits at the front of the z-order and draws over the editor.
            this.vw.Location = new System.Drawing.Point(757, 6);
            this.vw.Name = "_mediaTrackContainer";
            this.vw.Size = new System.Drawing.Size(127, 239);
            this.vw.TabIndex = 9;
            this.vw.Paint += new System.Windows.Forms.PaintEventHandler(this.Z);
            // Several handler names here (G, Z, U, S) have an overload taking (object, EventArgs)
            // as well as more specific ones. A method whose parameter is a base type can still
            // bind to a delegate, so that overload also fits MouseEventHandler, KeyEventHandler,
            // PaintEventHandler and the rest. Removing a specific overload would therefore quietly
            // rebind these events to the EventArgs one instead of failing to compile.
            this.vw.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.S);
            this.vw.MouseDown += new System.Windows.Forms.MouseEventHandler(this.G);
            this.vw.MouseLeave += new System.EventHandler(this.MediaPanel_MouseLeave);
            this.vw.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Z);
            this.vw.MouseUp += new System.Windows.Forms.MouseEventHandler(this.U);
            // 
            // _mediaTrack
            // 
            this.tj.AllowDrop = true;
            this.tj.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tj.AutoScroll = true;
            // The minimum scroll width of 174 is wider than the track's 116 px, so a horizontal
            // scroll bar shows at this size. Height 0 sets no vertical minimum, so no vertical bar
            // is forced.
            this.tj.AutoScrollMinSize = new System.Drawing.Size(174, 0);
            this.tj.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tj.Cursor = System.Windows.Forms.Cursors.Default;
            this.tj.IsRTBEditMode = false;
            // The track starts 10 px in from its container's left edge and is 116 px wide, ending
            // at 126 of the container's 127. Its four-side anchor keeps those margins as the
            // container grows.
            this.tj.Location = new System.Drawing.Point(10, 0);
            this.tj.Name = "_mediaTrack";
            this.tj.Size = new System.Drawing.Size(116, 239);
            this.tj.TabIndex = 0;
            // 
            // _editorTools
            // 
            this.uh.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.uh.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ui,
            this.fontSizeComboBox,
            this.uk,
            this.ul,
            this.um,
            this.un,
            this.uo,
            this.up,
            this.uq,
            this.ur,
            this.us,
            this.ut,
            this.uu,
            this.uv,
            this.uw,
            this.ux,
            this.uy,
            this.uz});
            this.uh.Location = new System.Drawing.Point(0, 0);
            this.uh.Name = "_editorTools";
            this.uh.Size = new System.Drawing.Size(888, 25);
            this.uh.TabIndex = 8;
            this.uh.Visible = false;
            // 
            // _scriptSelector
            // 
            this.ui.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ui.DropDownWidth = 180;
            this.ui.Margin = new System.Windows.Forms.Padding(8, 0, 2, 0);
            this.ui.Name = "_scriptSelector";
            this.ui.Size = new System.Drawing.Size(160, 25);
            this.ui.ToolTipText = "_scriptSelectorToolTip";
            this.ui.SelectedIndexChanged += new System.EventHandler(this.RU);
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
            this.fontSizeComboBox.SelectedIndexChanged += new System.EventHandler(this.TU);
            this.fontSizeComboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.G);
            this.fontSizeComboBox.Validating += new System.ComponentModel.CancelEventHandler(this.G);
            // 
            // toolStripSeparator6
            // 
            this.uk.Name = "toolStripSeparator6";
            this.uk.Size = new System.Drawing.Size(6, 25);
            // 
            // _createButton
            // 
            this.ul.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ul.Image = ((System.Drawing.Image)(resources.GetObject("_createButton.Image")));
            this.ul.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ul.Name = "_createButton";
            this.ul.Size = new System.Drawing.Size(23, 22);
            this.ul.Text = "_createSys";
            this.ul.Click += new System.EventHandler(this.LU);
            // 
            // _deleteButton
            // 
            this.um.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.um.Image = ((System.Drawing.Image)(resources.GetObject("_deleteButton.Image")));
            this.um.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.um.Name = "_deleteButton";
            this.um.Size = new System.Drawing.Size(23, 22);
            this.um.Text = "_deleteSys";
            this.um.ToolTipText = "_deleteSys";
            this.um.Click += new System.EventHandler(this.HU);
            // 
            // _mergeButton
            // 
            this.un.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.un.Image = ((System.Drawing.Image)(resources.GetObject("_mergeButton.Image")));
            this.un.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.un.Name = "_mergeButton";
            this.un.Size = new System.Drawing.Size(23, 22);
            this.un.Text = "_mergeSys";
            this.un.ToolTipText = "_mergeSys";
            this.un.Click += new System.EventHandler(this.VU);
            // 
            // _splitButton
            // 
            this.uo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.uo.Image = ((System.Drawing.Image)(resources.GetObject("_splitButton.Image")));
            this.uo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.uo.Name = "_splitButton";
            this.uo.Size = new System.Drawing.Size(23, 22);
            this.uo.Text = "_splitSys";
            this.uo.ToolTipText = "_splitSys";
            this.uo.Click += new System.EventHandler(this.IU);
            // 
            // toolStripSeparator7
            // 
            this.up.Name = "toolStripSeparator7";
            this.up.Size = new System.Drawing.Size(6, 25);
            // 
            // _toggleUnionButton
            // 
            this.uq.Checked = true;
            this.uq.CheckState = System.Windows.Forms.CheckState.Checked;
            this.uq.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.uq.Image = ((System.Drawing.Image)(resources.GetObject("_toggleUnionButton.Image")));
            this.uq.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.uq.Name = "_toggleUnionButton";
            this.uq.Size = new System.Drawing.Size(23, 22);
            this.uq.Text = "_toggleUnion";
            this.uq.Click += new System.EventHandler(this.QU);
            // 
            // _sperateButton
            // 
            this.ur.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ur.Image = ((System.Drawing.Image)(resources.GetObject("_sperateButton.Image")));
            this.ur.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ur.Name = "_sperateButton";
            this.ur.Size = new System.Drawing.Size(23, 22);
            this.ur.Text = "_toggleOnSplit";
            this.ur.Click += new System.EventHandler(this.XU);
            // 
            // _keepButton
            // 
            this.us.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.us.Image = ((System.Drawing.Image)(resources.GetObject("_keepButton.Image")));
            this.us.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.us.Name = "_keepButton";
            this.us.Size = new System.Drawing.Size(23, 22);
            this.us.Text = "_toggleOnMerge";
            this.us.Click += new System.EventHandler(this.AU);
            // 
            // toolStripSeparator8
            // 
            this.ut.Name = "toolStripSeparator8";
            this.ut.Size = new System.Drawing.Size(6, 25);
            // 
            // _moveLeftButton
            // 
            this.uu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.uu.Image = ((System.Drawing.Image)(resources.GetObject("_moveLeftButton.Image")));
            this.uu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.uu.Name = "_moveLeftButton";
            this.uu.Size = new System.Drawing.Size(23, 22);
            this.uu.Text = "_moveSelectionLeft";
            this.uu.Click += new System.EventHandler(this.EU);
            // 
            // _moveRightButton
            // 
            this.uv.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.uv.Image = ((System.Drawing.Image)(resources.GetObject("_moveRightButton.Image")));
            this.uv.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.uv.Name = "_moveRightButton";
            this.uv.Size = new System.Drawing.Size(23, 22);
            this.uv.Text = "_moveSelectionRight";
            this.uv.Click += new System.EventHandler(this.YU);
            // 
            // _gotoLayerLabel
            // 
            this.uw.Name = "_gotoLayerLabel";
            this.uw.Size = new System.Drawing.Size(30, 22);
            this.uw.Text = "_goTo";
            // 
            // _gotoLayerText
            // 
            this.ux.MaxLength = 4;
            this.ux.Name = "_gotoLayerText";
            this.ux.Size = new System.Drawing.Size(40, 25);
            this.ux.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Z);
            this.ux.Validating += new System.ComponentModel.CancelEventHandler(this.Z);
            // 
            // _dataLabel
            // 
            this.uy.Name = "_dataLabel";
            this.uy.Size = new System.Drawing.Size(38, 22);
            this.uy.Text = "_data";
            // 
            // _layerDataText
            // 
            this.uz.MaxLength = 4;
            // Same four-character limit and the same KeyUp and Validating pattern, here bound to
            // the U overloads.
            this.uz.Name = "_layerDataText";
            this.uz.Size = new System.Drawing.Size(40, 25);
            this.uz.KeyUp += new System.Windows.Forms.KeyEventHandler(this.U);
            this.uz.Validating += new System.ComponentModel.CancelEventHandler(this.U);
            // 
            // _goLeftButton
            // 
            this.sn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.sn.Image = ((System.Drawing.Image)(resources.GetObject("_goLeftButton.Image")));
            // These four buttons are anchored bottom-right, so they keep a fixed distance from the
            // panel's right edge. The last one ends at 549 + 36 = 585, which is 303 px from the
            // 888 px edge. The three buttons at x 6, 52 and 91 are anchored bottom-left instead
            // and stay at the left.
            this.sn.Location = new System.Drawing.Point(447, 251);
            this.sn.Name = "_goLeftButton";
            this.sn.Size = new System.Drawing.Size(36, 23);
            this.sn.TabIndex = 4;
            // Plain Buttons get tooltips only through the shared ToolTip provider. Toolstrip items
            // carry their own tooltip text.
            this.sl.SetToolTip(this.sn, "_goLeftToolTip");
            this.sn.UseVisualStyleBackColor = true;
            this.sn.Click += new System.EventHandler(this.BZ);
            // 
            // _goHomeButton
            // 
            this.so.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.so.Image = ((System.Drawing.Image)(resources.GetObject("_goHomeButton.Image")));
            this.so.Location = new System.Drawing.Point(487, 251);
            this.so.Name = "_goHomeButton";
            this.so.Size = new System.Drawing.Size(28, 23);
            this.so.TabIndex = 5;
            this.sl.SetToolTip(this.so, "_goHomeToolTip");
            this.so.UseVisualStyleBackColor = true;
            this.so.Click += new System.EventHandler(this.TZ);
            // 
            // _goEndButton
            // 
            this.sp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.sp.Image = ((System.Drawing.Image)(resources.GetObject("_goEndButton.Image")));
            this.sp.Location = new System.Drawing.Point(518, 251);
            this.sp.Name = "_goEndButton";
            this.sp.Size = new System.Drawing.Size(28, 23);
            this.sp.TabIndex = 6;
            this.sl.SetToolTip(this.sp, "goEndToolTip");
            this.sp.UseVisualStyleBackColor = true;
            this.sp.Click += new System.EventHandler(this.LZ);
            // 
            // _goRightButton
            // 
            this.sq.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.sq.Image = ((System.Drawing.Image)(resources.GetObject("_goRightButton.Image")));
            this.sq.Location = new System.Drawing.Point(549, 251);
            this.sq.Name = "_goRightButton";
            this.sq.Size = new System.Drawing.Size(36, 23);
            this.sq.TabIndex = 7;
            this.sl.SetToolTip(this.sq, "_goRightToolTip");
            this.sq.UseVisualStyleBackColor = true;
            this.sq.Click += new System.EventHandler(this.RZ);
            // 
            // _playOnButton
            // 
            this.sh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            // The image is chosen by position in the shared image list, not by key name.
            this.sh.ImageIndex = 3;
            this.sh.ImageList = this.sg;
            this.sh.Location = new System.Drawing.Point(91, 251);
            this.sh.Name = "_playOnButton";
            this.sh.Size = new System.Drawing.Size(36, 23);
            this.sh.TabIndex = 3;
            this.sl.SetToolTip(this.sh, "_scriptSelectorToolTip");
            this.sh.UseVisualStyleBackColor = true;
            this.sh.Click += new System.EventHandler(this.FD);
            // 
            // _imagelist
            // 
            this.sg.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imagelist.ImageStream")));
            this.sg.TransparentColor = System.Drawing.Color.Transparent;
            // SetKeyName only names images that already exist, so the image stream must be loaded
            // before these lines. Buttons below pick images by index: 0 for the play tool button,
            // 1 for the reload button, 3 for the play-on button. Reordering the stream or the keys
            // changes which image each button shows.
            this.sg.Images.SetKeyName(0, "resume.gif");
            this.sg.Images.SetKeyName(1, "pause.gif");
            this.sg.Images.SetKeyName(2, "hilite.gif");
            this.sg.Images.SetKeyName(3, "stop.gif");
            // 
            // _playToolButton
            // 
            this.si.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.si.ImageIndex = 0;
            this.si.ImageList = this.sg;
            this.si.Location = new System.Drawing.Point(6, 251);
            this.si.Name = "_playToolButton";
            this.si.Size = new System.Drawing.Size(36, 23);
            this.si.TabIndex = 1;
            this.sl.SetToolTip(this.si, "_resumePauseToolTip");
            this.si.UseVisualStyleBackColor = true;
            this.si.Click += new System.EventHandler(this.GZ);
            // 
            // _editor
            // 
            this.rj.AcceptsTab = true;
            this.rj.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.rj.AutoWordSelection = true;
            this.rj.BackColor = System.Drawing.SystemColors.Window;
            // A monospaced face keeps every character the same width in the editor.
            this.rj.Font = new System.Drawing.Font("Courier New", 9.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rj.NormalFont = new System.Drawing.Font("Courier New", 12F);
            this.rj.ForeColor = System.Drawing.Color.Black;
            // With HideSelection off, the selection stays highlighted when focus moves to the
            // menus, toolbars or media track.
            this.rj.HideSelection = false;
            this.rj.Location = new System.Drawing.Point(6, 4);
            this.rj.Name = "_editor";
            // ReadOnly blocks typing, but text changes made from code still go through, and each
            // one still raises TextChanged to WS.
            this.rj.ReadOnly = true;
            this.rj.RightMargin = 840;
            this.rj.Size = new System.Drawing.Size(879, 243);
            // Tab order in this panel runs from the editor (0) to play (1), reload (2) and play-on
            // (3). It continues through the four navigation buttons (4 to 7), then the editor
            // tools (8) and the media track container (9).
            this.rj.TabIndex = 0;
            this.rj.Text = "";
            this.rj.Loading = false;
            this.rj.TextChanged += new System.EventHandler(this.WS);
            // 
            // _scriptReloadButton
            // 
            this.qe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.qe.ImageIndex = 1;
            this.qe.ImageList = this.sg;
            this.qe.Location = new System.Drawing.Point(52, 251);
            this.qe.Name = "_scriptReloadButton";
            this.qe.Size = new System.Drawing.Size(36, 23);
            this.qe.TabIndex = 2;
            this.sl.SetToolTip(this.qe, "_scriptReloadToolTip");
            this.qe.UseVisualStyleBackColor = true;
            this.qe.Click += new System.EventHandler(this.Z);
            // 
            // _mediaControlView
            // 
            this.vk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vk.BackColor = System.Drawing.SystemColors.ControlDark;
            this.vk.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.vk.Controls.Add(this.sm);
            this.vk.Controls.Add(this.vi);
            this.vk.Controls.Add(this.vj);
            // 589 + 299 = 888, the full width of the lower panel, so the media controls sit flush
            // with its right edge. The tab control runs from -2 to 590 and overlaps them by one
            // pixel. It was added after them, so it lies behind.
            this.vk.Location = new System.Drawing.Point(589, 1);
            this.vk.Name = "_mediaControlView";
            this.vk.Size = new System.Drawing.Size(299, 180);
            this.vk.TabIndex = 11;
            // 
            // _mediaPreview
            // 
            this.sm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sm.BackColor = System.Drawing.Color.Black;
            this.sm.FrameColor = System.Drawing.Color.Black;
            this.sm.ImagePath = "";
            this.sm.FromProjectFile = false;
            this.sm.Location = new System.Drawing.Point(12, 7);
            this.sm.Name = "_mediaPreview";
            this.sm.Size = new System.Drawing.Size(243, 157);
            this.sm.TabIndex = 8;
            // 
            // _mediaVolumeh
            // 
            this.vi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vi.BackColor = System.Drawing.Color.Transparent;
            this.vi.ThumbImage = ((System.Drawing.Image)(resources.GetObject("_mediaVolumeh.Foreground")));
            this.vi.Value = 100;
            this.vi.ShowCenterLine = false;
            this.vi.Location = new System.Drawing.Point(274, 8);
            this.vi.Maximum = 200;
            this.vi.Minimum = 0;
            this.vi.Name = "_mediaVolumeh";
            this.vi.Size = new System.Drawing.Size(19, 155);
            this.vi.TabIndex = 10;
            this.vi.TrackImage = ((System.Drawing.Image)(resources.GetObject("_mediaVolumeh.Background")));
            this.vi.FillImage = ((System.Drawing.Image)(resources.GetObject("_mediaVolumeh.Shadow")));
            this.sl.SetToolTip(this.vi, "_mediaVolumeTooltip");
            // Binds the G overload whose parameters match the A.GO delegate.
            this.vi.ValueChanged += new A.PositionChangedHandler(this.G);
            // 
            // _mediaDuration
            // 
            this.vj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vj.BackColor = System.Drawing.Color.Transparent;
            this.vj.LeftEnergy = 0F;
            this.vj.Location = new System.Drawing.Point(258, 7);
            this.vj.Name = "_mediaDuration";
            this.vj.Orientation = MeterOrientation.Vertical;
            this.vj.RightEnergy = 0F;
            this.vj.Size = new System.Drawing.Size(14, 157);
            this.vj.TabIndex = 9;
            this.vj.Text = "_mediaDuration";
            this.sl.SetToolTip(this.vj, "_mediaSeekTooltip");
            this.vj.DBRange = 32000F;
            this.vj.EffectImage = null;
            // 
            // _miscPanelContainer
            // 
            this.th.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.th.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.th.Controls.Add(this.ti);
            // With OwnerDrawFixed, tab captions are painted only by the DrawItem handler; without
            // that handler the tabs show no text. Every tab gets the same fixed size.
            this.th.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.th.Location = new System.Drawing.Point(-2, 1);
            this.th.Name = "_miscPanelContainer";
            this.th.SelectedIndex = 0;
            this.th.Size = new System.Drawing.Size(592, 200);
            this.th.TabIndex = 1;
            this.th.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.G);
            // 
            // _miscPanelTab
            // 
            this.ti.Controls.Add(this.qg);
            this.ti.Location = new System.Drawing.Point(4, 4);
            this.ti.Name = "_miscPanelTab";
            this.ti.Padding = new System.Windows.Forms.Padding(3);
            this.ti.Size = new System.Drawing.Size(584, 174);
            this.ti.TabIndex = 0;
            this.ti.Text = "_mainTab";
            this.ti.UseVisualStyleBackColor = true;
            // 
            // _miscControlPanel
            // 
            this.qg.AutoScroll = true;
            this.qg.BackColor = System.Drawing.SystemColors.Control;
            this.qg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.qg.Location = new System.Drawing.Point(3, 3);
            this.qg.Name = "_miscControlPanel";
            this.qg.TabStop = true;
            this.qg.Size = new System.Drawing.Size(578, 168);
            this.qg.TabIndex = 0;
            // 
            // _saveAsDialog
            // 
            this.rg.Title = "_saveAs";
            // 
            // _exportBookDialog
            // 
            this.rh.Title = "_saveToolTip";
            // 
            // _openDialog
            // 
            this.ri.FileName = "*";
            this.ri.Title = "_openToolTip";
            // 
            // _importMediaDialog
            // 
            this.rs.Title = "_importMedia";
            // 
            // welpTimer
            // 
            this.rt.AutoReset = false;
            // With AutoReset false, as set above, each Start raises Elapsed at most once, 1000 ms
            // later; the timer must be started again for another run. Enabled is not set here, so
            // the timer starts stopped.
            this.rt.Interval = 1000;
            // SynchronizingObject makes Elapsed run on the form's UI thread, so the handler may
            // touch controls directly. Without it, Elapsed would be raised on a thread-pool
            // thread.
            this.rt.SynchronizingObject = this;
            this.rt.Elapsed += new System.Timers.ElapsedEventHandler(this.PositionTimer_Elapsed);
            // 
            // timer1
            // 
            this.tg.Enabled = true;
            // Enabled is set above, so this timer ticks every 250 ms, four times a second, once
            // the message loop runs. Ticks arrive on the UI thread and keep coming until code
            // stops the timer.
            this.tg.Interval = 250;
            this.tg.Tick += new System.EventHandler(this.EZ);
            // 
            // _openMediaDialog
            // 
            this.uf.FileName = "*";
            // 
            // timer2
            // 
            this.vl.Tick += new System.EventHandler(this.ZS);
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
            this.Controls.Add(this.qa);
            this.Controls.Add(this.pz);
            this.Controls.Add(this.py);
            this.Controls.Add(this.px);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            // Naming the main menu strip lets Alt and menu mnemonics reach it. It is also the
            // strip used when menus are merged.
            this.MainMenuStrip = this.px;
            // The user cannot shrink the window below 600 x 480, outer size including the frame.
            this.MinimumSize = new System.Drawing.Size(600, 480);
            this.Name = "Form1";
            this.Text = "_mainFormTitle";
            this.Activated += new System.EventHandler(this.YZ);
            this.Deactivate += new System.EventHandler(this.FZ);
            // Setting Cancel in this handler keeps the window open.
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.G);
            this.Load += new System.EventHandler(this.G);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Z);
            // DragOver has to set an effect other than None, or DragDrop is never raised.
            // AllowDrop above is required for either event to fire at all.
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.G);
            // Each strip resumes without an immediate layout and then performs one, children
            // before the form. Panels that hold only anchored children resume without
            // PerformLayout. The form's own PerformLayout at the end then runs once, with every
            // size already in place.
            this.px.ResumeLayout(false);
            this.px.PerformLayout();
            this.py.ResumeLayout(false);
            this.py.PerformLayout();
            this.pz.ResumeLayout(false);
            this.pz.PerformLayout();
            this.qa.Panel1.ResumeLayout(false);
            this.qa.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.qa)).EndInit();
            // The split container's EndInit, just above, runs before its ResumeLayout. Its
            // deferred splitter checks are therefore done before layout resumes on it.
            this.qa.ResumeLayout(false);
            this.qb.ResumeLayout(false);
            this.qb.PerformLayout();
            this.vw.ResumeLayout(false);
            this.uh.ResumeLayout(false);
            this.uh.PerformLayout();
            this.vk.ResumeLayout(false);
            this.th.ResumeLayout(false);
            this.ti.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rt)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
