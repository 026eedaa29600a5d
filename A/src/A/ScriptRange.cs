namespace A
{
    /// <summary>
    /// A character range of the script.
    /// </summary>
    public class ScriptRange
    {
        public int Start;

        public int End;

        public ScriptRange(int start, int end)
        {
            Start = start;
            End = end;
        }
    }
}
