/*
 * Holds a foreground and a background color for a style. Both fields start as new SerializedColor
 * instances, so the getters return an object rather than null until a setter assigns null.
 */
using ZalriDor.ScreenplayViewer;
using System.Speech.Synthesis;

namespace ScriptVOX
{
    public sealed class NewStyle
    {
        // Fields
        private SerializedColor foregroundColor = new SerializedColor();
        private SerializedColor backgroundColor = new SerializedColor();

        // Methods
        public NewStyle()
        {
        }

        // Properties
        public SerializedColor ForegroundColor
        {
            get
            {
                return this.foregroundColor;
            }
            // The setter replaces the stored instance rather than copying values into it.
            set
            {
                this.foregroundColor = value;
            }
        }

        public SerializedColor BackgroundColor
        {
            get
            {
                return this.backgroundColor;
            }
            set
            {
                this.backgroundColor = value;
            }
        }
    }
}
