/*
 * Drives the main window's commands: creating, importing, opening, saving and closing a project;
 * feeding speech audio batches to mySin during playback; and the help, update, export and edit
 * menus. Project loads and saves run a ProjectReader or ProjectWriter on a worker thread while a
 * modal ProgressDialog blocks the window, and the dialog's result decides success. Methods share
 * state through m_projectFileName, IsModified, _forceSaveAs and m_playThreadWasActive.
 * CloseProject resets that state, and both the new and open paths call it first. Handlers that
 * check InvokeRequired re-post themselves to the UI thread before touching controls.
 */
namespace A
{
    using ZalriDor.ScreenplayViewer;
    using ZalriDor.ScreenplayViewer.MediaTrack;
    using ZalriDor.ScreenplayViewer.ProjectHandling;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Timers;
    using System.Windows.Forms;
    using SBZipUtil;

    public sealed partial class MainForm : Form
    {
        /// <summary>
        /// Auto-property with no logic; no member in this file reads or sets it.
        /// </summary>
        public string StartupArgument { get; set; }

        #region nameless
        /// <summary>
        /// Runs once per batch of speech segments. It copies all segment data into one new buffer
        /// and finishes the visual progress of the previous batch. It then shows this batch's first
        /// position and range, passes the pinned buffer to mySin, and stores this batch's start,
        /// end and total duration for the next call. segments[0] and the last element are read
        /// before any count check, so the list must hold at least one segment.
        /// </summary>
        private void QueueAudio(List<SpeechSegment> segments, VoiceItem voice)
        {
            // totalLength is the sum of all segment data lengths; it becomes both the buffer size
            // and the byte count passed to mySin.G.
            int totalLength = 0;
            // firstPosition and lastPosition come from the first and last entries only, so
            // segments in between do not widen the range.
            int firstPosition = segments[0].Start;
            int lastPosition = segments[(segments.Count - 1)].End;

            foreach (SpeechSegment segment in segments)
            {
                totalLength += segment.Data.Length;
            }

            // -1 means nothing has been queued yet, so the first batch sets
            // _idxOfCurSpeechToken and _idxOfCurSpeechTokenEnd to one before its first position.
            if (_idxOfCurSpeechToken == -1)
            {
                _idxOfCurSpeechToken = firstPosition - 1;
                _idxOfCurSpeechTokenEnd = _idxOfCurSpeechToken;
            }

            // A fresh array is made on each call. For example, segments of 4 and 6 bytes give a
            // 10-byte buffer, with the second segment copied from offset 4.
            m_inBuffer = new byte[totalLength];
            int offset = 0;
            foreach (SpeechSegment segment in segments)
            {
                for (int index = 0; index < segment.Data.Length; index++)
                {
                    int target = index + offset;
                    m_inBuffer[target] = segment.Data[index];
                }
                offset += segment.Data.Length;
            }

            // Frees the pin on the previous buffer before m_inHandle is pinned again below.
            // Otherwise the old array would stay pinned with no handle left to release it.
            if (m_inHandle.IsAllocated)
            {
                m_inHandle.Free();
            }

            // batchDuration holds the duration of the previous batch. Before the new batch is
            // shown, the rest of that time is waited out while the position is animated from
            // batchStart toward batchEnd.
            if (batchDuration > 0L)
            {
                TimeSpan elapsed = DateTime.Now - batchStartTime;
                // Milliseconds of the previous batch still left, measured from batchStartTime, when
                // it started.
                long remaining = (long)(batchDuration - elapsed.TotalMilliseconds);
                // total freezes the remaining time at the start of the wait and serves as the
                // denominator of the progress fraction, while remaining keeps shrinking on each
                // step.
                int total = (int)remaining;
                // Position updates happen at most every 30 ms.
                int interval = 30;
                int distance = batchEnd - batchStart;

                if (remaining > 0L)
                {
                    while (remaining > 0L)
                    {
                        // Linear progress over the wait, which begins at batchStart when the wait
                        // starts. For example, batchStart=100, batchEnd=300, total=1000 and
                        // remaining=250 give (1-0.25)*200+100 = 250.
                        int position = (int)((1f - (float)remaining / total) * distance + batchStart);
                        // Each step updates the subtitle, a 320 by 240 preview frame and the
                        // location, in that order.
                        UpdateSubtitle(position);
                        Image frame = ScriptController.Current.RaiseThumbnailRequested(this, position, 320, 240);
                        ScriptController.Current.RaiseFrameChanged(this, frame);
                        ScriptController.Current.RaiseLocationChanged(this, position);
                        // The last sleep is cut to what is left, so the wait does not overrun the
                        // batch end by a whole interval. For example, 12 ms remaining sleeps 12
                        // ms.
                        Thread.Sleep(Math.Min(interval, (int)remaining));
                        elapsed = DateTime.Now - batchStartTime;
                        remaining = (long)(batchDuration - elapsed.TotalMilliseconds);
                    }

                    // The loop can stop short of batchEnd, so the end position is set exactly once
                    // the wait is over.
                    int endPosition = distance + batchStart;
                    UpdateSubtitle(endPosition);
                    Image endFrame = ScriptController.Current.RaiseThumbnailRequested(this, endPosition, 320, 240);
                    ScriptController.Current.RaiseFrameChanged(this, endFrame);
                    ScriptController.Current.RaiseLocationChanged(this, endPosition);
                }
            }

            // Stamped after the wait, so the next call measures this batch from the moment its
            // first position is shown.
            batchStartTime = DateTime.Now;

            UpdateSubtitle(firstPosition);
            Image firstFrame = ScriptController.Current.RaiseThumbnailRequested(this, firstPosition, 320, 240);
            ScriptController.Current.RaiseFrameChanged(this, firstFrame);
            // The range length counts both ends: firstPosition 100 and lastPosition 149 select 50
            // characters.
            ScriptController.Current.RaiseSelectRangeRequested(this, firstPosition, lastPosition - firstPosition + 1, true);

            // The buffer stays pinned until the next call frees it, because mySin receives only its
            // raw address.
            m_inHandle = GCHandle.Alloc(m_inBuffer, GCHandleType.Pinned);
            mySin.G(m_inHandle.AddrOfPinnedObject(), totalLength);

            // One-shot flag: mySin.Z() runs only after the first buffer following
            // outputStartPending being set.
            if (outputStartPending)
            {
                mySin.Z();
                outputStartPending = false;
            }

            // These are reset before recomputing, so the next call sees only this batch. For
            // example, durations of 400 and 600 make batchDuration 1000, which the next call waits
            // out from batchStartTime.
            batchStart = 0;
            batchEnd = 0;
            batchDuration = 0L;
            if (segments.Count > 0)
            {
                batchStart = segments[0].Start;
                foreach (SpeechSegment segment in segments)
                {
                    // Summed durations are compared with TotalMilliseconds above, so
                    // segment.Duration counts in milliseconds.
                    batchDuration += segment.Duration;
                }
                batchEnd = segments[(segments.Count - 1)].End;
            }
        }

