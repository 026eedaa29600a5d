namespace A
{
    /// <summary>
    /// Stand-in for the program's hidden string table (the encrypted resource it reads is not in
    /// the tree). G(n) gives a token made from n alone, so a name set and looked up by the same
    /// number still meets. The file dialog filters get the token in "text|pattern" form, the
    /// picture extensions a cast row accepts get it with a leading dot, the import's line separator
    /// (2268) as one character.
    /// </summary>
    public static class StringTable
    {
        public static string G(int n)
        {
            switch (n)
            {
                case 8362:
                case 27305:
                case 27805:
                case 46505:
                    return "s" + n + "|*.*";

                case 52360:
                    // A cast row's pitch and timbre labels format their value with it.
                    return "{0:0.00} s52360";

                case 45873:
                case 45882:
                case 45891:
                    // A cast row compares a dropped picture's FileInfo.Extension, dot included.
                    return ".s" + n;

                case 2268:
                    // The import splits a file's lines on it and steps over it with +1: one character,
                    // the one whose code is n's digits read as hexadecimal.
                    return ((char)System.Convert.ToInt32(n.ToString(), 16)).ToString();

                case 9349:
                    // The export dialog picks its format by FilterIndex 1 to 4.
                    return "s9349.1|*.*|s9349.2|*.*|s9349.3|*.*|s9349.4|*.*";
            }

            return "s" + n;
        }

        /// <summary>The same lookup as G.</summary>
        public static string Get(int n)
        {
            return G(n);
        }
    }
}
