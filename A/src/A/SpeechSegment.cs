using ZalriDor.ScreenplayViewer;

namespace A
{
    /// <summary>
    /// A synthesised segment waiting to be played: the output PCM of one sentence, its duration
    /// and the character range it speaks.
    /// </summary>
    public class SpeechSegment
    {
        public BaseScriptItem Item;

        /// <summary>
        /// The PCM bytes in the output's format.
        /// </summary>
        public byte[] Data;

        /// <summary>
        /// Duration in milliseconds.
        /// </summary>
        public int Duration;

        public int Start;

        public int End;

        public SpeechSegment(BaseScriptItem item, byte[] data, int milliseconds, int start, int end)
        {
            Item = item;
            Data = data;
            Duration = milliseconds;
            Start = start;
            End = end;
        }
    }
}
