// Stand-in for the native audio engine's device and patch lookup. The only capture device here
// is CO's, which records silence; the engine has no patch files, so a patch folder is used as
// it is given.
using System.Collections.Generic;

namespace A
{
    public static class UO
    {
        public static List<ZO> G()
        {
            return new List<ZO> { new ZO { G = CO.DeviceName } };
        }

        public static string G(string folder)
        {
            return folder;
        }
    }

    public sealed class ZO
    {
        public string G;
    }
}