        /// <summary>
        /// Runs StopPlayback(true) and then ExitPlaybackMode on the UI thread. From another thread
        /// the call is posted with BeginInvoke, and the caller returns at once without waiting.
        /// </summary>
        private void OnPlaybackStopped(object sender)
        {
            if (InvokeRequired)
            {
                PlaybackStoppedHandler callback = OnPlaybackStopped;
                BeginInvoke(callback, new object[] { sender });
                return;
            }

            StopPlayback(true);
            ExitPlaybackMode();
        }

        /// <summary>
        /// Sets the status bar text on the UI thread, posting itself there first when called from
        /// another thread.
        /// </summary>
        private void SetStatusText(object sender, string text)
        {
            if (InvokeRequired)
            {
                StatusTextHandler callback = SetStatusText;
                BeginInvoke(callback, new object[] { sender, text });
                return;
            }

            statusLabel.Text = text;
        }

        /// <summary>
        /// Locks the window for playback: file, save, export, undo/redo, edit and cue controls are
        /// disabled, and stop is enabled. ExitPlaybackMode reverses this, but it recomputes undo,
        /// redo, save and set-cue state instead of simply re-enabling them.
        /// </summary>
        private void EnterPlaybackMode()
        {
            // editScriptButton is switched off through PerformClick while it is still enabled, so
            // its click handling runs before it is disabled below.
            if (editScriptButton.Checked)
            {
                editScriptButton.PerformClick();
            }
            stopButton.Enabled = true;
            playButton.ImageIndex = 2;
            playToolButton.Enabled = false;
            visitWebsiteMenu.Enabled = false;
            checkForUpdatesMenu.Enabled = true;
            newButton.Enabled = false;
            openButton.Enabled = false;
            exportButton.Enabled = false;
            exportBookMenu.Enabled = false;
            saveToolStripButton.Enabled = false;
            undoButton.Enabled = false;
            redoButton.Enabled = false;
            editScriptButton.Enabled = false;
            setCueButton.Enabled = false;
            playMediaButton.Enabled = false;
            removeCueButton.Enabled = false;
            gotoCueButton.Enabled = false;

            // The editor leaves the tab order and stops taking Tab input while playing;
            // ExitPlaybackMode restores both.
            scriptEditor.TabStop = false;
            scriptEditor.AcceptsTab = false;
        }

