using ZalriDor.ScreenplayViewer;

namespace A
{
    /// <summary>
    /// A synthesised segment waiting to be played: the output PCM of one sentence, its duration
    /// and the character range it speaks.
    /// </summary>
    public class WP
    {
        public BaseScriptItem Item;

        /// <summary>
        /// The PCM bytes in the output's format.
        /// </summary>
        public byte[] G;

        /// <summary>
        /// Duration in milliseconds.
        /// </summary>
        public int U;

        public int Start;

        public int Z;

        public WP(BaseScriptItem item, byte[] data, int milliseconds, int start, int end)
        {
            Item = item;
            G = data;
            U = milliseconds;
            Start = start;
            Z = end;
        }
    }
}
