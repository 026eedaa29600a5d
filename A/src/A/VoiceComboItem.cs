namespace A
{
    /// <summary>
    /// An item of a voice list: the name shown and the voice id.
    /// </summary>
    public class VoiceComboItem
    {
        private string name;

        public string VoiceId;

        public VoiceComboItem(string name, string voiceId)
        {
            this.name = name;
            VoiceId = voiceId;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
