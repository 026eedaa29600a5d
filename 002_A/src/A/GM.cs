namespace A
{
    /// <summary>
    /// An item of a voice list: the name shown and the voice id.
    /// </summary>
    public class GM
    {
        private string name;

        public string Z;

        public GM(string name, string voiceId)
        {
            this.name = name;
            Z = voiceId;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
