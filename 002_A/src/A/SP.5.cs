using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading;
using System.Windows.Forms;
using ZalriDor.ScreenplayViewer;

namespace A
{
    /// <summary>
    /// The window's start and end, the worker's helpers, and the handlers HD() binds that have no
    /// readable counterpart in SP.cs or SP.3.cs.
    /// </summary>
    public sealed partial class SP : Form
    {
        /// <summary>
        /// Looks for a start-up option on the command line, written as its number with an optional
        /// leading '/' or '-'. Returns the argument's index, or -1 when it is not given.
        /// </summary>
        public static int FindStartupOption(int option)
        {
            string[] args = Environment.GetCommandLineArgs();
            for (int i = 1; i < args.Length; i++)
            {
                if (args[i].TrimStart('/', '-') == option.ToString())
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// The script's silent cue items (the character-name lines playback leaves unspoken).
        /// </summary>
        public List<BaseScriptItem> SilentItems
        {
            get
            {
                return mx.Action;
            }
        }

        // Load: voices, fonts, the audio output, the word lists, the stored names, the narrator, and
        // the hub's requests this window answers.
        private void G(object sender, EventArgs e)
        {
            LoadVoices();
            FillFontCombos();
            OpenAudioOutput();
            LoadSkipLineWords();
            LoadAllWords();
            LoadWordLists();
            LoadCharactersIgnoreCase();
            LoadIgnoreWords();
            // The user's pronunciation dictionary; an unreadable one leaves it empty.
            try
            {
                Pronunciations.Dictionary.Load();
            }
            catch (System.Xml.XmlException)
            {
            }
            LoadHomePageImage();
            LoadStoredFileNames();
            UpdateRecentFilesMenu();
            ResetEqualizer();
            ResetTimeline();
            I();
            ScriptController.Current.StatusChanged += SetStatusText;
            ScriptController.Current.FrameChanged += ShowVideoFrame;
            ScriptController.Current.LocationChanged += UpdateLocation;
            ScriptController.Current.PlaybackStopped += OnPlaybackStopped;
            ScriptController.Current.CharacterRequested += GetCharacter;
            ScriptController.Current.SelectRangeRequested += Z;
            ScriptController.Current.StopRequested += OnStopRequest;
            ScriptController.Current.ImageLoadRequested += LoadImage;
            ScriptController.Current.ModifiedChanged += OnModifiedChanged;
            ScriptController.Current.ProductChanged += OnProductChanged;
            ScriptController.Current.ProductsChanged += OnProductsChanged;
            ScriptController.Current.SubtitleChanged += ShowSubtitle;
            UndoManager.Instance.StackChanged += OnUndoStackChanged;
            ShowViewOptions();
            rj.Font = rj.NormalFont;
            startSplitterDistance = qa.SplitterDistance;
        }

        // FormClosing: playback stops, the project closes (asking to save a changed one), the
        // output closes.
        private void G(object sender, FormClosingEventArgs e)
        {
            StopPlayback(false);
            CloseProject();
            CloseAudioOutput();
            // A closed window no longer answers the hub.
            if (!e.Cancel)
            {
                ScriptController.Current.FormRequested -= GetForm;
                ScriptController.Current.StatusChanged -= SetStatusText;
                ScriptController.Current.FrameChanged -= ShowVideoFrame;
                ScriptController.Current.LocationChanged -= UpdateLocation;
                ScriptController.Current.PlaybackStopped -= OnPlaybackStopped;
                ScriptController.Current.CharacterRequested -= GetCharacter;
                ScriptController.Current.SelectRangeRequested -= Z;
                ScriptController.Current.StopRequested -= OnStopRequest;
                ScriptController.Current.ImageLoadRequested -= LoadImage;
                ScriptController.Current.ModifiedChanged -= OnModifiedChanged;
                ScriptController.Current.ProductChanged -= OnProductChanged;
                ScriptController.Current.ProductsChanged -= OnProductsChanged;
                ScriptController.Current.SubtitleChanged -= ShowSubtitle;
                UndoManager.Instance.StackChanged -= OnUndoStackChanged;
            }
        }

        private void OnProductChanged(object sender, string productID)
        {
            LoadVoices();
        }

        private void OnProductsChanged(object sender)
        {
            LoadVoices();
        }

        // The undo and redo buttons and menu items (so their keys work) follow the undo stack,
        // except in playback.
        private void OnUndoStackChanged(object sender)
        {
            if (!nm)
            {
                tu.Enabled = !UndoManager.Instance.IsUndoStackEmpty();
                tv.Enabled = !UndoManager.Instance.IsRedoStackEmpty();
                tk.Enabled = tu.Enabled;
                tl.Enabled = tv.Enabled;
            }
        }

        // The worker's run starts with no subtitle shown.
        void R()
        {
            nw = -1;
            nx = -1;
        }

        // The worker's run has ended: the last queued buffer is no longer pinned.
        void L()
        {
            if (nj.IsAllocated)
            {
                nj.Free();
            }
        }

        void E()
        {
            ShowScriptItem(no);
        }

        private void ShowWelcome()
        {
            sm.SetImage(_homePageImage);
        }

        #region File menu

        private void KU(object sender, EventArgs e)
        {
            qj.Enabled = !nm && IsModified;
            qk.Enabled = !nm && rj.Text.Length > 0;
            qm.Enabled = !nm && rj.Text.Length > 0;
            rf.Enabled = !nm;
        }

        // File > Export and the toolbar's export: the script's text or, through ScriptRenderer, its rendering.
        private void KD(object sender, EventArgs e)
        {
            ExportScriptMenuItem_Click(sender, e);
        }

        private void JD(object sender, EventArgs e)
        {
            ExportScriptMenuItem_Click(sender, e);
        }

        // The renderer's output modes and presets, in the order the export dialog lists them after
        // the script text's four entries.
        private List<KeyValuePair<ScriptRenderer.OutputMode, string>> exportFormats = new List<KeyValuePair<ScriptRenderer.OutputMode, string>>();

        // The export dialog's entries for the renderer: each preset PopulateNames lists for a
        // category, with the mode whose output format that category's list belongs to.
        private string ExportFormats()
        {
            ScriptRenderer.OutputMode[] modes = { ScriptRenderer.OutputMode.G, ScriptRenderer.OutputMode.Z, ScriptRenderer.OutputMode.U, ScriptRenderer.OutputMode.W, ScriptRenderer.OutputMode.S };
            string filter = string.Empty;
            exportFormats.Clear();
            for (int category = 1; category <= 5; category++)
            {
                RZ names = new RZ();
                PopulateNames(names, category);
                foreach (string name in names.G)
                {
                    exportFormats.Add(new KeyValuePair<ScriptRenderer.OutputMode, string>(modes[category - 1], name));
                    filter += "|" + name + "|*.*";
                }
            }
            return filter;
        }

        // Renders the whole script to file in the mode with the preset, on a worker behind the
        // progress dialog; Cancel stops the renderer, which still closes the file.
        internal void ExportBook(string file, ScriptRenderer.OutputMode mode, string preset)
        {
            ScriptRenderer renderer = new ScriptRenderer();
            renderer.VolumeScale = nl;
            if (!renderer.Open(file, preset, mode, mx, qg, tj, rj.Text, 0, oh, mu))
            {
                return;
            }
            ProgressDialog progress = new ProgressDialog();
            progress.Title = Messages.EXPORTING;
            progress.MessageText = string.Empty;
            Thread worker = new Thread(renderer.Render);
            worker.IsBackground = true;
            worker.Start();
            if (DialogResult.Cancel == progress.ShowDialog(this))
            {
                renderer.Cancel();
            }
        }

        // Print preview: the editor's text in its font, over as many pages as it takes.
        private void N(object sender, EventArgs e)
        {
            string text = rj.Text;
            int printed = 0;
            PrintDocument document = new PrintDocument();
            document.DocumentName = Text;
            document.BeginPrint += delegate(object s, PrintEventArgs args)
            {
                printed = 0;
            };
            document.PrintPage += delegate(object s, PrintPageEventArgs page)
            {
                int characters, lines;
                string rest = text.Substring(printed);
                page.Graphics.MeasureString(rest, rj.Font, page.MarginBounds.Size, StringFormat.GenericTypographic, out characters, out lines);
                page.Graphics.DrawString(rest.Substring(0, characters), rj.Font, Brushes.Black, page.MarginBounds, StringFormat.GenericTypographic);
                printed += characters;
                page.HasMorePages = printed < text.Length;
            };
            using (PrintPreviewDialog preview = new PrintPreviewDialog())
            {
                preview.Document = document;
                preview.ShowDialog(this);
            }
        }

        private void DZ(object sender, EventArgs e)
        {
            OpenProject(lastLoadFiles[0]);
        }

        private void ZZ(object sender, EventArgs e)
        {
            OpenProject(lastLoadFiles[1]);
        }

        private void UZ(object sender, EventArgs e)
        {
            OpenProject(lastLoadFiles[2]);
        }

        private void SZ(object sender, EventArgs e)
        {
            OpenProject(lastLoadFiles[3]);
        }

        private void WZ(object sender, EventArgs e)
        {
            OpenProject(lastLoadFiles[4]);
        }

        private void OZ(object sender, EventArgs e)
        {
            OpenProject(lastLoadFiles[5]);
        }

        #endregion

        #region Edit and view menus

        private string findText = string.Empty;

        // The edit-script-item menu entry mirrors the toolbar toggle sk.
        private void HZ(object sender, EventArgs e)
        {
            sk.PerformClick();
        }

        // sk switches the editor between reading and editing.
        private void IZ(object sender, EventArgs e)
        {
            sk.Checked = !sk.Checked;
            rj.ReadOnly = !sk.Checked;
        }

        private void DU(object sender, EventArgs e)
        {
            UndoManager.Instance.Undo();
        }

        private void GU(object sender, EventArgs e)
        {
            UndoManager.Instance.Redo();
        }

        // Find: asks for the text (the selection, or the text last looked for) and selects its
        // next place after the selection.
        private void QZ(object sender, EventArgs e)
        {
            using (FindDialog dialog = new FindDialog(rj.SelectionLength > 0 ? rj.SelectedText : findText))
            {
                if (DialogResult.OK == dialog.ShowDialog(this) && dialog.SearchText.Length > 0)
                {
                    findText = dialog.SearchText;
                    Z(this, findText, rj.SelectionStart + rj.SelectionLength, rj.TextLength);
                    rj.Focus();
                    rj.ScrollToCaret();
                }
            }
        }

        // wd and the toolbar's tf speak the narration; we and wi show the subtitles (SP.3.cs
        // OpenProject). The project's options are changed, and the four items show them.
        private void ED(object sender, EventArgs e)
        {
            mu.SpeakNarration = !mu.SpeakNarration;
            OnViewOptionChanged();
        }

        // tf checks itself on a click.
        private void XZ(object sender, EventArgs e)
        {
            mu.SpeakNarration = tf.Checked;
            OnViewOptionChanged();
        }

        private void YD(object sender, EventArgs e)
        {
            mu.ShowSubtitles = !mu.ShowSubtitles;
            OnViewOptionChanged();
        }

        private void AZ(object sender, EventArgs e)
        {
            mu.ShowSubtitles = !mu.ShowSubtitles;
            OnViewOptionChanged();
        }

        private void OnViewOptionChanged()
        {
            ShowViewOptions();
            if (rj.TextLength > 0)
            {
                SetModified(true);
            }
        }

        private void ShowViewOptions()
        {
            wd.Checked = mu.SpeakNarration;
            tf.Checked = mu.SpeakNarration;
            we.Checked = mu.ShowSubtitles;
            wi.Checked = mu.ShowSubtitles;
        }

        // The font menu: the editor's font grows and shrinks from its normal size and goes back
        // to it.
        private void FontMenu_Opening(object sender, EventArgs e)
        {
            sv.Enabled = rj.Font.Size > rj.NormalFont.Size;
            sx.Enabled = rj.Font.Size != rj.NormalFont.Size;
        }

        private void NZ(object sender, EventArgs e)
        {
            rj.Font = new Font(rj.Font.FontFamily, rj.Font.Size + 1f);
        }

        private void CZ(object sender, EventArgs e)
        {
            rj.Font = new Font(rj.Font.FontFamily, rj.Font.Size - 1f);
        }

        private void MZ(object sender, EventArgs e)
        {
            rj.Font = rj.NormalFont;
        }

        // Zoom in and out on the media track.
        private void PU(object sender, EventArgs e)
        {
            tj.Zoom *= 2;
        }

        private void MU(object sender, EventArgs e)
        {
            tj.Zoom /= 2;
        }

        #endregion

        #region Item menu and cue buttons

        // The item menu opens: its entries are enabled by the script, the track's selected item
        // and the cues.
        private void CD(object sender, EventArgs e)
        {
            bool script = rj.TextLength > 0;
            bool selected = !nm && tj.SelectedItem != null;
            ua.Enabled = selected;
            ub.Enabled = selected;
            vp.Enabled = selected;
            vc.Enabled = script;
            vo.Enabled = script && !nm;
            vd.Enabled = script && !tj.HasCue(rj.SelectionStart);
            vh.Enabled = tj.HasCue(rj.SelectionStart);
            wb.Enabled = tj.NextCue(rj.SelectionStart) >= 0;
        }

        // Move the selected media item up and down a line.
        private void KZ(object sender, EventArgs e)
        {
            tj.MoveSelected(false);
        }

        private void JZ(object sender, EventArgs e)
        {
            tj.MoveSelected(true);
        }

        // Play from (menu) and the play button.
        private void PD(object sender, EventArgs e)
        {
            PlayFromCursor();
        }

        // Set cue (menu and button): a cue on the caret's line.
        private void BD(object sender, EventArgs e)
        {
            tj.SetCue(rj.SelectionStart);
        }

        // Go to cue (menu and button): the caret goes to the next cue's line.
        private void MD(object sender, EventArgs e)
        {
            int cue = tj.NextCue(rj.SelectionStart);
            if (cue >= 0)
            {
                Z(this, cue, 0, true);
            }
        }

        private void RD(object sender, EventArgs e)
        {
            MD(sender, e);
        }

        // Remove cue (menu and button): the cue of the caret's line.
        private void FU(object sender, EventArgs e)
        {
            tj.RemoveCue(rj.SelectionStart);
        }

        // Import media: a picture or sound file onto the lines of the caret or the selection.
        private void GS(object sender, EventArgs e)
        {
            uf.Filter = Messages.MEDIA_FILTER;
            uf.InitialDirectory = UserSettings.Default.LastImageFolder;
            if (DialogResult.OK == uf.ShowDialog(this))
            {
                UserSettings.Default.LastImageFolder = System.IO.Path.GetDirectoryName(uf.FileName);
                tj.ImportFile(uf.FileName, rj.SelectionStart, rj.SelectionStart + rj.SelectionLength);
            }
        }

        private void DS(object sender, EventArgs e)
        {
            tj.DeleteSelected();
        }

        #endregion

        #region Playback menu and buttons

        // Voice-over clips (spoken audio) play in place of their lines; without, every line is
        // synthesised (sample audio). fast and slow move the speaking rate by one step.
        private bool _useSpokenAudio = true;
        private int _rateStep;

        private void LD(object sender, EventArgs e)
        {
            to.Enabled = nm;
            ts.Enabled = !nm;
            tt.Enabled = nm;
        }

        // Resume/pause (menu) and the play tool button.
        private void ZU(object sender, EventArgs e)
        {
            PlayFromCursor();
        }

        private void GZ(object sender, EventArgs e)
        {
            PlayFromCursor();
        }

        // Stop (menu) and the stop button. Unlike a pause, which leaves the caret on the line it
        // stopped at, a stop gives back the caret or selection playback started from.
        private void UU(object sender, EventArgs e)
        {
            if (playThread != null)
            {
                StopPlayback(true);
                // Queued behind the worker's last highlight.
                BeginInvoke(new MethodInvoker(delegate { rj.Select(iLineStart, iLineLen); }));
            }
        }

        private void FD(object sender, EventArgs e)
        {
            UU(sender, e);
        }

        // Next, fast, slow, previous (menu) and the four navigation buttons.
        private void BZ(object sender, EventArgs e)
        {
            GoToLine(GetLine(rj.SelectionStart, true));
        }

        private void TZ(object sender, EventArgs e)
        {
            _rateStep = Math.Min(_rateStep + 1, 10);
        }

        private void LZ(object sender, EventArgs e)
        {
            _rateStep = Math.Max(_rateStep - 1, -10);
        }

        private void RZ(object sender, EventArgs e)
        {
            BaseScriptItem current = GetLine(rj.SelectionStart + 1, false);
            GoToLine(GetLine(current != null ? current.AbsoluteStart : rj.SelectionStart, false));
        }

        // The first line (script item) starting after location, or with forward false the last one
        // starting before it; the pronunciation items inside lines are passed over.
        private BaseScriptItem GetLine(int location, bool forward)
        {
            BaseScriptItem item = null;
            do
            {
                item = forward ? ScriptController.Current.RaiseNextItemRequested(this, item) : ScriptController.Current.RaisePreviousItemRequested(this, item);
            }
            while (item != null && (item.ElementType == ScriptElementType.Pronunciation
                || (forward ? item.AbsoluteStart <= location : item.AbsoluteStart >= location)));
            return item;
        }

        // The caret goes to the line's start; playback, when it runs, goes on from there.
        private void GoToLine(BaseScriptItem line)
        {
            if (line == null)
            {
                return;
            }
            if (playThread != null)
            {
                StopPlayback(false);
                // Queued behind the stopped worker's last highlight and its end.
                BeginInvoke(new MethodInvoker(delegate
                {
                    rj.Select(line.AbsoluteStart, 0);
                    PlayFromCursor();
                }));
            }
            else
            {
                rj.SelectText(line.AbsoluteStart, 0, true);
            }
        }

        private void OS(object sender, EventArgs e)
        {
            vy.Checked = _useSpokenAudio;
            vz.Checked = !_useSpokenAudio;
        }

        private void KS(object sender, EventArgs e)
        {
            _useSpokenAudio = true;
        }

        private void NS(object sender, EventArgs e)
        {
            _useSpokenAudio = false;
        }

        // Voice recording, TTS, suspend.
        // The recorder opens on the line at the caret (or the next one), with the cast to filter by.
        private void WU(object sender, EventArgs e)
        {
            BaseScriptItem item = rj.FindItemAt(rj.SelectionStart, true, false);
            if (item == null)
            {
                return;
            }
            List<CharacterItem> characters = Characters;
            using (SBScreenplayVoiceRecorderForm recorder = new SBScreenplayVoiceRecorderForm(item.AbsoluteStart, item.AbsoluteEnd, ref characters))
            {
                recorder.ShowDialog(this);
            }
        }

        // Reading aloud starts from the caret; suspend pauses it.
        private void OU(object sender, EventArgs e)
        {
            if (playThread == null)
            {
                PlayFromCursor();
            }
        }

        private void JU(object sender, EventArgs e)
        {
            if (playThread != null)
            {
                PlayFromCursor();
            }
        }

        // The play timer: the level meter shows what the output plays.
        private void ZS(object sender, EventArgs e)
        {
            vj.LeftEnergy = nh.Level;
            vj.RightEnergy = nh.Level;
        }

        // The subtitle is shown over the picture.
        private void ShowSubtitle(object sender, string text)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new TitleChangedHandler(ShowSubtitle), new object[] { sender, text });
                return;
            }
            sm.Text = text;
        }

