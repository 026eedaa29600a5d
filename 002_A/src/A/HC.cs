namespace A
{
    /// <summary>
    /// The name under which the other files reach the pronunciation dictionary.
    /// </summary>
    public static class HC
    {
        public static PronunciationDictionary G
        {
            get { return PronunciationDictionary.Instance; }
        }
    }
}
