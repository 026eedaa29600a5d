// Stand-in for the System.Speech.AudioFormat namespace (absent under Mono), which a file imports and does
// not use: its channel enum, with the standard names and values.
namespace System.Speech.AudioFormat
{
    public enum AudioChannel
    {
        Mono = 1,
        Stereo = 2,
    }
}
