// Stand-in for System.Speech.Synthesis.InstalledVoice (absent under Mono): a voice installed with espeak-ng.
namespace System.Speech.Synthesis
{
    public class InstalledVoice
    {
        internal InstalledVoice(VoiceInfo voiceInfo)
        {
            VoiceInfo = voiceInfo;
        }

        public VoiceInfo VoiceInfo { get; private set; }
    }
}
