/*
 * Turns a screenplay script into an audio file, and optionally a video file, sentence by sentence.
 * Open must succeed first: it keeps the script, cast and options, builds the TTS voice table,
 * creates the writer, checks the sample format and opens the output for the chosen mode. Render
 * then walks the script's sentences. Speech sentences are synthesized with SpeechSynthesizer after
 * silent-item blanking and pronunciation substitution, duplicated into a pinned buffer and
 * written. Voice-over sentences stream a sound clip from a file decoder or from the project
 * archive. Both paths advance elapsedTime, which RenderFrames uses to time subtitle and thumbnail
 * frames; Cancel sets a flag that Render and the decode callback both check.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading;
using System.Speech.Synthesis;

using ZalriDor.ScreenplayViewer;
using ZalriDor.ScreenplayViewer.MediaTrack;
using ZalriDor.ScreenplayViewer.ProjectHandling;
using ZalriDor.SVGlue;
using SBZipUtil;

namespace A
{

    /// <summary>
    /// Renders a script to the output in two steps: Open opens the writer and output, then Render
    /// renders every sentence. Cancel cancels between sentences.
    /// </summary>
    internal sealed class ScriptRenderer
    {
        /// <summary>
        /// Scales each voice's volume before synthesis and is the gain for clip audio in
        /// OnAudioDecoded, PlayArchivedSound and PlaySoundFile. The setter accepts any value.
        /// </summary>
        private float volumeScale = 1f;
        public float VolumeScale
        {
            get { return volumeScale; }
            set
            {
                    volumeScale = value;
                }
            }
            /// <summary>
            /// Each value picks its own branch in Open. Each branch passes a different final
            /// integer to writer.G: G 3, Z 4, U 5, S 1, W 2.
            /// </summary>
            public enum OutputMode
        {
            G = 0,
            Z = 1,
            U = 2,
            S = 3,
            W = 4
        }

        /// <summary>
        /// Set only by Cancel and never cleared here. Render checks it before each sentence, and
        /// OnAudioDecoded checks it before writing decoded audio.
        /// </summary>
        private bool cancelled = false;
        private ProjectOptions options = null;
        
        /// <summary>
        /// Character whose voice settings were last sent to the writer. Settings are re-sent only
        /// when the next speaking character differs. Open and the clip branch of RenderSentence
        /// reset this to null, which forces a re-send.
        /// </summary>
        private CharacterItem currentCharacter = null;

        /// <summary>
        /// Number of words spoken so far.
        /// </summary>
        private int wordCount = 0;
        /// <summary>
        /// Words spoken since the license notice was last inserted.
        /// </summary>
        private int wordsSinceNotice = 0;
        /// <summary>
        /// Seeded from the current millisecond. Used for the starting notice count in Open and for
        /// notice positions in RenderSentence.
        /// </summary>
        Random random = new Random(System.DateTime.Now.Millisecond);
        /// <summary>
        /// Bit depth of the exported video frames
        /// </summary>
        private int bitDepth = 24;

        /// <summary>
        /// Time left until the next clock tick, in 100-nano-sec.
        /// </summary>
        private long clockRemaining;

        /// <summary>
        /// In 100-ns ticks, 1,200,000,000 × 100 ns is 120 s of rendered speech between calls to
        /// VoiceTools.CollectGarbage().
        /// </summary>
        private const long ClockInterval = 1200000000L;

        /// <summary>
        /// Word threshold for notice insertion, and the block size for sentences longer than it.
        /// </summary>
        private const int NoticeInterval = 15;

        /// <summary>
        /// Extra bytes reserved for each echo effect. The effect's decay time times 30000 is added
        /// on top, so the effect tail fits in the audio buffer.
        /// </summary>
        private const int EchoFXlength = 10050;

        /// <summary>
        /// Extra bytes reserved for each reverb effect. The reverb factor times 10000 is added on
        /// top.
        /// </summary>
        private const int ReverbFXlength = 5000;

        private ScriptVoxData document;
        /// <summary>
        /// Created in Open. The finally block of Render calls writer.G() on it whenever it is
        /// non-null.
        /// </summary>
        private WO writer;

        /// <summary>
        /// video frame width.
        /// </summary>
        private int frameWidth = 320;
        /// <summary>
        /// video frame height.
        /// </summary>
        private int frameHeight = 240;
               
        private int scriptOffset = 0;

        /// <summary>
        /// Character range in scriptText of the subtitle now shown. Render resets both to -1, so
        /// the first video frame always fetches a subtitle.
        /// </summary>
        int subtitleStart = -1;
        int subtitleEnd = -1;

        /// <summary>
        /// Source of the TTS voice list that Open copies into voices.
        /// </summary>
        VoiceManagement castPanel;

        MediaTrackView mediaTrackView;
        /// <summary>
        /// Path to the media archive, if the project has one
        /// </summary>
        string archivePath;

        
        /* The following are concerning the rendering of video tracks */
        /// <summary>
        /// Audio samples of the spoken text, supplied to the output
        /// </summary>
        byte[] audioBuffer = null;
        /// <summary>
        /// Pins audioBuffer
        /// </summary>
        GCHandle audioBufferHandle;
        /// <summary>
        /// Video frame that is written to the output.
        /// </summary>
        Bitmap frameBitmap = null;
        /// <summary>
        /// Graphics rendering surface for frameBitmap
        /// </summary>
        Graphics frameGraphics = null;
        /// <summary>
        /// Installed TTS voices, by id
        /// </summary>
        Dictionary<string, TtsVoice> voices;

         /// <summary>
        /// A default TTS voice.
        /// </summary>
        TtsVoice defaultVoice;
        
        /// <summary>
        /// The script text being rendered
        /// </summary>
        string scriptText;
        /// <summary>
        /// True if the frame has changed
        /// </summary>
        bool frameChanged = false;
        /// <summary>
        /// Tag of the image that is currently shown
        /// </summary>
        string currentImageTag;
        /// <summary>
        /// Contains the image that is currently loaded in memory
        /// </summary>
        Image currentImage = null;

        /* The following members are concerning the rendering of (sound) audio tracks */ 
        /// <summary>
        /// Receives decoded frames, and supplies them to the audio output
        /// </summary>
        byte[] decodeBuffer = null;
        /// <summary>
        /// Pins the decodeBuffer array
        /// </summary>
        GCHandle decodeBufferHandle;

        /// <summary>
        /// Callback that receives the decoded audio of the current song item
        /// </summary>
        LW decodeCallback = null;

        /// <summary>
        /// Event to wait for the system to signal that we've rendered a buffer
        /// </summary>
        AutoResetEvent decodeDone = null;

        /// <summary>
        /// Decoded bytes held in pendingAudio and not yet written. OnAudioDecoded flushes them once
        /// they reach a quarter second of audio; PlaySoundFile flushes any remainder.
        /// </summary>
        long pendingBytes = 0L;
        /// <summary>
        /// Script character span of the clip now decoding. OnAudioDecoded uses End minus Start as
        /// the text length passed to RenderFrames.
        /// </summary>
        private int songStart = 0;
        private int songEnd = 0;
        /// <summary>
        /// Clip sentence being decoded. The callback reads its Text for progress and frames.
        /// </summary>
        SentenceItem currentSong = null;
        /// <summary>
        /// the length of the current song item we're rendering, in milliseconds
        /// </summary>
        long songLength = 0L;
        /// <summary>
        /// Pin down the audio bytes so the unmanaged/C++ code can get at them.
        /// </summary>
        GCHandle pendingAudioHandle;
        /// <summary>
        /// decoded audio bytes for the current song item, waiting to be written.
        /// </summary>
        byte[] pendingAudio = null;

        /// <summary>
        /// total audio bytes of the current song item, and the bytes we've sent so far.
        /// </summary>
        long totalSamples = 0L;
        /// <summary>
        /// Bytes written so far for the current clip. Divided by totalSamples, it gives the clip
        /// fraction already rendered.
        /// </summary>
        long samplesSent = 0L;

        /// <summary>
        /// True if video frames are rendered
        /// </summary>
        bool exportVideo;

        /// <summary>
        /// Prepares one render and returns false after showing a message box when setup fails. It
        /// must be called before Render, which relies on voices, writer, options and, for video,
        /// the frame size filled in here.
        /// </summary>
        public bool Open(string outputFile, string presetName, ScriptRenderer.OutputMode outputMode, ScriptVoxData document, VoiceManagement castPanel, MediaTrackView mediaTrackView, string scriptText, int scriptOffset, string archivePath, ProjectOptions options)
        {
            // Stays true unless an output branch fails. Metadata is written only when it is still
            // true.
            bool result = true;
            
            this.document = document;
            this.scriptOffset = scriptOffset;
            this.scriptText = scriptText;
            this.castPanel = castPanel;
            this.mediaTrackView = mediaTrackView;

            this.archivePath = archivePath;

            this.options = options;
            // Starts the countdown to the first VoiceTools.CollectGarbage call after ClockInterval
            // of rendered speech.
            clockRemaining = ClockInterval;

            currentCharacter = null;
                        
            // Keyed by voice Id. The first voice in castPanel.Voices becomes the fallback. With no
            // voices the dictionary stays empty, and Render then shows an error instead of
            // rendering.
            voices = new Dictionary<string,TtsVoice>();
            defaultVoice = null;
            foreach (TtsVoice voice in castPanel.Voices)
                {
                voices.Add(voice.Id, voice);
                if (null == defaultVoice)
                {
                    defaultVoice = voice;
                }
            }            

            // One delegate per Open, passed to every file decoder that PlaySoundFile starts.
            decodeCallback = new LW(this.OnAudioDecoded);
            wordCount = 0;
            // Starts the notice counter at a random 0 to 14, so the first notice does not always
            // fall after the same number of words.
            wordsSinceNotice = random.Next(NoticeInterval);

            writer = new WO();
            // Output format: bits per sample, channel count and sample rate, matching how
            // PlaySoundFile compares them.
            if (!writer.G(UserSettings.Default.BitsPerSample, UserSettings.Default.Channels, (int)UserSettings.Default.SampleRate))
            {
                MessageBox.Show(StringTable.G(1600), StringTable.G(1659));
                return false;
            }

            // All settings are filled in and sent with writer.G before any output mode is opened.
            OO config = new OO();

            config.G = 1.0f;

            config.FrameSize = 2048;

            config.Z = 4;

            config.Offset = 0.0f;

            config.U = 1.0f;

            config.HopSize = 1024;

            config.J = 10;

            config.Enabled = true;

            config.K = 0;

            config.Normalize = false;

            config.Mono = false;

            config.Threshold = 60.0f;

            config.S = 0.0f;

            // A flat window of 2048 ones, the same length as FrameSize.
            float[] weights = new float[2048];
            for (int i = 0; i < 2048; i++) weights[i] = 1.0f;
            config.Window = weights;

            config.UseWindow = true;

            writer.G(config);

            // Every branch reacts to failure the same way: it calls writer.G(), shows a message
            // and sets result to false.
            switch (outputMode)
            {
                case OutputMode.G:
                        {
                            if (!writer.G(outputFile, string.Empty, presetName, 0, 0, 0, 0L, 3))
                            {
                                writer.G();
                                MessageBox.Show(Messages.CANNOT_WRITE_FILE, Messages.FILE_CREATION);
                                result = false;
                            }
                    break;
                    }
                case OutputMode.Z:
                        {
                            if (!writer.G(outputFile, string.Empty, presetName, 0, 0, 0, 0L, 4))
                            {
                                writer.G();
                                MessageBox.Show(Messages.CANNOT_WRITE_FILE, Messages.FILE_CREATION);
                                result = false;
                            }
                            break;
                    }
                case OutputMode.U:
                        {
                            // AVI export
                        if(writer.G(5, presetName, out bitDepth, out frameWidth, out frameHeight))
                            {
                            if (!writer.G(outputFile, string.Empty, presetName, bitDepth, frameWidth, frameHeight, 666667L, 5))
                            {
                                writer.G();
                                MessageBox.Show(Messages.CANNOT_WRITE_FILE, Messages.FILE_CREATION);
                                result = false;
                            }
                                // Makes Render create the frame bitmap and makes every sentence
                                // call RenderFrames.
                                exportVideo = true;
                            }
                            else
                            {
                                writer.G();
                                MessageBox.Show(Messages.INVALID_PRESETINFO, Messages.FILE_CREATION);
                                result = false;
                            }
                            break;
                    }
                case OutputMode.S:
                        {
                            // This mode needs the file at ExportAuxFile, passed as the second argument.
                            // Without it nothing is opened.
                            if (File.Exists(UserSettings.Default.ExportAuxFile))
                            {
                                // The aux file path is passed as the second argument, where the
                                // other modes pass an empty string.
                                if (!writer.G(outputFile, UserSettings.Default.ExportAuxFile, presetName, 0, 0, 0, 0L, 1))
                                {
                                    writer.G();
                                    MessageBox.Show(Messages.CANNOT_WRITE_FILE, Messages.FILE_CREATION);
                                    result = false;
                                }
                            }
                            else
                            {
                                writer.G();
                                MessageBox.Show(Messages.CANNOT_WRITE_FILE, Messages.FILE_CREATION);
                                result = false;
                            }
                        break;
                    }
                case OutputMode.W:
                {
                            if (!writer.G(outputFile, string.Empty, presetName, 0, 0, 0, 0L, 2))
                        {
                            writer.G();
                            MessageBox.Show(Messages.CANNOT_WRITE_FILE, Messages.FILE_CREATION);
                            result = false;
                        }
                    break;
                }
            }

            if (result)
            {
                writer.G(options.Metadata.Title, options.Metadata.Description, options.Metadata.Writer, options.Metadata.TimeStamp, options.Metadata.Notes, options.Metadata.Copyright);
            }
            return result;
        }

        /// <summary>
        /// Renders all sentences in script order, then trailing silence. The finally block releases
        /// the pinned buffers and images, calls writer.G() and reports completion with the cancel
        /// flag. This happens whether rendering finished, was cancelled or threw.
        /// </summary>
        public void Render()
        {
            // Pins a null array on purpose, so IsAllocated is true from the start. RenderSentence
            // frees this handle before pinning its first real buffer, and the finally block frees
            // whatever handle is current.
            audioBuffer = null;
            audioBufferHandle = GCHandle.Alloc(audioBuffer, GCHandleType.Pinned);

            frameBitmap = null;
            frameGraphics = null;
            subtitleStart = -1;
            subtitleEnd = -1;

            string product = string.Empty;
            try
            {
                // With no TTS voices nothing is rendered and an error dialog is shown. The finally
                // block still closes the writer and reports completion.
                if (voices.Count > 0)
                {
                    frameChanged = false;
                    currentImageTag = string.Empty;
                    if (exportVideo)
                    {
                        PixelFormat format;
                        // A 32-bit preset gives an ARGB frame and any other depth a 24-bit RGB
                        // frame.
                        if (bitDepth == 32)
                        {
                            format = PixelFormat.Format32bppArgb;
                        }
                        else
                        {
                            format = PixelFormat.Format24bppRgb;
                        }
                        frameBitmap = new Bitmap(frameWidth, frameHeight, format);
                        frameGraphics = Graphics.FromImage(frameBitmap);
                    }
                    // Progress percent per script character. For example, a 4000-character script
                    // gives 0.025, so position 2000 shows 50 percent.
                    percentPerChar = 100.0 / scriptText.Length;
                    position = 0;
                    elapsedTime = 0L;

                    // Iteration starts from a placeholder SentenceItem at positions -1, -1. Each
                    // later call takes the previous sentence.
                    SentenceItem sentence = BaseScriptItem.NextSentence(new SentenceItem(StringTable.G(1684), -1, -1), scriptText);
                    while (sentence != null && !cancelled)
                    {
                        sentence = BaseScriptItem.ResolveVoiceOver(sentence);
                        if (sentence.Kind == SentenceItemType.VoiceOver)
                        {
                            // Voice-over sentences take their text straight from scriptText
                            // between Start and End.
                            sentence.Text = scriptText.Substring(sentence.Start, sentence.End - sentence.Start);
                        }
                        // Whitespace-only sentences are skipped without rendering. Because
                        // position is only set inside RenderSentence, it does not move for them.
                        if (sentence.Text.Trim().Length > 0)
                        {
                            RenderSentence(sentence);
                        }
                        sentence = BaseScriptItem.NextSentence(sentence, scriptText);
                    }
                    // Zero bytes written after the last sentence, before the writer is closed in
                    // finally.
                    SendSilence(352800);
                }
                else
                {
                    ErrorDialog dialog = new ErrorDialog(StringTable.G(1699) +
                                                                       StringTable.G(1949) +
                                                                       StringTable.G(2079) +
                                                                       StringTable.G(2079) +
                                                                       Messages.NO_TTS_VOICES +
                                                                       StringTable.G(2084) +
                                                                       product);
                    dialog.ShowDialog();
                }
                
            }
            catch (Exception ex)
            {
                // The error text holds the exception message and stack trace. The exception is
                // shown in a dialog and not rethrown, so finally still runs.
                product = product + StringTable.G(2099) + ex.Message + StringTable.G(2154) + ex.StackTrace;
                ErrorDialog errorDialog = new ErrorDialog(product);
                errorDialog.ShowDialog();
            }
            finally
            {
                if(null != writer)
                {
                    writer.G();
                }
                if(audioBufferHandle.IsAllocated )
                {
                    audioBufferHandle.Free();
                }
                if(decodeBufferHandle.IsAllocated )
                {
                    decodeBufferHandle.Free();
                }
                if(pendingAudioHandle.IsAllocated )
                {
                    pendingAudioHandle.Free();
                }

                if (null != currentImage)
                {
                    currentImage.Dispose();
                    currentImage = null;
                }

                if(frameGraphics != null)
                {
                    frameGraphics.Dispose();
                    frameGraphics = null;
                }

                if(frameBitmap != null)
                {
                    frameBitmap.Dispose();
                    frameBitmap = null;
                }
                // Completion is raised last, after all buffers and images are released. It carries
                // the cancel flag.
                ScriptController.Current.RaiseOperationCompleted(this, cancelled);
            }
            }

        /// <summary>
        /// Character offset in scriptText reached so far. Set to sentence.End after every sentence,
        /// it drives progress.
        /// </summary>
        private int position = 0;
        /// <summary>
        /// Determines how far we've gotten, in 100-nano-sec.
        /// </summary>
        private long elapsedTime = 0L;
        double percentPerChar=0; // percentage tabulator, only computed once.

        /// <summary>
        /// Renders one sentence. Voice-over sentences play their clip with neutral voice settings.
        /// Other sentences find their script item and character, then are spoken only for character
        /// dialogue or when SpeakNarration is on. Speech passes through silent-item blanking,
        /// pronunciation substitution, voice setup, optional notice insertion, synthesis, sample
        /// duplication, gain and the write. Progress is raised first, and position always advances
        /// to sentence.End at the end.
        /// </summary>
        private void RenderSentence(SentenceItem sentence)
        {
            // Clamped to 100, since position times percentPerChar can exceed it.
            float progress = (float)(percentPerChar * position);
            if (progress > 100.0) progress = 100.0f;
            ScriptController.Current.RaiseProgressChanged(this, string.Empty, sentence.Text, progress);

            SpeechSynthesizer synthesizer = new SpeechSynthesizer();
            
            if (sentence.Kind != SentenceItemType.VoiceOver)
            {
                writer.Z(true);
                // The script item is looked up one character past the sentence start.
                BaseScriptItem scriptItem = ScriptController.Current.RaiseItemAtRequested(this, sentence.Start + 1, false, false);
                // Defaults apply when no item is found: narrator character and narration type.
                Guid characterId = VoiceTools.NarratorId;
                ScriptElementType elementType = ScriptElementType.Narration;
                if (null != scriptItem)
                {
                    elementType = scriptItem.ElementType;
                    if (ScriptElementType.Dialogue == elementType)
                    {
                        characterId = (scriptItem as DialogueScriptItem).CharacterID;
                    }
                }

                // Only dialogue by a character other than the narrator counts. Narrator dialogue
                // and plain narration depend on SpeakNarration.
                bool isCharacterDialogue = (ScriptElementType.Dialogue == elementType) && (characterId != VoiceTools.NarratorId);
                if ((isCharacterDialogue == true) || (options.SpeakNarration == true))
                {
                    // Each silent item's characters are overwritten with spaces of the same
                    // length, so the text keeps its length and later offsets stay aligned with the
                    // script. Example: an item at 95 to 105 in a sentence starting at 100 with 20
                    // characters gives offset -5, trimmed to offset 0 and length 5, so characters
                    // 0 to 4 become spaces.
                    foreach (BaseScriptItem blankedItem in ScriptController.Current.RaiseSilentItemsRequested(this, sentence.Start, sentence.End))
                    {
                        int blankLength = blankedItem.AbsoluteEnd - blankedItem.AbsoluteStart;
                        int blankOffset = blankedItem.AbsoluteStart - sentence.Start;
                        if (blankOffset < 0)
                        {
                            blankLength = blankLength + blankOffset;
                            blankOffset = 0;
                        }
                        blankLength = Math.Min(sentence.Text.Length - blankOffset, blankLength);
                        string spaces = new string(' ', blankLength);
                        sentence.Text = sentence.Text.Remove(blankOffset, blankLength);
                        sentence.Text = sentence.Text.Insert(blankOffset, spaces);
                    }

                                         
                    // Starts with pronunciation items already placed in this range. Dictionary
                    // matches are added only where they overlap none of these or of matches added
                    // earlier.
                    List<BaseScriptItem> items = ScriptController.Current.RaisePronunciationItemsRequested(this, sentence.Start, sentence.End);
                    List<BaseScriptItem> pronunciations = Pronunciations.Dictionary.FindItems(sentence.Text);
                    foreach (PronunciationItem pronunciation in pronunciations)
                    {
                        string lowerText = sentence.Text.ToLower();
                        string lowerWord = pronunciation.Word.ToLower();
                        // Matching ignores case because both the text and the word are lowered.
                        int index = lowerText.IndexOf(lowerWord);
                        while (index != -1)
                        {
                            int wordStart = index + sentence.Start;
                            int wordEnd = wordStart + pronunciation.Word.Length;

                            bool isFree = true;
                            foreach (PronunciationItem existing in items)
                            {
                                // Counts as an overlap even when the ranges only touch. Example:
                                // an existing item at 10 to 15 and a word at 15 to 20 gives 10 <
                                // 20 and 15 >= 15, so the word is rejected.
                                if((existing.AbsoluteStart < wordEnd) && (existing.AbsoluteEnd >= wordStart))
                                {
                                    isFree = false;
                                }
                            }
                            if (isFree)
                            {
                                // Offsets of the characters just after and just before the match,
                                // relative to the sentence text.
                                int afterIndex = wordEnd - sentence.Start;
                                int beforeIndex = wordStart - sentence.Start - 1;

                                bool isWholeWord = true;
                                bool atEnd = afterIndex >= sentence.Text.Length;
                                bool atStart = beforeIndex < 0;

                                if (!atEnd)
                                {
                                    // A letter right after the match rejects it, as with "cat"
                                    // inside "catch". Digits and punctuation do not reject it.
                                    if (char.IsLetter(sentence.Text[afterIndex]))
                                    {
                                        isWholeWord = false;
                                    }
                                }

                                if ((isWholeWord) && (!atStart))
                                {
                                    if (char.IsLetter(sentence.Text[beforeIndex]))
                                    {
                                        isWholeWord = false;
                                    }
                                }

                                if (isWholeWord)
                                {
                                    // A clone is placed at absolute script positions, leaving the
                                    // dictionary entry unchanged.
                                    PronunciationItem copy = pronunciation.Clone() as PronunciationItem;
                                    copy.AbsoluteStart = wordStart;
                                    copy.AbsoluteEnd = wordEnd;

                                    items.Add(copy);
                                }
                            }
                            // The search resumes after the whole word, so overlapping repeats of
                            // the same word are not found.
                            index = lowerText.IndexOf(lowerWord, index + pronunciation.Word.Length);
                        }
                    }

                    items.Sort();

                    // Length before any substitution, matching the sentence's span in the script.
                    // The bounds check below and RenderFrames both use it.
                    int textLength = sentence.Text.Length;

                    // Replacements run from the last sorted item to the first. With items in
                    // ascending position order, a length change at a later offset leaves earlier
                    // offsets unchanged.
                    for (int i = items.Count - 1; i >= 0; i--)
                    {
                        PronunciationItem item = items[i] as PronunciationItem;
                        string replacement = item.CreateVoiceText();
                        int itemOffset = item.AbsoluteStart - sentence.Start;
                        int itemLength = item.AbsoluteEnd - item.AbsoluteStart;

                        // Items reaching outside the sentence's original text are skipped.
                        if ((itemOffset >= 0) && (itemOffset + itemLength <= textLength))
                        {
                            sentence.Text = sentence.Text.Remove(itemOffset, itemLength);
                            sentence.Text = sentence.Text.Insert(itemOffset, replacement);
                        }
                    }

                    CharacterItem character = ScriptController.Current.RaiseCharacterRequested(this, characterId);
                    VoiceItem voice = character.Voice;

                    // Speech is produced for dialogue in standard or parenthetical-end sentences,
                    // and for narrator sentences that are not act breaks. Any other sentence
                    // writes nothing here but still advances position.
                    if ((ScriptElementType.Dialogue == elementType && (SentenceItemType.Standard == sentence.Kind || sentence.Kind == SentenceItemType.ParentheticalEnd))
                        || ((characterId == VoiceTools.NarratorId) && (sentence.Kind != SentenceItemType.ActBreak)))
                    {
                        string text = sentence.Text;
                        // Bytes of tail room added to the buffer for echo and reverb. Example: one
                        // echo with DecayTime 0.5 adds 10050 + 15000 = 25050.
                        int effectsLength = 0;
                        // Pitch, timbre, effects, EQ and envelope are sent only when the speaking
                        // character changes.
                        if ((currentCharacter == null) || (character.ID != currentCharacter.ID))
                        {
                            writer.G(voice.PitchShift);
                            writer.Z(voice.Timbre, voice.TimbreStrength);
                            writer.U();
                            foreach (EffectItem effectItem in voice.Effects)
                            {
                                foreach (PostEffect effect in effectItem.EffectsList)
                                {
                                    writer.G(effect);
                                    if (effect.EffectsType == EffectType.Echo)
                                    {
                                        effectsLength += EchoFXlength;
                                        effectsLength += (int)(effect.DecayTime * 30000.0f);
                                    }
                                    else if (effect.EffectsType == EffectType.Reverb)
                                    {
                                        effectsLength += ReverbFXlength;
                                        effectsLength += (int)(effect.ReverbFactor * 10000.0f);
                                    }
                                }
                            }
                            writer.G(voice.GlobalEQ);
                            writer.U(voice.TDMode);
                            writer.Z(voice.SpectralEnvelope);

                            currentCharacter = character;
                        }
                        
                        synthesizer.Rate = voice.Speed;
                        // Scaled volume. The synthesizer takes at most 100, and any excess becomes
                        // gain later. Example: Volume 80 with VolumeScale 1.5 gives 120, so the
                        // synthesizer gets 100 and the gain is 1.2.
                        int volume = (int)(voice.Volume * volumeScale);
                        synthesizer.Volume = Math.Min(volume, 100);

                        // Falls back to the first cast voice when the character's TTSVoiceID is
                        // not installed in the cast list.
                        TtsVoice ttsVoice = defaultVoice;
                        if (voices.ContainsKey(voice.TTSVoiceID))
                            ttsVoice = voices[voice.TTSVoiceID];

                        System.Speech.Synthesis.VoiceInfo voiceInfo = VoiceTools.FindInstalledVoice(synthesizer, ttsVoice.Id);
                        synthesizer.SelectVoice(voiceInfo.Name);

                        char[] separators = new char[3];
                        separators[0] = ' ';
                        separators[1] = '-';
                        separators[2] = '\t';
                        // Words are split on space, hyphen and tab, with empty entries dropped.
                        // The count feeds the notice logic.
                        string[] words = sentence.Text.Split(separators, StringSplitOptions.RemoveEmptyEntries);

                        wordCount = wordCount + words.Length;
                        string spokenText = sentence.Text;
                        bool inSayAs = false;
                        // Applies only to voices with RegVoice set. When the notice text is
                        // rebuilt from the split words, they are rejoined with one separator, so
                        // hyphens and tabs are lost.
                        if (voice.RegVoice == true)
                        {
                            wordsSinceNotice = wordsSinceNotice + words.Length;
                            // Fires once the running count passes 15 words and the sentence has
                            // fewer than 15 words. A sentence of exactly 15 words matches neither
                            // branch.
                            if (wordsSinceNotice > NoticeInterval && (words.Length) < NoticeInterval)
                            {
                                #region regular insertion of the license notice
                                //  at a random place in a string that is shorter than NoticeInterval, 
                                //  so that all notices don't get spoken at the script start.
                                spokenText = string.Empty;
                                // One notice goes after a random word of the sentence, unless that
                                // word is inside a say-as span, and then the counter resets.
                                int noticeIndex = random.Next(words.Length);
                                for (int i = 0; i < words.Length; i++)
                                {
                                    string word = words[i];
                                    // Tracks whether the current word is between an opening marker
                                    // and either closing marker, so no notice splits such a span.
                                    if (false == inSayAs && word.Contains(StringTable.G(2165)))
                                    {
                                        inSayAs = true;
                                    }
                                    else if (true == inSayAs)
                                    {
                                        if (word.Contains(StringTable.G(2168)) || word.Contains(StringTable.G(2173)))
                                        {
                                            inSayAs = false;
                                        }
                                    }
                                    spokenText += word + StringTable.G(2178);
                                    if (i == noticeIndex)
                                    {
                                        if (!inSayAs) //don't insert the notice if we're in a <say-as> tag.
                                        {
                                            spokenText += StringTable.G(2178) + Messages.VOICE_LICENSE_NAG + StringTable.G(2178);
                                        }
                                    }
                                }
                                wordsSinceNotice = 0;
                                #endregion
                            }
                            else if ((words.Length) > NoticeInterval)
                            {
                                #region regular insertion of the license notice
                                //  Irregulary for strings that are longer than NoticeInterval
                                spokenText = string.Empty;
                                int noticeIndex = -1;
                                for (int i = 0; i < words.Length; i++)
                                {
                                    string word = words[i];
                                    if (false == inSayAs && word.Contains(StringTable.G(2165)))
                                    {
                                        inSayAs = true;
                                    }
                                    else if (true == inSayAs)
                                    {
                                        if (word.Contains(StringTable.G(2168)) || word.Contains(StringTable.G(2173)))
                                        {
                                            inSayAs = false;
                                        }
                                    }
                                    spokenText += word + StringTable.G(2178);
                                    if (((words.Length) > NoticeInterval) && (i % NoticeInterval == 0))
                                    {
                                        // At the start of each 15-word block, a notice slot is
                                        // drawn at a random word inside that block. Example: with
                                        // 40 words, the slots fall in 0 to 14, 15 to 29 and 30 to
                                        // 44, and a slot of 40 or more is never reached.
                                        noticeIndex = random.Next(NoticeInterval) + i;
                                    }
                                    if ((-1 != noticeIndex && noticeIndex < words.Length) && (i == noticeIndex))
                                    {
                                        if (!inSayAs) //don't insert the notice if we're in a <say-as> tag.
                                        {
                                            spokenText += StringTable.G(2178) + Messages.VOICE_LICENSE_NAG + StringTable.G(2178);
                                        }
                                    }
                                }
                                #endregion
                            }
                        }

                        using (MemoryStream waveStream = new MemoryStream())
                        {
                            string ssml = string.Empty;
                            try
                            {
                                // The synthesized speech goes into an in-memory WAV stream, using
                                // SSML built from the text for the voice's culture.
                                synthesizer.SetOutputToWaveStream(waveStream);
                                ssml = Pronunciations.Dictionary.CreateSsml(spokenText, voiceInfo.Culture.Name);

                                synthesizer.SpeakSsml(ssml);

                                waveStream.Seek(0L, SeekOrigin.Begin);
                            }
                            catch (FormatException)
                            {
                            }
                            catch (ArgumentException)
                            {
                            }
                            using (MemoryStream converted = VoiceTools.ConvertToPcm(1, waveStream))
                            {
                                converted.Seek(0L, SeekOrigin.Begin);
                                byte[] samples = converted.ToArray();

                                // A silence length is read starting 12 characters past the first
                                // marker, up to the next end marker. If synthesis yields under 100
                                // bytes, the samples become that many milliseconds of zeros.
                                // Example: 500 gives 500 × 44100 / 1000 = 22050 bytes.
                                if (ssml.Contains(StringTable.G(2181)))
                                {
                                    int valueStart, valueEnd, silenceMs;
                                    valueStart = ssml.IndexOf(StringTable.G(2181)) + 12;
                                    valueEnd = ssml.IndexOf(StringTable.G(2204), valueStart);
                                    if (valueStart >= 0 && valueEnd > valueStart)
                                    {
                                        string value = ssml.Substring(valueStart, valueEnd - valueStart);
                                        silenceMs = 0;
                                        if (int.TryParse(value, out silenceMs))
                                        {
                                            if (silenceMs > 0 && samples.Length < 100)
                                            {
                                                samples = new byte[silenceMs * 44100 / 1000];
                                            }
                                        }
                                    }
                                }

                                // Source bytes times the channel count, before effect tail room.
                                // Example: 10000 bytes in stereo gives 20000.
                                int sampleLength = samples.Length;
                                sampleLength *= UserSettings.Default.Channels;
                                int totalLength = sampleLength;

                                if (effectsLength > 0)
                                {
                                    totalLength += effectsLength;
                                }

                                // The buffer is reused across sentences and grows only when it is
                                // smaller than twice totalLength. The old handle is freed before
                                // the new array is pinned.
                                if (null == audioBuffer || totalLength > audioBuffer.Length / 2)
                                {
                                    if (audioBufferHandle.IsAllocated)
                                        audioBufferHandle.Free();
                                    audioBuffer = new byte[(totalLength)*2];
                                    audioBufferHandle = GCHandle.Alloc(audioBuffer, GCHandleType.Pinned);
                                }

                                int target = 0;
                                int step = 2 * UserSettings.Default.Channels;
                                // Each two-byte source sample is written twice into a four-byte
                                // group, and a second group follows in stereo, so the output is
                                // twice sampleLength. Example: 10000 mono bytes run 5000 times and
                                // fill 20000 bytes, matching the totalLength × 2 that is written.
                                for (int i = 0; i < sampleLength / step; i++)
                                {
                                    audioBuffer[target] = samples[i * 2];
                                    audioBuffer[target + 2] = audioBuffer[target];
                                    target++;
                                    audioBuffer[target] = samples[i * 2 + 1];
                                    audioBuffer[target + 2] = audioBuffer[target];
                                    target = target + 3;
                                    if (UserSettings.Default.Channels == 2)
                                    {
                                        audioBuffer[target] = samples[i * 2];
                                        audioBuffer[target + 2] = audioBuffer[target];
                                        target++;
                                        audioBuffer[target] = samples[i * 2 + 1];
                                        audioBuffer[target + 2] = audioBuffer[target];
                                        target = target + 3;
                                    }
                                }

                                samples = null;

                                float gain = 1.0f;
                                // Only the volume above 100 that the synthesizer could not take
                                // becomes gain.
                                if (volume > 100)
                                {
                                    gain = volume / 100.0f;
                                }

                                VoiceTools.ApplyGain(ref audioBuffer, audioBuffer.Length, gain);

                                bool skipOutput = false;
                                if (sentence.Kind == SentenceItemType.ParentheticalStart)
                                {
                                    // Parenthetical-start sentences opening with this marker are
                                    // not written. Their duration still advances elapsedTime, and
                                    // their frames are still drawn.
                                    if (text.Trim().StartsWith(StringTable.G(2211)))
                                    {
                                        skipOutput = true;
                                    }
                                }

                                // Duration in 100-ns ticks. Example: 44100 bytes in mono gives
                                // 10,000,000 ticks, one second; 88200 in stereo gives the same
                                // after dividing by two channels.
                                long duration = (long)(((double)totalLength / 44100.0) * 10000000.0) / UserSettings.Default.Channels;

                                if (exportVideo)
                                {
                                    // Frames for the whole sentence are drawn before its audio is
                                    // written, using elapsedTime before it advances.
                                    this.RenderFrames(sentence, duration, textLength, 0.0f, 1.0f);
                                }

                                if( totalLength > 0 && skipOutput == false)
                                {
                                    writer.G(audioBufferHandle.AddrOfPinnedObject(), totalLength * 2);
                                }
                                elapsedTime += duration;
                                writer.Z();
                                // Counts rendered speech down toward the next
                                // VoiceTools.CollectGarbage call, then restarts the interval.
                                clockRemaining = clockRemaining - duration;
                                if ( clockRemaining <= 0 )
                                {
                                    VoiceTools.CollectGarbage();
                                    clockRemaining = ClockInterval;
                                }
                                // Clearing means the next write beyond the copied samples, such as
                                // the effect tail, is silence and not the previous sentence.
                                Array.Clear( audioBuffer, 0, audioBuffer.Length ); 
                            }
                        }
                    }
                }
            }
            else 
            {
                // Clip playback uses neutral voice settings. Clearing currentCharacter makes the
                // next spoken sentence re-send its own voice setup.
                writer.Z(false);
                VoiceItem plainVoice = new VoiceItem(StringTable.G(1684));
                writer.G(1.0f);
                writer.Z(0f, 0f);
                writer.G(plainVoice.GlobalEQ);
                writer.U(plainVoice.TDMode);
                writer.Z(plainVoice.SpectralEnvelope);
                writer.U();
                currentCharacter = null;

                PlaySound(sentence);
            }
            // Runs for every sentence, spoken, skipped or clip.
            position = sentence.End;   // whether there's narration or not, 
                          // we'll always clock up to the end of the speech/script.
            synthesizer.Dispose();
        }

		/// <summary>
		/// Draws video frames for a fraction of a sentence. The time range from startFraction to
		/// endFraction maps linearly onto the same fraction of the text. A frame is written only
		/// when the thumbnail tag or the subtitle changes, and each frame is timestamped at its
		/// point in the range.
		/// </summary>
		private void RenderFrames(SentenceItem sentence, long duration, int textLength, float startFraction, float endFraction)
        {
            float charSpan = textLength * (endFraction - startFraction);
            float charStart = sentence.Start + textLength * startFraction; // start of specified range

            float timeSpan = duration * (endFraction - startFraction);
            float timeStart = elapsedTime + duration * startFraction; // start time of specified range

            // One frame step every 333333 ticks, about 33.3 ms.
            long frameTime = 333333L;
            
            // Truncates, and the loop runs frameCount + 1 times. Example: a one-second range gives
            // 30 and 31 steps, while a range under one step still runs once at fraction 0.
            int frameCount = (int)(timeSpan / frameTime);
            
            for (int i = 0; i <= frameCount; i++)
            {
                bool subtitleChanged = false;
                float fraction = 0.0f;
                if ( frameCount > 0 )
                {
                fraction =    ((float)i / (float)frameCount);
                }
                float charPosition = fraction * charSpan + charStart;
                

                if (options.ShowSubtitles)
                {
                    // A new subtitle is fetched only once the character position passes the end of
                    // the one shown. The range stored after this runs from subtitleEnd + 1 for the
                    // subtitle's untrimmed length.
                    if (charPosition >= subtitleEnd)
                    {
                        subtitleEnd = (int)Math.Ceiling(charPosition - 1.0f);
                        string subtitle = string.Empty; 
                        // Near the end of the script no lookup is made, and the replacement text
                        // from StringTable.G(2268) is raised instead.
                        if ( scriptText.Length > charPosition + 1.0f )
                        {
                            subtitle = VoiceTools.GetSubtitle (scriptText, ref subtitleEnd);
                        }
                        if (subtitle.Length > 0)
                        {
                            subtitleStart = subtitleEnd + 1;
                            subtitleEnd = subtitleStart + subtitle.Length;

                            subtitle = subtitle.Trim();
                            // Subtitles starting with either marker are shown as the replacement
                            // text instead.
                            if (subtitle.StartsWith(StringTable.G(2214)) || subtitle.StartsWith(StringTable.G(2243)))
                                subtitle = StringTable.G(2268);
      
                            if(subtitle.Length > 0)
                                ScriptController.Current.RaiseSubtitleChanged(this, subtitle);
                        }
                        else
                        {
                            ScriptController.Current.RaiseSubtitleChanged(this, StringTable.G(2268));
                        }
                        subtitleChanged = true;
                    }
                }
                else
                {
                    // With subtitles off, an empty subtitle is raised on every frame step.
                    ScriptController.Current.RaiseSubtitleChanged(this, string.Empty);
                }

                try
                {
                    Image image = ScriptController.Current.RaiseThumbnailRequested(this, charPosition, frameWidth, frameHeight);
                    string imageTag = string.Empty;

                    if (  image != null)
                    {
                        if (null != image.Tag)
                        {
                            imageTag= image.Tag.ToString();
                        }
                        // A change counts when the thumbnail's tag differs from the one shown. A
                        // missing image after a tagged one also counts.
                        frameChanged =  (imageTag!=currentImageTag)|subtitleChanged;
                    }
                    else if (currentImageTag.Length > 0)
                    {
                            frameChanged = true;
                    }

					if (frameChanged | subtitleChanged)
                    {
                        currentImageTag = imageTag;
                        if (null != image)
                        {
                            if (null != currentImage)
                            {
                                currentImage.Dispose();
                                currentImage = null;
                            }

                            // The clone is kept and owned here. It is disposed when replaced and
                            // at the end of rendering; the original goes to RaiseFrameChanged.
                            currentImage = image.Clone() as Image;
                            // The original image goes to RaiseFrameChanged, and the clone is kept
                            // for drawing.
                            ScriptController.Current.RaiseFrameChanged(this, image);

                            // Rotate180FlipX turns the kept copy upside down before it is drawn
                            // into the frame.
                            currentImage.RotateFlip(RotateFlipType.Rotate180FlipX);
                            int width = currentImage.Width;
                            int height = currentImage.Height;
                            float aspect = (float)width / (float)height;

                            // Scaled to fit inside the frame with the aspect kept, then centred.
                            // Example: 400×100 in 320×240 becomes 320×80 at top 80.
                            if (width > frameWidth)
                            {
								width = frameWidth;
                                height = (int) (width/ aspect);
							}

                            if (height > frameHeight)
                            {
								height = frameHeight;
                                width = (int) (height * aspect);
							}
                            int left = (frameWidth - width) / 2;
                            int top = (frameHeight - height) / 2;
                            MainForm project = ScriptController.Current.GetDocument(null);
                            
                            // The background colour comes from the project options of the current
                            // document.
                            frameGraphics.Clear(project.ProjectOptions.VideoBackgroundColor.ToColor());
                            frameGraphics.DrawImage(currentImage, left, top, width, height);
                        }
                        else
                        {
                            // With no thumbnail the frame is plain black.
                            frameGraphics.Clear (System.Drawing.Color.Black);
                        }
                        writer.G ( frameBitmap, (long)(timeStart + fraction * timeSpan), -1L);
                        frameChanged = false;
                    }  
                }

                catch
                {
                    // Any failure while fetching or drawing clears the tag, so the next step
                    // redraws.
                    currentImageTag=string.Empty;
                }
            }
        }
         
        /// <summary>
        /// How many audio samples did we play/convert
        /// </summary>
        /// <param name="byteCount"></param>
        private void OnAudioDecoded ( int byteCount )
        {
            // if This function is called from within the unmanaged/C++ code, the "decodeDone"
            // AutoResetEvent member will let us know that we've run to the end of the current song.            
            if ( byteCount == 0 )
            {
                // we've got to the end, so kick off the next song
                decodeDone.Set ();
            }
            // else we're just playing a song            
            else if (cancelled == false)
            {
                // Appends the decoded bytes to pendingAudio at offset pendingBytes. pendingAudio
                // holds twice the decode buffer.
                VoiceTools.CopyBytes(decodeBuffer, 0L, pendingAudio, pendingBytes, byteCount);

                
                pendingBytes += byteCount;
                // Example: 44100 Hz, 2 channels and 16 bits give 176400 bytes per second, so a
                // flush happens every 44100 bytes.
                int bytesPerSecond = (int)(UserSettings.Default.SampleRate * UserSettings.Default.Channels * (UserSettings.Default.BitsPerSample / 8));
                // if we've got enough information to start playing, go for it.
                if (pendingBytes >= bytesPerSecond / 4)
                {
                    // These are fractions of the clip's expected bytes. They choose which part of
                    // the sentence RenderFrames draws.
                    float startFraction = (float)samplesSent / (float)totalSamples;
                    float endFraction = (float)(samplesSent + pendingBytes) / (float)totalSamples;

                    // Progress moves inside the clip by the fraction already sent times the clip's
                    // text length.
                    float progress = (float)(percentPerChar*(position+startFraction*currentSong.Text.Length));
                    if (progress > 100.0) progress = 100.0f;
                    ScriptController.Current.RaiseProgressChanged(this, string.Empty, currentSong.Text, progress);
                    
                    if ( exportVideo)
                    {
                        // songLength is in milliseconds, so multiplying by 10000 gives 100-ns
                        // ticks.
                        this.RenderFrames( currentSong, songLength*10000L, songEnd-songStart, startFraction, endFraction);
                    }

                    VoiceTools.ApplyGain(ref pendingAudio, pendingBytes, volumeScale);
                    writer.G(pendingAudioHandle.AddrOfPinnedObject(), (int)pendingBytes);

                    samplesSent += pendingBytes;

                    // writer.Z() is called only while writer.IsStarted is false.
                    if (false == writer.IsStarted)
                    {
                        writer.Z();
                    }

                    pendingBytes = 0L;
                }
			}

        }

        /// <summary>
        /// Clips stored in the project archive use PlayArchivedSound, and all others are read from
        /// their file.
        /// </summary>
        private void PlaySound(SentenceItem sentence)
        {
            if (sentence.FromArchive)
            {
                PlayArchivedSound(sentence);
            }
            else
            {
                PlaySoundFile(sentence);
            }
        }

        /// <summary>
        /// Streams a clip file through the decoder. The decoder's output format is matched to the
        /// user settings, buffers are pinned, and decoding starts with OnAudioDecoded as the
        /// callback. This thread then blocks until the callback signals the end, flushes the
        /// remainder and appends silence. elapsedTime advances by the clip length whenever the file
        /// opened, even if decoding never started.
        /// </summary>
        private void PlaySoundFile(SentenceItem sentence)
        {

            SO decoder = new SO();
            if (decoder.G(sentence.ClipFile))
            {

                songStart = sentence.Start;
                songEnd = sentence.End;
                currentSong = sentence;
                songLength = decoder.bio();
                samplesSent =0L;

                int bits, channels, rate;
                decoder.G( out bits, out channels, out rate );
                // A conversion is requested only when bits, channels or rate differ. The format is
                // then read again, and if it still differs, nothing is decoded.
                if ((bits != UserSettings.Default.BitsPerSample) || (channels != UserSettings.Default.Channels) || (rate != (int)UserSettings.Default.SampleRate))
                {
                    decoder.G(UserSettings.Default.BitsPerSample, UserSettings.Default.Channels, (int)UserSettings.Default.SampleRate);
                }
                 decoder.G (out bits, out channels, out rate);
                 if (UserSettings.Default.BitsPerSample == bits && (UserSettings.Default.Channels == channels) && (UserSettings.Default.SampleRate == rate))
                {
                    // Expected bytes. Example: a 1000 ms song gives 1000 × 44100 / 500 = 88200
                    // bytes in mono and 176400 in stereo.
                    totalSamples = songLength*44100L/500*UserSettings.Default.Channels ; // total number of samples to decode, according to the information we've got on the song item.

                    // Two seconds of audio in the output format. Example: 44100 × 2 × 2 × 2 =
                    // 352800 bytes.
                    int bufferSize = (rate * channels) * (bits / 8) * 2;
                    decodeBuffer = new byte[bufferSize];

                    pendingAudio = new byte[bufferSize*2];
                    byte[] silence = new byte[bufferSize];

                    if ( decodeBufferHandle.IsAllocated ) decodeBufferHandle.Free();
                    decodeBufferHandle = GCHandle.Alloc(decodeBuffer, GCHandleType.Pinned);
                    if ( pendingAudioHandle.IsAllocated ) pendingAudioHandle.Free();
                    pendingAudioHandle = GCHandle.Alloc(pendingAudio, GCHandleType.Pinned);
   
                    if (decoder.G(decodeBufferHandle.AddrOfPinnedObject(), bufferSize, decodeCallback))
                    {
                        // Created before decoding starts at decoder.bin, so the end signal from
                        // OnAudioDecoded has an event to set.
                        decodeDone = new AutoResetEvent(false);

                        // start up the decoding. Use WaitOne to
                        // logically pause this thread while the decoding is under
                        // way, resuming this thread when the decoder signals
                        // the end of the audio passage.
                        if (decoder.bin ())
                        {
                            // Blocks until OnAudioDecoded receives a byte count of zero.
                            decodeDone.WaitOne();

                            // Bytes still below the quarter-second batch are written here.
                            if (pendingBytes > 0 && cancelled == false)
                            {
                                VoiceTools.ApplyGain(ref pendingAudio, pendingBytes, volumeScale);
                                writer.G(pendingAudioHandle.AddrOfPinnedObject(), (int)pendingBytes);
                                samplesSent += pendingBytes;
                            }
                            pendingBytes = 0L;

                            // 4800 zero bytes per channel, copied from the zeroed array and
                            // written after the clip.
                            int silenceLength=4800*UserSettings.Default.Channels;
                            silence.CopyTo(decodeBuffer , 0);
                            writer.G(decodeBufferHandle.AddrOfPinnedObject(), silenceLength);
                            samplesSent += silenceLength;
                            
                            Thread.Sleep(60);

                            decoder.Z();

                            // Freed here, so the check in Render's finally finds it unallocated.
                            decodeBufferHandle.Free();
                        }
                    }
                }
                // decoder.G() is called after every successful open, and the event is closed if
                // one was made.
                decoder.G();
                if (decodeDone != null)
                {
                    decodeDone.Close();
                    decodeDone = null;
                }
             
                // A fixed extra time is added after the song length, converted from milliseconds
                // to ticks.
                long trailingTime = 544217L; 
                elapsedTime += (songLength*10000L)+trailingTime;

           }

        }

        /// <summary>
        /// Plays a clip from the ZIP archive at the project's ProjectFileName, not from
        /// archivePath. Only WAV content is decoded to the user's PCM format. It is then written in
        /// chunks, each drawing its share of frames and progress. Clips that are missing or not WAV
        /// write nothing and leave elapsedTime unchanged.
        /// </summary>
        private void PlayArchivedSound(SentenceItem sentence)
        {
            int textLength = sentence.End - sentence.Start;

            ZipPathList archive = new ZipPathList(ScriptController.Current.GetDocument(this).ProjectFileName);
            
            if (archive.Contains(sentence.ClipFile))
            {

                // At 16-bit 44100 Hz a chunk is a quarter second: 22050 bytes in mono or 44100 in
                // stereo.
                int chunkSize = 22050*UserSettings.Default.Channels;
                int bufferSize = 88200*UserSettings.Default.Channels;
                decodeBuffer = new byte[bufferSize];
                byte[] silence = new byte[bufferSize];

                if ( decodeBufferHandle.IsAllocated ) decodeBufferHandle.Free();
                decodeBufferHandle = GCHandle.Alloc(decodeBuffer, GCHandleType.Pinned);

                Stream decoded = null;
                MemoryStream source = archive.Read(sentence.ClipFile);

                if (null != source)
                {
                    if (A.SoundClips.IsWave(source))
                    {
                        decoded = A.SoundClips.DecodeToPcm(source, 1.0, UserSettings.Default.BitsPerSample, UserSettings.Default.Channels, UserSettings.Default.SampleRate);
                        decoded.Seek(0, SeekOrigin.Begin);

                        long totalLength = decoded.Length;

                        int bytesPerSecond = (int)(UserSettings.Default.SampleRate * UserSettings.Default.Channels * (UserSettings.Default.BitsPerSample / 8));
                        // Example: 176400 bytes at 176400 bytes per second gives 1000 ms.
                        long durationMs = (long)((double)totalLength / (double)bytesPerSecond * 1000.0);
                        long bytesRead = 0L;

                        int readCount = decoded.Read(decodeBuffer, 0, chunkSize);
                        while (readCount > 0)
                        {
                            // Fractions of the decoded length covered by this chunk. They set the
                            // part of the sentence RenderFrames draws.
                            float startFraction = bytesRead / (float)totalLength;
                            float endFraction = (bytesRead + readCount) / (float)totalLength;

                            float progress = (float)(percentPerChar * (position + startFraction * sentence.Text.Length));
                            if (progress > 100.0) progress = 100.0f;
                            ScriptController.Current.RaiseProgressChanged(this, string.Empty, sentence.Text, progress);

                            if (exportVideo)
                            {
                                this.RenderFrames( sentence,durationMs*10000L, textLength, startFraction, endFraction);
                            }

                            VoiceTools.ApplyGain(ref decodeBuffer, readCount, volumeScale);

                            writer.G(decodeBufferHandle.AddrOfPinnedObject(), readCount);

                            if (false == writer.IsStarted)
                            {
                                writer.Z();
                            }
                            
                                Thread.Sleep(60);
                            bytesRead += readCount;
                            readCount = decoded.Read(decodeBuffer, 0, chunkSize);
                        }
                        decoded.Close();
                        silence.CopyTo(decodeBuffer, 0);

                        // 4800 zero bytes per channel follow the clip, as in PlaySoundFile.
                        writer.G(decodeBufferHandle.AddrOfPinnedObject(), 4800*UserSettings.Default.Channels);

                        long trailingTime = 544217L;
                        // The same fixed extra time as in PlaySoundFile is added after the clip's
                        // duration.
                        elapsedTime += (durationMs*10000L)+trailingTime;
                    }
                }

                decodeBufferHandle.Free();
           }    
        }

        /// <summary>
        /// Send the designated number of zeroes to the audio engine
        /// </summary>
        /// <param name="count"></param>
        private void SendSilence(int count)
        {
            // Pins a fresh array of count zero bytes, writes it once and unpins it.
            decodeBuffer = new byte[count];
            byte[] zeroes = new byte[count];

            if ( decodeBufferHandle.IsAllocated ) decodeBufferHandle.Free();
            decodeBufferHandle = GCHandle.Alloc(decodeBuffer, GCHandleType.Pinned);
 
             zeroes.CopyTo(decodeBuffer, 0);
             writer.G(decodeBufferHandle.AddrOfPinnedObject(), count);

             decodeBufferHandle.Free();

 
        }

        private Image LoadImage(string path, bool fromArchive)
        {
            Image image = null;

            try
            {
                Stream stream = null;
                if ( fromArchive)
                {
                    ZipPathList archive = new ZipPathList(archivePath);
                    if ( archive.Contains(path))
                    {
                        stream = archive.Read(path);
                    }
                }
                else
                { 
                    if(File.Exists (path))
                    {
                    
                        stream = new FileStream(path, FileMode.Open, FileAccess.Read);

                    }

                }
                if (stream != null)
                {
                    image = Image.FromStream(stream);
                    stream.Close();
                }
            }
            catch
            {
            }
            return image;
        }

        /// <summary>
        /// Stops Render before its next sentence, and stops OnAudioDecoded from writing more audio,
        /// though its end signal is still set. Render then reports completion with cancelled true.
        /// </summary>
        public void Cancel()
        {
            cancelled = true;
        }
    }
}
