using System.Collections.Generic;
using System.Speech.Synthesis;

namespace A
{
    /// <summary>
    /// The profiles of the installed text-to-speech voices, by voice id.
    /// </summary>
    public class VoiceProfiles
    {
        public static readonly VoiceProfiles Instance = new VoiceProfiles();

        private Dictionary<string, VoiceProfile> profiles = new Dictionary<string, VoiceProfile>();

        /// <summary>
        /// The voice's profile. The base pitch is the usual speaking pitch of the voice's gender:
        /// 120 Hz for a male voice, 210 Hz for a female one, 165 Hz otherwise.
        /// </summary>
        public VoiceProfile GetProfile(string voiceId)
        {
            VoiceProfile profile;
            if (!profiles.TryGetValue(voiceId, out profile))
            {
                VoiceInfo voice = VoiceTools.FindInstalledVoice(new SpeechSynthesizer(), voiceId);
                profile = new VoiceProfile();
                profile.BasePitch = 165f;
                if (voice != null && voice.Gender == VoiceGender.Male)
                {
                    profile.BasePitch = 120f;
                }
                else if (voice != null && voice.Gender == VoiceGender.Female)
                {
                    profile.BasePitch = 210f;
                }
                profiles[voiceId] = profile;
            }
            return profile;
        }
    }

    /// <summary>
    /// A voice profile.
    /// </summary>
    public class VoiceProfile
    {
        /// <summary>
        /// The voice's base pitch in Hz, which a preset's pitch is compared with.
        /// </summary>
        public float BasePitch;
    }
}