        /// <summary>
        /// Restores controls after playback. Project-dependent ones are recomputed: undo/redo from
        /// the undo stacks, save from IsModified, and set-cue from the item at the caret.
        /// </summary>
        private void ExitPlaybackMode()
        {
            playButton.ImageIndex = 1;
            viewHelpFileMenu.Enabled = true;
            visitWebsiteMenu.Enabled = true;
            checkForUpdatesMenu.Enabled = false;
            playToolButton.Enabled = true;
            // redoButton and undoButton follow the same redo and undo conditions used for
            // redoMenuItem and undoMenuItem in the edit menu.
            redoButton.Enabled = !UndoManager.Instance.IsRedoStackEmpty();
            undoButton.Enabled = !UndoManager.Instance.IsUndoStackEmpty();
            newButton.Enabled = true;
            openButton.Enabled = true;
            exportButton.Enabled = true;
            exportBookMenu.Enabled = true;

            if (IsModified)
            {
                saveToolStripButton.Enabled = true;
            }
            else
            {
                saveToolStripButton.Enabled = false;
            }

            editScriptButton.Enabled = true;

            scriptEditor.TabStop = true;
            scriptEditor.AcceptsTab = true;

            // setCueButton stays disabled unless the item at the caret exists and is not a
            // Pronunciation element.
            setCueButton.Enabled = false;
            playMediaButton.Enabled = true;
            removeCueButton.Enabled = true;
            gotoCueButton.Enabled = true;

            BaseScriptItem current = scriptEditor.FindItemAt(scriptEditor.SelectionStart, false, false);
            if (current != null)
            {
                if (current.ElementType != ScriptElementType.Pronunciation)
                {
                    setCueButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Selects the item's absolute text range on the UI thread, posting itself there first when
        /// needed. mode only decides whether the item is also made current.
        /// </summary>
        private void HighlightScriptItem(object sender, BaseScriptItem item, int mode)
        {
            if (InvokeRequired)
            {
                ItemOffsetHandler callback = HighlightScriptItem;
                BeginInvoke(callback, new object[] { sender, item, mode });
                return;
            }

            // Any non-zero mode also passes the item to scriptEditor.SetCurrentItem before its
            // range is selected.
            if (mode != 0)
            {
                scriptEditor.SetCurrentItem(item);
            }

            scriptEditor.SelectRange(item.AbsoluteStart, item.AbsoluteEnd, false);
        }

        private void ExitMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ShowInfoDialog_Click(object sender, EventArgs e)
        {
            new AboutDialog().ShowDialog();
        }

        /// <summary>
        /// Clears the editor and runs the import dialog with no preset file. On success, it names
        /// the project after the text of the first action item.
        /// </summary>
        private void CreateNewProject()
        {
            scriptEditor.Clear();
            // The non-short-circuit & evaluates both sides, so scriptData.Actions.Count is read
            // even when the import fails.
            if (ImportScript(string.Empty) & scriptData.Actions.Count > 0)
            {
                BaseScriptItem firstItem = scriptData.Actions[0];
                // The span is clamped to the editor text length. An item spanning 0 to 500 in 300
                // characters of text gives length 300.
                int length = firstItem.AbsoluteEnd - firstItem.AbsoluteStart;
                if (length > scriptEditor.Text.Length)
                {
                    length = scriptEditor.Text.Length;
                }
                string name = scriptEditor.Text.Substring(firstItem.AbsoluteStart, length).Trim();
                // Names longer than 40 characters are cut at the first StringTable.G(2178) found from index
                // 39 on. The cut is capped at 50 characters, and with no match the name is kept
                // whole. A match at 45 gives 45 characters, and one at 60 gives 50.
                if (name.Length > 40)
                {
                    int breakIndex = name.IndexOf(StringTable.G(2178), 39);
                    if (-1 != breakIndex)
                    {
                        if (breakIndex > 50)
                        {
                            name = name.Substring(0, 50).Trim();
                        }
                        else
                        {
                            name = name.Substring(0, breakIndex).Trim();
                        }
                    }
                }
                // No file is written here. ImportScript has already set _forceSaveAs, so the first
                // save still goes through SaveProjectAs, with this name as the preset.
                name = VoiceTools.SanitizeFileName(name);
                m_projectFileName = name + StringTable.G(6779);
                UpdateTitle(m_projectFileName);
            }
        }

        /// <summary>
        /// Shows the import dialog and loads its script into the editor. Returns true only when the
        /// dialog is confirmed and the load's progress dialog is not cancelled. A non-empty
        /// scriptPath is preset as the dialog's file.
        /// </summary>
        private bool ImportScript(string scriptPath)
        {
            bool imported = false;

            ScriptImportForm importDialog = new ScriptImportForm(scriptData, voiceManagement.Characters, voices, GetVoices());

            if (scriptPath.Length > 0)
            {
                importDialog.SetFileName(scriptPath);
            }

            if (DialogResult.OK == importDialog.ShowDialog())
            {
                // LoadScript starts before the progress dialog is shown, and the dialog's result
                // decides whether the load is kept.
                ProgressDialog progress = new ProgressDialog();
                voiceManagement.RebuildRows();
                scriptEditor.LoadScript(importDialog.ScriptXml, voiceManagement.Characters);
                progress.MessageText = string.Empty;
                imported = true;
                bool cancelled = false;

                // Cancelling the progress dialog undoes the load through scriptEditor.CancelLoad
                // and then closes the half-built project.
                if (DialogResult.Cancel == progress.ShowDialog(this))
                {
                    scriptEditor.CancelLoad();
                    cancelled = true;
                    imported = false;
                }

                if (cancelled)
                {
                    CloseProject();
                    imported = false;
                }
                else
                {
                    // Imported media items go onto the narrator's track at their character ranges,
                    // with a single Refresh after all are added.
                    if (importDialog.MediaItems.Count > 0)
                    {
                        foreach (MediaItem mediaItem in importDialog.MediaItems)
                        {
                            mediaTrackView.AddImageItem(VoiceTools.NarratorId, mediaItem.MediaFile, false, mediaItem.CharStart, mediaItem.CharEnd);
                        }

                        mediaTrackView.Refresh();
                    }

                    // Metadata and the project name are taken only when the import produced a
                    // title. A ScriptDate of DateTime.MinValue leaves the existing time stamp.
                    if (importDialog.ScriptTitle.Length > 0)
                    {
                        works.Metadata.Title = importDialog.ScriptTitle;
                        works.Metadata.Writer = importDialog.ScriptAuthor;
                        works.Metadata.Notes = importDialog.ScriptContact;
                        if (importDialog.ScriptDate != DateTime.MinValue)
                        {
                            works.Metadata.TimeStamp = importDialog.ScriptDate;
                        }
                        m_projectFileName = VoiceTools.SanitizeFileName(importDialog.ScriptTitle) + StringTable.G(6779);
                        UpdateTitle(m_projectFileName);
                    }

                    scriptEditor.SelectionStart = 0;
                    ScriptController.Current.RaiseLocationChanged(this, 0);
                    // The imported project starts modified with no save point, so closing it
                    // prompts to save.
                    SetModified(true);
                    UndoManager.Instance.ClearSavePoint();
                    _forceSaveAs = true;
                    VoiceTools.RefreshWindow(this);
                }
            }
            else
            {
                // IsModified is cleared before CloseProject, so the project closes without asking
                // to save. A narrator is then added if no characters remain.
                IsModified = false;
                CloseProject();
                if (voiceManagement.Characters.Count == 0)
                {
                    AddNarrator();
                }
            }
            return imported;
        }

        private void cutMenuItem_Click(object sender, EventArgs e)
        {
            scriptEditor.CutSelection();
        }

        private void copyMenuItem_Click(object sender, EventArgs e)
        {
            scriptEditor.CopySelection();
        }

        private void pasteMenuItem_Click(object sender, EventArgs e)
        {
            scriptEditor.PastePlainText();
        }

        private void SelectAllMenuItem_Click(object sender, EventArgs e)
        {
            scriptEditor.SelectAll();
        }

        /// <summary>
        /// Shows or clears the preview frame on the UI thread, posting itself there first when
        /// needed.
        /// </summary>
        private void ShowVideoFrame(object sender, Image frame)
        {
            if (InvokeRequired)
            {
                ImageChangedHandler callback = ShowVideoFrame;
                BeginInvoke(callback, new object[] { sender, frame });
                return;
            }

            // While m_playThreadWasActive is set, only frames sent by this form itself are shown.
            // A null frame clears the view.
            if (!m_playThreadWasActive || sender == this)
            {
                if (frame != null)
                {
                    mediaPreview.SetImage(frame);
                    return;
                }
                mediaPreview.ClearImage();
            }
        }

        /// <summary>
        /// Adapter whose sender parameter is ignored.
        /// </summary>
        private Image LoadImage(object sender, string path, bool fromProject)
        {
            return LoadImage(path, fromProject);
        }

        /// <summary>
        /// Returns a copy of the image, or null when the file or archive entry is missing or
        /// anything throws, since the empty catch swallows every exception. With fromProject, path
        /// names an entry inside the archive at m_projectFileName; otherwise it is a file on disk.
        /// </summary>
        private Image LoadImage(string path, bool fromProject)
        {
            Image image = null;
            try
            {
                Stream stream = null;
                if (fromProject)
                {
                    // Project images are read as entries of the archive at m_projectFileName,
                    // the current project path.
                    ZipPathList archive = new ZipPathList(m_projectFileName);
                    if (archive.Contains(path))
                    {
                        stream = archive.Read(path);
                    }
                }
                else if (File.Exists(path))
                {
                    stream = new FileStream(path, FileMode.Open, FileAccess.Read);
                }
                if (stream != null)
                {
                    // The image is copied, so it outlives the stream that is closed here.
                    using (stream)
                    using (Image loaded = Image.FromStream(stream))
                    {
                        image = new Bitmap(loaded);
                    }
                }
            }
            catch
            {
            }
            return image;
        }

        /// <summary>
        /// Opens the audio settings modally, owned by this form and given mySin as its engine.
        /// </summary>
        private void AudioSettingsMenuItem_Click(object sender, EventArgs e)
        {
            AudioSettingsDialog settings = new AudioSettingsDialog();
            settings.Owner = this;
            settings.Engine = mySin;

            settings.ShowDialog(this);
        }

        /// <summary>
        /// Fills target.Names from WO.bip for categories 1 to 5, which pass the arguments 3, 4, 5,
        /// 2 and 1 in that order. Any other category, or a null or empty result, leaves
        /// target.Names as an empty list.
        /// </summary>
        private void PopulateNames(NameList target, int category)
        {
            List<NO> entries = null;
            switch (category)
            {
                case 1:
                    entries = WO.bip(3);
                    break;
                case 2:
                    entries = WO.bip(4);
                    break;
                case 3:
                    entries = WO.bip(5);
                    break;
                case 4:
                    entries = WO.bip(2);
                    break;
                case 5:
                    entries = WO.bip(1);
                    break;
            }

            List<string> names = new List<string>();
            if (entries != null)
            {
                if (entries.Count > 0)
                {
                    foreach (NO entry in entries)
                    {
                        names.Add(entry.G);
                    }
                }
            }
            target.Names = names;
        }

        /// <summary>
        /// Writes in place only when the project has a file on disk, is not flagged for Save As,
        /// and is modified; an unmodified project saves nothing. If the write is cancelled,
        /// IsModified stays set.
        /// </summary>
        private void SaveMenuItem_Click(object sender, EventArgs e)
        {
            // A newly imported project (_forceSaveAs) or one whose file no longer exists always
            // goes through Save As.
            if (_forceSaveAs || !File.Exists(m_projectFileName))
            {
                SaveProjectAs();
                _forceSaveAs = false;
                return;
            }
            if (IsModified)
            {
                if (!WriteProject(m_projectFileName, m_projectFileName))
                {
                    return;
                }
                SetModified(false);
            }
        }

        /// <summary>
        /// CloseProject comes first, so any save prompt and reset happen before the narrator is
        /// added and the new script is imported.
        /// </summary>
        private void NewMenuItem_Click(object sender, EventArgs e)
        {
            CloseProject();
            AddNarrator();
            CreateNewProject();
        }

        /// <summary>
        /// Starts in the last folder used for opening, or in the user's Documents folder when none
        /// is stored. The folder is remembered only when a file is chosen.
        /// </summary>
        private void OpenMenuItem_Click(object sender, EventArgs e)
        {
            if (UserSettings.Default.LastOpenFolder.Length > 0)
            {
                openDialog.InitialDirectory = UserSettings.Default.LastOpenFolder;
            }
            else
            {
                openDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            openDialog.FileName = string.Empty;
            openDialog.Filter = StringTable.G(8362);

            if (DialogResult.OK == openDialog.ShowDialog(this))
            {
                UserSettings.Default.LastOpenFolder = Path.GetDirectoryName(openDialog.FileName);
                OpenProject(openDialog.FileName);
            }
        }

        /// <summary>
        /// Closes the current project, then reads the file on a worker thread while the progress
        /// dialog is modal. An OK result keeps the loaded RTF and tracks. Any other result shows
        /// the reader's error, if it has one, aborts the reader, waits up to 2 seconds for its
        /// thread and leaves an empty project. Both paths end by resizing the media track panel.
        /// </summary>
        private void OpenProject(string path)
        {
            CloseProject();
            bool failed = false;
            ProgressDialog progress = new ProgressDialog();
            progress.Title = Messages.LOADING_PROJECT;
            progress.MessageText = string.Empty;
            ProjectReader reader = new ProjectReader();
            List<MediaTrack> tracks = new List<MediaTrack>();
            reader.Init(path, ref scriptData, ref tracks, voiceManagement.Characters, works);
            Thread worker = new Thread(reader.Start);
            worker.Start();

            if (DialogResult.OK == progress.ShowDialog(this))
            {
                scriptEditor.ProjectPath = path;
                // scriptEditor.Loading is true only while Rtf is being replaced, around the bulk
                // load.
                scriptEditor.Loading = true;
                scriptEditor.Rtf = reader.RTF;
                scriptEditor.Loading = false;
            }
            else
            {
                if (reader.ErrorMessage.Length > 0)
                {
                    MessageBox.Show(reader.ErrorMessage, Messages.UNABLE_TO_LOAD_PROJECT);
                }
                reader.Abort();
                worker.Join(2000);
                voiceManagement.ClearCharacters();
                failed = true;
            }
            int trackWidth;
            if (!failed)
            {
                // On success, the path becomes the project file name, the view toggles follow the
                // loaded works options, and the project is marked unmodified.
                m_projectFileName = path;
                UpdateTitle(Path.GetFileName(m_projectFileName));
                showMediaTrackMenu.Checked = works.SpeakNarration;
                resetMediaMenu.Checked = works.ShowSubtitles;
                toggleTrackButton.Checked = works.SpeakNarration;
                toggleSpeaktasticButton.Checked = works.ShowSubtitles;
                mediaPreview.FrameColor = works.VideoBackgroundColor.ToColor();
                AddRecentFile(m_projectFileName);
                UpdateTitle(m_projectFileName);
                SetModified(false);
                voiceManagement.RebuildRows();
                // The tracks list given to reader.Init is the one loaded into the media track view
                // here.
                mediaTrackView.LoadTracks(tracks);
                scriptEditor.FinishLoad();
            }
            else
            {
                m_projectFileName = string.Empty;
                UpdateTitle(m_projectFileName);
                scriptEditor.ClearProject();
                voiceManagement.ClearCharacters();
                mediaTrackView.Clear();
                // The panel width is the track width plus 12, and Left moves so the right edge
                // stays put. Right 800 and track width 188 give width 200 at Left 600.
                int panelWidth = ScriptController.Current.RaiseTrackWidthRequested(this) + 10 + 2;
                mediaTrackContainer.Left = mediaTrackContainer.Right - panelWidth;
                mediaTrackContainer.Width = panelWidth;
            }

            ScriptController.Current.RefreshMediaTrack(this);
            trackWidth = ScriptController.Current.RaiseTrackWidthRequested(this);
            // This block only shrinks the panel, again keeping the right edge. Width 300 with
            // track width 188 shifts Left by 100 and sets width 200.
            if (mediaTrackContainer.Width > trackWidth + 10 + 2)
            {
                int shift = mediaTrackContainer.Width - (trackWidth + 10 + 2);
                mediaTrackContainer.Width = trackWidth + 10 + 2;
                mediaTrackContainer.Left += shift;
            }
            ScriptController.Current.RaisePanelWidthChanged(this, mediaTrackContainer.Width);
            VoiceTools.RefreshWindow(this);
        }

        /// <summary>
        /// Applies a modified-state change on the UI thread, posting itself there first when
        /// needed.
        /// </summary>
        private void OnModifiedChanged(object sender, bool modified)
        {
            if (InvokeRequired)
            {
                DirtyChangedHandler callback = OnModifiedChanged;
                BeginInvoke(callback, new object[] { sender, modified });
                return;
            }

            SetModified(modified);
        }

        public void SetModified(bool modified)
        {
            IsModified = modified;
            // Only clearing the flag calls UndoManager.Instance.MarkSaved(). Setting it leaves the undo
            // manager untouched.
            if (!modified)
            {
                UndoManager.Instance.MarkSaved();
            }
        }

        /// <summary>
        /// The title is the product name, then StringTable.G(8439) and the file name when one is
        /// given, then StringTable.G(8446) when the project is modified.
        /// </summary>
        private void UpdateTitle(string fileName)
        {
            Text = Application.ProductName;
            if (fileName.Length > 0)
            {
                Text += StringTable.G(8439) + fileName;
            }

            if (IsModified)
            {
                Text += StringTable.G(8446);
            }
        }

        /// <summary>
        /// Asks for a target file, preset with the current name and the folder of the last save. It
        /// writes the project there, then switches m_projectFileName, the title and the recent
        /// files to it. A cancelled dialog changes nothing; a cancelled write only updates the
        /// remembered folder.
        /// </summary>
        private void SaveProjectAs()
        {
            if (UserSettings.Default.LastSaveFolder.Length > 0)
            {
                saveProjectDialog.InitialDirectory = UserSettings.Default.LastSaveFolder;
            }
            else
            {
                saveProjectDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            saveProjectDialog.FileName = m_projectFileName;
            saveProjectDialog.Filter = StringTable.G(8362);
            if (DialogResult.OK == saveProjectDialog.ShowDialog(this))
            {
                UserSettings.Default.LastSaveFolder = Path.GetDirectoryName(saveProjectDialog.FileName);
                // The old path m_projectFileName is passed as the source, and it changes only after
                // the write, so the new file is built from the current project.
                if (!WriteProject(saveProjectDialog.FileName, m_projectFileName))
                {
                    return;
                }
                SetModified(false);
                m_projectFileName = saveProjectDialog.FileName;
                UpdateTitle(Path.GetFileName(saveProjectDialog.FileName));
                AddRecentFile(m_projectFileName);
            }
        }

        private void SaveAsMenuItem_Click(object sender, EventArgs e)
        {
            SaveProjectAs();
        }

        /// <summary>
        /// Asks whether to save a modified project, then resets every part of project state: undo
        /// history, file name, characters, script data, preview, location label, editor, edit mode,
        /// media track and options. Answering No discards the changes.
        /// </summary>
        private void CloseProject()
        {
            if (!scriptEditor.ReadOnly)
            {
                scriptEditor.ReadOnly = true;
            }

            if (IsModified)
            {
                if (DialogResult.Yes == MessageBox.Show(this, Messages.SAVE_PROJECT_MESSAGE, Messages.SAVE_PROJECT_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    if (_forceSaveAs || !File.Exists(m_projectFileName))
                    {
                        SaveProjectAs();
                        _forceSaveAs = false;
                    }
                    else if (IsModified)
                    {
                        WriteProject(m_projectFileName, m_projectFileName);
                        SetModified(false);
                    }
                }
            }

            UndoManager.Instance.Clear();
            m_projectFileName = string.Empty;
            voiceManagement.ClearCharacters();
            scriptData.Clear();
            mediaPreview.ClearImage();
            locationLabel.Text = string.Empty;
            voiceManagement.RebuildRows();
            scriptEditor.ClearProject();
            if (editScriptButton.Checked)
            {
                editScriptButton.PerformClick();
            }
            mediaTrackView.Clear();
            // Same width rule as in OpenProject: track width plus 12, with the right edge kept in
            // place.
            int panelWidth = ScriptController.Current.RaiseTrackWidthRequested(this) + 10 + 2;
            mediaTrackContainer.Left = mediaTrackContainer.Right - panelWidth;
            mediaTrackContainer.Width = panelWidth;
            // works is replaced by fresh ProjectOptions before ShowViewOptions runs.
            works = new ProjectOptions();
            ShowViewOptions();

            IsModified = false;
            VoiceTools.CollectGarbage();
        }
        #endregion nameless
        #region nameless
        /// <summary>
        /// Shows properties only when an item is selected; with none, nothing happens.
        /// </summary>
        private void itemPropertiesMenu_Click(object sender, EventArgs e)
        {
            BaseScriptItem current = scriptEditor.GetSelectedItem();
            if (current != null)
            {
                OnShowScriptItem(this, current);
            }
        }

        /// <summary>
        /// Writes on a worker thread behind a modal progress dialog. sourcePath is the project's
        /// current file, which differs from path during Save As. Any result other than Cancel
        /// counts as success.
        /// </summary>
        private bool WriteProject(string path, string sourcePath)
        {
            ProjectWriter writer = new ProjectWriter();
            writer.Setup(path, sourcePath, scriptEditor.Rtf, scriptData, voiceManagement, mediaTrackView, works);
            ProgressDialog progress = new ProgressDialog();
            progress.Title = Messages.WRITING_PROJECT;
            progress.MessageText = string.Empty;
            Thread worker = new Thread(writer.Start);
            worker.Start();

            // Cancelling aborts the writer and waits up to 2 seconds for its thread. A failed
            // save ends the same way, with the writer's message.
            if (DialogResult.Cancel == progress.ShowDialog(this))
            {
                writer.Abort();
                worker.Join(2000);
                if (writer.ErrorMessage.Length > 0)
                {
                    MessageBox.Show(this, writer.ErrorMessage, Messages.SAVE_PROJECT_CAPTION);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the support URL from StringTable.G(3922), the page, and the two values after the
        /// JS.Z call. The id 5377 is appended unless omitProductId is set.
        /// </summary>
        private void OpenSupportPage(string page, bool omitProductId)
        {
            int infoNumber = default(int);
            string infoText = default(string);
            JS.Z(5377, ref infoNumber, ref infoText);
            string url = string.Format(StringTable.G(3922), page, infoText, infoNumber);
            if (!omitProductId)
            {
                url += string.Format(StringTable.G(8451), 5377);
            }
            LinkOpener.Open(this, url);
        }

        /// <summary>
        /// Same as the two-argument form, with the product id appended.
        /// </summary>
        private void OpenSupportPage(string page)
        {
            OpenSupportPage(page, false);
        }

        /// <summary>
        /// Starts with no known update, so the result of JS.G in the private overload decides.
        /// </summary>
        public bool CheckForUpdates(bool openDownloadPage, bool skipKnownVersion)
        {
            return CheckForUpdates(openDownloadPage, skipKnownVersion, false, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// Returns true only when the update dialog was shown. The page opens when the user answers
        /// Yes, or, when no dialog was shown, when openDownloadPage was true.
        /// </summary>
        private bool CheckForUpdates(bool openDownloadPage, bool skipKnownVersion, bool updateKnown, string newVersion, string title, string details)
        {
            bool prompted = false;
            bool openPage = openDownloadPage;
            bool updateAvailable = updateKnown;
            string culture = string.Empty;

            // Reading the UI culture is guarded. On failure, culture stays empty and the URL gets
            // no culture part.
            try
            {
                if (Thread.CurrentThread.CurrentUICulture != null)
                {
                    culture = Thread.CurrentThread.CurrentUICulture.Name;
                }
            }
            catch
            {
            }
            if (!updateAvailable)
            {
                updateAvailable = JS.G(5377, Application.ProductVersion, ref newVersion, ref title, ref details);
            }

            if (updateAvailable)
            {
                // With skipKnownVersion, a version already stored in LastOfferedVersion is not offered again,
                // and any version that is shown gets stored.
                if (!skipKnownVersion || UserSettings.Default.LastOfferedVersion != newVersion)
                {
                    prompted = true;
                    UpdateDialog updateDialog = new UpdateDialog();
                    updateDialog.Version = newVersion;
                    updateDialog.Title = title;
                    updateDialog.Details = details;

                    if (DialogResult.Yes == updateDialog.ShowDialog(this))
                    {
                        openPage = true;
                    }
                    else
                    {
                        openPage = false;
                    }

                    if (skipKnownVersion)
                    {
                        UserSettings.Default.LastOfferedVersion = newVersion;
                    }
                }
            }

            if (openPage)
            {
                // The page URL carries the id 5377 and the running version, plus the JS.Z values
                // only when that call returns true.
                string url = StringTable.G(8464);
                url += 5377 + StringTable.G(8571) + Application.ProductVersion;
                int infoNumber = default(int);
                string infoText = default(string);
                if (JS.Z(5377, ref infoNumber, ref infoText))
                {
                    url += StringTable.G(8582) + infoNumber + StringTable.G(8595) + infoText;
                }
                if (culture.Length > 0)
                {
                    url += StringTable.G(8612) + culture;
                }
                LinkOpener.Open(this, url);
            }

            return prompted;
        }

        public void OpenProductPage()
        {
            string url = JS.J(5377);
            LinkOpener.Open(this, url);
        }

        private void StartPositionTimer()
        {
            positionTimer.Enabled = true;
            positionTimer.Start();
        }

        public void ShowNoticeDialog()
        {
            LicenseNoticeDialog dialog = new LicenseNoticeDialog();
            dialog.ShowDialog(this);
        }

        /// <summary>
        /// Unlike the other callbacks, this uses Invoke, so a caller on another thread blocks until
        /// the notice dialog is closed.
        /// </summary>
        public void OnShowNoticeDialog(object sender)
        {
            if (InvokeRequired)
            {
                HelpRequestedHandler callback = OnShowNoticeDialog;
                Invoke(callback, new object[] { sender });
                return;
            }

            ShowNoticeDialog();
        }

        private void CheckForUpdatesMenuItem_Click(object sender, EventArgs e)
        {
            // The update dialog tells of a version the licensing service offers; without one the
            // answer is told here, and no page opens.
            if (!CheckForUpdates(false, false))
            {
                // CheckForUpdates(false, false) returns false only when no dialog was shown. With
                // skipKnownVersion false, that means no update was reported.
                MessageBox.Show(this, string.Format("No update is available: version {0} is the newest.", Application.ProductVersion), "Check for updates");
            }
        }

        private void WebSiteMenuItem_Click(object sender, EventArgs e)
        {
            // The website link leaves out the product id.
            OpenSupportPage(StringTable.G(8625), true);
        }

        private void SupportLink1_Click(object sender, EventArgs e)
        {
            OpenSupportPage(StringTable.G(8674));
        }

        /// <summary>
        /// Composes a problem report whose body starts with two blank lines, followed by the
        /// product name and version, the OS version, the runtime version and the infoText value
        /// after the JS.G call.
        /// </summary>
        private void ReportProblemMenuItem_Click(object sender, EventArgs e)
        {
            ProblemReport report = new ProblemReport();
            report.SetRecipient(StringTable.G(8775), StringTable.G(8775), false);
            string infoText = default(string);
            int infoNumber = default(int);
            JS.G(5377, ref infoText, ref infoNumber);
            StringBuilder body = new StringBuilder();
            body.Append(Environment.NewLine);
            body.Append(Environment.NewLine);
            body.Append(Application.ProductName);
            body.Append(StringTable.G(8824));
            body.Append(Application.ProductVersion);
            body.Append(Environment.NewLine);
            body.Append(StringTable.G(8837));
            body.Append(Environment.OSVersion);
            body.Append(Environment.NewLine);
            body.Append(StringTable.G(8846));
            body.Append(Environment.Version);
            body.Append(Environment.NewLine);
            body.Append(StringTable.G(8869));
            body.Append(infoText);
            report.Send(StringTable.G(8882), body.ToString());
        }

        private void SupportLink2_Click(object sender, EventArgs e)
        {
            OpenSupportPage(StringTable.G(8933));
        }

        private void SupportLink3_Click(object sender, EventArgs e)
        {
            OpenSupportPage(StringTable.G(9052));
        }

        private void SupportLink4_Click(object sender, EventArgs e)
        {
            OpenSupportPage(StringTable.G(9210));
        }

        private void ProductPageMenuItem_Click(object sender, EventArgs e)
        {
            OpenProductPage();
        }

        private void NewToolButton_Click(object sender, EventArgs e)
        {
            NewMenuItem_Click(this, e);
        }

        private void OpenToolButton_Click(object sender, EventArgs e)
        {
            OpenMenuItem_Click(this, e);
        }

        /// <summary>
        /// Ignores sender and takes the same save path as the Save button.
        /// </summary>
        private void OnSaveRequested(object sender)
        {
            SaveMenuItem_Click(this, new EventArgs());
        }

        private void SaveToolButton_Click(object sender, EventArgs e)
        {
            SaveMenuItem_Click(this, new EventArgs());
        }

        private void SaveAsToolButton_Click(object sender, EventArgs e)
        {
            SaveAsMenuItem_Click(this, e);
        }
        #endregion nameless
        #region nameless
        /// <summary>
        /// Shows the caret position, text length and percent on the UI thread, posting itself there
        /// first when needed.
        /// </summary>
        private void UpdateLocation(object sender, int position)
        {
            if (InvokeRequired)
            {
                CaretMovedHandler callback = UpdateLocation;
                BeginInvoke(callback, new object[] { sender, position });
                return;
            }

            // While m_playThreadWasActive is set, only positions sent by this form update the label.
            if (m_playThreadWasActive && sender == this || !m_playThreadWasActive)
            {
                // Empty text skips the update, which also keeps the percent calculation from
                // dividing by zero.
                if (scriptEditor.Text.Length > 0)
                {
                    // The percent is an integer capped at 100. Position 50 in 200 characters gives
                    // 25, and 250 in 200 would give 125, which is capped to 100.
                    int percent = Math.Min(100, position * 100 / scriptEditor.Text.Length);
                    locationLabel.Text = Messages.LOCATION + StringTable.G(2178) + position + StringTable.G(3995) + scriptEditor.Text.Length + StringTable.G(3113) + percent + StringTable.G(9344);
                }
            }
        }

        /// <summary>
        /// The export folder and filter choice are remembered only when a file is chosen.
        /// </summary>
        private void ExportScriptMenuItem_Click(object sender, EventArgs e)
        {
            if (UserSettings.Default.LastExportFolder.Length > 0)
            {
                exportDialog.InitialDirectory = UserSettings.Default.LastExportFolder;
            }
            else
            {
                exportDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            exportDialog.FileName = string.Empty;
            exportDialog.Filter = StringTable.G(9349) + ExportFormats();
            exportDialog.FilterIndex = UserSettings.Default.ExportFilterIndex;
            if (DialogResult.OK == exportDialog.ShowDialog(this))
            {
                UserSettings.Default.LastExportFolder = Path.GetDirectoryName(exportDialog.FileName);
                UserSettings.Default.ExportFilterIndex = exportDialog.FilterIndex;
                // The entries after the script text's four render the script.
                if (exportDialog.FilterIndex > 4)
                {
                    // FilterIndex is 1-based, so index 5 maps to exportFormats[0] and 6 to
                    // exportFormats[1].
                    KeyValuePair<ScriptRenderer.OutputMode, string> format = exportFormats[exportDialog.FilterIndex - 5];
                    ExportBook(exportDialog.FileName, format.Key, format.Value);
                    return;
                }
                RichTextBoxStreamType streamType = RichTextBoxStreamType.RichText;
                // Index 3 writes plain text and 4 writes Unicode plain text; 1, 2 or any other
                // value writes rich text.
                switch (exportDialog.FilterIndex)
                {
                    case 3:
                        streamType = RichTextBoxStreamType.PlainText;
                        break;
                    case 4:
                        streamType = RichTextBoxStreamType.UnicodePlainText;
                        break;
                    case 1:
                    default:
                        streamType = RichTextBoxStreamType.RichText;
                        break;
                }
                scriptEditor.SaveFile(exportDialog.FileName, streamType);
            }
        }

        /// <summary>
        /// Passes each tick on through ScriptController.Current, with this form as sender.
        /// </summary>
        private void PositionTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            ScriptController.Current.RaisePositionTimerTick(this);
        }

        /// <summary>
        /// Recomputes the edit menu items each time the menu opens, so their state reflects
        /// playback, the undo stacks, editor focus and the read-only state at that moment.
        /// </summary>
        private void EditMenu_Opening(object sender, EventArgs e)
        {
            // While m_playThreadWasActive is set, every editing command is disabled.
            if (m_playThreadWasActive)
            {
                editScriptItemMenu.Enabled = false;
                selectAllMenuItem.Enabled = false;
                copyMenuItem.Enabled = false;
                redoMenuItem.Enabled = false;
                undoMenuItem.Enabled = false;
                findMenuItem.Enabled = false;
            }
            else
            {
                editScriptItemMenu.Enabled = true;
                findMenuItem.Enabled = true;
                redoMenuItem.Enabled = !UndoManager.Instance.IsRedoStackEmpty();
                // The menu texts take the undo manager's descriptions of the next redo and undo.
                redoMenuItem.Text = string.Format(Messages.REDO, UndoManager.Instance.RedoDescription());
                undoMenuItem.Enabled = !UndoManager.Instance.IsUndoStackEmpty();
                undoMenuItem.Text = string.Format(Messages.UNDO, UndoManager.Instance.UndoDescription());
                // selectAllMenuItem and copyMenuItem are enabled only while the editor has focus.
                if (scriptEditor.Focused)
                {
                    selectAllMenuItem.Enabled = true;
                    copyMenuItem.Enabled = true;
                }
                else
                {
                    selectAllMenuItem.Enabled = false;
                    copyMenuItem.Enabled = false;
                }
            }
            // Cut and paste go with copy, while the editor takes edits.
            cutMenuItem.Enabled = copyMenuItem.Enabled && !scriptEditor.ReadOnly;
            pasteMenuItem.Enabled = cutMenuItem.Enabled;
            // The edit-script item's check mark mirrors editScriptButton.
            editScriptItemMenu.Checked = editScriptButton.Checked;
        }
        #endregion nameless
    }
}