        // The volume slider: 100 is the voices' own volume.
        private void G(object sender, int value, bool finalPosition)
        {
            nl = value / 100f;
        }

        #endregion

        #region Help, "?" and debug menus

        // The update check can be made at any time; help and website out of playback.
        private void VD(object sender, EventArgs e)
        {
            rv.Enabled = !nm;
            rw.Enabled = !nm;
            rx.Enabled = true;
        }

        // The help file: the topic the dialogs' F1 opens.
        private void QD(object sender, EventArgs e)
        {
            LinkOpener.OpenHelp(this, StringTable.G(909));
        }

        // Group information: the voice add-on dialog, each add-on with its licence state.
        private void ZD(object sender, EventArgs e)
        {
            VoiceStoreForm dialog = new VoiceStoreForm();
            dialog.ShowDialog(this);
        }

        // Where the window starts with the splitter between the editor and the cast panel.
        private int startSplitterDistance;

        // Reset layout: the splitter goes back where the window started with it.
        private void S(object sender, EventArgs e)
        {
            qa.SplitterDistance = startSplitterDistance;
        }

        // Reset mouse buttons: out of playback, the buttons and tool buttons go back to the
        // state playback leaves them in.
        private void UD(object sender, EventArgs e)
        {
            if (!nm)
            {
                ExitPlaybackMode();
            }
        }

