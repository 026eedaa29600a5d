using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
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
            LoadHomePageImage();
            LoadStoredFileNames();
            UpdateRecentFilesMenu();
            ResetEqualizer();
            ResetTimeline();
            I();
            OC.G.StatusChanged += SetStatusText;
            OC.G.FrameChanged += ShowVideoFrame;
            OC.G.LocationChanged += UpdateLocation;
            OC.G.PlaybackStopped += OnPlaybackStopped;
            OC.G.CharacterRequested += GetCharacter;
            OC.G.SelectRangeRequested += Z;
            OC.G.StopRequested += OnStopRequest;
            OC.G.ImageLoadRequested += LoadImage;
            OC.G.ModifiedChanged += OnModifiedChanged;
            OC.G.ProductChanged += OnProductChanged;
            OC.G.ProductsChanged += OnProductsChanged;
            UM.s_.StackChanged += OnUndoStackChanged;
        }

        // FormClosing: playback stops, the project closes (asking to save a changed one), the
        // output closes.
        private void G(object sender, FormClosingEventArgs e)
        {
            StopPlayback(false);
            CloseProject();
            CloseAudioOutput();
        }

        private void OnProductChanged(object sender, string productID)
        {
            LoadVoices();
        }

        private void OnProductsChanged(object sender)
        {
            LoadVoices();
        }

        private void OnUndoStackChanged(object sender)
        {
            tu.Enabled = !UM.s_.bkv();
            tv.Enabled = !UM.s_.bkx();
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

        private void KD(object sender, EventArgs e)
        {
            ExportScriptMenuItem_Click(sender, e);
        }

        private void JD(object sender, EventArgs e)
        {
            ExportScriptMenuItem_Click(sender, e);
        }

        // Print preview.
        private void N(object sender, EventArgs e)
        {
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
            UM.s_.Undo();
        }

        private void GU(object sender, EventArgs e)
        {
            UM.s_.Redo();
        }

        // Find: the next place the selected text occurs after the selection.
        private void QZ(object sender, EventArgs e)
        {
            if (rj.SelectionLength > 0)
            {
                Z(this, rj.SelectedText, rj.SelectionStart + rj.SelectionLength, rj.Text.Length);
            }
        }

        // wd and the toolbar's tf speak the narration; we and wi show the subtitles (SP.3.cs
        // OpenProject).
        private void ED(object sender, EventArgs e)
        {
            wd.Checked = !wd.Checked;
            tf.Checked = wd.Checked;
            mu.SpeakNarration = wd.Checked;
            SetModified(true);
        }

        private void XZ(object sender, EventArgs e)
        {
            wd.Checked = tf.Checked;
            mu.SpeakNarration = tf.Checked;
            SetModified(true);
        }

        private void YD(object sender, EventArgs e)
        {
            we.Checked = !we.Checked;
            wi.Checked = we.Checked;
            mu.ShowSubtitles = we.Checked;
            SetModified(true);
        }

        private void AZ(object sender, EventArgs e)
        {
            wi.Checked = !wi.Checked;
            we.Checked = wi.Checked;
            mu.ShowSubtitles = wi.Checked;
            SetModified(true);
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
        }

        private void MU(object sender, EventArgs e)
        {
        }

        #endregion

        #region Item menu and cue buttons

        private void CD(object sender, EventArgs e)
        {
        }

        private void KZ(object sender, EventArgs e)
        {
        }

        private void JZ(object sender, EventArgs e)
        {
        }

        // Play from (menu) and the set-cue button.
        private void PD(object sender, EventArgs e)
        {
            PlayFromCursor();
        }

        private void BD(object sender, EventArgs e)
        {
        }

        private void MD(object sender, EventArgs e)
        {
        }

        private void RD(object sender, EventArgs e)
        {
        }

        private void FU(object sender, EventArgs e)
        {
        }

        private void GS(object sender, EventArgs e)
        {
        }

        private void DS(object sender, EventArgs e)
        {
        }

        #endregion

        #region Playback menu and buttons

        private void LD(object sender, EventArgs e)
        {
            to.Enabled = nm;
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

        // Stop (menu) and the stop button.
        private void UU(object sender, EventArgs e)
        {
            StopPlayback(true);
        }

        private void FD(object sender, EventArgs e)
        {
            StopPlayback(true);
        }

        // Next, fast, slow, previous (menu) and the four navigation buttons.
        private void BZ(object sender, EventArgs e)
        {
        }

        private void TZ(object sender, EventArgs e)
        {
        }

        private void LZ(object sender, EventArgs e)
        {
        }

        private void RZ(object sender, EventArgs e)
        {
        }

        private void OS(object sender, EventArgs e)
        {
        }

        private void KS(object sender, EventArgs e)
        {
        }

        private void NS(object sender, EventArgs e)
        {
        }

        // Voice recording, TTS, suspend.
        private void WU(object sender, EventArgs e)
        {
        }

        private void OU(object sender, EventArgs e)
        {
        }

        private void JU(object sender, EventArgs e)
        {
        }

        // The play timer: the level meter shows what the output plays.
        private void ZS(object sender, EventArgs e)
        {
            vj.p_ = nh.Level;
            vj.U = nh.Level;
        }

        // The volume slider: 100 is the voices' own volume.
        private void G(object sender, int value, bool finalPosition)
        {
            nl = value / 100f;
        }

        #endregion

        #region Help, "?" and debug menus

        private void VD(object sender, EventArgs e)
        {
            rv.Enabled = !nm;
            rw.Enabled = !nm;
        }

        // The help file.
        private void QD(object sender, EventArgs e)
        {
        }

        // What's new.
        private void I(object sender, EventArgs e)
        {
            ShowNoticeDialog();
        }

        // Group information.
        private void ZD(object sender, EventArgs e)
        {
        }

        // Reset layout: the splitter goes back where the designer put it.
        private void S(object sender, EventArgs e)
        {
            qa.SplitterDistance = 283;
        }

        // Reset mouse buttons.
        private void UD(object sender, EventArgs e)
        {
        }

        private void SS(object sender, EventArgs e)
        {
        }

        private void US(object sender, EventArgs e)
        {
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

        private void Z(object sender, PaintEventArgs e)
        {
        }

        private void S(object sender, MouseEventArgs e)
        {
        }

        private void G(object sender, MouseEventArgs e)
        {
        }

        private void Z(object sender, MouseEventArgs e)
        {
        }

        private void U(object sender, MouseEventArgs e)
        {
        }

        private void MediaPanel_MouseLeave(object sender, EventArgs e)
        {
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
