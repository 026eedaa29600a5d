using System.Globalization;
using System.Speech.Synthesis;

namespace A
{
    /// <summary>
    /// An installed text-to-speech voice.
    /// </summary>
    public class NP
    {
        /// <summary>
        /// The voice id, which characters store and the synthesizer looks up.
        /// </summary>
        public string Z;

        /// <summary>
        /// The voice name.
        /// </summary>
        public string G;

        public CultureInfo Culture;

        public VoiceGender Gender;

        public NP(InstalledVoice voice)
        {
            Z = voice.VoiceInfo.Id;
            G = voice.VoiceInfo.Name;
            Culture = voice.VoiceInfo.Culture;
            Gender = voice.VoiceInfo.Gender;
        }

        public override string ToString()
        {
            return G;
        }
    }
}
