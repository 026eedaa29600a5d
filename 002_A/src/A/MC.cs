using System.Collections.Generic;
using System.Speech.Synthesis;

namespace A
{
    /// <summary>
    /// The profiles of the installed text-to-speech voices, by voice id.
    /// </summary>
    public class MC
    {
        public static readonly MC h_ = new MC();

        private Dictionary<string, BC> profiles = new Dictionary<string, BC>();

        /// <summary>
        /// The voice's profile. The base pitch is the usual speaking pitch of the voice's gender:
        /// 120 Hz for a male voice, 210 Hz for a female one, 165 Hz otherwise.
        /// </summary>
        public BC bjr(string voiceId)
        {
            BC profile;
            if (!profiles.TryGetValue(voiceId, out profile))
            {
                VoiceInfo voice = VoiceTools.FindInstalledVoice(new SpeechSynthesizer(), voiceId);
                profile = new BC();
                profile.G = 165f;
                if (voice != null && voice.Gender == VoiceGender.Male)
                {
                    profile.G = 120f;
                }
                else if (voice != null && voice.Gender == VoiceGender.Female)
                {
                    profile.G = 210f;
                }
                profiles[voiceId] = profile;
            }
            return profile;
        }
    }

    /// <summary>
    /// A voice profile.
    /// </summary>
    public class BC
    {
        /// <summary>
        /// The voice's base pitch in Hz, which a preset's pitch is compared with.
        /// </summary>
        public float G;
    }
}
