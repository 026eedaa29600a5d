// Stand-in for System.Speech.Synthesis.SpeechSynthesizer (absent under Mono): the voices are those
// `espeak-ng --voices` lists, and SpeakSsml has `espeak-ng -m --stdout` speak the SSML to a WAV
// (16-bit mono PCM, 22050 Hz) written into the stream given to SetOutputToWaveStream.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace System.Speech.Synthesis
{
    public sealed class SpeechSynthesizer : IDisposable
    {
        private const string Program = "espeak-ng";

        private static List<InstalledVoice> voices;

        private VoiceInfo voice;
        private Stream output;

        public SpeechSynthesizer()
        {
            Volume = 100;
        }

        // -10 (slowest) to 10 (fastest); 0 is espeak-ng's usual 175 words per minute.
        public int Rate { get; set; }

        // 0 to 100; 100 is espeak-ng's usual amplitude.
        public int Volume { get; set; }

        public ReadOnlyCollection<InstalledVoice> GetInstalledVoices()
        {
            if (voices == null)
            {
                voices = ReadVoices();
            }
            return voices.AsReadOnly();
        }

        public void SelectVoice(string name)
        {
            foreach (InstalledVoice installed in GetInstalledVoices())
            {
                if (installed.VoiceInfo.Name == name)
                {
                    voice = installed.VoiceInfo;
                    return;
                }
            }
            throw new ArgumentException("Cannot set voice. No matching voice is installed or the voice was disabled.", "name");
        }

        public void SetOutputToWaveStream(Stream audioDestination)
        {
            output = audioDestination;
        }

        public void SpeakSsml(string textToSpeak)
        {
            // Without a selected voice, espeak-ng speaks with its default one.
            int wordsPerMinute = (int)Math.Round(175 * Math.Pow(3, Rate / 10.0));
            string arguments = string.Format(CultureInfo.InvariantCulture, "-m --stdout -s {0} -a {1}", wordsPerMinute, Volume);
            if (voice != null)
            {
                arguments += " -v " + voice.Id;
            }
            byte[] wave;
            using (Process process = Start(arguments))
            {
                MemoryStream read = new MemoryStream();
                Task copy = process.StandardOutput.BaseStream.CopyToAsync(read);
                byte[] ssml = new UTF8Encoding(false).GetBytes(textToSpeak);
                process.StandardInput.BaseStream.Write(ssml, 0, ssml.Length);
                process.StandardInput.Close();
                copy.Wait();
                process.WaitForExit();
                wave = read.ToArray();
            }
            // Streaming to stdout, espeak-ng cannot know the lengths and leaves placeholders in its
            // 44-byte header: the RIFF size (offset 4) and the data size (offset 40) get the real ones.
            if (wave.Length >= 44)
            {
                WriteInt32(wave, 4, wave.Length - 8);
                WriteInt32(wave, 40, wave.Length - 44);
            }
            output.Write(wave, 0, wave.Length);
        }

        public void Dispose()
        {
            output = null;
        }

        private static Process Start(string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(Program, arguments);
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            return Process.Start(info);
        }

        private static void WriteInt32(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)value;
            buffer[offset + 1] = (byte)(value >> 8);
            buffer[offset + 2] = (byte)(value >> 16);
            buffer[offset + 3] = (byte)(value >> 24);
        }

        // Columns of `espeak-ng --voices`: Pty Language Age/Gender VoiceName File Other Languages.
        private static List<InstalledVoice> ReadVoices()
        {
            List<InstalledVoice> list = new List<InstalledVoice>();
            string text;
            using (Process process = Start("--voices"))
            {
                process.StandardInput.Close();
                text = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
            }
            string[] lines = text.Split('\n');
            for (int i = 1; i < lines.Length; i++)
            {
                string[] columns = lines[i].Split(new char[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                if (columns.Length < 5)
                {
                    continue;
                }
                string[] ageGender = columns[2].Split('/');
                VoiceGender gender = VoiceGender.NotSet;
                if (ageGender[1] == "M")
                {
                    gender = VoiceGender.Male;
                }
                else if (ageGender[1] == "F")
                {
                    gender = VoiceGender.Female;
                }
                VoiceAge age = VoiceAge.Adult;
                int years;
                if (int.TryParse(ageGender[0], out years))
                {
                    age = years < 13 ? VoiceAge.Child : years < 20 ? VoiceAge.Teen : years < 65 ? VoiceAge.Adult : VoiceAge.Senior;
                }
                string name = columns[3].Replace('_', ' ');
                list.Add(new InstalledVoice(new VoiceInfo(name, columns[4], gender, age, ToCulture(columns[1]))));
            }
            return list;
        }

        // The language code, shortened one part at a time ("en-gb-x-rp", "en-gb-x", "en-gb") until
        // Mono knows it; the invariant culture when no part is known.
        private static CultureInfo ToCulture(string language)
        {
            while (language.Length > 0)
            {
                try
                {
                    return new CultureInfo(language);
                }
                catch (ArgumentException)
                {
                }
                int dash = language.LastIndexOf('-');
                language = dash < 0 ? string.Empty : language.Substring(0, dash);
            }
            return CultureInfo.InvariantCulture;
        }
    }
}