        // Debug dump: the script's items, each with its kind, line and character range.
        private void US(object sender, EventArgs e)
        {
            System.Text.StringBuilder dump = new System.Text.StringBuilder();
            DumpItems(dump, "Spoken items", mx.Actions);
            DumpItems(dump, "Scene headers", mx.SceneHeaders);
            DumpItems(dump, "Silent items", mx.Action);
            ErrorDialog dialog = new ErrorDialog(dump.ToString());
            dialog.ShowDialog(this);
        }

        private static void DumpItems(System.Text.StringBuilder dump, string title, List<BaseScriptItem> items)
        {
            dump.AppendLine(title + ": " + items.Count);
            foreach (BaseScriptItem item in items)
            {
                dump.AppendLine(string.Format("  {0}, line {1}: {2} to {3}", item.ElementType, item.LineNumber, item.AbsoluteStart, item.AbsoluteEnd));
            }
        }

        // The hidden test items.
        private void NU(object sender, EventArgs e)
        {
        }

        private void CU(object sender, EventArgs e)
        {
        }

        private void BU(object sender, EventArgs e)
        {
        }

        #endregion

        #region Toolbar, editor tools, panels and the window

        // The next-item toolbar button.
        private void VZ(object sender, EventArgs e)
        {
        }

        // The hidden editor-tools strip: its selectors, buttons and text boxes.
        private void RU(object sender, EventArgs e)
        {
        }

