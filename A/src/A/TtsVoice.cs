using System.Globalization;
using System.Speech.Synthesis;

namespace A
{
    /// <summary>
    /// An installed text-to-speech voice.
    /// </summary>
    public class TtsVoice
    {
        /// <summary>
        /// The voice id, which characters store and the synthesizer looks up.
        /// </summary>
        public string Id;

        /// <summary>
        /// The voice name.
        /// </summary>
        public string Name;

        public CultureInfo Culture;

        public VoiceGender Gender;

        public TtsVoice(InstalledVoice voice)
        {
            Id = voice.VoiceInfo.Id;
            Name = voice.VoiceInfo.Name;
            Culture = voice.VoiceInfo.Culture;
            Gender = voice.VoiceInfo.Gender;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
