// Stand-in for System.Speech.Synthesis.VoiceInfo (absent under Mono): one voice that espeak-ng lists.
using System.Globalization;

namespace System.Speech.Synthesis
{
    public class VoiceInfo
    {
        internal VoiceInfo(string name, string id, VoiceGender gender, VoiceAge age, CultureInfo culture)
        {
            Name = name;
            Id = id;
            Gender = gender;
            Age = age;
            Culture = culture;
        }

        // The voice name espeak-ng shows, with its underscores turned back into spaces.
        public string Name { get; private set; }

        // The espeak-ng voice file, such as "gmw/en-US": unique, and what espeak-ng -v takes.
        public string Id { get; private set; }

        public VoiceGender Gender { get; private set; }

        public VoiceAge Age { get; private set; }

        public CultureInfo Culture { get; private set; }
    }
}
