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
    /// The window's start and end, the worker's helpers, and the handlers InitializeComponent binds
    /// that are not in MainForm.cs or MainForm.Commands.cs.
    /// </summary>
    public sealed partial class MainForm : Form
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
                return scriptData.Action;
            }
        }

        // Load: voices, fonts, the audio output, the word lists, the stored names, the narrator, and
        // the hub's requests this window answers.
        private void MainForm_Load(object sender, EventArgs e)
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
            AddNarrator();
            ScriptController.Current.StatusChanged += SetStatusText;
            ScriptController.Current.FrameChanged += ShowVideoFrame;
            ScriptController.Current.LocationChanged += UpdateLocation;
            ScriptController.Current.PlaybackStopped += OnPlaybackStopped;
            ScriptController.Current.CharacterRequested += GetCharacter;
            ScriptController.Current.SelectRangeRequested += SelectRange;
            ScriptController.Current.StopRequested += OnStopRequest;
            ScriptController.Current.ImageLoadRequested += LoadImage;
            ScriptController.Current.ModifiedChanged += OnModifiedChanged;
            ScriptController.Current.ProductChanged += OnProductChanged;
            ScriptController.Current.ProductsChanged += OnProductsChanged;
            ScriptController.Current.SubtitleChanged += ShowSubtitle;
            UndoManager.Instance.StackChanged += OnUndoStackChanged;
            ShowViewOptions();
            scriptEditor.Font = scriptEditor.NormalFont;
            startSplitterDistance = splitContainer.SplitterDistance;
        }

        // FormClosing: playback stops, the project closes (asking to save a changed one), the
        // output closes.
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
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
                ScriptController.Current.SelectRangeRequested -= SelectRange;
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
            if (!m_playThreadWasActive)
            {
                undoButton.Enabled = !UndoManager.Instance.IsUndoStackEmpty();
                redoButton.Enabled = !UndoManager.Instance.IsRedoStackEmpty();
                undoMenuItem.Enabled = undoButton.Enabled;
                redoMenuItem.Enabled = redoButton.Enabled;
            }
        }

        // The worker's run starts with no subtitle shown.
        void ResetSpeechTokenIndexes()
        {
            _idxOfCurSpeechToken = -1;
            _idxOfCurSpeechTokenEnd = -1;
        }

        // The worker's run has ended: the last queued buffer is no longer pinned.
        void FreeBufferHandle()
        {
            if (m_inHandle.IsAllocated)
            {
                m_inHandle.Free();
            }
        }

        void ShowPlayScriptItem()
        {
            ShowScriptItem(shownScriptItem);
        }

        private void ShowWelcome()
        {
            mediaPreview.SetImage(_homePageImage);
        }

        #region File menu

        private void fileMenu_DropDownOpening(object sender, EventArgs e)
        {
            saveMenuItem.Enabled = !m_playThreadWasActive && IsModified;
            saveAsMenuItem.Enabled = !m_playThreadWasActive && scriptEditor.Text.Length > 0;
            exportBookMenu.Enabled = !m_playThreadWasActive && scriptEditor.Text.Length > 0;
            settingsMenuItem.Enabled = !m_playThreadWasActive;
        }

        // File > Export and the toolbar's export: the script's text or, through ScriptRenderer,
        // its rendering.
        private void exportBookMenu_Click(object sender, EventArgs e)
        {
            ExportScriptMenuItem_Click(sender, e);
        }

        private void exportButton_Click(object sender, EventArgs e)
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
                NameList names = new NameList();
                PopulateNames(names, category);
                foreach (string name in names.Names)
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
            renderer.VolumeScale = m_setVolumeTo;
            if (!renderer.Open(file, preset, mode, scriptData, voiceManagement, mediaTrackView, scriptEditor.Text, 0, m_projectFileName, works))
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
        private void printPreviewMenuItem_Click(object sender, EventArgs e)
        {
            string text = scriptEditor.Text;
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
                page.Graphics.MeasureString(rest, scriptEditor.Font, page.MarginBounds.Size, StringFormat.GenericTypographic, out characters, out lines);
                page.Graphics.DrawString(rest.Substring(0, characters), scriptEditor.Font, Brushes.Black, page.MarginBounds, StringFormat.GenericTypographic);
                printed += characters;
                page.HasMorePages = printed < text.Length;
            };
            using (PrintPreviewDialog preview = new PrintPreviewDialog())
            {
                preview.Document = document;
                preview.ShowDialog(this);
            }
        }

        private void recentFile1MenuItem_Click(object sender, EventArgs e)
        {
            OpenProject(lastLoadFiles[0]);
        }

        private void recentFile2MenuItem_Click(object sender, EventArgs e)
        {
            OpenProject(lastLoadFiles[1]);
        }

        private void recentFile3MenuItem_Click(object sender, EventArgs e)
        {
            OpenProject(lastLoadFiles[2]);
        }

        private void recentFile4MenuItem_Click(object sender, EventArgs e)
        {
            OpenProject(lastLoadFiles[3]);
        }

        private void recentFile5MenuItem_Click(object sender, EventArgs e)
        {
            OpenProject(lastLoadFiles[4]);
        }

        private void recentFile6MenuItem_Click(object sender, EventArgs e)
        {
            OpenProject(lastLoadFiles[5]);
        }

        #endregion

        #region Edit and view menus

        private string findText = string.Empty;

        // The edit-script-item menu entry mirrors the toolbar toggle editScriptButton.
        private void editScriptItemMenu_Click(object sender, EventArgs e)
        {
            editScriptButton.PerformClick();
        }

        // editScriptButton switches the editor between reading and editing.
        private void editScriptButton_Click(object sender, EventArgs e)
        {
            editScriptButton.Checked = !editScriptButton.Checked;
            scriptEditor.ReadOnly = !editScriptButton.Checked;
        }

        private void Undo_Click(object sender, EventArgs e)
        {
            UndoManager.Instance.Undo();
        }

        private void Redo_Click(object sender, EventArgs e)
        {
            UndoManager.Instance.Redo();
        }

        // Find: asks for the text (the selection, or the text last looked for) and selects its
        // next place after the selection.
        private void findMenuItem_Click(object sender, EventArgs e)
        {
            using (FindDialog dialog = new FindDialog(scriptEditor.SelectionLength > 0 ? scriptEditor.SelectedText : findText))
            {
                if (DialogResult.OK == dialog.ShowDialog(this) && dialog.SearchText.Length > 0)
                {
                    findText = dialog.SearchText;
                    FindInEditor(this, findText, scriptEditor.SelectionStart + scriptEditor.SelectionLength, scriptEditor.TextLength);
                    scriptEditor.Focus();
                    scriptEditor.ScrollToCaret();
                }
            }
        }

        // showMediaTrackMenu and the toolbar's toggleTrackButton speak the narration;
        // resetMediaMenu and toggleSpeaktasticButton show the subtitles (MainForm.Commands.cs
        // OpenProject). The project's options are changed, and the four items show them.
        private void showMediaTrackMenu_Click(object sender, EventArgs e)
        {
            works.SpeakNarration = !works.SpeakNarration;
            OnViewOptionChanged();
        }

        // toggleTrackButton checks itself on a click.
        private void toggleTrackButton_Click(object sender, EventArgs e)
        {
            works.SpeakNarration = toggleTrackButton.Checked;
            OnViewOptionChanged();
        }

        private void resetMediaMenu_Click(object sender, EventArgs e)
        {
            works.ShowSubtitles = !works.ShowSubtitles;
            OnViewOptionChanged();
        }

        private void toggleSpeaktasticButton_Click(object sender, EventArgs e)
        {
            works.ShowSubtitles = !works.ShowSubtitles;
            OnViewOptionChanged();
        }

        private void OnViewOptionChanged()
        {
            ShowViewOptions();
            if (scriptEditor.TextLength > 0)
            {
                SetModified(true);
            }
        }

        private void ShowViewOptions()
        {
            showMediaTrackMenu.Checked = works.SpeakNarration;
            toggleTrackButton.Checked = works.SpeakNarration;
            resetMediaMenu.Checked = works.ShowSubtitles;
            toggleSpeaktasticButton.Checked = works.ShowSubtitles;
        }

        // The font menu: the editor's font grows and shrinks from its normal size and goes back
        // to it.
        private void FontMenu_Opening(object sender, EventArgs e)
        {
            decrFontMenu.Enabled = scriptEditor.Font.Size > scriptEditor.NormalFont.Size;
            resetFontMenu.Enabled = scriptEditor.Font.Size != scriptEditor.NormalFont.Size;
        }

        private void incrFontMenu_Click(object sender, EventArgs e)
        {
            scriptEditor.Font = new Font(scriptEditor.Font.FontFamily, scriptEditor.Font.Size + 1f);
        }

        private void decrFontMenu_Click(object sender, EventArgs e)
        {
            scriptEditor.Font = new Font(scriptEditor.Font.FontFamily, scriptEditor.Font.Size - 1f);
        }

        private void resetFontMenu_Click(object sender, EventArgs e)
        {
            scriptEditor.Font = scriptEditor.NormalFont;
        }

        // Zoom in and out on the media track.
        private void incrMediaZoomInMenu_Click(object sender, EventArgs e)
        {
            mediaTrackView.Zoom *= 2;
        }

        private void incrMediaZoomOutMenu_Click(object sender, EventArgs e)
        {
            mediaTrackView.Zoom /= 2;
        }

        #endregion

        #region Item menu and cue buttons

        // The item menu opens: its entries are enabled by the script, the track's selected item
        // and the cues.
        private void editItemMenu_DropDownOpening(object sender, EventArgs e)
        {
            bool script = scriptEditor.TextLength > 0;
            bool selected = !m_playThreadWasActive && mediaTrackView.SelectedItem != null;
            moveItemUpMenu.Enabled = selected;
            moveItemDownMenu.Enabled = selected;
            deleteMediaMenu.Enabled = selected;
            playFromMenu.Enabled = script;
            importMediaMenu.Enabled = script && !m_playThreadWasActive;
            setCueItemMenu.Enabled = script && !mediaTrackView.HasCue(scriptEditor.SelectionStart);
            removeCueItemMenu.Enabled = mediaTrackView.HasCue(scriptEditor.SelectionStart);
            gotoCueItemMenu.Enabled = mediaTrackView.NextCue(scriptEditor.SelectionStart) >= 0;
        }

        // Move the selected media item up and down a line.
        private void moveItemUpMenu_Click(object sender, EventArgs e)
        {
            mediaTrackView.MoveSelected(false);
        }

        private void moveItemDownMenu_Click(object sender, EventArgs e)
        {
            mediaTrackView.MoveSelected(true);
        }

        // Play from (menu) and the play button.
        private void PlayFrom_Click(object sender, EventArgs e)
        {
            PlayFromCursor();
        }

        // Set cue (menu and button): a cue on the caret's line.
        private void SetCue_Click(object sender, EventArgs e)
        {
            mediaTrackView.SetCue(scriptEditor.SelectionStart);
        }

        // Go to cue (menu and button): the caret goes to the next cue's line.
        private void gotoCueItemMenu_Click(object sender, EventArgs e)
        {
            int cue = mediaTrackView.NextCue(scriptEditor.SelectionStart);
            if (cue >= 0)
            {
                SelectRange(this, cue, 0, true);
            }
        }

        private void gotoCueButton_Click(object sender, EventArgs e)
        {
            gotoCueItemMenu_Click(sender, e);
        }

        // Remove cue (menu and button): the cue of the caret's line.
        private void RemoveCue_Click(object sender, EventArgs e)
        {
            mediaTrackView.RemoveCue(scriptEditor.SelectionStart);
        }

        // Import media: a picture or sound file onto the lines of the caret or the selection.
        private void importMediaMenu_Click(object sender, EventArgs e)
        {
            openMediaDialog.Filter = Messages.MEDIA_FILTER;
            openMediaDialog.InitialDirectory = UserSettings.Default.LastImageFolder;
            if (DialogResult.OK == openMediaDialog.ShowDialog(this))
            {
                UserSettings.Default.LastImageFolder = System.IO.Path.GetDirectoryName(openMediaDialog.FileName);
                mediaTrackView.ImportFile(openMediaDialog.FileName, scriptEditor.SelectionStart, scriptEditor.SelectionStart + scriptEditor.SelectionLength);
            }
        }

        private void deleteMediaMenu_Click(object sender, EventArgs e)
        {
            mediaTrackView.DeleteSelected();
        }

        #endregion

        #region Playback menu and buttons

        // Voice-over clips (spoken audio) play in place of their lines; without, every line is
        // synthesised (sample audio). fast and slow move the speaking rate by one step.
        private bool _useSpokenAudio = true;
        private int _rateStep;

        private void playbackMenu_DropDownOpening(object sender, EventArgs e)
        {
            stopMenu.Enabled = m_playThreadWasActive;
            ttsMenu.Enabled = !m_playThreadWasActive;
            suspendMenu.Enabled = m_playThreadWasActive;
        }

        // Resume/pause (menu) and the play tool button.
        private void resumePauseMenu_Click(object sender, EventArgs e)
        {
            PlayFromCursor();
        }

        private void playToolButton_Click(object sender, EventArgs e)
        {
            PlayFromCursor();
        }

        // Stop (menu) and the stop button. Unlike a pause, which leaves the caret on the line it
        // stopped at, a stop gives back the caret or selection playback started from.
        private void stopMenu_Click(object sender, EventArgs e)
        {
            if (playThread != null)
            {
                StopPlayback(true);
                // Queued behind the worker's last highlight.
                BeginInvoke(new MethodInvoker(delegate { scriptEditor.Select(iLineStart, iLineLen); }));
            }
        }

        private void stopButton_Click(object sender, EventArgs e)
        {
            stopMenu_Click(sender, e);
        }

        // Next, fast, slow, previous (menu) and the four navigation buttons.
        private void NextLine_Click(object sender, EventArgs e)
        {
            GoToLine(GetLine(scriptEditor.SelectionStart, true));
        }

        private void Faster_Click(object sender, EventArgs e)
        {
            _rateStep = Math.Min(_rateStep + 1, 10);
        }

        private void Slower_Click(object sender, EventArgs e)
        {
            _rateStep = Math.Max(_rateStep - 1, -10);
        }

        private void PreviousLine_Click(object sender, EventArgs e)
        {
            BaseScriptItem current = GetLine(scriptEditor.SelectionStart + 1, false);
            GoToLine(GetLine(current != null ? current.AbsoluteStart : scriptEditor.SelectionStart, false));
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
                    scriptEditor.Select(line.AbsoluteStart, 0);
                    PlayFromCursor();
                }));
            }
            else
            {
                scriptEditor.SelectText(line.AbsoluteStart, 0, true);
            }
        }

        private void speaktasticMenu_DropDownOpening(object sender, EventArgs e)
        {
            useSpokenAudioMenu.Checked = _useSpokenAudio;
            useSampleAudioMenu.Checked = !_useSpokenAudio;
        }

        private void useSpokenAudioMenu_Click(object sender, EventArgs e)
        {
            _useSpokenAudio = true;
        }

        private void useSampleAudioMenu_Click(object sender, EventArgs e)
        {
            _useSpokenAudio = false;
        }

        // Voice recording, TTS, suspend.
        // The recorder opens on the line at the caret (or the next one), with the cast to filter by.
        private void voiceRecMenu_Click(object sender, EventArgs e)
        {
            BaseScriptItem item = scriptEditor.FindItemAt(scriptEditor.SelectionStart, true, false);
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
        private void ttsMenu_Click(object sender, EventArgs e)
        {
            if (playThread == null)
            {
                PlayFromCursor();
            }
        }

        private void suspendMenu_Click(object sender, EventArgs e)
        {
            if (playThread != null)
            {
                PlayFromCursor();
            }
        }

        // The play timer: the level meter shows what the output plays.
        private void playTimer_Tick(object sender, EventArgs e)
        {
            levelMeter.LeftEnergy = mySin.Level;
            levelMeter.RightEnergy = mySin.Level;
        }

        // The subtitle is shown over the picture.
        private void ShowSubtitle(object sender, string text)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new TitleChangedHandler(ShowSubtitle), new object[] { sender, text });
                return;
            }
            mediaPreview.Text = text;
        }

        // The volume slider: 100 is the voices' own volume.
        private void mediaVolumeSlider_ValueChanged(object sender, int value, bool finalPosition)
        {
            m_setVolumeTo = value / 100f;
        }

        #endregion

        #region Help, "?" and debug menus

        // The update check can be made at any time; help and website out of playback.
        private void helpMenu_DropDownOpening(object sender, EventArgs e)
        {
            viewHelpFileMenu.Enabled = !m_playThreadWasActive;
            visitWebsiteMenu.Enabled = !m_playThreadWasActive;
            checkForUpdatesMenu.Enabled = true;
        }

        // The help file: the topic the dialogs' F1 opens.
        private void viewHelpFileMenu_Click(object sender, EventArgs e)
        {
            LinkOpener.OpenHelp(this, StringTable.G(909));
        }

        // Group information: the voice add-on dialog, each add-on with its licence state.
        private void groupInformationMenu_Click(object sender, EventArgs e)
        {
            VoiceStoreForm dialog = new VoiceStoreForm();
            dialog.ShowDialog(this);
        }

        // Where the window starts with the splitter between the editor and the cast panel.
        private int startSplitterDistance;

        // Reset layout: the splitter goes back where the window started with it.
        private void resetLayoutMenu_Click(object sender, EventArgs e)
        {
            splitContainer.SplitterDistance = startSplitterDistance;
        }

        // Reset mouse buttons: out of playback, the buttons and tool buttons go back to the
        // state playback leaves them in.
        private void resetMouseButtonsMenu_Click(object sender, EventArgs e)
        {
            if (!m_playThreadWasActive)
            {
                ExitPlaybackMode();
            }
        }

        // Debug dump: the script's items, each with its kind, line and character range.
        private void debugDumpMenu_Click(object sender, EventArgs e)
        {
            System.Text.StringBuilder dump = new System.Text.StringBuilder();
            DumpItems(dump, "Spoken items", scriptData.Actions);
            DumpItems(dump, "Scene headers", scriptData.SceneHeaders);
            DumpItems(dump, "Silent items", scriptData.Action);
            new ErrorDialog(dump.ToString()).ShowDialog(this);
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
        private void speakSpeakSpeakMenu_Click(object sender, EventArgs e)
        {
        }

        private void toottootootMenu_Click(object sender, EventArgs e)
        {
        }

        private void justTestMenu_Click(object sender, EventArgs e)
        {
        }

        #endregion

        #region Toolbar, editor tools, panels and the window

        // The next-item toolbar button.
        private void nextButton_Click(object sender, EventArgs e)
        {
        }

        // The hidden editor-tools strip: its selectors, buttons and text boxes.
        private void fontComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void fontSizeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void fontSizeComboBox_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void fontSizeComboBox_Validating(object sender, CancelEventArgs e)
        {
        }

        private void gotoLayerText_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void gotoLayerText_Validating(object sender, CancelEventArgs e)
        {
        }

        private void layerDataText_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void layerDataText_Validating(object sender, CancelEventArgs e)
        {
        }

        private void createButton_Click(object sender, EventArgs e)
        {
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
        }

        private void mergeButton_Click(object sender, EventArgs e)
        {
        }

        private void splitButton_Click(object sender, EventArgs e)
        {
        }

        private void toggleUnionButton_Click(object sender, EventArgs e)
        {
        }

        private void separateButton_Click(object sender, EventArgs e)
        {
        }

        private void keepButton_Click(object sender, EventArgs e)
        {
        }

        private void moveLeftButton_Click(object sender, EventArgs e)
        {
        }

        private void moveRightButton_Click(object sender, EventArgs e)
        {
        }

        // The editor panel's and the media-track panel's painting and the panel's mouse.
        private void editorView_Paint(object sender, PaintEventArgs e)
        {
        }

        // The strip left of the media track is the panel's grip: a row of dots down its middle.
        private void mediaTrackContainer_Paint(object sender, PaintEventArgs e)
        {
            for (int y = mediaTrackContainer.Height / 2 - 12; y <= mediaTrackContainer.Height / 2 + 12; y += 4)
            {
                e.Graphics.FillRectangle(SystemBrushes.ControlDarkDark, mediaTrackView.Left / 2 - 1, y, 2, 2);
            }
        }

        // The screen x where a drag of the grip started (-1: none) and the panel's width then.
        private int panelDragX = -1;
        private int panelDragWidth;

        // A double click on the grip gives the panel the width of all the tracks again.
        private void mediaTrackContainer_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            SetMediaPanelWidth(ScriptController.Current.RaiseTrackWidthRequested(this) + 10 + 2);
        }

        private void mediaTrackContainer_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                panelDragX = Control.MousePosition.X;
                panelDragWidth = mediaTrackContainer.Width;
            }
        }

        // Dragging the grip moves the panel's left edge, its right edge staying, between the grip
        // alone and the width of all the tracks.
        private void mediaTrackContainer_MouseMove(object sender, MouseEventArgs e)
        {
            mediaTrackContainer.Cursor = Cursors.SizeWE;
            if (panelDragX >= 0)
            {
                int width = Math.Max(mediaTrackView.Left + 2, Math.Min(ScriptController.Current.RaiseTrackWidthRequested(this) + 10 + 2, panelDragWidth + panelDragX - Control.MousePosition.X));
                mediaTrackContainer.SetBounds(mediaTrackContainer.Right - width, mediaTrackContainer.Top, width, mediaTrackContainer.Height);
            }
        }

        private void mediaTrackContainer_MouseUp(object sender, MouseEventArgs e)
        {
            if (panelDragX >= 0)
            {
                panelDragX = -1;
                ScriptController.Current.RaisePanelWidthChanged(this, mediaTrackContainer.Width);
            }
        }

        private void MediaPanel_MouseLeave(object sender, EventArgs e)
        {
            mediaTrackContainer.Cursor = Cursors.Default;
        }

        private void SetMediaPanelWidth(int width)
        {
            mediaTrackContainer.SetBounds(mediaTrackContainer.Right - width, mediaTrackContainer.Top, width, mediaTrackContainer.Height);
            ScriptController.Current.RaisePanelWidthChanged(this, mediaTrackContainer.Width);
        }

        // The editor's text changed.
        private void scriptEditor_TextChanged(object sender, EventArgs e)
        {
        }

        // The tab control is drawn by its owner: each tab shows its caption.
        private void tabControl_DrawItem(object sender, DrawItemEventArgs e)
        {
            TabPage page = tabControl.TabPages[e.Index];
            TextRenderer.DrawText(e.Graphics, page.Text, e.Font, e.Bounds, page.ForeColor);
        }

        // The 250 ms timer.
        private void timer2_Tick(object sender, EventArgs e)
        {
        }

        // Activated, Deactivate.
        private void MainForm_Activated(object sender, EventArgs e)
        {
        }

        private void MainForm_Deactivate(object sender, EventArgs e)
        {
        }

        // A file dragged over the window can be dropped; a dropped project opens.
        private void MainForm_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void MainForm_DragDrop(object sender, DragEventArgs e)
        {
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            OpenProject(files[0]);
        }

        #endregion
    }
}
