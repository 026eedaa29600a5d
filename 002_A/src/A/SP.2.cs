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
    public sealed partial class SP : Form
    {
        public string PrimaryText { get; set; }

        public string SecondaryText { get; set; }

        /// <summary>
        /// Stops playback. ns is set so the loops exit, and playThread is interrupted to wake it from
        /// sleeps and waits. The wait for it is at most 250 ms before it is dropped.
        /// </summary>
        void StopPlayback(bool resetEditor)
        {
            if (playThread != null)
            {
                ns = true;
                playThread.Interrupt();
                bool joined = playThread.Join(250);
                playThread = null;
            }
            playTimer.Stop();
            playTimer.Enabled = false;
            levelMeter.LeftEnergy = 0f;
            levelMeter.RightEnergy = 0f;
            toolTip.SetToolTip( playButton, StringTable.G(7807));

            if (resetEditor)
            {
                scriptEditor.EndHighlight();
            }
        }
		
		/// <summary>
		/// Worker loop. It speaks sentences from playLineStart up to playLineStop, then uses up the rest of pq counted
		/// from pt. nm is true while it runs. Every exception, including the interrupt from StopPlayback, ends
		/// the loop quietly, and L() always runs.
		/// </summary>
		void PlayThreadProc()
        {
            nm = true;
            try
            {
                my.Clear();
                ResetSpeechTokenIndexes();
                YC workingSentence = BaseScriptItem.NextSentence(new YC(StringTable.G(1684), playLineStart, playLineStart), np);
                bool hitEndPoint = false;
                while (workingSentence != null && !ns && !hitEndPoint)
                {
                    workingSentence = _useSpokenAudio ? BaseScriptItem.ResolveVoiceOver(workingSentence) : workingSentence;
                    if (workingSentence.Kind == SentenceItemType.VoiceOver)
                    {
                        workingSentence.G = np.Substring(workingSentence.Start, workingSentence.Z - workingSentence.Start);
                    }
                    if (workingSentence.Z > playLineStop)
                    {
                        if (workingSentence.Kind != SentenceItemType.VoiceOver)
                        {
                            // A sentence crossing the end point playLineStop is cut at it. 40 characters
                            // ending at 120 with an end point of 110 keep 30 and end at 110, and the loop stops
                            // after that sentence.
                            int length = workingSentence.G.Length + (playLineStop - workingSentence.Z);
                            if (length <= 0)
                            {
                                workingSentence.G = String.Empty;
                            }
                            else
                            {
                                workingSentence.G = workingSentence.G.Substring(0, length);
                                workingSentence.Z = playLineStop;
                            }
                            hitEndPoint = true;
                        }
                    }
                    // Blank sentences are skipped.
                    if (workingSentence.G.Trim().Length > 0)
                    {
                        G(workingSentence);
                    }
                    workingSentence = BaseScriptItem.NextSentence(workingSentence, np);
                }
                if (pq > 0)
                {
                    TimeSpan time = DateTime.Now - pt;
                    // The remaining time is pq minus the time since pt. With none left the loop is
                    // skipped, so millisecondsLong is never zero inside it.
                    long milliseconds = (long)(pq - time.TotalMilliseconds);
                    int millisecondsLong = (int)milliseconds;
                    int processed = 0;
                    int increment = 30;
                    int percentRange = ps - pr;
                    while (milliseconds > 0)
                    {
                        // Percent runs from pr toward ps in 30 ms steps. With pr 20, ps 60 and
                        // 2000 ms left, 1000 ms processed gives 40.
                        int percent = (int)((float)processed / (float)millisecondsLong * percentRange + pr);
                        Z(percent);
                        Image img = ScriptController.Current.RaiseThumbnailRequested(this, (float)percent, 320, 240);
                        ScriptController.Current.RaiseFrameChanged(this, img);
                        ScriptController.Current.RaiseLocationChanged(this, percent);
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
                FreeBufferHandle();
            }
            no = null;
            ScriptController.Current.RaisePlaybackStopped(this);
            nm = false;
        }

        void Z(object sender, BaseScriptItem item)
        {
            // Marshals to the UI thread without waiting; the call returns before no is set.
            if (this.InvokeRequired)
            {
                ItemChangedHandler callback = new ItemChangedHandler(this.Z);
                IAsyncResult result = this.BeginInvoke(callback, new object[] { sender, item });
            }
            else
            {
                no = item;
                ShowPlayScriptItem();
            }
        }

        void G(YC sentence)
        {
            if (sentence.Kind != SentenceItemType.VoiceOver)
            {
                // Looks up the script item one character past the sentence start to get its
                // element type and character.
                BaseScriptItem focusargablah = scriptEditor.ItemAt(sentence.Start + 1);
                Guid characterID = VoiceTools.NarratorId;
                ScriptElementType elementType = ScriptElementType.Narration;
                if (focusargablah != null)
                {
                    elementType = focusargablah.ElementType;
                    if (ScriptElementType.Dialogue == elementType)
                    {
                        characterID = (focusargablah as DialogueScriptItem).CharacterID;
                    }
                }
                // Only dialogue with an assigned character is spoken, unless narration is switched
                // on.
                if ((ScriptElementType.Dialogue == elementType && characterID != VoiceTools.NarratorId) || mu.SpeakNarration)
                {
                    foreach (BaseScriptItem bsi in ScriptController.Current.RaiseSilentItemsRequested(this, sentence.Start, sentence.Z))
                    {
                        // Each item returned by bja over the sentence is overwritten with spaces.
                        // This keeps the text length, so offsets stay valid. An item starting
                        // before the sentence is clipped to it.
                        int count = bsi.AbsoluteEnd - bsi.AbsoluteStart;
                        int srcStart = bsi.AbsoluteStart - sentence.Start;
                        if (srcStart < 0)
                        {
                            count += srcStart;
                            srcStart = 0;
                        }
                        count = Math.Min(sentence.G.Length - srcStart, count);
                        string s = new string(' ', count);

                        char previous = '\0';
                        if (srcStart + count < sentence.G.Length)
                        {
                            previous = sentence.G[srcStart + count];
                        }
                        
                        sentence.G = sentence.G.Remove(srcStart, count);
                        sentence.G = sentence.G.Insert(srcStart, s);

                        // An item at the very start of the sentence moves the start past it, plus
                        // one when a newline follows it.
                        if (bsi.AbsoluteStart == sentence.Start)
                        {
                            if (bsi.AbsoluteEnd < sentence.Z)
                            {
                                sentence.Start = bsi.AbsoluteEnd;
                                if ('\n' == previous)
                                {
                                    sentence.Start += 1;
                                }
                                // The text loses the same characters, so its offsets stay those of
                                // the script counted from the start.
                                sentence.G = sentence.G.Substring(sentence.Start - bsi.AbsoluteStart);
                            }
                        }
                    }
                    // Nothing is left to say when the blanked items were all of it (a cue before a
                    // parenthetical).
                    if (sentence.G.Trim().Length == 0)
                    {
                        return;
                    }

                    List<BaseScriptItem> items = ScriptController.Current.RaisePronunciationItemsRequested(this, sentence.Start, sentence.Z);
                    foreach (PronunciationItem item in Pronunciations.Dictionary.FindItems(sentence.G))
                    {
                        // Dictionary words are matched case-insensitively, and the search resumes
                        // after each match.
                        int index = sentence.G.ToLower().IndexOf(item.Word.ToLower());
                        while (index != -1)
                        {
                            int start = index + sentence.Start;
                            int end = start + item.Word.Length;
                            bool goodToGo = true;
                            // A match that overlaps an existing item is skipped. An item ending
                            // exactly at the match start also blocks it.
                            foreach (PronunciationItem compare in items)
                            {
                                    if (compare.AbsoluteStart < end
                                        && compare.AbsoluteEnd >= start)
                                    {
                                        goodToGo = false;
                                    }
                            }

                            if (goodToGo)
                            {
                                // Only whole words count: a letter just before or after the match
                                // rejects it. startCompare is the index of the character before
                                // the match.
                                int endCompare = end - sentence.Start;
                                int startCompare = start - sentence.Start - 1;
                                bool goodToGo2 = true;
                                bool outOfBounds = endCompare >= sentence.G.Length;
                                bool outOfBounds2 = startCompare < 0;
                                if (!outOfBounds)
                                {
                                    if (Char.IsLetter(sentence.G[endCompare]))
                                    {
                                        goodToGo2 = false;
                                    }
                                }
                                if (goodToGo2 && !outOfBounds2)
                                {
                                    if (Char.IsLetter(sentence.G[startCompare]))
                                    {
                                        goodToGo2 = false;
                                    }
                                }
                                if (goodToGo2)
                                {
                                    PronunciationItem item2 = item.Clone() as PronunciationItem;
                                    item2.AbsoluteStart = start;
                                    item2.AbsoluteEnd = end;
                                    items.Add(item2);
                                }
                            }
                            index = sentence.G.ToLower().IndexOf(item.Word.ToLower(), index + item.Word.Length);
                        }
                    }
                    items.Sort();
                    int textLength = sentence.G.Length;
                    // Replacements run from the last item back, so earlier offsets stay valid when
                    // spoken forms differ in length.
                    for (int i = items.Count - 1; i >= 0; --i)
                    {
                        PronunciationItem item = items[i] as PronunciationItem;
                        string p = item.CreateVoiceText();
                        int location = item.AbsoluteStart - sentence.Start;
                        int length = item.AbsoluteEnd - item.AbsoluteStart;
                        if (location >= 0 && (location + length) <= textLength)
                        {
                            sentence.G = sentence.G.Remove(location, length);
                            sentence.G = sentence.G.Insert(location, p);
                        }
                    }

                    CharacterItem character = this.GetCharacter(characterID);
                    VoiceItem voice = character.Voice;
                    // Padding bytes leave room for effect tails. The base is 5000; each echo adds
                    // 10050 + DecayTime * 30000 and each reverb 5000 + ReverbFactor * 10000. One
                    // echo with decay 0.5 gives 30050. Padding grows only when the chain is
                    // rebuilt.
                    int maxWritten = 5000;
                    // The effect chain is rebuilt only when the character differs from nv.
                    if (nv == null
                        || character.ID != nv.ID)
                    {
                        nh.U(true);
                        nh.G(voice.PitchShift);
                        nh.O(voice.Timbre, voice.TimbreStrength);
                        nh.J();
                        foreach (EffectItem item in voice.Effects)
                        {
                            foreach (PostEffect postEffect in item.EffectsList)
                            {
                                nh.G(postEffect);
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
                        nh.G(voice.GlobalEQ);
                        nh.S(voice.TDMode);
                        nh.Z(voice.SpectralEnvelope);
                        nv = character;
                    }
                    // Dialogue is synthesized for standard and parenthetical-end sentences, and
                    // narration for anything but an act break.
                    if ((ScriptElementType.Dialogue == elementType
                        && (SentenceItemType.Standard == sentence.Kind || SentenceItemType.ParentheticalEnd == sentence.Kind))
                        || (characterID == VoiceTools.NarratorId && sentence.Kind != SentenceItemType.ActBreak))
                    {
                            string remainingText = sentence.G;
                            int written = 0;
                            byte[] xq = this.G(sentence, voice, maxWritten, ref written);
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
                            if (xq != null && xq.Length > 0 && !filter)
                            {
                                my.Add(new WP(focusargablah, xq, written,
                                    sentence.Start, sentence.Z));
                            }
                            // The queue is played and emptied per sentence.
                            if (my.Count > 0)
                            {
                                this.QueueAudio(my, voice);
                                my.Clear();
                            }
                    }
                }
            }
            else
            {
                new VoiceItem(StringTable.G(1684));
                nh.U(false);
                // nv is cleared so the next spoken sentence rebuilds the chain. pf is set before
                // playback so clip data arrives in bjx.
                nv = null;
                pf = bjx;
                Z(sentence);
            }
        }

        void bjx(int bytesRead)
        {
            // Zero bytes marks the end of the clip and releases the WaitOne in S.
            if (bytesRead == 0)
            {
                bool result = pg.Set();
            }
            else
            {
                if (!ns)
                {
                    // Chunks are appended to pj at pk until the quarter-second threshold sends
                    // them.
                    ph.CopyTo(pj, pk);
                    pk += bytesRead;
                    // totalLength is one second of output in bytes: at 44100 Hz, 2 channels and 16
                    // bits it is 176400. A block is sent once a quarter second, 44100 bytes, has
                    // built up.
                    int totalLength = (int)(UserSettings.Default.SampleRate * UserSettings.Default.Channels * (UserSettings.Default.BitsPerSample / 8));
                    if (pk >= (totalLength / 4))
                    {
                        VoiceTools.ApplyGain(ref pj, pk, nl);
                        // The wait is the block's play time less 60 ms; 44100 of 176400 bytes
                        // gives 250 - 60 = 190 ms.
                        long waitTime = (int)(((double)pk / totalLength) * 1000) - 60;
                        DateTime processingStart = DateTime.Now;
                        nh.G(pl.AddrOfPinnedObject(), (int)pk);
                        
                        // When nk is set and nh.a_ is false, the output is started and the method
                        // returns at once. The bytes were sent, so pk is cleared.
                        if (nk)
                        {
                            if (!nh.a_)
                            {
                                nh.Z();
                                nk = false;
                                pk = 0;
                                return;
                            }
                        }

                        int oldPos = pn;
                        int increment = pm;
                        TimeSpan psetspan = DateTime.Now - processingStart;
                        long psetTime = waitTime - (long)psetspan.TotalMilliseconds;
                        while (psetTime > 0)
                        {
                            TimeSpan processingTime = DateTime.Now - pu;
                            double percentage = processingTime.TotalMilliseconds / pp;
                            // Position moves linearly from pm to pn as the time since pu
                            // approaches pp.
                            int newPos = (int)(((oldPos - increment) * percentage) + increment);
                            Z(newPos);
                            Image img = ScriptController.Current.RaiseThumbnailRequested(this, (float)newPos, 320, 240);
                            ScriptController.Current.RaiseFrameChanged(this, img);
                            ScriptController.Current.RaiseLocationChanged(this, newPos);
                            int smallsleep = 60;
                            smallsleep = Math.Min((int)psetTime, 60);
                            if (smallsleep > 0)
                            {
                                Thread.Sleep(smallsleep);
                            }
                            psetspan = DateTime.Now - processingStart;
                            psetTime = waitTime - (long)psetspan.TotalMilliseconds;
                        }
                        pk = 0;
                    }
                }
            }
        }

        void Z(YC sentence)
        {
            if (sentence.FromArchive)
            {
                U(sentence);
            }
            else
            {
                S(sentence);
            }
        }
        
        void U(YC sentence)
        {
            // wordCount is the text range the clip covers. nx and nw are reset so subtitles start
            // again from this sentence.
            int wordCount = sentence.Z - sentence.Start;
            nx = -1;
            nw = -1;
            ScriptController.Current.RaiseSelectRangeRequested(this, sentence.Start, wordCount + 1, true);
            Z(sentence.Start);

            Image img = ScriptController.Current.RaiseThumbnailRequested(this, (float)sentence.Start, 320, 240);
            ScriptController.Current.RaiseFrameChanged(this, img);
            ScriptController.Current.RaiseLocationChanged(this, sentence.Start);
            
            
            ZipPathList na = new ZipPathList(m_);
            if (na.Contains(sentence.ClipFile))
            {
                int windowSize = 22050;
                int bufferSize = 44100 * 2;
                ph = new byte[bufferSize];
                byte[] assumingStereo = new byte[bufferSize];
                if (pi.IsAllocated)
                {
                    pi.Free();
                }

                pi = GCHandle.Alloc(ph, GCHandleType.Pinned);
                Stream stream = null;
                try
                {
                
                    MemoryStream ms = na.Read(sentence.ClipFile);
                    if (ms != null)
                    {
                        if (A.SoundClips.IsWave(ms))
                        {
                            stream = A.SoundClips.DecodeToPcm(ms, 1, UserSettings.Default.BitsPerSample, UserSettings.Default.Channels, UserSettings.Default.SampleRate);

                            stream.Seek(0, SeekOrigin.Begin);
                            // Duration in ms, assuming 176400 bytes per second (88200 * 2); 1764000
                            // bytes give 10000 ms.
                            long duration = stream.Length * 1000 / 88200 / 2;
                            long total = 0;
                            float percentage = 0;
                            DateTime startTime = DateTime.Now;

                            // The clip is fed in chunks of 22050 bytes, an eighth of a second at that
                            // rate, with a 60 ms pause after each.
                            int read = stream.Read(ph, 0, windowSize);
                            TimeSpan elapsed;
                            while (read > 0)
                            {
                                VoiceTools.ApplyGain(ref ph, read, nl);
                                nh.G(pi.AddrOfPinnedObject(), read);
                            
                                bool stopped = false;
                                if (nk)
                                {
                                    if (!nh.a_)
                                    {
                                        nh.Z();
                                        nk = false;
                                        stopped = true;
                                    }
                                }
                                if (!stopped)
                                {
                                    Thread.Sleep(60);
                                }
                                read = stream.Read(ph, 0, windowSize);
                                total += read;
                                int position = (int)(percentage * wordCount) + sentence.Start;
                                Z(position);
                                img = ScriptController.Current.RaiseThumbnailRequested(this, (float)position, 320, 240);
                                ScriptController.Current.RaiseFrameChanged(this, img);
                                ScriptController.Current.RaiseLocationChanged(this, position);
                                percentage = (float)((DateTime.Now - startTime).TotalMilliseconds / duration);
                            }

                            // assumingStereo is all zeros, so this sends 4800 bytes of silence after
                            // the clip.
                            assumingStereo.CopyTo(ph, 0);
                            nh.G(pi.AddrOfPinnedObject(), 4800);

                            elapsed = DateTime.Now - startTime;
                            // Keeps the highlight moving until the clip's computed duration has
                            // passed.
                            while (elapsed.TotalMilliseconds < duration)
                            {
                                int position = (int)(percentage * wordCount) + sentence.Start;
                                Z(position);
                                percentage = (float)(elapsed.TotalMilliseconds / duration);
                            
                                img = ScriptController.Current.RaiseThumbnailRequested(this, (float)position, 320, 240);
                                ScriptController.Current.RaiseFrameChanged(this, img);
                                ScriptController.Current.RaiseLocationChanged(this, position);

                                Thread.Sleep(60);
                                elapsed = DateTime.Now - startTime;
                            }
                            img = ScriptController.Current.RaiseThumbnailRequested(this, (float)sentence.Z, 320, 240);
                            ScriptController.Current.RaiseFrameChanged(this, img);
                            ScriptController.Current.RaiseLocationChanged(this, sentence.Z);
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
                    pi.Free();
                }
            }
        }

        void S(YC sentence)
        {
            Image img = null;
            SO so = new SO();
            if (so.G(sentence.ClipFile))
            {
                try
                {
                    pm = sentence.Start;
                    pn = sentence.Z;
                    po = (float)pm;
                    pp = so.bio();
                    pu = DateTime.Now;
                    int bits, channels, sampleRate;
                    so.G(out bits, out channels, out sampleRate);
                    // A clip whose format differs from the output is converted, then its format is
                    // read again. Only 16-bit, 44100 Hz clips with the output's channel count are
                    // played.
                    if (UserSettings.Default.BitsPerSample != bits 
                        || UserSettings.Default.Channels != channels
                        || (int)UserSettings.Default.SampleRate != sampleRate)
                    {
                        bool result = so.G(UserSettings.Default.BitsPerSample, UserSettings.Default.Channels, (int)UserSettings.Default.SampleRate);
                    }
                
                    so.G(out bits, out channels, out sampleRate);

                    if (16 == bits)
                    {
                        if (UserSettings.Default.Channels == channels)
                        {
                            if (44100 == sampleRate)
                            {
                                // The buffer holds two seconds of audio: 44100 * 2 * 2 * 2 = 352800
                                // bytes with two channels. pj is twice that size.
                                int size = sampleRate * channels * (bits / 8) * 2;
                                ph = new byte[size];
                                pj = new byte[size * 2];
                                byte[] assumingStereo = new byte[size];
                            
                                if (pi.IsAllocated)
                                {
                                    pi.Free();
                                }

                                pi = GCHandle.Alloc(ph, GCHandleType.Pinned);
                                if (pl.IsAllocated)
                                {
                                    pl.Free();
                                }
                                pl = GCHandle.Alloc(pj, GCHandleType.Pinned);

                                ScriptController.Current.RaiseSelectRangeRequested(this, sentence.Start, sentence.Z - sentence.Start + 1, true);
                                img = ScriptController.Current.RaiseThumbnailRequested(this, (float)pm, 320, 240);
                                ScriptController.Current.RaiseFrameChanged(this, img);
                                ScriptController.Current.RaiseLocationChanged(this, pm);
                                if (so.G(pi.AddrOfPinnedObject(), size, pf))
                                {
                                    // bjx sets pg on the final zero-byte read, and WaitOne blocks
                                    // until then.
                                    pg = new AutoResetEvent(false);
                                    if (so.bin())
                                    {
                                        bool result = pg.WaitOne();
                                        so.Z();
                                        pi.Free();
                                    }
                                    // Bytes still below the quarter-second threshold remain in pj and
                                    // are sent here.
                                    if (pk > 0)
                                    {
                                        nh.G(pl.AddrOfPinnedObject(), (int)pk);
                                        pk = 0;
                                    }

                                    TimeSpan t1 = DateTime.Now - pu;
                                    int howLong = (int)(pp - t1.TotalMilliseconds);
                                    while (howLong > 0)
                                    {
                                        double percentage = t1.TotalMilliseconds / pp;
                                        int position = (int)(((pn - pm) * percentage) + pm);
                                        Z(position);
                                        img = ScriptController.Current.RaiseThumbnailRequested(this, (float)position, 320, 240);
                                        ScriptController.Current.RaiseFrameChanged(this, img);
                                        ScriptController.Current.RaiseLocationChanged(this, position);
                                        t1 = DateTime.Now - pu;
                                        howLong = (int)(pp - t1.TotalMilliseconds);
                                        int sleptAlready = 60;
                                        sleptAlready = Math.Min(howLong, 60);
                                        if (sleptAlready > 0)
                                        {
                                            Thread.Sleep(sleptAlready);
                                        }
                                    }
                                
                                    assumingStereo.CopyTo(pj, 0);
                                    nh.G(pl.AddrOfPinnedObject(), 4800);
                                    Thread.Sleep(60);

                                    img = ScriptController.Current.RaiseThumbnailRequested(this, (float)pn, 320, 240);
                                    ScriptController.Current.RaiseFrameChanged(this, img);
                                    ScriptController.Current.RaiseLocationChanged(this, pn);
                                    pl.Free();
                                }
                            }

                        }
                    }
                }
                finally
                {
                    // so.G() runs whenever the clip opened, even when the format check failed or
                    // playback was stopped during the clip.
                    so.G();
                    if (pg != null)
                    {
                        pg.Close();
                        pg = null;
                    }
                }
            }
        }

        void Z(int position)
        {
            if (mu.ShowSubtitles)
            {
                // A new subtitle is fetched only once position reaches nx, the end of the subtitle
                // shown.
                if (position >= nx)
                {
                    nx = position - 1;
                    string text = String.Empty;
                    if (np.Length > position + 1)
                    {
                        // GetSubtitle reads from nx and moves it. nw becomes the subtitle start and nx
                        // its end.
                        text = VoiceTools.GetSubtitle(np, ref nx);
                    }
                    if (text.Length > 0)
                    {
                        nw = nx + 1;
                        nx = nw + text.Length;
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
                // With subtitles off, the line is cleared on every call.
                ScriptController.Current.RaiseSubtitleChanged(this, String.Empty);
            }
        }

        void G(BaseScriptItem item, bool force)
        {
            Guid characterID = VoiceTools.NarratorId;
            if (ScriptElementType.Dialogue == item.ElementType
                || force
                || mu.SpeakNarration)
            {
                if (ScriptElementType.Dialogue == item.ElementType)
                {
                    characterID = (item as DialogueScriptItem).CharacterID;
                }
                VoiceItem voice = this.GetCharacter(characterID).Voice;
            }
        }

        void Z(object sender, string text, int start, int end)
        {
            if (this.InvokeRequired)
            {
                TextRangeChangedHandler callback = new TextRangeChangedHandler(this.Z);
                this.BeginInvoke(callback, new object[] { sender, text, start, end });
            }
            else
            {
                RichTextBoxFinds options = RichTextBoxFinds.None;
                int index = this.scriptEditor.Find(text, start, end, options);
            }
        }

        void Z(object sender, int start, int length, bool flag)
        {
            if (this.InvokeRequired)
            {
                SelectRangeHandler callback = new SelectRangeHandler(this.Z);
                this.BeginInvoke(callback, new object[] { sender, start, length, flag });
            }
            else
            {
                if (!scriptEditor.Focused)
                {
                    scriptEditor.Focus();
                }

                scriptEditor.SelectText(start, length, flag);
            }
        }

        public void GD()
        {
            int totalTime = 0;
            foreach (BaseScriptItem bsi in mx.Actions)
            {
                if (bsi.ElementType == ScriptElementType.Dialogue)
                {
                    
                    DialogueScriptItem dlg = (DialogueScriptItem)bsi;
                    CharacterItem ch = ScriptController.Current.RaiseCharacterRequested(this, dlg.CharacterID);
                    // Offsets in mx.j_ must match rj.Text, or Substring throws.
                    string txt = scriptEditor.Text.Substring(bsi.AbsoluteStart, bsi.AbsoluteEnd - bsi.AbsoluteStart);
                    int speechTime = G(txt, ch.Voice);
                    totalTime += speechTime;
                }
            }
        }

        /// <summary>
        /// Estimates speaking time in ms by synthesizing into memory with the voice's rate and
        /// volume.
        /// </summary>
        public int G(string text, VoiceItem voice)
        {
            int estimatedTime = 0;
            SpeechSynthesizer spSynth = new SpeechSynthesizer();
            try
            {
                spSynth.Rate = voice.Speed;
                // The voice volume is scaled by nl and capped at 100, the top of the synthesizer's
                // range.
                int volume = (int)(voice.Volume * this.nl);
                spSynth.Volume = Math.Min(volume, 100);
                NP npVoice = voiceManagement.FindVoice(voice.TTSVoiceID);
                // An unknown voice ID falls back to ng, as in synthesis.
                if (npVoice == null)
                {
                    npVoice = m_WorkingSpeechSynthRef;
                }
                VoiceInfo vInfo = VoiceTools.FindInstalledVoice(spSynth, npVoice.Z);
                spSynth.SelectVoice(vInfo.Name);
                using (MemoryStream memStream = new MemoryStream())
                {
                    spSynth.SetOutputToWaveStream(memStream);
                    spSynth.SpeakSsml(Pronunciations.Dictionary.CreateSsml(text, vInfo.Culture.Name));
                    long pos = memStream.Seek(0, SeekOrigin.Begin);
                    using (MemoryStream ms = VoiceTools.ConvertToPcm(1, memStream))
                    {
                        ms.Seek(0, SeekOrigin.Begin);
                        byte[] tackleMe = ms.ToArray();

                        int size = tackleMe.Length;
                        // Trailing zero bytes are trimmed. A tail of 11025 bytes is kept after the
                        // last nonzero byte, or 22050 for output under 88100 bytes, never past the
                        // end. All-zero output keeps its full length.
                        for (int i = tackleMe.Length - 1; i >= 0; --i)
                        {
                            if (0 != tackleMe[i])
                            {
                                int xtra = 11025;
                                if (tackleMe.Length < 88100)
                                {
                                    xtra = 22050;
                                }
                                size = i + xtra;
                                size = Math.Min(size, tackleMe.Length);
                                break;
                            }
                        }

                        // The estimate treats 44100 bytes as one second, so 88200 bytes give 2000
                        // ms. Any failure returns 0.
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

        byte[] G(YC sentence, VoiceItem voice, int padding, ref int milliseconds)
        {
            milliseconds = 0;
            byte[] xq = null;
            SpeechSynthesizer spSynth = new SpeechSynthesizer();
            try
            {
                spSynth.Rate = Math.Max(-10, Math.Min(10, voice.Speed + _rateStep));
                int volume = (int)(voice.Volume * this.nl);
                spSynth.Volume = Math.Min(volume, 100);
                char[] separators = new char[] { ' ', '-', '\t' };
                string[] words = sentence.G.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                // nt counts every synthesized word, split on space, hyphen and tab.
                _rateAdjustCharCount += words.Length;
                NP npVoice = voiceManagement.FindVoice(voice.TTSVoiceID);
                // An unknown voice ID falls back to ng.
                if (npVoice == null)
                {
                    npVoice = m_WorkingSpeechSynthRef;
                    // The prompt is shown only when both SP.G(16) and SP.G(17) are negative.
                    if (SP.FindStartupOption(16) < 0 && SP.FindStartupOption(17) < 0)
                    {
                        ErrorDialog dialog = new ErrorDialog(String.Concat(StringTable.G(7846), voice.TTSVoiceID, StringTable.G(7949), voice.Name));
                        dialog.ShowDialog();
                    }
                }
                else if (SP.FindStartupOption(16) < 0 && SP.FindStartupOption(17) < 0)
                {
                    ErrorDialog dialog = new ErrorDialog(String.Concat(StringTable.G(7972), npVoice.Z, StringTable.G(7949), npVoice.G));
                    DialogResult answer = dialog.ShowDialog();
                }
                VoiceInfo vInfo = VoiceTools.FindInstalledVoice(spSynth, npVoice.Z);
                spSynth.SelectVoice(vInfo.Name);
                string spokenText = sentence.G;
                bool insideTag = false;
                if (voice.RegVoice)
                {
                    nu += words.Length;
                    // nu carries the word count across calls. Once more than 15 words have built
                    // up, a short sentence gets one notice after a random word and the count
                    // restarts. A sentence of exactly 15 words takes neither branch.
                    if (nu > 15 && words.Length < 15)
                    {
                        spokenText = String.Empty;
                        int nagIndex = nz.Next(words.Length);
                        for (int i = 0; i < words.Length; i++)
                        {
                            string word = words[i];
                            // The notice is never inserted while between an opening marker and a
                            // closing marker.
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
                            if (i % 15 == 0)
                            {
                                // Each block of 15 words gets one notice at a random offset within
                                // the block. Offsets past the last word are dropped, and nu is not
                                // reset in this branch.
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
                    long pos = memStream.Seek(0, SeekOrigin.Begin);
                    using (MemoryStream ms = VoiceTools.ConvertToPcm(1, memStream))
                    {
                        ms.Seek(0, SeekOrigin.Begin);
                        byte[] samples = ms.ToArray();
                        if (ssml.Contains(StringTable.G(2181)))
                        {
                            // The value is read from 12 characters after the start of the marker
                            // up to the closing marker.
                            int valueStart = ssml.IndexOf(StringTable.G(2181)) + 12;
                            int valueEnd = ssml.IndexOf(StringTable.G(2204), valueStart);
                            if (valueStart >= 0 && valueEnd > valueStart)
                            {
                                string value = ssml.Substring(valueStart, valueEnd - valueStart);
                                int silence = 0;
                                // When a silence request produced under 100 bytes of audio, those
                                // bytes are replaced by zero bytes of the requested length; 500
                                // gives 500 * 44100 / 1000 = 22050 bytes.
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
                        // Duration in ms includes the padding. With two channels, 88200 sample
                        // bytes give a sourceLength of 176400. Adding padding 5000 gives 181400,
                        // and 181400 / 44100 * 1000 / 2 is about 2056 ms.
                        milliseconds = (int)(outputLength / 44100d * 1000d / UserSettings.Default.Channels);
                        xq = new byte[outputLength * 2];
                        int position = 0;
                        float gain = 1f;
                        // The synthesizer volume is capped at 100, so any excess is applied
                        // afterwards as gain; a scaled volume of 150 gives gain 1.5.
                        if (volume > 100)
                        {
                            gain = volume / 100f;
                        }
                        int frameSize = 2 * UserSettings.Default.Channels;
                        // Each 16-bit source sample is written twice, at position and position+2,
                        // so one sample fills a 4-byte frame. With two channels the frame is
                        // written again. That is 4 bytes per sample for mono and 8 for stereo,
                        // exactly twice sourceLength, so the padding part of xq stays zero.
                        for (int i = 0; i < sourceLength / frameSize; i++)
                        {
                            xq[position] = samples[i * 2];
                            xq[position + 2] = xq[position];
                            position++;
                            xq[position] = samples[i * 2 + 1];
                            xq[position + 2] = xq[position];
                            position += 3;
                            if (UserSettings.Default.Channels == 2)
                            {
                                xq[position] = samples[i * 2];
                                xq[position + 2] = xq[position];
                                position++;
                                xq[position] = samples[i * 2 + 1];
                                xq[position + 2] = xq[position];
                                position += 3;
                            }
                        }
                        VoiceTools.ApplyGain(ref xq, xq.Length, gain);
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

            return xq;
        }
    }
}
