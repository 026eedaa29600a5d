using System.Collections.Generic;

namespace A
{
    /// <summary>
    /// A list of names, such as the export presets of one output format.
    /// </summary>
    public class RZ
    {
        public List<string> G = new List<string>();
    }
}