        private void TU(object sender, EventArgs e)
        {
        }

        private void G(object sender, KeyEventArgs e)
        {
        }

        private void G(object sender, CancelEventArgs e)
        {
        }

        private void Z(object sender, KeyEventArgs e)
        {
        }

        private void Z(object sender, CancelEventArgs e)
        {
        }

        private void U(object sender, KeyEventArgs e)
        {
        }

        private void U(object sender, CancelEventArgs e)
        {
        }

        private void LU(object sender, EventArgs e)
        {
        }

        private void HU(object sender, EventArgs e)
        {
        }

        private void VU(object sender, EventArgs e)
        {
        }

        private void IU(object sender, EventArgs e)
        {
        }

        private void QU(object sender, EventArgs e)
        {
        }

        private void XU(object sender, EventArgs e)
        {
        }

        private void AU(object sender, EventArgs e)
        {
        }

        private void EU(object sender, EventArgs e)
        {
        }

        private void YU(object sender, EventArgs e)
        {
        }

        // The editor panel's and the media-track panel's painting and the panel's mouse.
        private void G(object sender, PaintEventArgs e)
        {
        }

        // The strip left of the media track is the panel's grip: a row of dots down its middle.
        private void Z(object sender, PaintEventArgs e)
        {
            for (int y = vw.Height / 2 - 12; y <= vw.Height / 2 + 12; y += 4)
            {
                e.Graphics.FillRectangle(SystemBrushes.ControlDarkDark, tj.Left / 2 - 1, y, 2, 2);
            }
        }

