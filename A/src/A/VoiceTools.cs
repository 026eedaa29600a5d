using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Speech.Synthesis;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ZalriDor.ScreenplayViewer;

namespace A
{
    /// <summary>
    /// Helpers for voices, audio buffers and script text.
    /// </summary>
    public static class VoiceTools
    {
        /// <summary>
        /// The id of the narrator, who speaks every line no character speaks.
        /// </summary>
        public static readonly Guid NarratorId = new Guid("7f3c2a10-5b8e-4d21-9c6a-0e4f1d2b3a95");

        /// <summary>
        /// The installed voice with this id; null when none has it.
        /// </summary>
        public static VoiceInfo FindInstalledVoice(SpeechSynthesizer synthesizer, string voiceId)
        {
            foreach (InstalledVoice voice in synthesizer.GetInstalledVoices())
            {
                if (voice.VoiceInfo.Id == voiceId)
                {
                    return voice.VoiceInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// The 16-bit samples of a synthesised WAV, without its header, with the given number of
        /// channels (a stereo source is cut to its first channel for mono, a mono one doubled for
        /// stereo); rewound.
        /// </summary>
        public static MemoryStream ConvertToPcm(int channels, MemoryStream wave)
        {
            byte[] data = wave.ToArray();
            int sourceChannels = BitConverter.ToInt16(data, 22);
            // The chunks after "RIFF", its size and "WAVE": "fmt " and others, then "data".
            int position = 12;
            while (Encoding.ASCII.GetString(data, position, 4) != "data")
            {
                position += 8 + BitConverter.ToInt32(data, position + 4);
            }
            int length = Math.Min(BitConverter.ToInt32(data, position + 4), data.Length - position - 8);
            position += 8;
            MemoryStream pcm = new MemoryStream();
            for (int frame = position; frame + sourceChannels * 2 <= position + length; frame += sourceChannels * 2)
            {
                for (int channel = 0; channel < channels; channel++)
                {
                    pcm.Write(data, frame + Math.Min(channel, sourceChannels - 1) * 2, 2);
                }
            }
            pcm.Seek(0, SeekOrigin.Begin);
            return pcm;
        }

        /// <summary>
        /// Scales the first length bytes of 16-bit samples by gain, clipping at the 16-bit limits.
        /// </summary>
        public static void ApplyGain(ref byte[] buffer, long length, float gain)
        {
            for (long i = 0; i + 1 < length; i += 2)
            {
                float sample = (short)(buffer[i] | buffer[i + 1] << 8) * gain;
                int clipped = (int)Math.Max(Math.Min(sample, short.MaxValue), short.MinValue);
                buffer[i] = (byte)clipped;
                buffer[i + 1] = (byte)(clipped >> 8);
            }
        }

        public static float Clip(float sample)
        {
            return Math.Max(Math.Min(sample, 1f), -1f);
        }

        public static void CopyBytes(byte[] source, long sourceIndex, byte[] destination, long destinationIndex, int count)
        {
            Array.Copy(source, sourceIndex, destination, destinationIndex, count);
        }

        /// <summary>
        /// Releases the memory large buffers held, after a project is closed and during long
        /// exports.
        /// </summary>
        public static void CollectGarbage()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Redraws a window whose content or layout has changed.
        /// </summary>
        public static void RefreshWindow(Control window)
        {
            window.Refresh();
        }

        /// <summary>
        /// The subtitle at position + 1: the sentence or line holding it, up to and with the
        /// mark that ends it. position is set to just before the subtitle's first character.
        /// </summary>
        public static string GetSubtitle(string text, ref int position)
        {
            int start = Math.Max(position + 1, 0);
            int end = start;
            while (start > 0 && !EndsSubtitle(text[start - 1]))
            {
                start--;
            }
            while (end < text.Length && !EndsSubtitle(text[end]))
            {
                end++;
            }
            if (end < text.Length)
            {
                end++;
            }
            position = start - 1;
            return text.Substring(start, end - start);
        }

        private static bool EndsSubtitle(char c)
        {
            return c == '\n' || c == '.' || c == '!' || c == '?';
        }

        /// <summary>
        /// The text with every span from open up to the next close (both included) replaced. An
        /// open without a close after it is kept.
        /// </summary>
        public static string ReplaceSpans(string text, string open, string close, string replacement)
        {
            int start = text.IndexOf(open);
            while (start >= 0)
            {
                int end = text.IndexOf(close, start + open.Length);
                if (end < 0)
                {
                    break;
                }
                text = text.Substring(0, start) + replacement + text.Substring(end + close.Length);
                start = text.IndexOf(open, start + replacement.Length);
            }
            return text;
        }

        /// <summary>
        /// The parts of text between each start and the next end marker, with the markers when
        /// markers is set, matched with or without case; one empty part when there is none.
        /// </summary>
        public static string[] ExtractSpans(string start, string end, string text, bool markers, bool matchCase)
        {
            StringComparison comparison = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            List<string> parts = new List<string>();
            int from = text.IndexOf(start, comparison);
            while (from >= 0)
            {
                int to = text.IndexOf(end, from + start.Length, comparison);
                if (to < 0)
                {
                    break;
                }
                if (markers)
                {
                    parts.Add(text.Substring(from, to + end.Length - from));
                }
                else
                {
                    parts.Add(text.Substring(from + start.Length, to - from - start.Length));
                }
                from = text.IndexOf(start, to + end.Length, comparison);
            }
            if (parts.Count == 0)
            {
                parts.Add(string.Empty);
            }
            return parts.ToArray();
        }

        /// <summary>
        /// HTML text with its character references decoded.
        /// </summary>
        public static string HtmlDecode(string html)
        {
            return WebUtility.HtmlDecode(html);
        }

        /// <summary>
        /// Appends one line (a paragraph or block) of an imported script to parent: its number
        /// and its text as child elements, and as attributes the layout the parsers read (indent,
        /// width, level, spacing, and whether it came from RTF).
        /// </summary>
        public static void AppendScriptLine(XmlDocument document, XmlNode parent, string text, int indent, int width, int level, int spacing, bool rtf)
        {
            XmlElement line = document.CreateElement("line");
            line.SetAttribute("indent", indent.ToString(CultureInfo.InvariantCulture));
            line.SetAttribute("width", width.ToString(CultureInfo.InvariantCulture));
            line.SetAttribute("level", level.ToString(CultureInfo.InvariantCulture));
            line.SetAttribute("spacing", spacing.ToString(CultureInfo.InvariantCulture));
            line.SetAttribute("rtf", rtf.ToString());
            XmlNode number = document.CreateElement(Messages.LINENUMBER);
            number.InnerText = parent.ChildNodes.Count.ToString(CultureInfo.InvariantCulture);
            line.AppendChild(number);
            XmlNode value = document.CreateElement(Messages.VALUE);
            value.InnerText = text;
            line.AppendChild(value);
            parent.AppendChild(line);
        }

        /// <summary>
        /// Whether a word is a scene number, such as 12 or 12A.
        /// </summary>
        public static bool IsSceneNumber(string word)
        {
            if (word.Length == 0 || !char.IsDigit(word[0]))
            {
                return false;
            }
            foreach (char c in word)
            {
                if (!char.IsLetterOrDigit(c))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The text without the characters a file name cannot hold.
        /// </summary>
        public static string SanitizeFileName(string text)
        {
            StringBuilder name = new StringBuilder();
            foreach (char c in text)
            {
                if (c >= ' ' && "\\/:*?\"<>|".IndexOf(c) < 0)
                {
                    name.Append(c);
                }
            }
            return name.ToString();
        }

        /// <summary>
        /// The voice changer's program.
        /// </summary>
        public static string GetVoiceChangerPath()
        {
            return UserSettings.Default.VoiceChangerPath;
        }

        /// <summary>
        /// The timbre that makes a voice of basePitch sound natural at targetPitch: half the
        /// octaves between them, within the timbre's range of -1 to 0.5.
        /// </summary>
        public static float ComputeTimbre(float basePitch, float targetPitch)
        {
            return (float)Math.Max(Math.Min(Math.Log(targetPitch / basePitch, 2) / 2, 0.5), -1);
        }

        /// <summary>
        /// A voice for the character: among the voices of the user's language (else English, else
        /// all), those of the character's gender if any; the character's id picks one of them, so
        /// that characters differ. Null when there is no voice.
        /// </summary>
        public static TtsVoice FindBestVoice(IEnumerable<TtsVoice> voices, CharacterItem character)
        {
            List<TtsVoice> candidates = new List<TtsVoice>(voices);
            candidates = Narrow(candidates, delegate (TtsVoice voice) { return voice.Culture.Name.Length > 0 && voice.Culture.TwoLetterISOLanguageName == CultureInfo.CurrentUICulture.TwoLetterISOLanguageName; });
            candidates = Narrow(candidates, delegate (TtsVoice voice) { return voice.Culture.TwoLetterISOLanguageName == "en"; });
            candidates = Narrow(candidates, delegate (TtsVoice voice) { return character.ActorGender == VoiceGender.NotSet || voice.Gender == character.ActorGender; });
            return Pick(candidates, character);
        }

        /// <summary>
        /// A preset for the character: of its gender and age if any, else of its gender; free
        /// presets before those that need a licence; the character's id picks one of them. Null
        /// when there is no preset.
        /// </summary>
        public static PresetItem FindBestPreset(IEnumerable<PresetItem> presets, CharacterItem character)
        {
            List<PresetItem> candidates = new List<PresetItem>(presets);
            candidates = Narrow(candidates, delegate (PresetItem preset) { return !preset.RequiresPurchase; });
            candidates = Narrow(candidates, delegate (PresetItem preset) { return character.ActorGender == VoiceGender.NotSet || preset.PresetGender == character.ActorGender; });
            candidates = Narrow(candidates, delegate (PresetItem preset) { return character.ActorAge == VoiceAge.NotSet || preset.PresetAge == character.ActorAge; });
            return Pick(candidates, character);
        }

        /// <summary>
        /// The items that match, or all of them when none does.
        /// </summary>
        private static List<T> Narrow<T>(List<T> items, Predicate<T> match)
        {
            List<T> matching = items.FindAll(match);
            return matching.Count > 0 ? matching : items;
        }

        private static T Pick<T>(List<T> items, CharacterItem character) where T : class
        {
            if (items.Count == 0)
            {
                return null;
            }
            return items[(character.ID.GetHashCode() & int.MaxValue) % items.Count];
        }
    }
}
