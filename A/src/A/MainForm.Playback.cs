/*
 * Runs script playback on a worker thread and drives the editor, subtitle, thumbnail and location
 * events while audio plays. PlayThreadProc walks sentences of playLine from playLineStart and
 * passes each to SpeakSentence. SpeakSentence either synthesizes speech through SynthesizeSentence
 * and queues the PCM, or plays a recorded clip through PlayArchiveClip or PlayClipFile. The clip
 * routines, and OnClipDataRead for file clips, pace themselves against the clock and call
 * UpdateSubtitle with a position interpolated across the sentence's text range. StopPlayback ends
 * a run by setting _stopRequested and interrupting the thread, while the handlers that touch the
 * editor re-post themselves to the UI thread with BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Speech.Synthesis;
using System.Runtime.InteropServices;
using System.Threading;

using ZalriDor.SVGlue;
using ZalriDor.ScreenplayViewer;
using ZalriDor.ScreenplayViewer.ProjectHandling;
using SBZipUtil;

namespace A
{
    public sealed partial class MainForm : Form
    {
        public string PrimaryText { get; set; }

        public string SecondaryText { get; set; }

        /// <summary>
        /// Stops playback. _stopRequested is set so the loops exit, and playThread is interrupted
        /// to wake it from sleeps and waits. The wait for it is at most 250 ms before it is
        /// dropped.
        /// </summary>
        void StopPlayback(bool resetEditor)
        {
            if (playThread != null)
            {
                _stopRequested = true;
                playThread.Interrupt();
                // Join returns after at most 250 ms even if the worker is still running.
                // playThread is cleared either way, and the worker still runs its own finally and
                // raises PlaybackStopped when it ends.
                playThread.Join(250);
                playThread = null;
            }
            playTimer.Stop();
            playTimer.Enabled = false;
            // Both meter channels are zeroed so the meter does not keep showing the last level
            // after playback ends.
            levelMeter.LeftEnergy = 0f;
            levelMeter.RightEnergy = 0f;
            toolTip.SetToolTip( playButton, StringTable.G(7807));

            // The editor highlight is kept unless the caller asks for a reset, so a stop can leave
            // the current sentence marked.
            if (resetEditor)
            {
                scriptEditor.EndHighlight();
            }
        }
		
		/// <summary>
		/// Worker loop. It speaks sentences from playLineStart up to playLineStop, then uses up the
		/// rest of batchDuration counted from batchStartTime. m_playThreadWasActive is true while
		/// it runs. Every exception, including the interrupt from StopPlayback, ends the loop
		/// quietly, and FreeBufferHandle() always runs.
		/// </summary>
		void PlayThreadProc()
        {
            m_playThreadWasActive = true;
            try
            {
                // Leftover segments and subtitle indexes from an earlier run are cleared before
                // the first sentence is read.
                speechSegments.Clear();
                ResetSpeechTokenIndexes();
                // The seed sentence is empty and starts and ends at playLineStart, so NextSentence
                // returns the first real sentence at or after that point.
                SentenceItem workingSentence = BaseScriptItem.NextSentence(new SentenceItem(StringTable.G(1684), playLineStart, playLineStart), playLine);
                bool hitEndPoint = false;
                while (workingSentence != null && !_stopRequested && !hitEndPoint)
                {
                    // With _useSpokenAudio set, ResolveVoiceOver may replace the sentence with a
                    // VoiceOver item, whose text is then re-read from playLine over its own range.
                    workingSentence = _useSpokenAudio ? BaseScriptItem.ResolveVoiceOver(workingSentence) : workingSentence;
                    if (workingSentence.Kind == SentenceItemType.VoiceOver)
                    {
                        workingSentence.Text = playLine.Substring(workingSentence.Start, workingSentence.End - workingSentence.Start);
                    }
                    // A VoiceOver sentence past playLineStop is neither trimmed nor ends the loop,
                    // so playback goes on to the next sentence.
                    if (workingSentence.End > playLineStop)
                    {
                        if (workingSentence.Kind != SentenceItemType.VoiceOver)
                        {
                            // A sentence crossing the end point playLineStop is cut at it. 40 characters
                            // ending at 120 with an end point of 110 keep 30 and end at 110, and the loop stops
                            // after that sentence.
                            int length = workingSentence.Text.Length + (playLineStop - workingSentence.End);
                            // length equals playLineStop minus the sentence start. Zero or less
                            // means the sentence begins at or after the end point, so its text is
                            // emptied and nothing is spoken, but hitEndPoint is still set.
                            if (length <= 0)
                            {
                                workingSentence.Text = String.Empty;
                            }
                            else
                            {
                                workingSentence.Text = workingSentence.Text.Substring(0, length);
                                workingSentence.End = playLineStop;
                            }
                            hitEndPoint = true;
                        }
                    }
                    // Sentences that are empty or whitespace only are skipped but still advance
                    // the loop.
                    if (workingSentence.Text.Trim().Length > 0)
                    {
                        SpeakSentence(workingSentence);
                    }
                    // The next sentence is found from the current one, including a trimmed End, so
                    // NextSentence continues from the cut point.
                    workingSentence = BaseScriptItem.NextSentence(workingSentence, playLine);
                }
                // After the text is spoken, the worker fills the rest of the batch time with
                // position updates. A batchDuration of zero or less skips this step.
                if (batchDuration > 0)
                {
                    TimeSpan time = DateTime.Now - batchStartTime;
                    // The remaining time is batchDuration minus the time since batchStartTime. With
                    // none left the loop is skipped, so millisecondsLong is never zero inside it.
                    long milliseconds = (long)(batchDuration - time.TotalMilliseconds);
                    // millisecondsLong keeps the starting total as the divisor for the percent,
                    // while milliseconds counts down.
                    int millisecondsLong = (int)milliseconds;
                    int processed = 0;
                    int increment = 30;
                    int percentRange = batchEnd - batchStart;
                    while (milliseconds > 0)
                    {
                        // Percent runs from batchStart toward batchEnd in 30 ms steps. With
                        // batchStart 20, batchEnd 60 and 2000 ms left, 1000 ms processed gives 40.
                        int percent = (int)((float)processed / millisecondsLong * percentRange + batchStart);
                        UpdateSubtitle(percent);
                        Image img = ScriptController.Current.RaiseThumbnailRequested(this, percent, 320, 240);
                        ScriptController.Current.RaiseFrameChanged(this, img);
                        ScriptController.Current.RaiseLocationChanged(this, percent);
                        // The final step sleeps only what is left, so the total sleep equals the
                        // remaining time exactly.
                        int sleep = Math.Min(increment, (int)milliseconds);
                        Thread.Sleep(sleep);
                        milliseconds -= sleep;
                        processed += sleep;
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
                // The buffer handle is released after both normal completion and an interrupt.
                FreeBufferHandle();
            }
            // These steps run after the finally block, so PlaybackStopped is raised once per
            // worker run on every path and m_playThreadWasActive is cleared last.
            shownScriptItem = null;
            ScriptController.Current.RaisePlaybackStopped(this);
            m_playThreadWasActive = false;
        }

        void OnShowScriptItem(object sender, BaseScriptItem item)
        {
            // Marshals to the UI thread without waiting; the call returns before
            // shownScriptItem is set.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ItemChangedHandler(this.OnShowScriptItem), new object[] { sender, item });
            }
            else
            {
                shownScriptItem = item;
                // Runs only on the UI thread, after the re-posted call arrives.
                ShowPlayScriptItem();
            }
        }

        /// <summary>
        /// Handles one sentence. A non-VoiceOver sentence is cleaned of silent ranges, gets its
        /// pronunciation replacements, and is synthesized and queued with the speaker's voice. A
        /// VoiceOver sentence is played from its clip instead.
        /// </summary>
        void SpeakSentence(SentenceItem sentence)
        {
            if (sentence.Kind != SentenceItemType.VoiceOver)
            {
                // The item is looked up one character past the sentence start. If none is found,
                // the sentence counts as narration by the narrator.
                BaseScriptItem scriptItem = scriptEditor.ItemAt(sentence.Start + 1);
                Guid characterID = VoiceTools.NarratorId;
                ScriptElementType elementType = ScriptElementType.Narration;
                if (scriptItem != null)
                {
                    elementType = scriptItem.ElementType;
                    if (ScriptElementType.Dialogue == elementType)
                    {
                        characterID = (scriptItem as DialogueScriptItem).CharacterID;
                    }
                }
                // Dialogue by a character other than the narrator is always considered. Everything
                // else is dropped unless works.SpeakNarration is set.
                if ((ScriptElementType.Dialogue == elementType && characterID != VoiceTools.NarratorId) || works.SpeakNarration)
                {
                    foreach (BaseScriptItem bsi in ScriptController.Current.RaiseSilentItemsRequested(this, sentence.Start, sentence.End))
                    {
                        // Each item returned by RaiseSilentItemsRequested over the sentence is
                        // overwritten with spaces. This keeps the text length, so offsets stay
                        // valid. An item starting before the sentence is clipped to it.
                        int count = bsi.AbsoluteEnd - bsi.AbsoluteStart;
                        // srcStart is the item's offset inside the sentence text. For example, a
                        // sentence starting at 100 and an item at 95..110 give count 15 and
                        // srcStart -5, which is clipped to srcStart 0 and count 10.
                        int srcStart = bsi.AbsoluteStart - sentence.Start;
                        if (srcStart < 0)
                        {
                            count += srcStart;
                            srcStart = 0;
                        }
                        // count is clamped so the blanked span never runs past the end of the
                        // text.
                        count = Math.Min(sentence.Text.Length - srcStart, count);
                        string s = new string(' ', count);

                        // previous holds the character just after the blanked span, or '\0' when
                        // the span reaches the end of the text.
                        char previous = '\0';
                        if (srcStart + count < sentence.Text.Length)
                        {
                            previous = sentence.Text[srcStart + count];
                        }
                        
                        sentence.Text = sentence.Text.Remove(srcStart, count);
                        sentence.Text = sentence.Text.Insert(srcStart, s);

                        // When a silent item begins exactly at the sentence start and ends inside
                        // it, the sentence start moves past it. For example, an item at 100..108
                        // in a sentence at 100..130 with '\n' after it moves Start to 109 and
                        // drops the first 9 characters of the text.
                        if (bsi.AbsoluteStart == sentence.Start)
                        {
                            if (bsi.AbsoluteEnd < sentence.End)
                            {
                                sentence.Start = bsi.AbsoluteEnd;
                                if ('\n' == previous)
                                {
                                    sentence.Start += 1;
                                }
                                // The text loses the same characters, so its offsets stay those of
                                // the script counted from the start.
                                sentence.Text = sentence.Text.Substring(sentence.Start - bsi.AbsoluteStart);
                            }
                        }
                    }
                    // Nothing is left to say when the blanked items were all of it (a cue before a
                    // parenthetical).
                    if (sentence.Text.Trim().Length == 0)
                    {
                        return;
                    }

                    // items starts with the pronunciation items already placed over the sentence
                    // range. Dictionary matches are added only where they do not collide with
                    // those items.
                    List<BaseScriptItem> items = ScriptController.Current.RaisePronunciationItemsRequested(this, sentence.Start, sentence.End);
                    foreach (PronunciationItem item in Pronunciations.Dictionary.FindItems(sentence.Text))
                    {
                        // Matching ignores case. Each occurrence of the dictionary word in the
                        // text is tried in turn.
                        int index = sentence.Text.ToLower().IndexOf(item.Word.ToLower());
                        while (index != -1)
                        {
                            int start = index + sentence.Start;
                            int end = start + item.Word.Length;
                            bool goodToGo = true;
                            foreach (PronunciationItem compare in items)
                            {
                                    // A candidate is rejected if any listed item overlaps it.
                                    // Because the end test uses >=, an item ending exactly where
                                    // the word starts also blocks it.
                                    if (compare.AbsoluteStart < end
                                        && compare.AbsoluteEnd >= start)
                                    {
                                        goodToGo = false;
                                    }
                            }

                            if (goodToGo)
                            {
                                // This is a whole-word check: the characters just after and just
                                // before the match must not be letters. For example, "cat" found
                                // at the start of "cats" is rejected because 's' follows it.
                                int endCompare = end - sentence.Start;
                                int startCompare = start - sentence.Start - 1;
                                bool goodToGo2 = true;
                                bool outOfBounds = endCompare >= sentence.Text.Length;
                                bool outOfBounds2 = startCompare < 0;
                                if (!outOfBounds)
                                {
                                    if (Char.IsLetter(sentence.Text[endCompare]))
                                    {
                                        goodToGo2 = false;
                                    }
                                }
                                if (goodToGo2 && !outOfBounds2)
                                {
                                    if (Char.IsLetter(sentence.Text[startCompare]))
                                    {
                                        goodToGo2 = false;
                                    }
                                }
                                if (goodToGo2)
                                {
                                    // A clone carries the script offsets of this occurrence, so
                                    // the dictionary entry itself is not changed.
                                    PronunciationItem item2 = item.Clone() as PronunciationItem;
                                    item2.AbsoluteStart = start;
                                    item2.AbsoluteEnd = end;
                                    items.Add(item2);
                                }
                            }
                            // The search resumes after the end of the match, so overlapping
                            // occurrences of the same word are not found.
                            index = sentence.Text.ToLower().IndexOf(item.Word.ToLower(), index + item.Word.Length);
                        }
                    }
                    // After sorting, replacements run from last to first, so changing the text
                    // length at one item leaves the offsets of earlier items valid.
                    items.Sort();
                    int textLength = sentence.Text.Length;
                    for (int i = items.Count - 1; i >= 0; --i)
                    {
                        PronunciationItem item = items[i] as PronunciationItem;
                        string p = item.CreateVoiceText();
                        int location = item.AbsoluteStart - sentence.Start;
                        int length = item.AbsoluteEnd - item.AbsoluteStart;
                        // Items that fall outside the current text, such as ones before a start
                        // moved past a silent item, are left unchanged.
                        if (location >= 0 && (location + length) <= textLength)
                        {
                            sentence.Text = sentence.Text.Remove(location, length);
                            sentence.Text = sentence.Text.Insert(location, p);
                        }
                    }

                    CharacterItem character = this.GetCharacter(characterID);
                    VoiceItem voice = character.Voice;
                    // maxWritten is the padding passed to SynthesizeSentence. It grows only while
                    // the effect chain is being rebuilt, so it stays 5000 for a character that is
                    // already loaded. For example, one echo with DecayTime 0.5 gives 5000 + 10050
                    // + 15000 = 30050.
                    int maxWritten = 5000;
                    // The effect chain is rebuilt only when the character differs from
                    // _playingCharacterItem.
                    if (_playingCharacterItem == null
                        || character.ID != _playingCharacterItem.ID)
                    {
                        // The calls on mySin take, in this order, the pitch shift, the timbre and
                        // its strength, each effect of each EffectItem, the global EQ, TDMode and
                        // the spectral envelope of the voice.
                        mySin.U(true);
                        mySin.G(voice.PitchShift);
                        mySin.O(voice.Timbre, voice.TimbreStrength);
                        mySin.J();
                        foreach (EffectItem item in voice.Effects)
                        {
                            foreach (PostEffect postEffect in item.EffectsList)
                            {
                                mySin.G(postEffect);
                                if (postEffect.EffectsType == EffectType.Echo)
                                {
                                    maxWritten += 10050;
                                    maxWritten += (int)(postEffect.DecayTime * 30000);
                                }
                                else if (postEffect.EffectsType == EffectType.Reverb)
                                {
                                    maxWritten += 5000;
                                    maxWritten += (int)(postEffect.ReverbFactor * 10000);
                                }
                            }
                        }
                        mySin.G(voice.GlobalEQ);
                        mySin.S(voice.TDMode);
                        mySin.Z(voice.SpectralEnvelope);
                        _playingCharacterItem = character;
                    }
                    // Only dialogue sentences of kind Standard or ParentheticalEnd, and narrator
                    // sentences other than ActBreak, are synthesized. Other kinds pass through the
                    // earlier steps but produce no audio.
                    if ((ScriptElementType.Dialogue == elementType
                        && (SentenceItemType.Standard == sentence.Kind || SentenceItemType.ParentheticalEnd == sentence.Kind))
                        || (characterID == VoiceTools.NarratorId && sentence.Kind != SentenceItemType.ActBreak))
                    {
                            string remainingText = sentence.Text;
                            int written = 0;
                            // written receives the length of the returned PCM in milliseconds,
                            // padding included.
                            byte[] pcm = this.SynthesizeSentence(sentence, voice, maxWritten, ref written);
                            bool filter = false;
                            // A parenthetical start beginning with StringTable.G(2211) is synthesized but
                            // not queued.
                            if (sentence.Kind == SentenceItemType.ParentheticalStart)
                            {
                                if (remainingText.Trim().StartsWith(StringTable.G(2211)))
                                {
                                    filter = true;
                                }
                            }
                            // A null or empty result from a failed synthesis adds no segment.
                            if (pcm != null && pcm.Length > 0 && !filter)
                            {
                                speechSegments.Add(new SpeechSegment(scriptItem, pcm, written,
                                    sentence.Start, sentence.End));
                            }
                            // Queued segments are cleared right after being handed to QueueAudio
                            // with this voice, so none are carried into the next sentence.
                            if (speechSegments.Count > 0)
                            {
                                this.QueueAudio(speechSegments, voice);
                                speechSegments.Clear();
                            }
                    }
                }
            }
            else
            {
                new VoiceItem(StringTable.G(1684));
                mySin.U(false);
                // _playingCharacterItem is cleared so the next spoken sentence rebuilds the chain.
                // clipReadCallback is set before playback so clip data arrives in OnClipDataRead.
                _playingCharacterItem = null;
                clipReadCallback = OnClipDataRead;
                // FromArchive decides whether the clip is read from the project archive or opened
                // as a file.
                PlayVoiceOver(sentence);
            }
        }

        /// <summary>
        /// Callback for file clips. A positive count means new data sits in buffer. The data is
        /// collected into m_RiffBuffPtr, sent in quarter-second blocks, and paced so the on-screen
        /// position follows the audio.
        /// </summary>
        void OnClipDataRead(int bytesRead)
        {
            // Zero bytes marks the end of the clip and releases the WaitOne in PlayClipFile.
            if (bytesRead == 0)
            {
                clipDoneEvent.Set();
            }
            else
            {
                if (!_stopRequested)
                {
                    // Chunks are appended to m_RiffBuffPtr at m_RIFFBuffPtrPos until the
                    // quarter-second threshold sends them.
                    buffer.CopyTo(m_RiffBuffPtr, m_RIFFBuffPtrPos);
                    m_RIFFBuffPtrPos += bytesRead;
                    // totalLength is one second of audio in bytes. At 44100 Hz, two channels and
                    // 16 bits it is 176400, so a block is sent once 44100 bytes are collected.
                    int totalLength = (int)(UserSettings.Default.SampleRate * UserSettings.Default.Channels * (UserSettings.Default.BitsPerSample / 8));
                    if (m_RIFFBuffPtrPos >= (totalLength / 4))
                    {
                        VoiceTools.ApplyGain(ref m_RiffBuffPtr, m_RIFFBuffPtrPos, m_setVolumeTo);
                        // waitTime is the play time of the collected bytes less 60 ms. For
                        // example, 44100 bytes of 176400 per second give 250 - 60 = 190 ms.
                        long waitTime = (int)(((double)m_RIFFBuffPtrPos / totalLength) * 1000) - 60;
                        DateTime processingStart = DateTime.Now;
                        mySin.G(m_RiffHandle.AddrOfPinnedObject(), (int)m_RIFFBuffPtrPos);
                        
                        // When outputStartPending is set and mySin.a_ is false, the output is
                        // started and the method returns at once. The bytes were sent, so
                        // m_RIFFBuffPtrPos is cleared.
                        if (outputStartPending)
                        {
                            if (!mySin.a_)
                            {
                                mySin.Z();
                                outputStartPending = false;
                                m_RIFFBuffPtrPos = 0;
                                return;
                            }
                        }

                        int endPos = clipEnd;
                        int startPos = clipStart;
                        TimeSpan psetspan = DateTime.Now - processingStart;
                        long psetTime = waitTime - (long)psetspan.TotalMilliseconds;
                        // The callback is held back until the block's play time has passed,
                        // updating the position about every 60 ms. This keeps the reads from
                        // running ahead of the audio.
                        while (psetTime > 0)
                        {
                            TimeSpan processingTime = DateTime.Now - clipStartTime;
                            double percentage = processingTime.TotalMilliseconds / clipDuration;
                            // Position moves linearly from clipStart to clipEnd as the time since
                            // clipStartTime approaches clipDuration.
                            int newPos = (int)(((endPos - startPos) * percentage) + startPos);
                            UpdateSubtitle(newPos);
                            Image img = ScriptController.Current.RaiseThumbnailRequested(this, newPos, 320, 240);
                            ScriptController.Current.RaiseFrameChanged(this, img);
                            ScriptController.Current.RaiseLocationChanged(this, newPos);
                            int smallsleep = Math.Min((int)psetTime, 60);
                            if (smallsleep > 0)
                            {
                                Thread.Sleep(smallsleep);
                            }
                            psetspan = DateTime.Now - processingStart;
                            psetTime = waitTime - (long)psetspan.TotalMilliseconds;
                        }
                        m_RIFFBuffPtrPos = 0;
                    }
                }
            }
        }

        void PlayVoiceOver(SentenceItem sentence)
        {
            if (sentence.FromArchive)
            {
                PlayArchiveClip(sentence);
            }
            else
            {
                PlayClipFile(sentence);
            }
        }
        
        void PlayArchiveClip(SentenceItem sentence)
        {
            // rangeLength is the text range the clip covers. _idxOfCurSpeechTokenEnd and
            // _idxOfCurSpeechToken are reset so subtitles start again from this sentence.
            int rangeLength = sentence.End - sentence.Start;
            _idxOfCurSpeechTokenEnd = -1;
            _idxOfCurSpeechToken = -1;
            // The selection length adds one to the range, so the character at sentence.End is
            // included.
            ScriptController.Current.RaiseSelectRangeRequested(this, sentence.Start, rangeLength + 1, true);
            UpdateSubtitle(sentence.Start);

            Image img = ScriptController.Current.RaiseThumbnailRequested(this, sentence.Start, 320, 240);
            ScriptController.Current.RaiseFrameChanged(this, img);
            ScriptController.Current.RaiseLocationChanged(this, sentence.Start);
            
            
            ZipPathList archive = new ZipPathList(ProjectFileName);
            // A clip missing from the archive plays nothing, and the method returns without
            // updating the position any further.
            if (archive.Contains(sentence.ClipFile))
            {
                // Each read takes up to 22050 bytes into an 88200-byte buffer that is pinned so
                // its address can be passed to mySin.
                int windowSize = 22050;
                int bufferSize = 44100 * 2;
                buffer = new byte[bufferSize];
                byte[] silence = new byte[bufferSize];
                // A handle left pinned by an earlier clip is released before buffer is replaced
                // and pinned again.
                if (bufferHandle.IsAllocated)
                {
                    bufferHandle.Free();
                }

                bufferHandle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
                Stream stream = null;
                try
                {
                
                    MemoryStream ms = archive.Read(sentence.ClipFile);
                    if (ms != null)
                    {
                        if (A.SoundClips.IsWave(ms))
                        {
                            // The archive data is converted to the sample format from UserSettings
                            // before it is sent.
                            stream = A.SoundClips.DecodeToPcm(ms, 1, UserSettings.Default.BitsPerSample, UserSettings.Default.Channels, UserSettings.Default.SampleRate);

                            stream.Seek(0, SeekOrigin.Begin);
                            long duration = stream.Length * 1000 / 88200 / 2;
                            long total = 0;
                            float percentage = 0;
                            DateTime startTime = DateTime.Now;

                            int read = stream.Read(buffer, 0, windowSize);
                            TimeSpan elapsed;
                            // Each pass applies gain to the window, sends it, and sleeps 60 ms
                            // unless this pass started the output.
                            while (read > 0)
                            {
                                VoiceTools.ApplyGain(ref buffer, read, m_setVolumeTo);
                                mySin.G(bufferHandle.AddrOfPinnedObject(), read);
                            
                                bool stopped = false;
                                if (outputStartPending)
                                {
                                    if (!mySin.a_)
                                    {
                                        mySin.Z();
                                        outputStartPending = false;
                                        stopped = true;
                                    }
                                }
                                if (!stopped)
                                {
                                    Thread.Sleep(60);
                                }
                                read = stream.Read(buffer, 0, windowSize);
                                total += read;
                                // The position uses the percentage from the previous pass, so the
                                // first update lands at sentence.Start.
                                int position = (int)(percentage * rangeLength) + sentence.Start;
                                UpdateSubtitle(position);
                                img = ScriptController.Current.RaiseThumbnailRequested(this, position, 320, 240);
                                ScriptController.Current.RaiseFrameChanged(this, img);
                                ScriptController.Current.RaiseLocationChanged(this, position);
                                percentage = (float)((DateTime.Now - startTime).TotalMilliseconds / duration);
                            }

                            // silence is all zeros, so this sends 4800 bytes of silence after
                            // the clip.
                            silence.CopyTo(buffer, 0);
                            mySin.G(bufferHandle.AddrOfPinnedObject(), 4800);

                            elapsed = DateTime.Now - startTime;
                            // After all data is sent, the method waits out the rest of the clip's
                            // computed duration and keeps moving the position.
                            while (elapsed.TotalMilliseconds < duration)
                            {
                                int position = (int)(percentage * rangeLength) + sentence.Start;
                                UpdateSubtitle(position);
                                percentage = (float)(elapsed.TotalMilliseconds / duration);
                            
                                img = ScriptController.Current.RaiseThumbnailRequested(this, position, 320, 240);
                                ScriptController.Current.RaiseFrameChanged(this, img);
                                ScriptController.Current.RaiseLocationChanged(this, position);

                                Thread.Sleep(60);
                                elapsed = DateTime.Now - startTime;
                            }
                            // The final update places the position at sentence.End whatever the
                            // last percentage was.
                            img = ScriptController.Current.RaiseThumbnailRequested(this, sentence.End, 320, 240);
                            ScriptController.Current.RaiseFrameChanged(this, img);
                            ScriptController.Current.RaiseLocationChanged(this, sentence.End);
                        }
                    }
                }
                finally
                {
                    // On every path, also when playback is stopped during the clip.
                    if (stream != null)
                    {
                        stream.Close();
                    }
                    bufferHandle.Free();
                }
            }
        }

        void PlayClipFile(SentenceItem sentence)
        {
            Image img = null;
            SO soundFile = new SO();
            // Nothing is played, and the finally block is skipped, when
            // soundFile.G(sentence.ClipFile) returns false.
            if (soundFile.G(sentence.ClipFile))
            {
                try
                {
                    // These fields are shared with OnClipDataRead, which uses them to interpolate
                    // the position while data arrives.
                    clipStart = sentence.Start;
                    clipEnd = sentence.End;
                    clipPosition = (float)clipStart;
                    clipDuration = soundFile.bio();
                    clipStartTime = DateTime.Now;
                    int bits, channels, sampleRate;
                    soundFile.G(out bits, out channels, out sampleRate);
                    // The format is changed only when it differs from UserSettings, and is then
                    // read back for the checks below.
                    if (UserSettings.Default.BitsPerSample != bits 
                        || UserSettings.Default.Channels != channels
                        || (int)UserSettings.Default.SampleRate != sampleRate)
                    {
                        soundFile.G(UserSettings.Default.BitsPerSample, UserSettings.Default.Channels, (int)UserSettings.Default.SampleRate);
                    }
                
                    soundFile.G(out bits, out channels, out sampleRate);

                    // Playback goes ahead only for 16-bit, 44100 Hz data with the configured
                    // channel count. Any other format plays nothing, but the finally block still
                    // runs.
                    if (16 == bits)
                    {
                        if (UserSettings.Default.Channels == channels)
                        {
                            if (44100 == sampleRate)
                            {
                                // The buffer holds two seconds of audio: 44100 * 2 * 2 * 2 = 352800
                                // bytes with two channels. m_RiffBuffPtr is twice that size.
                                int size = sampleRate * channels * (bits / 8) * 2;
                                buffer = new byte[size];
                                m_RiffBuffPtr = new byte[size * 2];
                                byte[] silence = new byte[size];
                            
                                if (bufferHandle.IsAllocated)
                                {
                                    bufferHandle.Free();
                                }

                                bufferHandle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
                                if (m_RiffHandle.IsAllocated)
                                {
                                    m_RiffHandle.Free();
                                }
                                m_RiffHandle = GCHandle.Alloc(m_RiffBuffPtr, GCHandleType.Pinned);

                                ScriptController.Current.RaiseSelectRangeRequested(this, sentence.Start, sentence.End - sentence.Start + 1, true);
                                img = ScriptController.Current.RaiseThumbnailRequested(this, clipStart, 320, 240);
                                ScriptController.Current.RaiseFrameChanged(this, img);
                                ScriptController.Current.RaiseLocationChanged(this, clipStart);
                                // Reading goes through clipReadCallback, which SpeakSentence sets
                                // to OnClipDataRead before calling this method.
                                if (soundFile.G(bufferHandle.AddrOfPinnedObject(), size, clipReadCallback))
                                {
                                    // OnClipDataRead sets clipDoneEvent on the final zero-byte
                                    // read, and WaitOne blocks until then.
                                    clipDoneEvent = new AutoResetEvent(false);
                                    if (soundFile.bin())
                                    {
                                        clipDoneEvent.WaitOne();
                                        soundFile.Z();
                                        bufferHandle.Free();
                                    }
                                    // Bytes still below the quarter-second threshold remain in
                                    // m_RiffBuffPtr and are sent here.
                                    if (m_RIFFBuffPtrPos > 0)
                                    {
                                        mySin.G(m_RiffHandle.AddrOfPinnedObject(), (int)m_RIFFBuffPtrPos);
                                        m_RIFFBuffPtrPos = 0;
                                    }

                                    // howLong is the clip duration left since clipStartTime. The
                                    // loop keeps moving the position until it reaches zero.
                                    TimeSpan t1 = DateTime.Now - clipStartTime;
                                    int howLong = (int)(clipDuration - t1.TotalMilliseconds);
                                    while (howLong > 0)
                                    {
                                        double percentage = t1.TotalMilliseconds / clipDuration;
                                        int position = (int)(((clipEnd - clipStart) * percentage) + clipStart);
                                        UpdateSubtitle(position);
                                        img = ScriptController.Current.RaiseThumbnailRequested(this, position, 320, 240);
                                        ScriptController.Current.RaiseFrameChanged(this, img);
                                        ScriptController.Current.RaiseLocationChanged(this, position);
                                        t1 = DateTime.Now - clipStartTime;
                                        howLong = (int)(clipDuration - t1.TotalMilliseconds);
                                        int sleepTime = Math.Min(howLong, 60);
                                        if (sleepTime > 0)
                                        {
                                            Thread.Sleep(sleepTime);
                                        }
                                    }
                                
                                    // silence is all zeros, so 4800 zero bytes are sent after the
                                    // clip, followed by a 60 ms pause.
                                    silence.CopyTo(m_RiffBuffPtr, 0);
                                    mySin.G(m_RiffHandle.AddrOfPinnedObject(), 4800);
                                    Thread.Sleep(60);

                                    // The last update places the position at clipEnd.
                                    img = ScriptController.Current.RaiseThumbnailRequested(this, clipEnd, 320, 240);
                                    ScriptController.Current.RaiseFrameChanged(this, img);
                                    ScriptController.Current.RaiseLocationChanged(this, clipEnd);
                                    m_RiffHandle.Free();
                                }
                            }

                        }
                    }
                }
                finally
                {
                    // soundFile.G() runs whenever the clip opened, even when the format check
                    // failed or playback was stopped during the clip.
                    soundFile.G();
                    if (clipDoneEvent != null)
                    {
                        clipDoneEvent.Close();
                        clipDoneEvent = null;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the subtitle for a text position. A new one is fetched only when the position
        /// passes the end of the current one, so repeated calls within a subtitle do nothing.
        /// </summary>
        void UpdateSubtitle(int position)
        {
            if (works.ShowSubtitles)
            {
                // A new subtitle is fetched only once position reaches _idxOfCurSpeechTokenEnd, the
                // end of the subtitle shown.
                if (position >= _idxOfCurSpeechTokenEnd)
                {
                    // Starting one character before position lets GetSubtitle begin reading right
                    // at position.
                    _idxOfCurSpeechTokenEnd = position - 1;
                    string text = String.Empty;
                    // No subtitle is read when position + 1 is at or past the end of playLine. The
                    // text stays empty, and StringTable.G(2268) is shown instead.
                    if (playLine.Length > position + 1)
                    {
                        // GetSubtitle reads from _idxOfCurSpeechTokenEnd and moves it.
                        // _idxOfCurSpeechToken becomes the subtitle start and
                        // _idxOfCurSpeechTokenEnd its end.
                        text = VoiceTools.GetSubtitle(playLine, ref _idxOfCurSpeechTokenEnd);
                    }
                    if (text.Length > 0)
                    {
                        // For example, if GetSubtitle leaves the index at 49 and returns 20
                        // characters, the subtitle covers 50..70, and calls with positions below
                        // 70 change nothing.
                        _idxOfCurSpeechToken = _idxOfCurSpeechTokenEnd + 1;
                        _idxOfCurSpeechTokenEnd = _idxOfCurSpeechToken + text.Length;
                        text = text.Trim();
                        // Text starting with either marker is replaced by StringTable.G(2268), the same
                        // text shown when nothing is found.
                        if (text.StartsWith(StringTable.G(2214)) || text.StartsWith(StringTable.G(2243)))
                        {
                            text = StringTable.G(2268);
                        }
                        if (text.Length > 0)
                        {
                            ScriptController.Current.RaiseSubtitleChanged(this, text);
                        }
                    }
                    else
                    {
                        ScriptController.Current.RaiseSubtitleChanged(this, StringTable.G(2268));
                    }
                }
            }
            else
            {
                // With subtitles turned off, every call sends an empty subtitle.
                ScriptController.Current.RaiseSubtitleChanged(this, String.Empty);
            }
        }

        void LookUpItemVoice(BaseScriptItem item, bool force)
        {
            Guid characterID = VoiceTools.NarratorId;
            if (ScriptElementType.Dialogue == item.ElementType
                || force
                || works.SpeakNarration)
            {
                if (ScriptElementType.Dialogue == item.ElementType)
                {
                    characterID = (item as DialogueScriptItem).CharacterID;
                }
                VoiceItem voice = this.GetCharacter(characterID).Voice;
            }
        }

        void FindInEditor(object sender, string text, int start, int end)
        {
            if (this.InvokeRequired)
            {
                // The call is re-posted to the UI thread without waiting, and the editor search
                // runs there.
                this.BeginInvoke(new TextRangeChangedHandler(this.FindInEditor), new object[] { sender, text, start, end });
            }
            else
            {
                this.scriptEditor.Find(text, start, end, RichTextBoxFinds.None);
            }
        }

        void SelectRange(object sender, int start, int length, bool flag)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new SelectRangeHandler(this.SelectRange), new object[] { sender, start, length, flag });
            }
            else
            {
                // The editor takes focus before the selection is made.
                if (!scriptEditor.Focused)
                {
                    scriptEditor.Focus();
                }

                scriptEditor.SelectText(start, length, flag);
            }
        }

        public void EstimateTotalSpeechTime()
        {
            int totalTime = 0;
            // Only dialogue items are measured, each with the voice of its character.
            foreach (BaseScriptItem bsi in scriptData.Actions)
            {
                if (bsi.ElementType == ScriptElementType.Dialogue)
                {
                    
                    DialogueScriptItem dlg = (DialogueScriptItem)bsi;
                    CharacterItem ch = ScriptController.Current.RaiseCharacterRequested(this, dlg.CharacterID);
                    // Offsets in scriptData.Actions must match scriptEditor.Text, or Substring
                    // throws.
                    string txt = scriptEditor.Text.Substring(bsi.AbsoluteStart, bsi.AbsoluteEnd - bsi.AbsoluteStart);
                    totalTime += EstimateSpeechTime(txt, ch.Voice);
                }
            }
        }

        /// <summary>
        /// Estimates speaking time by synthesizing text into memory and measuring the PCM. Any
        /// exception returns 0.
        /// </summary>
        public int EstimateSpeechTime(string text, VoiceItem voice)
        {
            int estimatedTime = 0;
            SpeechSynthesizer spSynth = new SpeechSynthesizer();
            try
            {
                spSynth.Rate = voice.Speed;
                // The voice volume is scaled by m_setVolumeTo and capped at 100, the top of the
                // synthesizer's range.
                spSynth.Volume = Math.Min((int)(voice.Volume * this.m_setVolumeTo), 100);
                TtsVoice npVoice = voiceManagement.FindVoice(voice.TTSVoiceID);
                // An unknown voice ID falls back to m_WorkingSpeechSynthRef, as in synthesis.
                if (npVoice == null)
                {
                    npVoice = m_WorkingSpeechSynthRef;
                }
                VoiceInfo vInfo = VoiceTools.FindInstalledVoice(spSynth, npVoice.Id);
                spSynth.SelectVoice(vInfo.Name);
                using (MemoryStream memStream = new MemoryStream())
                {
                    spSynth.SetOutputToWaveStream(memStream);
                    spSynth.SpeakSsml(Pronunciations.Dictionary.CreateSsml(text, vInfo.Culture.Name));
                    memStream.Seek(0, SeekOrigin.Begin);
                    using (MemoryStream ms = VoiceTools.ConvertToPcm(1, memStream))
                    {
                        ms.Seek(0, SeekOrigin.Begin);
                        byte[] samples = ms.ToArray();

                        int size = samples.Length;
                        // Trailing zero bytes are dropped and a tail of 11025 bytes is added, or
                        // 22050 when the whole result is under 88100 bytes, but never beyond the
                        // real length.
                        for (int i = samples.Length - 1; i >= 0; --i)
                        {
                            if (0 != samples[i])
                            {
                                int xtra = 11025;
                                if (samples.Length < 88100)
                                {
                                    xtra = 22050;
                                }
                                size = i + xtra;
                                size = Math.Min(size, samples.Length);
                                break;
                            }
                        }

                        // For example, with the last nonzero byte at 66149 of 80000, the size is
                        // capped at 80000, which gives 1814 ms at 44100 bytes per second.
                        estimatedTime = (int)((double)size / 44100 * 1000);
                    }
                }
            }
            catch
            {
            }
            finally
            {
                spSynth.Dispose();
            }

            return estimatedTime;
        }

        /// <summary>
        /// Synthesizes one sentence with the given voice and returns 16-bit PCM sized to the audio
        /// plus padding. The milliseconds argument receives that length in milliseconds. The result
        /// is null if synthesis fails before the buffer is allocated.
        /// </summary>
        byte[] SynthesizeSentence(SentenceItem sentence, VoiceItem voice, int padding, ref int milliseconds)
        {
            milliseconds = 0;
            byte[] pcm = null;
            SpeechSynthesizer spSynth = new SpeechSynthesizer();
            try
            {
                // Speed plus _rateStep is clamped to the synthesizer's -10..10 range. For example,
                // a speed of 8 with a step of 5 gives 10.
                spSynth.Rate = Math.Max(-10, Math.Min(10, voice.Speed + _rateStep));
                // volume may exceed 100. The synthesizer gets at most 100, and any excess is
                // applied later as gain, so 150 plays at 100 with a gain of 1.5.
                int volume = (int)(voice.Volume * this.m_setVolumeTo);
                spSynth.Volume = Math.Min(volume, 100);
                char[] separators = new char[] { ' ', '-', '\t' };
                string[] words = sentence.Text.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                // _rateAdjustCharCount counts every synthesized word, split on space, hyphen and tab.
                _rateAdjustCharCount += words.Length;
                TtsVoice npVoice = voiceManagement.FindVoice(voice.TTSVoiceID);
                // An unknown voice ID falls back to m_WorkingSpeechSynthRef.
                if (npVoice == null)
                {
                    npVoice = m_WorkingSpeechSynthRef;
                    // The prompt is shown only when both FindStartupOption(16) and
                    // FindStartupOption(17) are negative.
                    if (MainForm.FindStartupOption(16) < 0 && MainForm.FindStartupOption(17) < 0)
                    {
                        ErrorDialog dialog = new ErrorDialog(String.Concat(StringTable.G(7846), voice.TTSVoiceID, StringTable.G(7949), voice.Name));
                        dialog.ShowDialog();
                    }
                }
                else if (MainForm.FindStartupOption(16) < 0 && MainForm.FindStartupOption(17) < 0)
                {
                    ErrorDialog dialog = new ErrorDialog(String.Concat(StringTable.G(7972), npVoice.Id, StringTable.G(7949), npVoice.Name));
                    dialog.ShowDialog();
                }
                VoiceInfo vInfo = VoiceTools.FindInstalledVoice(spSynth, npVoice.Id);
                spSynth.SelectVoice(vInfo.Name);
                string spokenText = sentence.Text;
                bool insideTag = false;
                // For a RegVoice voice the text is rebuilt word by word with StringTable.G(2178)
                // between words, which replaces the original spaces, hyphens and tabs.
                // Messages.VOICE_LICENSE_NAG is inserted after a chosen word. No insertion is made
                // while inside a span opened by StringTable.G(2165) and closed by
                // StringTable.G(2168) or StringTable.G(2173).
                if (voice.RegVoice)
                {
                    nu += words.Length;
                    // This branch needs nu above 15 after adding the word count and fewer than 15
                    // words. It inserts once, after a word picked with nz.Next, and resets nu. A
                    // sentence of exactly 15 words takes neither branch.
                    if (nu > 15 && words.Length < 15)
                    {
                        spokenText = String.Empty;
                        int nagIndex = nz.Next(words.Length);
                        for (int i = 0; i < words.Length; i++)
                        {
                            string word = words[i];
                            if (!insideTag && word.Contains(StringTable.G(2165)))
                            {
                                insideTag = true;
                            }
                            else if (insideTag && (word.Contains(StringTable.G(2168)) || word.Contains(StringTable.G(2173))))
                            {
                                insideTag = false;
                            }
                            spokenText = String.Concat(spokenText, word, StringTable.G(2178));
                            if (i == nagIndex && !insideTag)
                            {
                                spokenText = String.Concat(spokenText, StringTable.G(2178), Messages.VOICE_LICENSE_NAG, StringTable.G(2178));
                            }
                        }
                        nu = 0;
                    }
                    else if (words.Length > 15)
                    {
                        spokenText = String.Empty;
                        int nagIndex = -1;
                        for (int i = 0; i < words.Length; i++)
                        {
                            string word = words[i];
                            if (!insideTag && word.Contains(StringTable.G(2165)))
                            {
                                insideTag = true;
                            }
                            else if (insideTag && (word.Contains(StringTable.G(2168)) || word.Contains(StringTable.G(2173))))
                            {
                                insideTag = false;
                            }
                            spokenText = String.Concat(spokenText, word, StringTable.G(2178));
                            // Every 15 words a new insertion index is picked within the next 15
                            // words. A pick past the last word adds nothing.
                            if (i % 15 == 0)
                            {
                                nagIndex = nz.Next(15) + i;
                            }
                            if (nagIndex != -1 && nagIndex < words.Length && i == nagIndex && !insideTag)
                            {
                                spokenText = String.Concat(spokenText, StringTable.G(2178), Messages.VOICE_LICENSE_NAG, StringTable.G(2178));
                            }
                        }
                    }
                }
                using (MemoryStream memStream = new MemoryStream())
                {
                    spSynth.SetOutputToWaveStream(memStream);
                    string ssml = Pronunciations.Dictionary.CreateSsml(spokenText, vInfo.Culture.Name);
                    spSynth.SpeakSsml(ssml);
                    memStream.Seek(0, SeekOrigin.Begin);
                    using (MemoryStream ms = VoiceTools.ConvertToPcm(1, memStream))
                    {
                        ms.Seek(0, SeekOrigin.Begin);
                        byte[] samples = ms.ToArray();
                        // When the SSML contains StringTable.G(2181) and synthesis produced under
                        // 100 bytes, the number after it, up to StringTable.G(2204), replaces
                        // samples with that many milliseconds of zeros. For example, 500 gives
                        // 22050 bytes.
                        if (ssml.Contains(StringTable.G(2181)))
                        {
                            int valueStart = ssml.IndexOf(StringTable.G(2181)) + 12;
                            int valueEnd = ssml.IndexOf(StringTable.G(2204), valueStart);
                            if (valueStart >= 0 && valueEnd > valueStart)
                            {
                                string value = ssml.Substring(valueStart, valueEnd - valueStart);
                                int silence = 0;
                                if (int.TryParse(value, out silence) && silence > 0 && samples.Length < 100)
                                {
                                    samples = new byte[silence * 44100 / 1000];
                                }
                            }
                        }

                        int sourceLength = samples.Length * UserSettings.Default.Channels;
                        int outputLength = sourceLength;
                        if (padding > 0)
                        {
                            outputLength += padding;
                        }
                        // For example, mono output with 44100 sample bytes and padding 5000 gives
                        // 49100 and 1113 ms. The buffer is twice that length in bytes.
                        milliseconds = (int)(outputLength / 44100d * 1000d / UserSettings.Default.Channels);
                        pcm = new byte[outputLength * 2];
                        int position = 0;
                        float gain = 1f;
                        if (volume > 100)
                        {
                            gain = volume / 100f;
                        }
                        int frameSize = 2 * UserSettings.Default.Channels;
                        // Each 16-bit source sample is written twice, at position and position+2,
                        // so one sample fills a 4-byte frame. With two channels the frame is
                        // written again. That is 4 bytes per sample for mono and 8 for stereo,
                        // exactly twice sourceLength, so the padding part of pcm stays zero.
                        for (int i = 0; i < sourceLength / frameSize; i++)
                        {
                            pcm[position] = samples[i * 2];
                            pcm[position + 2] = pcm[position];
                            position++;
                            pcm[position] = samples[i * 2 + 1];
                            pcm[position + 2] = pcm[position];
                            position += 3;
                            if (UserSettings.Default.Channels == 2)
                            {
                                pcm[position] = samples[i * 2];
                                pcm[position + 2] = pcm[position];
                                position++;
                                pcm[position] = samples[i * 2 + 1];
                                pcm[position + 2] = pcm[position];
                                position += 3;
                            }
                        }
                        // gain is 1 unless volume exceeded 100, so only the excess over the
                        // synthesizer cap is applied here.
                        VoiceTools.ApplyGain(ref pcm, pcm.Length, gain);
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                spSynth.Dispose();
            }

            // An exception after pcm is allocated returns the buffer filled only as far as the
            // copy reached.
            return pcm;
        }
    }
}
