using ZalriDor.ScreenplayViewer;
using ZalriDor.SVGlue;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Speech.Synthesis;
using System.Threading;
using System.Windows.Forms;

namespace A
{
    public sealed class PronunciationControl : UserControl
    {
        public PronunciationControl()
        {
            ssml = String.Empty;
            InitializeComponent();
            if (!DesignMode)
			{
                // If no context is returned, patch and the voice list stay null and no completion
                // handler is attached.
                MainForm mainForm = ScriptController.Current.GetDocument(this);
				if (mainForm != null)
				{
					patch = mainForm.Sout;
					ttsVoices = mainForm.GetVoices();
                    PlaybackCompleted += OnPlaybackCompleted;
				}
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The handler is detached so that a late completion is not delivered to a disposed
            // control.
            PlaybackCompleted -= OnPlaybackCompleted;
            if ( disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private void PronunciationControl_Load(object sender, EventArgs e)
        {
            if (!DesignMode)
            {
                PopulateModes();
                PopulateCharacters();
            }
        }

        private void PopulateModes()
        {
            modeComboBox.Items.Clear();

            modeComboBox.Items.Add(new ModeItem(PronunciationMode.Phoneme, StringTable.G(33368)));

            modeComboBox.Items.Add(new ModeItem(PronunciationMode.Substitution, StringTable.G(34285)));

            modeComboBox.Items.Add(new ModeItem(PronunciationMode.SayAs, StringTable.G(34320)));

            modeComboBox.SelectedIndex = 0;
        }

        private void PopulateCharacters()
        {
            MainForm mainForm = ScriptController.Current.GetDocument(this);
            characterComboBox.Items.Clear();
            foreach (CharacterItem character in mainForm.Characters)
            {
                characterComboBox.Items.Add(character);
            }
            // At least one character must be present, or this throws ArgumentOutOfRangeException.
            characterComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Respond to the user interacting with the Pronunciation Mode combobox.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ModeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ModeItem itemSelected = modeComboBox.SelectedItem as ModeItem;
            detailsGroupBox.Text = itemSelected.Description;

            switch (itemSelected.Mode)
            {
                case PronunciationMode.Phoneme:
                    phonemeControl.BringToFront();
                    break;

                case PronunciationMode.Substitution:
                    substitutionControl.BringToFront();
                    break;

                case PronunciationMode.SayAs:
                    sayAsControl.BringToFront();
                    break;

                default:
                    break;
            }

            // Before an item is set, a mode change only swaps the visible editor and does not
            // write to an item.
            if (pronunciationItem != null)
            {
                pronunciationItem.Mode = itemSelected.Mode;
                UpdateModeControl();
            }
        }

        /// <summary>
        /// Set this control with the details of the selected pronunciation item.
        /// </summary>
        /// <param name="item"></param>
        public void SetPronunciationItem(PronunciationItem item)
        {
            // The item is stored before SelectMode, because the SelectedIndexChanged it triggers
            // writes the mode back to this item.
            pronunciationItem = item;
            if (pronunciationItem != null)
            {
                wordTextBox.Text = item.Word;
                SelectMode(pronunciationItem.Mode);
                UpdateModeControl();
                ssml = pronunciationItem.CreateVoiceText();
                Enabled = true;
            }
            else
            {
                Enabled = false;
                // This fires the mode change handler while pronunciationItem is null, so no item
                // is updated.
                modeComboBox.SelectedIndex = 0;
                wordTextBox.Text = String.Empty;
            }
        }

        /// <summary>
        /// Set the PronunciationMode combobox selected item.
        /// </summary>
        /// <param name="mode"></param>
        private void SelectMode(PronunciationMode mode)
        {
            foreach (ModeItem item in modeComboBox.Items)
            {
                if (item.Mode == mode)
                {
                    modeComboBox.SelectedItem = item;
                    UpdateModeControl();
                    break;
                }
            }
        }

        public void LimitToCharacter(CharacterItem item)
        {
            // Remove all items from the combobox such that only the given item is listed.
            for (int i = characterComboBox.Items.Count - 1; i >= 0; i--)
            {
                CharacterItem ci = characterComboBox.Items[i] as CharacterItem;
                if (ci.ID != item.ID)
                {
                    characterComboBox.Items.Remove(ci);
                }
            }

            // The index becomes -1 when the previously selected character was removed.
            if (characterComboBox.SelectedIndex < 0)
            {
                characterComboBox.SelectedIndex = 0;
            }
        }

        private void UpdateModeControl()
        {
            ModeItem itemSelected = modeComboBox.SelectedItem as ModeItem;

            switch (itemSelected.Mode)
            {
                case PronunciationMode.Phoneme:
                    phonemeControl.SetItem(pronunciationItem);
                    break;

                case PronunciationMode.Substitution:
                    substitutionControl.SetItem(pronunciationItem);
                    break;

                case PronunciationMode.SayAs:
                    sayAsControl.SetItem(pronunciationItem);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// This reports whether the current mode's editor holds valid input. Say-as always passes,
        /// and an unrecognised mode fails.
        /// </summary>
        public bool IsInputValid()
        {
            bool ok = false;
            ModeItem itemSelected = modeComboBox.SelectedItem as ModeItem;

            switch (itemSelected.Mode)
            {
                case PronunciationMode.Phoneme:
                    ok = phonemeControl.HasPhonemes;
                    break;

                case PronunciationMode.Substitution:
                    ok = substitutionControl.HasSubstitute;
                    break;

                case PronunciationMode.SayAs:
                    ok = true;
                    break;

                default:
                    break;
            }
            return ok;
        }

        // Event to invoke when playback has completed.
        internal event PlaybackCompletedHandler PlaybackCompleted;

        internal void RaisePlaybackCompleted(object sender)
        {
            // Invoke events only if at least one handler is assigned.
            if ((PlaybackCompleted != null))
            {
                PlaybackCompleted(sender);
            }
        }

        /// <summary>
        /// Received by a worker thread (the UI thread will at this point have closed the patch and dropped its reference to it).
        /// </summary>
        /// <param name="state"></param>
        private void OnPlaybackCompleted(object state)
        {
            // If this method was entered via another thread, then Invoke ourselves so that .InvokeRequired == false.
            if (InvokeRequired)
            {
                // BeginInvoke is used rather than Invoke because the UI thread may be blocked in
                // StopPlayback's Join waiting for this thread. Invoke would never return there.
                BeginInvoke(new PlaybackCompletedHandler(OnPlaybackCompleted), new object[] { state });
                return;
            }
            
            // On the UI thread this restores the buttons. If the UI has already stopped the
            // thread, playbackThread is null and only the UI is reset.
            StopPlayback();	// Called here in case the patch is playing but the user has closed the dialog.
        }

        private void OpenPatch()
        {
            if (patch != null)
            {
                try
                {
                    // Always open a barebones patch and add effects to this (never one of the pag files - just a temporary mechanism).
                    string path = UO.G(UserSettings.Default.OutputDevice);

                    // Setup the default effects.
                    OO settings = new OO();
                    settings.G = 1f;  // targetRMSdB
                    settings.FrameSize = 2048;   // postRMSwindowSize
                    settings.Z = 4;  // normaliser strength
                    settings.Offset = 0f;  // min gain dB
                    settings.U = 1f;  // max gain dB
                    settings.HopSize = 1024;   // reverb gu
                    settings.J = 10; // reverb park (time for the reverb to fade to effectively zero)
                    settings.Enabled = true;
                    settings.K = 0;
                    settings.Normalize = false;
                    settings.Mono = false;
                    settings.Threshold = 60f; // reverb length
                    settings.S = 0f;

                    // An envelope of all ones applies the same gain to every bin, so the default
                    // patch adds no spectral shaping.
                    float[] envelope = new float[2048];
                    for (int i = 0; i < 2048; i++)
                    {
                        envelope[i] = 1;
                    }
                    settings.Window = envelope;    // Spectral Envelope
                    settings.UseWindow = true;

                    // Effects are applied and patchOpened is set only when the open succeeds. On
                    // failure the preview proceeds without marking the patch open.
                    if (patch.G(path, 16, 1, 44100))
                    {
                        patch.G(settings);
                        patchOpened = true;
                    }
                }
                catch (Exception excep)
                {
                    MessageBox.Show(excep.Message);
                }
            }
        }

        private void ClosePatch()
        {
            if (patch != null)
            {
                patch.S();
            }
        }

        private void PreviewButton_Click(object sender, EventArgs e)
        {
            // A live thread reference means a preview is running, so the button acts as a stop and
            // start toggle.
            if (playbackThread != null)
            {
                // We are playing a patch - stop that.
                StopPlayback();
            }
            else
            {
                // Create a thread that will play the patch we have caused to be created;
                // playing it in this UI thread can hog the CPU and make our UI interaction very laggy.
                StartPlayback();
            }
        }

        private void StartPlayback()
        {
            // If a patch is playing, stop it.
            if (playbackThread != null)
            {
                StopPlayback();
            }
            else
            {
                // StopPlayback leaves stopRequested true, so it must be cleared before each new
                // thread starts.
                stopRequested = false;

                // The SSML is re-read at each start so that edits made since the item was set are
                // spoken.
                ssml = pronunciationItem.CreateVoiceText();

                // Don't let the user do change things rudely while we're playing.
                phonemeControl.Enabled = false;
                sayAsControl.Enabled = false;
                substitutionControl.Enabled = false;
                modeComboBox.Enabled = false;
                previewButton.Text = Messages.STOP;

                // Create a thread - pass it a reference to ourselves and both the patch and the temp folder to play.
                playbackThread = new Thread(new ThreadStart(this.PlaybackThread));
                // Below-normal priority keeps synthesis and processing from starving the UI
                // thread.
                playbackThread.Priority = ThreadPriority.BelowNormal;
                playbackThread.Start();
            }
        }

        public void StopPlayback()
        {
            // The flag is set before the interrupt so that every loop in the playback thread exits
            // once it wakes.
            stopRequested = true;

            // Interrupt (even if) we are sleeping so don't have to wait while no display sync is provided.
            if (playbackThread != null)
            {
                playbackThread.Interrupt();
                // This waits until the thread has ended, so no old thread plays on beside a new
                // preview.
                playbackThread.Join();
                playbackThread = null;
            }

            // Re-enable the UI.
            phonemeControl.Enabled = true;
            sayAsControl.Enabled = true;
            substitutionControl.Enabled = true;
            modeComboBox.Enabled = true;
            previewButton.Text = Messages.PREVIEW;
        }

        /// <summary>
        /// Use the TTS to speak the pronunciation item, inserting effects etc. as necessary.
        /// </summary>
        private void PlaybackThread()
        {
            SpeechSynthesizer engine = null;
            // Every exception, including the interrupt from StopPlayback, is swallowed here.
            // The patch is closed in finally and completion is raised afterwards in every case.
            try
            {
                // Handle running with a character in the list.
                if (voiceItem != null)
                {
                    // Handle running with the voice's TTS engine installed.
                    if (ttsVoice != null)
                    {
                        // Note: We dont need to keep track of whether we actually open the patch because we
                        // always close it in the finally at the bottom of this method.
                        if (!patch.a_)
                        {
                            OpenPatch();
                        }

                        engine = new SpeechSynthesizer();
                        // The preview repeats until a stop is requested. Each pass reselects the
                        // voice, reapplies all effect settings and synthesizes the SSML again.
                        while (!stopRequested)
                        {
                            // Retrieve the selected voice.
                            VoiceInfo voice = VoiceTools.FindInstalledVoice(engine, ttsVoice.Id);
                            // If no installed voice has the character's ID, the lookup returns
                            // null. The NullReferenceException here is swallowed by the catch
                            // below, which ends the preview silently.
                            engine.SelectVoice(voice.Name);
                            // SpeechSynthesizer.Volume accepts only 0 to 100, so larger character
                            // volumes are capped.
                            engine.Volume = Math.Min(100, voiceItem.Volume);
                            engine.Rate = voiceItem.Speed;

                            if (patch != null)
                            {
                                // Set the specified effect parameters.
                                patch.G(voiceItem.PitchShift);
                                patch.O(voiceItem.Timbre, voiceItem.TimbreStrength);
                                patch.J();

                                // Set the post-processing effect parameters.
                                foreach (EffectItem effectType in voiceItem.Effects)
                                {
                                    // Stop is checked between effects so that a long effect list
                                    // does not delay stopping.
                                    if (stopRequested)
                                    {
                                        break;
                                    }
                                    foreach (PostEffect pe in effectType.EffectsList)
                                    {
                                        if (stopRequested)
                                        {
                                            break;
                                        }
                                        patch.G(pe);
                                    }
                                }

                                voiceItem.UpdateGlobalEQ();

                                // Set the equalisation parameters.
                                patch.G(voiceItem.GlobalEQ);

                                // Set the spectral patch parameters.
                                patch.Z(voiceItem.SpectralEnvelope);
                            }

                            using (MemoryStream stream = new MemoryStream())
                            {
                                engine.SetOutputToWaveStream(stream);
                                engine.SpeakSsml(Pronunciations.Dictionary.CreateSsml(ssml, voice.Culture.Name));

                                // The wave stream is rewound so it is read from its first byte.
                                stream.Seek(0, SeekOrigin.Begin);

                                using (MemoryStream stream2 = VoiceTools.ConvertToPcm(1, stream))
                                {
                                    stream2.Seek(0, SeekOrigin.Begin);
                                    byte[] audio = stream2.ToArray();

                                    int start = 0;

                                    int length = audio.Length;
                                    // This scans backwards for the last non-zero byte and keeps a
                                    // fixed tail of bytes after it. If every byte is zero, length
                                    // stays at audio.Length and nothing is trimmed.
                                    for (int i = audio.Length - 1; i >= 0; i--)
                                    {
                                        if (audio[i] != 0)
                                        {
                                            int extra = 11025;
                                            // Audio shorter than 88100 bytes gets a 22050-byte
                                            // tail, and longer audio gets 11025. For example, if
                                            // the last non-zero byte is at 50000 in 60000 bytes,
                                            // length = 50000 + 22050, which is clamped to 60000.
                                            if (audio.Length < 88100)
                                                extra = 22050;
                                            length = i + extra;
                                            length = Math.Min(length, audio.Length);
                                            break;
                                        }
                                    }
                                    // This is the wait time in milliseconds, computed from length
                                    // at 44100 per second. For example, length = 88200 gives 2000.
                                    int remainingMs = (int)(length / 44100d * 1000);

                                    // Each 2-byte sample is written twice into consecutive 2-byte
                                    // slots, so the output is twice as long as the length input
                                    // bytes it reads. For example, length = 8 gives 4 samples and
                                    // 16 output bytes. If length is odd, the last input byte is
                                    // dropped by length / 2.
                                    audioData = new byte[length * 2];
                                    int k = 0;
                                    for (int i = start; i < length / 2; i++)
                                    {
                                        audioData[k] = audio[i * 2];
                                        audioData[k + 2] = audioData[k];
                                        k++;
                                        audioData[k] = audio[i * 2 + 1];
                                        audioData[k + 2] = audioData[k];
                                        k += 3;
                                    }

                                    // The previous buffer is unpinned here, when the next pass
                                    // pins a new one; the last one once the patch is closed.
                                    if (audioHandle.IsAllocated)
                                    {
                                        audioHandle.Free();
                                    }
                                    // The buffer must stay pinned and referenced by the field
                                    // while the patch reads it, because the send below returns
                                    // before playback finishes.
                                    audioHandle = GCHandle.Alloc(audioData, GCHandleType.Pinned);

                                    // Send to audio output; this returns immediately, but the below ensures we do not
                                    // end and go out of scope and disable the playback...
                                    patch.G(audioHandle.AddrOfPinnedObject(), length * 2);

                                    // Sleep the length of the generated speech before returning/ending.
                                    if (patchOpened && !patch.a_)
                                    {
                                        patch.Z();
                                        patchOpened = false;
                                    }
                                    else
                                    {
                                        // Sleeping in 20 ms steps means a stop request is noticed
                                        // within one step. StopPlayback's Interrupt also wakes the
                                        // sleep, and that exception is swallowed below.
                                        while (remainingMs > 0 && !stopRequested)
                                        {
                                            Thread.Sleep(20);
                                            remainingMs -= 20;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (ThreadInterruptedException)
            {
            }
            catch
            {
            }
            finally
            {
                ClosePatch();
                if (audioHandle.IsAllocated)
                {
                    audioHandle.Free();
                }
                if (engine != null)
                {
                    engine.Dispose();
                }
            }
            // This raises PlaybackCompleted on the worker thread after the patch is closed. The
            // handler moves the work to the UI thread.
            RaisePlaybackCompleted(this);
        }

        /// <summary>
        /// Select the voice matching the given voice file ID.
        /// </summary>
        /// <param name="engine"></param>
        /// <param name="voiceID"></param>
        /// <returns></returns>
        public static VoiceInfo FindInstalledVoice(SpeechSynthesizer engine, string voiceID)
        {
            VoiceInfo voice = null;
            try
            {
                foreach (InstalledVoice iv in engine.GetInstalledVoices())
                {
                    VoiceInfo vi = iv.VoiceInfo;
                    // A voice entry that throws is skipped so that the search continues. If there
                    // is no match, or enumeration fails, null is returned.
                    try
                    {
                        if (vi.Id == voiceID)
                        {
                            voice = vi;
                            break;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
            return voice;
        }

        /// <summary>
        /// Respond to the user selecting a different character; update the TTSVoice and TTSVoiceFile accordingly.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CharacterComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            CharacterItem character = characterComboBox.SelectedItem as CharacterItem;
            if (character != null)
            {
                // Both fields are cleared first, so a character whose voice ID is not in the
                // installed list leaves voiceItem null. Playback then speaks nothing and only
                // raises completion.
                ttsVoice = null;
                voiceItem = null;
                foreach (TtsVoice voice in ttsVoices)
                {
                    if (voice.Id == character.Voice.TTSVoiceID)
                    {
                        ttsVoice = voice;
                        break;
                    }
                }
                if (ttsVoice != null)
                {
                    voiceItem = character.Voice;
                }
            }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.wordLabel = new System.Windows.Forms.Label();
            this.wordTextBox = new System.Windows.Forms.TextBox();
            this.modeComboBox = new System.Windows.Forms.ComboBox();
            this.modeLabel = new System.Windows.Forms.Label();
            this.detailsGroupBox = new System.Windows.Forms.GroupBox();
            this.previewButton = new System.Windows.Forms.Button();
            this.characterLabel = new System.Windows.Forms.Label();
            this.characterComboBox = new System.Windows.Forms.ComboBox();
            this.phonemeControl = new PhonemeEditor();
            this.substitutionControl = new SubstitutionEditor();
            this.sayAsControl = new SayAsEditor();
            this.detailsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.wordLabel.AutoSize = true;
            this.wordLabel.Location = new System.Drawing.Point(13, 13);
            this.wordLabel.Name = StringTable.G(34343);
            this.wordLabel.Size = new System.Drawing.Size(36, 13);
            this.wordLabel.TabIndex = 0;
            this.wordLabel.Text = StringTable.G(34378);
            // 
            // textBox1
            // 
            this.wordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.wordTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(230)))));
            this.wordTextBox.Location = new System.Drawing.Point(98, 10);
            this.wordTextBox.Name = StringTable.G(34389);
            this.wordTextBox.ReadOnly = true;
            this.wordTextBox.Size = new System.Drawing.Size(292, 20);
            this.wordTextBox.TabIndex = 1;
            // 
            // comboBox1
            // 
            this.modeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.modeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.modeComboBox.FormattingEnabled = true;
            this.modeComboBox.Location = new System.Drawing.Point(98, 36);
            this.modeComboBox.Name = StringTable.G(34414);
            this.modeComboBox.Size = new System.Drawing.Size(292, 21);
            this.modeComboBox.TabIndex = 2;
            this.modeComboBox.SelectedIndexChanged += new System.EventHandler(this.ModeComboBox_SelectedIndexChanged);
            // 
            // label2
            // 
            this.modeLabel.AutoSize = true;
            this.modeLabel.Location = new System.Drawing.Point(13, 39);
            this.modeLabel.Name = StringTable.G(34443);
            this.modeLabel.Size = new System.Drawing.Size(43, 13);
            this.modeLabel.TabIndex = 3;
            this.modeLabel.Text = StringTable.G(34466);
            // 
            // groupBox1
            // 
            this.detailsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.detailsGroupBox.Controls.Add(this.phonemeControl);
            this.detailsGroupBox.Controls.Add(this.substitutionControl);
            this.detailsGroupBox.Controls.Add(this.sayAsControl);
            this.detailsGroupBox.Location = new System.Drawing.Point(3, 63);
            this.detailsGroupBox.Name = StringTable.G(34479);
            this.detailsGroupBox.Size = new System.Drawing.Size(398, 238);
            this.detailsGroupBox.TabIndex = 4;
            this.detailsGroupBox.TabStop = false;
            this.detailsGroupBox.Text = StringTable.G(34508);
            // 
            // button1
            // 
            this.previewButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.previewButton.Location = new System.Drawing.Point(297, 307);
            this.previewButton.Name = StringTable.G(34525);
            this.previewButton.Size = new System.Drawing.Size(104, 23);
            this.previewButton.TabIndex = 5;
            this.previewButton.Text = StringTable.G(34552);
            this.previewButton.UseVisualStyleBackColor = true;
            this.previewButton.Click += new System.EventHandler(this.PreviewButton_Click);
            // 
            // label3
            // 
            this.characterLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.characterLabel.AutoSize = true;
            this.characterLabel.Location = new System.Drawing.Point(7, 312);
            this.characterLabel.Name = StringTable.G(28866);
            this.characterLabel.Size = new System.Drawing.Size(35, 13);
            this.characterLabel.TabIndex = 6;
            this.characterLabel.Text = StringTable.G(34567);
            // 
            // comboBox2
            // 
            this.characterComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.characterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.characterComboBox.FormattingEnabled = true;
            this.characterComboBox.Location = new System.Drawing.Point(48, 307);
            this.characterComboBox.Name = StringTable.G(34580);
            this.characterComboBox.Size = new System.Drawing.Size(243, 21);
            this.characterComboBox.TabIndex = 7;
            this.characterComboBox.SelectedIndexChanged += new System.EventHandler(this.CharacterComboBox_SelectedIndexChanged);
            // 
            // aData1
            // 
            this.phonemeControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.phonemeControl.Location = new System.Drawing.Point(7, 15);
            this.phonemeControl.Name = StringTable.G(34601);
            this.phonemeControl.Size = new System.Drawing.Size(385, 216);
            this.phonemeControl.TabIndex = 0;
            // 
            // nData2
            // 
            this.substitutionControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.substitutionControl.Location = new System.Drawing.Point(7, 15);
            this.substitutionControl.Name = StringTable.G(34648);
            this.substitutionControl.Size = new System.Drawing.Size(385, 216);
            this.substitutionControl.TabIndex = 1;
            // 
            // nData3
            // 
            this.sayAsControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.sayAsControl.Location = new System.Drawing.Point(7, 15);
            this.sayAsControl.Name = StringTable.G(34705);
            this.sayAsControl.Size = new System.Drawing.Size(385, 216);
            this.sayAsControl.TabIndex = 2;
            // 
            // PronunciationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.characterComboBox);
            this.Controls.Add(this.characterLabel);
            this.Controls.Add(this.previewButton);
            this.Controls.Add(this.detailsGroupBox);
            this.Controls.Add(this.modeLabel);
            this.Controls.Add(this.modeComboBox);
            this.Controls.Add(this.wordTextBox);
            this.Controls.Add(this.wordLabel);
            this.Name = StringTable.G(34754);
            this.Size = new System.Drawing.Size(404, 333);
            this.Load += new System.EventHandler(this.PronunciationControl_Load);
            this.detailsGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// This pairs a pronunciation mode with its display text. ToString returns the text so the
        /// combobox shows it.
        /// </summary>
        public sealed class ModeItem
        {
            private PronunciationMode pronunciationMode;
            private string displayText;

            public ModeItem(PronunciationMode mode, string description)
            {
                pronunciationMode = mode;
                displayText = description;
            }

            public PronunciationMode Mode
            {
                get
                {
                    return pronunciationMode;
                }
            }

            public string Description
            {
                get
                {
                    return displayText;
                }
            }

            public override string ToString()
            {
                return displayText;
            }
        }

        #region Fields
        internal delegate void PlaybackCompletedHandler(object sender);

        private PronunciationItem pronunciationItem;
        private List<TtsVoice> ttsVoices;
        private TtsVoice ttsVoice;
        private VoiceItem voiceItem;
        private string ssml;
        private JO patch;
        private Thread playbackThread;
        private bool stopRequested;
        private byte[] audioData;
        private GCHandle audioHandle;
        private bool patchOpened;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label wordLabel;
        private System.Windows.Forms.TextBox wordTextBox;
        private System.Windows.Forms.ComboBox modeComboBox;
        private System.Windows.Forms.Label modeLabel;
        private System.Windows.Forms.GroupBox detailsGroupBox;
        private System.Windows.Forms.Button previewButton;
        private PhonemeEditor phonemeControl;
        private System.Windows.Forms.Label characterLabel;
        private System.Windows.Forms.ComboBox characterComboBox;
        private SubstitutionEditor substitutionControl;
        private SayAsEditor sayAsControl;
        #endregion

        #endregion
    }
}
