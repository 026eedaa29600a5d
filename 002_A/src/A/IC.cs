namespace A
{
    /// <summary>
    /// A character range of the script.
    /// </summary>
    public class IC
    {
        public int G;

        public int Z;

        public IC(int start, int end)
        {
            G = start;
            Z = end;
        }
    }
}
