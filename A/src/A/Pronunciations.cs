namespace A
{
    /// <summary>
    /// Where the other files reach the one pronunciation dictionary (PronunciationDictionary.Instance).
    /// </summary>
    public static class Pronunciations
    {
        public static PronunciationDictionary Dictionary
        {
            get { return PronunciationDictionary.Instance; }
        }
    }
}
