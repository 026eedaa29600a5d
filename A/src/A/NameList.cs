using System.Collections.Generic;

namespace A
{
    /// <summary>
    /// A list of names, such as the export presets of one output format.
    /// </summary>
    public class NameList
    {
        public List<string> Names = new List<string>();
    }
}