        // The screen x where a drag of the grip started (-1: none) and the panel's width then.
        private int panelDragX = -1;
        private int panelDragWidth;

        // A double click on the grip gives the panel the width of all the tracks again.
        private void S(object sender, MouseEventArgs e)
        {
            SetMediaPanelWidth(ScriptController.Current.RaiseTrackWidthRequested(this) + 10 + 2);
        }

        private void G(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                panelDragX = Control.MousePosition.X;
                panelDragWidth = vw.Width;
            }
        }

        // Dragging the grip moves the panel's left edge, its right edge staying, between the grip
        // alone and the width of all the tracks.
        private void Z(object sender, MouseEventArgs e)
        {
            vw.Cursor = Cursors.SizeWE;
            if (panelDragX >= 0)
            {
                int width = Math.Max(tj.Left + 2, Math.Min(ScriptController.Current.RaiseTrackWidthRequested(this) + 10 + 2, panelDragWidth + panelDragX - Control.MousePosition.X));
                vw.SetBounds(vw.Right - width, vw.Top, width, vw.Height);
            }
        }

        private void U(object sender, MouseEventArgs e)
        {
            if (panelDragX >= 0)
            {
                panelDragX = -1;
                ScriptController.Current.RaisePanelWidthChanged(this, vw.Width);
            }
        }

        private void MediaPanel_MouseLeave(object sender, EventArgs e)
        {
            vw.Cursor = Cursors.Default;
        }

        private void SetMediaPanelWidth(int width)
        {
            vw.SetBounds(vw.Right - width, vw.Top, width, vw.Height);
            ScriptController.Current.RaisePanelWidthChanged(this, vw.Width);
        }

        // The editor's text changed.
        private void WS(object sender, EventArgs e)
        {
        }

        // The tab control is drawn by its owner: each tab shows its caption.
        private void G(object sender, DrawItemEventArgs e)
        {
            TabPage page = th.TabPages[e.Index];
            TextRenderer.DrawText(e.Graphics, page.Text, e.Font, e.Bounds, page.ForeColor);
        }

        // The 250 ms timer.
        private void EZ(object sender, EventArgs e)
        {
        }

        // Activated, Deactivate.
        private void YZ(object sender, EventArgs e)
        {
        }

        private void FZ(object sender, EventArgs e)
        {
        }

        // A file dragged over the window can be dropped; a dropped project opens.
        private void G(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void Z(object sender, DragEventArgs e)
        {
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            OpenProject(files[0]);
        }

        #endregion
    }
}
