// Stand-in for System.Speech (absent under Mono): the voice enums, with the standard names and values.
namespace System.Speech.Synthesis
{
    public enum VoiceGender
    {
        NotSet = 0,
        Male = 1,
        Female = 2,
        Neutral = 3,
    }

    public enum VoiceAge
    {
        NotSet = 0,
        Child = 10,
        Teen = 15,
        Adult = 30,
        Senior = 65,
    }
}
