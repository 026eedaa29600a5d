using ZalriDor.ScreenplayViewer;

namespace A
{
    /// <summary>
    /// One sentence of the script as playback and export walk it: its text, its character range
    /// and kind, and for a voice-over the clip that replaces it.
    /// </summary>
    public class SentenceItem
    {
        /// <summary>
        /// The sentence text.
        /// </summary>
        public string Text;

        /// <summary>
        /// Position of the first character in the script.
        /// </summary>
        public int Start;

        /// <summary>
        /// Position of the last character in the script.
        /// </summary>
        public int End;

        public SentenceItemType Kind;

        /// <summary>
        /// The voice-over clip: an entry of the project package when FromArchive is set, a file
        /// otherwise.
        /// </summary>
        public string ClipFile;

        public bool FromArchive;

        public SentenceItem(string text, int start, int end)
        {
            Text = text;
            Start = start;
            End = end;
        }
    }
}
